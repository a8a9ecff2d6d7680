internal sealed class PlayerFilterCriteria
{
	public readonly string Label;

	public readonly bool? IsActive;

	public readonly ClanRole? Tier;

	public PlayerFilterCriteria(string fieldToOrderBy, bool? orderAsc, ClanRole? minimumTeamRole)
	{
		this.Label = fieldToOrderBy;
		this.IsActive = orderAsc;
		this.Tier = minimumTeamRole;
	}
}
