internal interface bw
{
}
