/// <summary>
/// CubeDefinition casts its stored int here, so None is 0, All 1 and Hidden 2.
/// </summary>
internal enum BuildVisibility
{
	None,
	All,
	Hidden
}
