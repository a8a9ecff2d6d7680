internal interface abq
{
}
