/*
 * Sets up speedometer HUD handling for a rigidbody, but only when CubeSpeedometer components exist
 * among its children; otherwise Initialize does nothing. Once set up, it builds the HUD object and
 * links that HUD back to this controller and the notifier.
 */
using Svelto.Factories;
using Svelto.Ticker;
using UnityEngine;

internal sealed class SpeedometerHudController : TransitionBase
{
    protected override int GetPriority()
    {
        return 15;
    }

    internal void Initialize(Rigidbody rigidbody, ITicker ticker, IGameObjectFactory gameObjectFactory, ItemNotifier notifier)
    {
        CubeSpeedometer[] speedometers = rigidbody.GetComponentsInChildren<CubeSpeedometer>();
        if (speedometers.Length == 0)
        {
            return;
        }

        // Setup runs before BuildHud, so the HUD receives an already configured controller.
        base.Setup(rigidbody, ticker);
        BuildHud(gameObjectFactory, notifier);
    }

    private void BuildHud(IGameObjectFactory gameObjectFactory, ItemNotifier notifier)
    {
        gameObjectFactory.Build(StringLookup.Get(-1237783268)).GetComponent<SpeedometerHud>().SetSpeedometerManager(this, notifier);
    }
}
