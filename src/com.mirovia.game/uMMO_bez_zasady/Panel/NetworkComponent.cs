internal interface NetworkComponent
{
}
