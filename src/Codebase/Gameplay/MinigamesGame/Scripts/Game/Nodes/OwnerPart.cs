internal interface OwnerPart
{
}
