/// <summary>
/// Groups seven component references under one entity ID for engines to query.
/// </summary>
internal sealed class WorldNode : Svelto.ECS.NodeWithID
{
	public HealthComponent lifter;

	public IBoolStateSource mover;

	public avs sensor;

	public IMovementState clock;

	public IBoolStateSource wheel;

	public PhysicsPart motor;

	public IMessageDispatchers emitter;
}
