/*
 * Contract with four getter and setter pairs for float tuning values, numbered first through
 * fourth.
 */
using Simulation;
using UnityEngine;

internal interface IWeaponTuning
{
    float GetFirstTuning();

    void SetFirstTuning(float value);

    float GetSecondTuning();

    void SetSecondTuning(float value);

    float GetThirdTuning();

    void SetThirdTuning(float value);

    float GetFourthTuning();

    void SetFourthTuning(float value);
}
