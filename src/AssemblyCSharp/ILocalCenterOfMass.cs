/*
 * Contract exposing a read-write local center of mass as a Unity Vector3.
 */
using Svelto.DataStructures;

internal interface ILocalCenterOfMass
{
	
	UnityEngine.Vector3 localCOM { get; set; }
	
}
