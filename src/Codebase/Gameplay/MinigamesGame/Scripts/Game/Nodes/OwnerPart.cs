/// <summary>
/// Implementers take a float maximum range through a setter; nothing can be read back through this
/// interface.
/// </summary>
internal interface OwnerPart
{
	float maxRange { set; }
}
