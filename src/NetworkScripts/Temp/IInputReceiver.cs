internal interface IInputReceiver
{
}
