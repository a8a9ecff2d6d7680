/// <summary>
/// An enum with no named members; only cast integers can fill it.
/// </summary>
internal enum RequestKind
{
}
