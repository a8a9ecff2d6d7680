/*
 * Contract with getter and setter pairs for an int damage value and five float values: protonium
 * and shield damage scales, and second, third and fourth modifiers.
 */
using Svelto.ES.Legacy;

internal interface IStatsModifiers
{
    /// <summary>
    /// Damage is the only integer here; every other pair uses float.
    /// </summary>
    int GetDamage();

    void SetDamage(int value);
    
    float GetProtoniumDamageScale();

    void SetProtoniumDamageScale(float value);

    float GetSecondModifier();

    void SetSecondModifier(float value);

    float GetThirdModifier();

    void SetThirdModifier(float value);

    float GetFourthModifier();

    void SetFourthModifier(float value);

    float GetShieldDamageScale();

    void SetShieldDamageScale(float value);
}
