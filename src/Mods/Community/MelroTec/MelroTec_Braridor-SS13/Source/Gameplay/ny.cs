internal interface IAgentVisionComponent
{
}
