/*
 * Read-only friction profile: the angles of maximum and minimum friction, and a minimum friction
 * scalar.
 */
using HutongGames.PlayMaker;
using Simulation;

internal interface IFrictionProfile
{
	float angleWithMaxFriction { get; }
	
	float angleWithMinFriction { get; }
	
	float minFrictionScalar { get; }
}
