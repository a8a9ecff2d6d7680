/// <summary>
/// Interface whose implementers answer one yes-or-no question through a parameterless method.
/// </summary>
internal interface aqf
{
	bool __ne60aab86c2b696fc2e011e74();
}
