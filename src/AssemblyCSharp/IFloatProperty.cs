/*
 * Contract with a getter and a setter for a float mana cost.
 */
using Services.Web.SnapNet;

internal interface IFloatProperty
{
    float GetManaCost();

    void SetManaCost(float value);
}
