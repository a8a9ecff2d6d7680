using Svelto.Ticker;

// The HUD crosshair: its type, the crosshair shown (updated every frame), and the nano beam target-found and no-fire states.
internal sealed class CrosshairState : ITickable
{
	internal CrosshairType crosshairType;
	internal CrosshairBase crosshair;
	internal bool nanoBeamTargetFound;
	internal bool noFire;

	public CrosshairType GetCrosshairType()
	{
		return crosshairType;
	}

	public void SetNanoBeamTargetFound(bool found)
	{
		nanoBeamTargetFound = found;
	}

	public void SetNoFire(bool blocked)
	{
		noFire = blocked;
	}

	/// <summary>
	/// Does nothing until a crosshair is assigned. The field can be swapped at any time, and the
	/// next tick uses the new one.
	/// </summary>
	public void Tick(float deltaSec)
	{
		if (crosshair != null)
			crosshair.Update();
	}
}

internal enum CrosshairType
{
	Default,
	NanoBeam
}
