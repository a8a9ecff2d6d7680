internal interface abo
{
}
