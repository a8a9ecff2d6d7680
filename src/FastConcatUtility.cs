/// <summary>
/// Joins three strings with string.Concat, which treats a null argument as an empty string.
/// </summary>
internal static class FastConcatUtility
{
	public static string FastConcat(string first, string second, string third)
	{
		return string.Concat(first, second, third);
	}
}
