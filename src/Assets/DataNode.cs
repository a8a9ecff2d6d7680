/// <summary>
/// An unsealed class with no members, so it holds no state.
/// </summary>
internal class DataNode
{
}
