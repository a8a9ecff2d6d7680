/// <summary>
/// Button kinds; the members take the default values 0 through 4 in order.
/// </summary>
internal enum ButtonType
{
	Confirm,
	Cancel,
	PurchasePremium,
	Upload,
	SelectCustomAvatar
}
