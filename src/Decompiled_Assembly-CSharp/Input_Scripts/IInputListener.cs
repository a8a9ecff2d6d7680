internal interface IInputListener
{
}
