using UnityEngine;

// The login scene's pause menu, which Esc opens.
internal class SetupSplashScreenPauseMenu : MonoBehaviour
{
	public GameObject menu;

	/// <summary>
	/// Only opens the menu; nothing here closes it.
	/// </summary>
	public void Enable()
	{
		menu.SetActive(true);
	}
}
