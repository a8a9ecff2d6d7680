/*
 * Contract holding three read-write float timings: teleport time, camera time and camera delay.
 */
using Simulation.Hardware.Movement.Skimming;

internal interface ITeleportTiming
{
    float teleportTime { get; set; }
	
	float cameraTime { get; set; }
	
	float cameraDelay { get; set; }
}
