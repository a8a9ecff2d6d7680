/// <summary>
/// An interface with no members; implementing it requires no methods.
/// </summary>
internal interface IInputReceiver
{
}
