internal interface qo
{
}
