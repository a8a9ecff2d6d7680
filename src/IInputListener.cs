/// <summary>
/// An empty interface; implementing it requires no members.
/// </summary>
internal interface IInputListener
{
}
