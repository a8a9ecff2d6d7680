/*
 * Exposes its members only through explicit IAssistBonusComponent implementations, so callers must
 * go through that interface. The cached dictionary is created once and never replaced.
 */
using System.Collections.Generic;

internal sealed class AssistBonusComponent : Simulation.SinglePlayer.IAssistBonusComponent
{
    private int _myTotalHealth;

    /// <summary>
    /// The getter always returns this same instance, so callers fill and clear it in place.
    /// </summary>
    private Dictionary<int, int> _cachedData = new Dictionary<int, int>();

    Dictionary<int, int> Simulation.SinglePlayer.IAssistBonusComponent.cachedData
    {
        get
        {
            return _cachedData;
        }
    }

    int Simulation.SinglePlayer.IAssistBonusComponent.myTotalHealth
    {
        get
        {
            return _myTotalHealth;
        }
        set
        {
            _myTotalHealth = value;
        }
    }
}
