using Svelto.IoC;
using UnityEngine;

// The bundle award screen: Show puts the text of what was awarded on its dialog, which is up while the screen is shown.
internal sealed class ResultsScreenController : IGuiState
{
	public ResultsDialog Dialog;

	/// <summary>
	/// Needs Dialog, which ResultsDialog sets when its dependencies are injected.
	/// </summary>
	public void Show(string text)
	{
		Dialog.text.text = text;
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.BundleAwardDialog;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.NoKeyboardInputAllowed;
	}

	public bool IsTopBarVisible()
	{
		return false;
	}

	/// <summary>
	/// The panel counts as open exactly while the dialog's own object is active (activeSelf, not
	/// activeInHierarchy).
	/// </summary>
	public bool IsPanelOpen()
	{
		return IsActive();
	}

	public bool IsMenuOpen()
	{
		return false;
	}

	public CursorMode GetCursorMode()
	{
		return CursorMode.Default;
	}

	public ScreenResult OnShow()
	{
		Dialog.gameObject.SetActive(true);
		return ScreenResult.None;
	}

	public bool OnHide()
	{
		Dialog.gameObject.SetActive(false);
		return true;
	}

	public void SetInputBlocked(bool blocked)
	{
	}

	public bool IsActive()
	{
		return Dialog.gameObject.activeSelf;
	}
}

// The main scene's bundle award dialog: the text of what was awarded, and the Submit button that goes on.
internal sealed class ResultsDialog : MonoBehaviour, IDependenciesInjectedListener
{
	public UILabel text;
	public UIButton Submit;

	[Inject] internal ResultsScreenController Controller { private get; set; }

	/// <summary>
	/// Hands this dialog to the controller, which reaches it only through this.
	/// </summary>
	public void OnDependenciesInjected()
	{
		Controller.Dialog = this;
	}
}
