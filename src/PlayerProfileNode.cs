/*
 * Groups fourteen component and service references that one entity node exposes under a single ID.
 */
using Svelto.ECS;

internal sealed class PlayerProfileNode : NodeWithID
{
	public HealthComponent ProfileLink;

	public ConfigData ConfigLink;

	public IPoseProvider InventoryLink;

	public IHealthStatus MatchLink;

	public ICameraShakeSource SettingsLink;

	public IStatsModifiers SquadLink;

	public ChatModel ChatLink;

	public LogWriter LogLink;

	public AmmoPart PositionLink;

	public IMotorState RankLink;

	public IMessageDispatchers ShopLink;

	public ITargetingState ScoreLink;

	public IFloatProperty LobbyLink;

	public MapModel MapLink;
}
