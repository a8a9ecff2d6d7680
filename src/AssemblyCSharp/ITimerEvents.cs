/*
 * Contract that takes a uint timer id and manages two separate sets of float progress listeners,
 * first and second, each added and removed on its own.
 */
using System;
using UnityEngine;
using Svelto.ECS.Legacy;
internal interface ITimerEvents
{    
    void SetTimerId(uint timerId);
	
	void AddFirstProgressListener(Action<float> listener);
	
	void RemoveFirstProgressListener(Action<float> listener);
	
	void AddSecondProgressListener(Action<float> listener);
	
	void RemoveSecondProgressListener(Action<float> listener);
}
