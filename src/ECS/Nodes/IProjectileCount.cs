// How many projectiles a weapon's shot has.
internal interface IProjectileCount
{
	/// <summary>
	/// Returns a float, not an int; callers convert if they need a whole count.
	/// </summary>
	float GetProjectilesPerShot();
}
