internal class NotifierService
{
}
