internal interface IAgentAimComponent
{
}
