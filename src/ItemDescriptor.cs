internal interface ItemDescriptor
{
}
