/*
 * Svelto.ECS node with an ID that gathers a vehicle entity's eight component references into one
 * object for engines.
 */
using Svelto.ECS;

internal sealed class VehicleNode : NodeWithID
{
    public IHealthStatus identity;
    public HealthComponent movement;
    public AmmoPart health;
    public ChatModel weapons;
    public SensorComponent sensors;
    public LogWriter navigation;
    public ITargetingState damage;
    public IMessageDispatchers effects;
}
