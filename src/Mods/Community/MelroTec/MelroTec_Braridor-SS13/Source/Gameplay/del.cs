internal interface del
{
}
