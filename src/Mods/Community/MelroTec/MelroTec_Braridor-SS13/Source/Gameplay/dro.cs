internal interface IAgentAmmunitionComponent
{
}
