using System.Collections.Generic;

// The HUD elements that follow the HUD style: each gets the current style when it registers and on every change.
internal sealed class vb
{
    readonly List<bfd> _elements = new List<bfd>();
    CursorMode _style;

    public void __n5c6bafe6792d99bd35a91075(bfd element)
    {
        _elements.Add(element);
        element.SetStyle(_style);
    }

    public void __n0553990dad5bf31f295c7349(bfd element)
    {
        _elements.Remove(element);
    }

    internal void SetStyle(CursorMode style)
    {
        _style = style;
        foreach (bfd element in _elements.ToArray())
        {
            element.SetStyle(style);
        }
    }
}

internal interface bfd
{
    void SetStyle(CursorMode style);
}

internal interface czc
{
}
