internal interface ISessionBootstrapper
{
}
