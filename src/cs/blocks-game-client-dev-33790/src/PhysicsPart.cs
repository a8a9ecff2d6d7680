internal interface PhysicsPart
{
}
