internal interface IRequestPolicy
{
}
