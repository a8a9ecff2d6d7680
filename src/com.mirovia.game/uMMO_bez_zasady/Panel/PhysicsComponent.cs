internal interface PhysicsComponent
{
}
