// A screen other GUI anchors itself to.
internal interface IAnchorUISource
{
}
