/// <summary>
/// Read-only contract for a float minimum charge requirement, an int shot count and a float charge
/// budget.
/// </summary>
internal interface IWeaponMetrics
{
    float GetMinimumChargeRequirement();

    int GetShotCount();

    float GetChargeBudget();
}
