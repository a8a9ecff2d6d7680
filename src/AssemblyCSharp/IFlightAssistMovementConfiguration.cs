using Services.Web.SnapNet;

internal interface IFloatProperty
{
    float GetFloat();

    void SetFloat(float value);
}
