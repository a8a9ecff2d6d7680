internal interface IPresenterView
{
}
