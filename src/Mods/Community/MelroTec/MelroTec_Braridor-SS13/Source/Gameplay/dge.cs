internal interface IAgentPerceptionComponent
{
}
