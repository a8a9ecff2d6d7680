/// <summary>
/// An empty internal interface that declares no members at all.
/// </summary>
internal interface ConfigData
{
}
