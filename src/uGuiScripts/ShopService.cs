// The in-battle shop: whether it can be opened.
internal sealed class ShopService
{
	/// <summary>
	/// Starts true, so the shop can open until something clears this.
	/// </summary>
	public bool canOpen = true;
}
