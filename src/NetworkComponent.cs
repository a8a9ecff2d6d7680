/// <summary>
/// An empty interface: it declares no members, so implementing it adds no obligations.
/// </summary>
internal interface NetworkComponent
{
}
