/*
 * A Unity component whose inspector fields describe the chaingun crosshair: its state objects,
 * rotating part and speed, two sprites and a blur threshold.
 */
using System;
using UnityEngine;

internal sealed class CrosshairWidget : MonoBehaviour
{
	public ChaingunCrosshairInfo chaingunCrosshairInfo;
}

[Serializable]
internal sealed class ChaingunCrosshairInfo
{
	public GameObject Default;
	public GameObject Damage;
	public GameObject ShieldHit;
	public GameObject NoFire;
	public Transform rotatingPart;
	public float rotationSpeed;
	public UISprite blurredSprite;
	public UISprite baseSprite;
	public float blurMaxThreshold;
}
