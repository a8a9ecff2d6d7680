internal interface dro
{
}
