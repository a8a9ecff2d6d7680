internal interface AmmoPart
{
}
