internal interface aer
{
}
