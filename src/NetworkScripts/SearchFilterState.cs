// What the community feed is asked for: page, sort, filters and search text.
internal sealed class SearchFilterState
{
	/// <summary>
	/// ToParameters casts both to int, so in an unchecked context a value above int.MaxValue is
	/// sent negative.
	/// </summary>
	uint page, pageSize;
	/// <summary>
	/// Fields never set stay 0 and are sent as 0.
	/// </summary>
	int sortOrder, movementFilter, weaponFilter, minCpu, maxCpu, combatRating, cosmeticRating;
	/// <summary>
	/// Strings start null and go into the parameters as they are, null included.
	/// </summary>
	string searchText, textFilter;
	bool showFeatured, showLocked, showOwned, showDefault;

	public uint GetPage() { return page; }
	public void SetPage(uint value) { page = value; }
	public void SetPageSize(uint value) { pageSize = value; }
	public void SetSortOrder(int value) { sortOrder = value; }
	public void SetMovementFilter(int value) { movementFilter = value; }
	public void SetWeaponFilter(int value) { weaponFilter = value; }
	public void SetMinCpu(int value) { minCpu = value; }
	public void SetMaxCpu(int value) { maxCpu = value; }
	public void SetTextFilter(string value) { textFilter = value; }
	public void SetSearchText(string value) { searchText = value; }
	public void SetShowFeatured(bool value) { showFeatured = value; }
	public void SetShowLocked(bool value) { showLocked = value; }
	public void SetShowOwned(bool value) { showOwned = value; }
	public void SetShowDefault(bool value) { showDefault = value; }
	public void SetCombatRating(int value) { combatRating = value; }
	public void SetCosmeticRating(int value) { cosmeticRating = value; }

	// The filter as the parameters of the community feed operation.
	public System.Collections.Generic.Dictionary<byte, object> ToParameters()
	{
		// Keys 1 to 15 each take one field, so every call yields fifteen entries; for example,
		// page 3 with page size 50 gives key 1 the value 3 and key 2 the value 50.
		return new System.Collections.Generic.Dictionary<byte, object>
		{
			{ 1, (int)page }, { 2, (int)pageSize }, { 3, sortOrder }, { 4, movementFilter }, { 5, weaponFilter }, { 6, minCpu }, { 7, maxCpu },
			{ 8, textFilter }, { 9, searchText }, { 10, showFeatured }, { 11, showLocked }, { 12, showOwned }, { 13, showDefault },
			{ 14, combatRating }, { 15, cosmeticRating }
		};
	}
}

// The search settings of the community list screen; the movement and weapon types are the index in their list, 0 for any.
internal sealed class SearchParameters
{
	public int SortOrder;
	public int MovementType;
	public int WeaponType;
	public uint CpuCategory;
	public string TextFilter;
	public string SearchText;
	public bool ShowFeatured, ShowLocked, ShowOwned, ShowDefault;
	public int CombatRating, CosmeticRating;
}

/// <summary>
/// Both fields are public and mutable, with no checks.
/// </summary>
internal sealed class ReportAbuseData
{
	public int RobotId;
	public string Reason;
}

/// <summary>
/// TransactionService hands this object unchanged to the purchase request factory.
/// </summary>
internal sealed class TransactionRequest
{
	public readonly Mothership.RobotShopTransactionType Type;
	public readonly RobotEntry Robot;
	/// <summary>
	/// The time comes from the caller; nothing here stamps it.
	/// </summary>
	public readonly System.DateTime Time;

	public TransactionRequest(Mothership.RobotShopTransactionType type, RobotEntry robot, System.DateTime time)
	{
		Type = type;
		Robot = robot;
		Time = time;
	}
}
