// The state the weapons' FSM starts a game in.
internal sealed class WeaponStateData
{
	public string state;
}
