/// <summary>
/// Has no members; implementing it adds only the type itself.
/// </summary>
internal interface PhysicsPart
{
}
