/// <summary>
/// Numbered from 0 in declared order: Spawn 0, SendBlueprint 1, StartBattle 2, Recon 3.
/// </summary>
internal enum BuildModeType
{
	Spawn,
	SendBlueprint,
	StartBattle,
	Recon
}
