internal interface avs
{
}
