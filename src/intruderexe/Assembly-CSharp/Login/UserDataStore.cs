// The account entries of the validate-user answer, kept for the session.
internal sealed class UserDataStore
{
	static int firstEntry, secondEntry, thirdEntry, fourthEntry, fifthEntry, sixthEntry;

	public static void SetFirstEntry(int value) { firstEntry = value; }
	public static void SetSecondEntry(int value) { secondEntry = value; }
	public static void SetThirdEntry(int value) { thirdEntry = value; }
	public static void SetFourthEntry(int value) { fourthEntry = value; }
	public static void SetFifthEntry(int value) { fifthEntry = value; }
	public static void SetSixthEntry(int value) { sixthEntry = value; }
}
