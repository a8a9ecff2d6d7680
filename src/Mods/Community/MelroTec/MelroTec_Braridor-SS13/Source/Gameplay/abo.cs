internal interface IAgentFactionComponent
{
}
