using Loot;

internal sealed class CrateData
{
	public readonly string Id;
	public readonly int Kind;
	public readonly CrateSource Source;

	public CrateData(string id, int kind, CrateSource source)
	{
		Id = id;
		Kind = kind;
		Source = source;
	}
}
