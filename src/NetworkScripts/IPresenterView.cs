/// <summary>
/// Declares no members, so a type implements it without adding any code.
/// </summary>
internal interface IPresenterView
{
}
