// An overlay that shows the player a page of the game's site over the game: open it on a page, close it, whether it is open.
internal interface IWebPageOverlay
{
	/// <summary>
	/// The page opens in the overlay above the game.
	/// </summary>
	void OpenPage(string url);

	void Close();

	bool IsOpen();
}
