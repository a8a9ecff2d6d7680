internal interface InputPart
{
}
