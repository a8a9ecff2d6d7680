using UnityEngine;

// Where a machine of the team whose base holds it may spawn.
internal sealed class SpawningPoint : MonoBehaviour
{
}
