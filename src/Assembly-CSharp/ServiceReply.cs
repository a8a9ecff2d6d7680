/// <summary>
/// Holds no fields or methods; an instance carries no state.
/// </summary>
internal sealed class ServiceReply
{
}
