/// <summary>
/// Interface with no members; implementing it adds no behaviour.
/// </summary>
internal interface IProviderFactory
{
}
