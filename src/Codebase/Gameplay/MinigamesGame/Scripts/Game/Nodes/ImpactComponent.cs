/// <summary>
/// An internal interface that declares no members, so implementing it requires nothing.
/// </summary>
internal interface ImpactComponent
{
}
