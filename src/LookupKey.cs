/// <summary>
/// A dictionary key pairing a name, lowercased on construction, with a privacy category. Hash and
/// equality both ignore letter case, so keys differing only in case are equal.
/// </summary>
internal struct LookupKey
{
	public readonly string Key;

	public readonly ChannelPrivacy Category;

	public LookupKey(string key, ChannelPrivacy category)
	{
		Key = key.ToLower();
		Category = category;
	}

	public override int GetHashCode()
	{
		return System.StringComparer.OrdinalIgnoreCase.GetHashCode(Key) ^ Category.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (!(obj is LookupKey other))
		{
			return false;
		}
		return Category == other.Category && Key.Equals(other.Key, System.StringComparison.OrdinalIgnoreCase);
	}
}
