/// <summary>
/// Empty interface that declares no members for implementers to provide.
/// </summary>
internal interface ChatModel
{
}
