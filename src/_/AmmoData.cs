internal interface AmmoData
{
}
