internal interface HealthComponent
{
}
