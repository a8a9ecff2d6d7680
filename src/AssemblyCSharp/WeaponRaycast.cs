using UnityEngine;

// On a machine's rigidbody: what the machine's weapons aim along.
internal sealed class WeaponRaycast : MonoBehaviour
{
}
