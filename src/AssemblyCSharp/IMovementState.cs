/*
 * Contract with a getter and a setter for velocity, acceleration, direction and target position,
 * all Vector3, and for speed, a float. Speed is stored on its own and is not derived from velocity
 * by this contract, so callers that set one may need to set the other.
 */
using UnityEngine;
using Svelto.ES.Legacy;
internal interface IMovementState
{
	Vector3 GetVelocity();
	
	void SetVelocity(UnityEngine.Vector3 velocity);
	
	Vector3 GetAcceleration();
	
	void SetAcceleration(UnityEngine.Vector3 acceleration);
	
	Vector3 GetDirection();
	
	void SetDirection(UnityEngine.Vector3 direction);
	
	float GetSpeed();
	
	void SetSpeed(float speed);

	Vector3 GetTargetPosition();

    void SetTargetPosition(UnityEngine.Vector3 targetPosition);
}
