using UnityEngine;

// The overlay without Steam: the page opens in the player's browser while the overlay object stays up to say so.
internal sealed class LoginOverlay : ILoginOverlay
{
	readonly GameObject _overlay;

	public LoginOverlay(GameObject overlay)
	{
		_overlay = overlay;
		_overlay.SetActive(false);
	}

	void apm.__n0f6f47e5b5266c6f8236fa63(string url)
	{
		_overlay.SetActive(true);
		Application.OpenURL(url);
	}

	void apm.__n08f0fd0921899bb4101b3925()
	{
		_overlay.SetActive(false);
	}

	bool apm.__nc042e04fc6a069052371373e()
	{
		return _overlay.activeSelf;
	}
}
