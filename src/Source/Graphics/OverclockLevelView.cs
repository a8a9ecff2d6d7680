/*
 * A Unity view that binds to an injected OverclockLevelPresenter in Start and unbinds in
 * OnDestroy. Its public methods switch it from spectator to active mode and write the level and
 * cycle labels.
 */
using Svelto.IoC;
using UnityEngine;

// The overclock HUD: the local player's overclock level and the clock cycles gathered toward the next one.
internal sealed class OverclockLevelView : MonoBehaviour
{
    public GameObject activeMode;
    public GameObject spectatorMode;
    public UILabel levelLabel;
    public UILabel cyclesLabel;

    [Inject]
    internal OverclockLevelPresenter Presenter { private get; set; }

    void Start()
    {
        Presenter.Bind(this);
    }

    void OnDestroy()
    {
        Presenter.Unbind(this);
    }

    public void SwitchToActiveMode()
    {
        activeMode.SetActive(true);
        spectatorMode.SetActive(false);
    }

    /// <summary>
    /// Shows clocks over the floored target, so 3 and 12.7 give "3/12".
    /// </summary>
    public void UpdateClockCycles(int clocks, float cyclesToReachNextLevel)
    {
        cyclesLabel.text = clocks + "/" + Mathf.FloorToInt(cyclesToReachNextLevel);
    }

    public void LevelUp(uint level)
    {
        levelLabel.text = level.ToString();
    }

    /// <summary>
    /// Unlike LevelUp, this also clears the cycle label to "0".
    /// </summary>
    public void Reset(uint level)
    {
        levelLabel.text = level.ToString();
        cyclesLabel.text = "0";
    }
}
