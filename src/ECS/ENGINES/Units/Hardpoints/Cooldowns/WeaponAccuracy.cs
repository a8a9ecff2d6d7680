/*
 * Stores a weapon's accuracy tuning in public fields, which the Unity inspector can set and the
 * Set methods overwrite one by one. The current accuracy values are held in auto-properties that
 * other code writes and reads. No computation happens here: each setter assigns one field, and the
 * four properties keep whatever was last assigned.
 */
using UnityEngine;

// A weapon's accuracy settings: base and movement inaccuracy, the rotation thresholds, and how inaccuracy decays and recovers;
// and its accuracy now.
internal sealed class WeaponAccuracy : MonoBehaviour, IAccuracySettings
{
	/// <summary>
	/// Tuning values start at 0 unless the inspector or a setter sets them. Nothing here checks
	/// their range or sign.
	/// </summary>
	public float baseInaccuracy;
	public float baseAirInaccuracy;
	public float movementInaccuracy;
	public float movementMaxThresholdSpeed;
	public float gunRotationThresholdSlow;
	public float movementInaccuracyDecayTime;
	public float slowRotationInaccuracyDecayTime;
	public float quickRotationInaccuracyDecayTime;
	public float movementInaccuracyRecoveryTime;
	public float repeatFireInaccuracyTotalDegrees;
	public float repeatFireInaccuracyDecayTime;
	public float repeatFireInaccuracyRecoveryTime;
	public float fireInstantAccuracyDecayDegrees;
	public float accuracyNonRecoverTime;
	public float accuracyDecayTime;

	// The weapon's accuracy now: the cone its shots spread in, in degrees, and what makes it up.
	public float totalAccuracy { get; set; }
	/// <summary>
	/// These are the parts that make up totalAccuracy, but nothing here combines them, so changing
	/// one leaves totalAccuracy unchanged.
	/// </summary>
	public float crosshairAccuracyModifier { get; set; }
	public float repeatFiringModifier { get; set; }
	public float movementAccuracyModifier { get; set; }

	/// <summary>
	/// Each setter stores its value unchanged, so a zero or negative value is kept as given.
	/// </summary>
	public void SetBaseInaccuracy(float value) { baseInaccuracy = value; }

	public void SetBaseAirInaccuracy(float value) { baseAirInaccuracy = value; }

	public void SetMovementInaccuracy(float value) { movementInaccuracy = value; }

	public void SetMovementMaxThresholdSpeed(float value) { movementMaxThresholdSpeed = value; }

	public void SetGunRotationThresholdSlow(float value) { gunRotationThresholdSlow = value; }

	public void SetMovementInaccuracyDecayTime(float value) { movementInaccuracyDecayTime = value; }

	public void SetSlowRotationInaccuracyDecayTime(float value) { slowRotationInaccuracyDecayTime = value; }

	public void SetQuickRotationInaccuracyDecayTime(float value) { quickRotationInaccuracyDecayTime = value; }

	public void SetMovementInaccuracyRecoveryTime(float value) { movementInaccuracyRecoveryTime = value; }

	public void SetRepeatFireInaccuracyTotalDegrees(float value) { repeatFireInaccuracyTotalDegrees = value; }

	public void SetRepeatFireInaccuracyDecayTime(float value) { repeatFireInaccuracyDecayTime = value; }

	public void SetRepeatFireInaccuracyRecoveryTime(float value) { repeatFireInaccuracyRecoveryTime = value; }

	public void SetFireInstantAccuracyDecayDegrees(float value) { fireInstantAccuracyDecayDegrees = value; }

	public void SetAccuracyNonRecoverTime(float value) { accuracyNonRecoverTime = value; }

	public void SetAccuracyDecayTime(float value) { accuracyDecayTime = value; }
}
