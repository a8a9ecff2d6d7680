internal interface IPlayerStateComponent
{
}
