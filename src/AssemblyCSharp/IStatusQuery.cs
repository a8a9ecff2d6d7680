/*
 * Read-only status contract that reports an int status count and whether the implementer is
 * connected and authenticated.
 */
using Rewired;
using Services.Web.SnapNet;
using Simulation;
using Simulation.Controllers.Behaviours;
using Simulation.Controllers.Commands;
using Simulation.Hardware;
using Simulation.Hardware.Movement;
using Simulation.Hardware.Movement.Settings;
using Simulation.Hardware.Movement.Skimming;
using Simulation.Inventory;
using Simulation.Qualifiers;
using Svelto.ECS.Legacy;
using UnityEngine;
using Utility;
using Random = System.Random;
using WeaponState = Simulation.Hardware.Weapons.WeaponState;
using Network;
using Simulation.Audio;

internal interface IStatusQuery
{
    int GetStatusCount();
	
	bool IsConnected();
	
	bool IsAuthenticated();
}
