using UnityEngine;

// The main menu's object: shown and hidden as a whole.
internal class ConfigProvider : MonoBehaviour
{
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
