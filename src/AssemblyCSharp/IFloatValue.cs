/// <summary>
/// Contract with a getter and a setter for one float value.
/// </summary>
internal interface IFloatValue
{
    float GetFloatValue();

    void SetFloatValue(float value);
}
