using UnityEngine;

// Marks the root GameObject of a placed cube.
internal sealed class CubeInstance : MonoBehaviour
{
}
