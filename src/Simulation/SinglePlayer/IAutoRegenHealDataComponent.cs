namespace Simulation.SinglePlayer
{
	// When an AI bot last respawned, when its auto-heal starts, and how fast it heals.
	internal interface IAutoRegenHealDataComponent
	{
		float respawnTime { get; set; }

		float startAutoHealTime { get; set; }

		float autoHealRate { get; set; }
	}
}
