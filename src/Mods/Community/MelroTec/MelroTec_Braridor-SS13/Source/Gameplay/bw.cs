internal interface IAgentNavigationComponent
{
}
