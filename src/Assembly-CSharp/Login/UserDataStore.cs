// The account entries of the validate-user answer, kept for the session; and the player's level-ups earned while away,
// each shown in turn (one stops being pending once it was shown).
internal sealed class UserDataStore
{
	static int firstEntry, secondEntry, thirdEntry, fourthEntry, fifthEntry, sixthEntry;

	internal int pendingLevelUps;
	bool _showing;

	public static void SetFirstEntry(int value) { firstEntry = value; }
	public static void SetSecondEntry(int value) { secondEntry = value; }
	public static void SetThirdEntry(int value) { thirdEntry = value; }
	public static void SetFourthEntry(int value) { fourthEntry = value; }
	public static void SetFifthEntry(int value) { fifthEntry = value; }
	public static void SetSixthEntry(int value) { sixthEntry = value; }

	public bool HasPendingLevelUp()
	{
		return pendingLevelUps > 0;
	}

	// The first ask shows the next level-up, the next one finds it shown.
	public bool IsLevelUpShown()
	{
		// Calls alternate between false and true, and each true counts one level-up off. With two
		// pending, four calls answer false, true, false, true and leave none.
		_showing = !_showing;
		if (_showing)
			return false;
		pendingLevelUps--;
		return true;
	}
}
