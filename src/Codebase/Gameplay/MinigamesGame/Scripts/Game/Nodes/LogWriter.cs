/// <summary>
/// An internal interface with no members; implementers need provide nothing.
/// </summary>
internal interface LogWriter
{
}
