// A value a chat view event may carry; nothing reads it here.
internal sealed class bnh
{
}
