// A machine's stun starting or ending.
internal struct MachineStunnedData
{
	/// <summary>
	/// True when a stun starts, false when it ends.
	/// </summary>
	public bool isStunned;
}
