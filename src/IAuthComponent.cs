/// <summary>
/// An empty marker interface; implementing it requires no members.
/// </summary>
internal interface IAuthComponent
{
}
