internal sealed class AudioService
{
}
