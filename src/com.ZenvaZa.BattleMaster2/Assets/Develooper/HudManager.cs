using System;
using Svelto.IoC;

// The garage HUD: its loading bar, ready once the player's robot it shows is loaded, busy until activated; then
// prepared, laid out and shown.
internal sealed class HudManager
{
	[Inject] internal PlayerCharacterService Player { private get; set; }

	internal bool loading, active, laidOut, shown;

	public void SetLoading(bool isLoading)
	{
		loading = isLoading;
	}

	public bool IsReady()
	{
		return Player.IsLoaded();
	}

	public void Activate()
	{
		active = true;
	}

	public bool IsBusy()
	{
		return !active;
	}

	public void Prepare(Action onPrepared)
	{
		Activate();
		onPrepared();
	}

	public void ApplyLayout()
	{
		laidOut = true;
	}

	public void Show()
	{
		shown = true;
	}
}
