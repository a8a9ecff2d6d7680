using UnityEngine;

// The overlay without Steam: the page opens in the player's browser while the overlay object stays up to say so.
internal sealed class LoginOverlay : ILoginOverlay
{
	readonly GameObject _overlay;

	public LoginOverlay(GameObject overlay)
	{
		_overlay = overlay;
		// Starts hidden, so IsOpen is false until a page is opened.
		_overlay.SetActive(false);
	}

	void IWebPageOverlay.OpenPage(string url)
	{
		_overlay.SetActive(true);
		Application.OpenURL(url);
	}

	void IWebPageOverlay.Close()
	{
		_overlay.SetActive(false);
	}

	bool IWebPageOverlay.IsOpen()
	{
		// Checks activeSelf, not activeInHierarchy: the overlay counts as open once it is switched
		// on, even while a parent hides it.
		return _overlay.activeSelf;
	}
}
