/*
 * Write-only contract for an off-screen flag and an in-range flag; neither can be read back
 * through it.
 */
using Simulation.Hardware.Movement;

internal interface IRangeVisibility
{
	bool isOffScreen { set; }

	bool isInRange { set; }
}
