internal interface ny
{
}
