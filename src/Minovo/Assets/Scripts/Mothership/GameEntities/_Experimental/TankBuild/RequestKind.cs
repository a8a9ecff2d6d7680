internal enum RequestKind
{
}
