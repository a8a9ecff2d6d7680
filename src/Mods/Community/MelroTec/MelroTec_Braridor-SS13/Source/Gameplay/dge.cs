internal interface dge
{
}
