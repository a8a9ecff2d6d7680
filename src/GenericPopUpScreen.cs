/*
 * A GUI state that shows and hides the review view through ReviewPromptController, and counts as
 * active while that controller reports the review open.
 */
using Svelto.IoC;

// The generic popup screen, which shows the review request.
internal sealed class GenericPopUpScreen : IGuiState
{
	[Inject]
	internal ReviewPromptController Review { private get; set; }

	public GuiScreens GetScreen() { return GuiScreens.GenericPopUp; }
	public TopBarStyle GetTopBarStyle() { return TopBarStyle.SameAsPrevious; }
	/// <summary>
	/// Only Escape shortcuts apply while this screen is shown.
	/// </summary>
	public ShortCutMode GetShortCutMode() { return ShortCutMode.OnlyEsc; }
	public bool IsTopBarVisible() { return false; }
	public bool IsPanelOpen() { return false; }
	public bool IsMenuOpen() { return false; }
	public CursorMode GetCursorMode() { return CursorMode.Default; }
	/// <summary>
	/// Ignores input blocking: the call does nothing.
	/// </summary>
	public void SetInputBlocked(bool blocked) { }
	public bool IsActive() { return Review.IsReviewOpen(); }

	public ScreenResult OnShow()
	{
		Review.ShowReviewView();
		return ScreenResult.None;
	}

	public bool OnHide()
	{
		Review.HideReviewView();
		return true;
	}
}
