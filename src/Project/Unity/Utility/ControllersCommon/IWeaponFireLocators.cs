using UnityEngine;

// A weapon's barrels: its fire locators and the one that fires next.
internal interface IWeaponFireLocators
{
	Transform[] GetFireLocators();

	/// <summary>
	/// An index into the array that GetFireLocators returns.
	/// </summary>
	int GetCurrentFireLocator();
}
