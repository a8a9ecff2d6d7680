/*
 * Keeps one map of explicit on or off flags per input category. IsEnabled uses an action's
 * explicit flag when one exists. Otherwise it falls back to a default that is false in
 * reject-by-default mode and true outside it. Categories the switch does not handle always report
 * enabled.
 */
using System.Collections.Generic;

sealed class InputMaskState : IInputMask
{
    bool _rejectByDefault;

    Dictionary<EditingInputAxis, bool> _editingInputStates = new Dictionary<EditingInputAxis, bool>();
    Dictionary<InputMask.BuildModeInputActions, bool> _buildModeInputStates = new Dictionary<InputMask.BuildModeInputActions, bool>();
    Dictionary<InputMask.GUIShortcutInputAxis, bool> _guiShortcutInputStates = new Dictionary<InputMask.GUIShortcutInputAxis, bool>();
    Dictionary<InputMask.WorldSwitchingInputAxis, bool> _worldSwitchingInputStates = new Dictionary<InputMask.WorldSwitchingInputAxis, bool>();
    Dictionary<InputMask.SimulationInputAction, bool> _simulationInputStates = new Dictionary<InputMask.SimulationInputAction, bool>();

    /// <summary>
    /// actionIndex is cast to the category's enum without any range check, so an index with no
    /// named member still works as a dictionary key.
    /// </summary>
    public bool IsEnabled(InputMask.UserInputCategory category, int actionIndex)
    {
        switch (category)
        {
            case InputMask.UserInputCategory.EditingInputAxis:
                return GetState<EditingInputAxis>((EditingInputAxis) actionIndex, _editingInputStates);
            case InputMask.UserInputCategory.BuildModeInputAxis:
                return GetState<InputMask.BuildModeInputActions>((InputMask.BuildModeInputActions) actionIndex, _buildModeInputStates);
            case InputMask.UserInputCategory.GUIShortcutInputAxis:
                return GetState<InputMask.GUIShortcutInputAxis>((InputMask.GUIShortcutInputAxis) actionIndex, _guiShortcutInputStates);
            case InputMask.UserInputCategory.WorldSwitchingInputAxis:
                return GetState<InputMask.WorldSwitchingInputAxis>((InputMask.WorldSwitchingInputAxis) actionIndex, _worldSwitchingInputStates);
            case InputMask.UserInputCategory.SimulationInputAxis:
                return GetState<InputMask.SimulationInputAction>((InputMask.SimulationInputAction) actionIndex, _simulationInputStates);
        }

        // Categories outside the switch return true even in reject-by-default mode.
        return true;
    }

    /// <summary>
    /// Example: with reject-by-default on, an action never set returns false and an explicitly
    /// enabled one returns true. With it off, an action never set returns true. An explicit entry
    /// always decides.
    /// </summary>
    bool GetState<T>(T action, Dictionary<T, bool> dictionary)
    {
        if (_rejectByDefault && dictionary.ContainsKey(action) == false)
            return false;

        return dictionary.ContainsKey(action)? dictionary[action] : true;
    }

    /// <summary>
    /// Entries are only ever written and never removed, so once an action has been enabled or
    /// disabled, the reject-by-default setting no longer applies to it.
    /// </summary>
    public void DisableAction(InputMask.UserInputCategory category, int actionIndex)
    {
        switch (category)
        {
            case InputMask.UserInputCategory.EditingInputAxis:
                _editingInputStates[(EditingInputAxis)actionIndex] = false;
                break;
            case InputMask.UserInputCategory.BuildModeInputAxis:
                _buildModeInputStates[(InputMask.BuildModeInputActions)actionIndex] = false;
                break;
            case InputMask.UserInputCategory.GUIShortcutInputAxis:
                _guiShortcutInputStates[(InputMask.GUIShortcutInputAxis)actionIndex] = false;
                break;
            case InputMask.UserInputCategory.WorldSwitchingInputAxis:
                _worldSwitchingInputStates[(InputMask.WorldSwitchingInputAxis)actionIndex] = false;
                break;
            case InputMask.UserInputCategory.SimulationInputAxis:
                _simulationInputStates[(InputMask.SimulationInputAction)actionIndex] = false;
                break;
        }
    }

    public void EnableAction(InputMask.UserInputCategory category, int actionIndex)
    {
        switch (category)
        {
            case InputMask.UserInputCategory.EditingInputAxis:
                _editingInputStates[(EditingInputAxis)actionIndex] = true;
                break;
            case InputMask.UserInputCategory.BuildModeInputAxis:
                _buildModeInputStates[(InputMask.BuildModeInputActions)actionIndex] = true;
                break;
            case InputMask.UserInputCategory.GUIShortcutInputAxis:
                _guiShortcutInputStates[(InputMask.GUIShortcutInputAxis)actionIndex] = true;
                break;
            case InputMask.UserInputCategory.WorldSwitchingInputAxis:
                _worldSwitchingInputStates[(InputMask.WorldSwitchingInputAxis)actionIndex] = true;
                break;
            case InputMask.UserInputCategory.SimulationInputAxis:
                _simulationInputStates[(InputMask.SimulationInputAction) actionIndex] = true;
                break;
        }
    }

    /// <summary>
    /// Affects only actions without an explicit entry. Existing entries keep their stored state.
    /// </summary>
    public void SetRejectByDefault(bool rejectByDefault)
    {
        _rejectByDefault = rejectByDefault;
    }
}
