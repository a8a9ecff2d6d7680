using System.Collections.Generic;

// The HUD elements that follow the HUD style: each gets the current style when it registers and on every change.
internal sealed class HudStyleRegistry
{
    readonly List<IHudStyleElement> _elements = new List<IHudStyleElement>();
    CursorMode _style;

    public void Register(IHudStyleElement element)
    {
        _elements.Add(element);
        // A new element gets the current style at once. Before any SetStyle, that is CursorMode's
        // default value.
        element.SetStyle(_style);
    }

    public void Unregister(IHudStyleElement element)
    {
        _elements.Remove(element);
    }

    internal void SetStyle(CursorMode style)
    {
        _style = style;
        // Iterates over a copy, so an element can register or unregister during the loop without
        // breaking enumeration.
        foreach (IHudStyleElement element in _elements.ToArray())
        {
            element.SetStyle(style);
        }
    }
}

internal interface IHudStyleElement
{
    void SetStyle(CursorMode style);
}

internal interface IOverclockLevelPresenter
{
}
