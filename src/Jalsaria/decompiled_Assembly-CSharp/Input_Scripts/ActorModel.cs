internal interface ActorModel
{
}
