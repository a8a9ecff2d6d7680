/// <summary>
/// An internal interface that declares no members.
/// </summary>
internal interface IContextProvider
{
}
