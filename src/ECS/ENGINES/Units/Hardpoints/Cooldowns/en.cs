using UnityEngine;

// A weapon's accuracy settings: base and movement inaccuracy, the rotation thresholds, and how inaccuracy decays and recovers;
// and its accuracy now.
internal sealed class en : MonoBehaviour, IAccuracySettings
{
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
	public float crosshairAccuracyModifier { get; set; }
	public float repeatFiringModifier { get; set; }
	public float movementAccuracyModifier { get; set; }

	public void __nd5fe575d71d9084858095bb2(float value) { baseInaccuracy = value; }

	public void __n1d50a020b52de298d658aa8e(float value) { baseAirInaccuracy = value; }

	public void __n62f1da03a50d2ab7f47f8af7(float value) { movementInaccuracy = value; }

	public void __naee98cf7679892e380b4ffbc(float value) { movementMaxThresholdSpeed = value; }

	public void __n2216c27dc8f01285f8aa0e1d(float value) { gunRotationThresholdSlow = value; }

	public void __nd6526d8dbaac1b8d01faa8d3(float value) { movementInaccuracyDecayTime = value; }

	public void __n9fb4776120b8e13735029d5d(float value) { slowRotationInaccuracyDecayTime = value; }

	public void __n074c39b193d6db82b066daea(float value) { quickRotationInaccuracyDecayTime = value; }

	public void __n39abf6774d14aeb7dbb4e0eb(float value) { movementInaccuracyRecoveryTime = value; }

	public void __n609718f96063938975975f5b(float value) { repeatFireInaccuracyTotalDegrees = value; }

	public void __nd8605c381f297fc26e1d269e(float value) { repeatFireInaccuracyDecayTime = value; }

	public void __ndb4c64d5ddc91be2c4698e7d(float value) { repeatFireInaccuracyRecoveryTime = value; }

	public void __ne79f0d6641151cc9c94e3b0a(float value) { fireInstantAccuracyDecayDegrees = value; }

	public void __n63b6e96d1347ada0124196db(float value) { accuracyNonRecoverTime = value; }

	public void __n7676f6df9a14b7a123adb38e(float value) { accuracyDecayTime = value; }
}
