using UnityEngine;

// The HUD speedometer: shows the speed its manager follows, in whole units per second.
internal sealed class SpeedometerHud : MonoBehaviour
{
    public UILabel speedLabel;
    private SpeedometerHudController _manager;

    public void SetSpeedometerManager(SpeedometerHudController manager, ItemNotifier notifier)
    {
        _manager = manager;
    }

    void Update()
    {
        if (_manager != null)
        {
            speedLabel.text = Mathf.RoundToInt(_manager.speed).ToString();
        }
    }
}
