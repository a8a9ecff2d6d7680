using System.Collections.Generic;

sealed class InputMaskState : dau
{
    bool _inputDisabled;

    Dictionary<EditingInputAxis, bool> _editingInputStates = new Dictionary<EditingInputAxis, bool>();
    Dictionary<InputMask.BuildModeInputActions, bool> _buildModeInputStates = new Dictionary<InputMask.BuildModeInputActions, bool>();
    Dictionary<InputMask.GUIShortcutInputAxis, bool> _guiShortcutInputStates = new Dictionary<InputMask.GUIShortcutInputAxis, bool>();
    Dictionary<InputMask.WorldSwitchingInputAxis, bool> _worldSwitchingInputStates = new Dictionary<InputMask.WorldSwitchingInputAxis, bool>();
    Dictionary<InputMask.SimulationInputAction, bool> _waitingInputStates = new Dictionary<InputMask.SimulationInputAction, bool>();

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
                return GetState<InputMask.SimulationInputAction>((InputMask.SimulationInputAction) actionIndex, _waitingInputStates);
        }

        return true;
    }

    bool GetState<T>(T action, Dictionary<T, bool> dictionary)
    {
        if (_inputDisabled && dictionary.ContainsKey(action) == false)
            return false;

        return dictionary.ContainsKey(action)? dictionary[action] : true;
    }

    public void Disable(InputMask.UserInputCategory category, int actionIndex)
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
                _waitingInputStates[(InputMask.SimulationInputAction)actionIndex] = false;
                break;
        }
    }

    public void Enable(InputMask.UserInputCategory category, int actionIndex)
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
                _waitingInputStates[(InputMask.SimulationInputAction) actionIndex] = true;
                break;
        }
    }

    public void SetBlocked(bool isInputDisabled)
    {
        _inputDisabled = isInputDisabled;
    }

    public void __n55a209181676e03740337cd3(bool rejectByDefault)
    {
        SetBlocked(rejectByDefault);
    }

    public void __n1f5c1dcd0fa559c928e1150b(InputMask.UserInputCategory category, int actionIndex)
    {
        Enable(category, actionIndex);
    }

    public void __nc22e2c8eb80954c740cc6b44(InputMask.UserInputCategory category, int actionIndex)
    {
        Disable(category, actionIndex);
    }
}
