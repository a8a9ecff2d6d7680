/*
 * Contract holding a read-write turning flag and the previous turning state.
 */
using Simulation;
using Simulation.Hardware.Movement;
using Svelto.ECS.Legacy;

internal interface ITurningState
{
    bool turning { get; set; }

	bool previousTurningState { get; set; }
}
