using Svelto.ES.Legacy;

internal interface IStatsModifiers
{
    int GetIntStat();

    void SetIntStat(int value);
    
    float GetFirstModifier();

    void SetFirstModifier(float value);

    float GetSecondModifier();

    void SetSecondModifier(float value);

    float GetThirdModifier();

    void SetThirdModifier(float value);

    float GetFourthModifier();

    void SetFourthModifier(float value);

    float GetFifthModifier();

    void SetFifthModifier(float value);
}
