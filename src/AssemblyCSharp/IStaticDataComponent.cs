/// <summary>
/// Declares no members; any class may implement it with no code.
/// </summary>
internal interface IStaticDataComponent
{
}
