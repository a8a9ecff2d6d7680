internal interface IPlayerProfileComponent
{
}
