internal interface ConfigData
{
}
