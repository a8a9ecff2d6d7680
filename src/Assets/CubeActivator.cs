/*
 * Decides when a formation of registered cubes is armed, judged by the motion of its highest-level
 * cube. Tick arms the formation once that cube has been still long enough and disarms it
 * otherwise. ActivateCubes and DeactivateCubes are guarded by isActivated, so the sounds start and
 * stop once per change rather than every tick. StartCharge and ReleaseCharge only act while the
 * formation is armed. ReleaseCharge sets the flag that HasFiredSfx reports until ResetSfxFlag
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.Ticker;
using Fabric;
using Object = UnityEngine.Object;

internal sealed class CubeActivator : ITickable
{
	/// <summary>
	/// The registered cube with the highest level. It receives the forces and the charge, and the
	/// looping sounds are posted on it.
	/// </summary>
	CubeHAR currentHAR;
	float _lastTimeMovingDetected;
	private float _MaxTimeToExplode = 5f;
	private bool isMoving;
	private bool isRotating;
	private bool isActivated;

	static Action _onExploseCB;
	List<CubeHAR> mVehicleFormation = new List<CubeHAR>();
	int _currentLevel;

	bool _busyTestingFormation;
	/// <summary>
	/// Starts as an empty delegate, so it can be invoked without a null check even when no listener
	/// is attached.
	/// </summary>
	Action _onBusyTestingFormationStop = ()=>{};
	
	/// <summary>
	/// Synchronized locks on this instance, so concurrent add and remove calls on the combined
	/// delegate are serialized.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddListener(Action action)
	{
		_onBusyTestingFormationStop += action;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveListener(Action action)
	{
		_onBusyTestingFormationStop -= action;
	}

	public void RegisterCube(CubeHAR cube)
	{
		mVehicleFormation.Add(cube);
		
		// The comparison is strictly greater, so among cubes of equal level the first one
		// registered stays current. Registering also restarts the stillness timer.
		if (cube.level > _currentLevel)
		{
			currentHAR = cube;
			_currentLevel = cube.level;
		}
		
		_lastTimeMovingDetected = Time.time;
	}

	public void UnregisterCube(CubeHAR cube)
	{
		// Disarming happens before removal, so the stop sounds go to the current cube and the
		// removed cube is deactivated as well.
		DeactivateCubes();
		mVehicleFormation.Remove(cube);
		
		if (mVehicleFormation.Count > 0)
		{
			UpdateCurrentCube();
		}
		else
		{
			currentHAR = null;
			_currentLevel = 0;
		}
		
		_lastTimeMovingDetected = Time.time;
	}

	void UpdateCurrentCube()
	{
		_currentLevel = 0;
		// Scans upward from level zero with a strict comparison, so the first cube holding the top
		// level wins.
		foreach (var v in mVehicleFormation)
		{
			if (v.level > _currentLevel)
			{
				currentHAR = v;
				_currentLevel = v.level;
			}
		}
	}

	private void ActivateCubes()
	{
		if (!isActivated)
		{
			if (currentHAR != null)
			{
				currentHAR.applyForces = true;
				EventManager.Instance.PostEvent(StringLookup.Get(-1237719684), EventAction.PlaySound, null, currentHAR.gameObject);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237719908), EventAction.PlaySound, null, currentHAR.gameObject);
                
				foreach (var v in mVehicleFormation)
					v.Activate();
			}
		
			isActivated = true;
		}
	}

	public void DeactivateCubes()
	{
		if (isActivated)
		{
			if (currentHAR != null)
			{
				EventManager.Instance.PostEvent(StringLookup.Get(-1237719684), EventAction.StopSound, null, currentHAR.gameObject);
				EventManager.Instance.PostEvent(StringLookup.Get(-1237719908), EventAction.StopSound, null, currentHAR.gameObject);
			}

			foreach (var v in mVehicleFormation)
			{
				v.Deactivate();
				v.applyForces = false;
			}

			isActivated = false;
		}
	}

	public void ReleaseCharge(bool applyForce)
	{
		if (isActivated)
		{
			// Order matters here: forces and effects fire before DeactivateCubes clears
			// applyForces, and the listeners are told last.
			currentHAR.ApplyForces(applyForce);
			
			_busyTestingFormation = true;
			
			foreach (var v in mVehicleFormation)
			{
				v.FireSFX(applyForce);
			}
			
			DeactivateCubes();
			_onBusyTestingFormationStop();
		}
	}
	
	public void StartCharge()
	{
		if (isActivated)
		{
			currentHAR.StartCharge();
		}
	}
	
	public void Tick(float deltaSec)
	{
		if (currentHAR != null)
		{
			// Speeds above 0.5 count as moving and restart the stillness timer, so the elapsed
			// time checked below stays at zero while moving.
			if (currentHAR.RB.velocity.magnitude > 0.5f)
			{
				_lastTimeMovingDetected = Time.time;
				isMoving = true;
			}
			else
			{
				isMoving = false;
			}

			// A dot product above 0.5 means the cube's up axis is within 60 degrees of world up.
			if ( Vector3.Dot(currentHAR.cacheRBT.up, Vector3.up) > 0.5f )
			{
				isRotating = true;
			}
			else
			{
				isRotating = false;
			}
			
			// With the 5 second limit: still for over 5 seconds arms the formation in any pose,
			// and still for over 2 seconds (5 × 0.4) arms it only when tilted past 60 degrees. For
			// example, a cube still for 3 seconds and upright falls through to disarm.
			if (Time.time - _lastTimeMovingDetected > _MaxTimeToExplode && !isMoving)
			{				
				ActivateCubes();
			}
			else if ( Time.time - _lastTimeMovingDetected > _MaxTimeToExplode*0.4f && !isMoving && !isRotating )
			{
				ActivateCubes();
			}
			else
			{
				DeactivateCubes();
			}
		}
	}

	public bool HasFiredSfx()
	{
		return _busyTestingFormation;
	}

	public void ResetSfxFlag()
	{
		_busyTestingFormation = false;
	}
}
