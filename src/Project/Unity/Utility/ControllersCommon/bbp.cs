using UnityEngine;

// A weapon's barrels: its fire locators and the one that fires next.
internal interface bbp
{
	Transform[] __ne87fd9b7a11fc5d3633944ac();

	int __n7bfb9b5efbb0e381c1ce4f48();
}
