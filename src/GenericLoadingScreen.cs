using UnityEngine;

// A loading canvas with its message.
internal class GenericLoadingScreen : MonoBehaviour
{
	public string text;
}
