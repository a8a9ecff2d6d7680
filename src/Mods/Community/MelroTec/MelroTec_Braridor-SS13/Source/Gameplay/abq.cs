internal interface IAgentTargetingComponent
{
}
