internal class Provider
{
}
