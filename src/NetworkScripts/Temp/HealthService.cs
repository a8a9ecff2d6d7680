internal class HealthService
{
}
