/*
 * Keeps the selected cube types in a set and reports every SetSelected call through
 * SelectionChanged.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;

internal sealed class CubeTypeSelection
{
    public Action<CubeTypeID, bool> SelectionChanged;

    // Dependencies
    ICubeTypeRepository _cubeService;

    /// <summary>
    /// A set, so selecting a type twice or deselecting an unselected one leaves the set unchanged.
    /// </summary>
    HashSet<CubeTypeID> _selectedCubeTypes = new HashSet<CubeTypeID>();

    [Inject]
    internal ICubeTypeRepository CubeService { private get { return _cubeService; } set { _cubeService = value; } }

    public bool IsSelected(CubeTypeID cubeId)
    {
        return _selectedCubeTypes.Contains(cubeId);
    }

    public void SetSelected(CubeTypeID cubeId, bool isSelected)
    {
        if (isSelected)
        {
            this._selectedCubeTypes.Add(cubeId);
        }
        else
        {
            this._selectedCubeTypes.Remove(cubeId);
        }
        // Fires even when the set did not change; it is invoked without a null check, so a handler
        // must be attached first.
        SelectionChanged(cubeId, isSelected);
    }
}
