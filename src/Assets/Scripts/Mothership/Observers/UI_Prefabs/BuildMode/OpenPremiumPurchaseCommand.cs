using Svelto.Command;
using UnityEngine;

// Opens the premium shop page; premium comes only once the shop confirms a purchase.
internal sealed class OpenPremiumPurchaseCommand : ICommand
{
	public void Execute()
	{
		// Only opens the page from the string table; nothing here grants premium.
		Application.OpenURL(StringTableBase<StringTable>.Instance.GetString("strPremiumShopUrl"));
	}
}
