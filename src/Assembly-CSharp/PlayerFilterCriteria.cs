/// <summary>
/// Read-only list filter options: a field name to order by, a nullable sort direction and a
/// nullable minimum clan role.
/// </summary>
internal sealed class PlayerFilterCriteria
{
	public readonly string OrderBy;

	public readonly bool? OrderAscending;

	public readonly ClanRole? MinimumRole;

	public PlayerFilterCriteria(string fieldToOrderBy, bool? orderAsc, ClanRole? minimumTeamRole)
	{
		this.OrderBy = fieldToOrderBy;
		this.OrderAscending = orderAsc;
		this.MinimumRole = minimumTeamRole;
	}
}
