internal interface IAgentEquipmentComponent
{
}
