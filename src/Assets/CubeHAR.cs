using Fabric;
using Svelto.IoC;
using UnityEngine;

// A HAR cube: it joins the CubeActivator's formation, shows its armed effect while armed, and a release pushes its machine along the machine's up axis with the charge built up.
internal sealed class CubeHAR : MonoBehaviour
{
	public int level = 1;
	public float force = 10f;
	public GameObject armedEffect;
	public string fireSound;
	public bool applyForces;
	internal Rigidbody RB;
	internal Transform cacheRBT;
	/// <summary>
	/// -1 means no charge is running; Deactivate resets it, so a release after disarming adds
	/// nothing.
	/// </summary>
	float _chargeStart = -1f;

	[Inject]
	internal CubeActivator Activator { private get; set; }

	void Start()
	{
		RB = SceneUtilities.FindParentRigidbody(transform);
		cacheRBT = RB.transform;
		Activator.RegisterCube(this);
	}

	void OnDestroy()
	{
		Activator.UnregisterCube(this);
	}

	public void Activate()
	{
		armedEffect.SetActive(true);
	}

	public void Deactivate()
	{
		armedEffect.SetActive(false);
		_chargeStart = -1f;
	}

	public void StartCharge()
	{
		_chargeStart = Time.time;
	}

	public void ApplyForces(bool applyForce)
	{
		// Velocity gained grows with hold time: force 10 held 0.5 s adds 5 along the machine's up
		// axis.
		if (applyForce && applyForces && _chargeStart >= 0f)
			RB.velocity += cacheRBT.up * (force * (Time.time - _chargeStart));
	}

	public void FireSFX(bool applyForce)
	{
		if (applyForce)
			EventManager.Instance.PostEvent(fireSound, EventAction.PlaySound, null, gameObject);
	}
}
