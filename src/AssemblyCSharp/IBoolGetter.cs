/// <summary>
/// Contract with one method that returns a boolean value.
/// </summary>
internal interface IBoolGetter
{
    bool GetBool();
}
