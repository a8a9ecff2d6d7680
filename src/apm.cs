// An overlay that shows the player a page of the game's site over the game: open it on a page, close it, whether it is open.
internal interface apm
{
	void __n0f6f47e5b5266c6f8236fa63(string url);

	void __n08f0fd0921899bb4101b3925();

	bool __nc042e04fc6a069052371373e();
}
