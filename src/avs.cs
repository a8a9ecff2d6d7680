/// <summary>
/// Empty marker interface: it declares no members for implementers to provide.
/// </summary>
internal interface avs
{
}
