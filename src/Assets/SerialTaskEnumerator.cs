/*
 * Two helpers for Svelto tasks. SerialTaskEnumerator forwards Current and MoveNext to an inner
 * enumerator, running plain enumerators through a one-slot SerialTaskCollection that SetInner
 * reuses. SpriteAtlasCommand stores two textures and their rect maps through Configure, then
 * passes them to a builder and afterwards to a packer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Command;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

internal sealed class SerialTaskEnumerator : IEnumerator
{
    IEnumerator _internalEnumerator;
    SerialTaskCollection _internalTask;

    public SerialTaskEnumerator(IEnumerator enumerator) : this()
    {
        // Pausable tasks and task wrappers are rejected with an ArgumentException before any inner
        // enumerator is set.
        if (enumerator is PausableTask || enumerator is TaskWrapper)
            throw new ArgumentException(StringLookup.Get(-1237788599));

        SetInner(enumerator);
    }

    /// <summary>
    /// Leaves the inner enumerator null, so SetInner must be called before MoveNext or Current.
    /// </summary>
    public SerialTaskEnumerator()
    {
        _internalTask = new SerialTaskCollection(1);
    }

    #region IEnumerator Impl

    public object Current
    {
        get { return _internalEnumerator.Current; }
    }

    public bool MoveNext()
    {
        return _internalEnumerator.MoveNext();
    }

    public void Reset()
    {
        throw new NotSupportedException();
    }

    #endregion

    public void SetInner(IEnumerator enumerator)
    {
        var wrapper = enumerator as SerialTaskEnumerator;

        // Another SerialTaskEnumerator is used as is, without an extra collection layer. Anything
        // else replaces the collection's only entry.
        if (wrapper != null)
            _internalEnumerator = enumerator;

        else
        {
            _internalTask.Reset();
            _internalTask.Add(enumerator);
            _internalEnumerator = _internalTask;
        }
    }
}

internal class SpriteAtlasCommand : ICommand
{
    protected Texture2D AtlasTexture;
    protected IDictionary<string, Rect> AtlasRects;
    protected Texture2D OverlayTexture;
    protected IDictionary<string, Rect> OverlayRects;

    #region Svelto Injected

    [Inject]
    internal AtlasBuilderService AtlasBuilder { private get; set; }

    [Inject]
    internal AtlasPackerService AtlasPacker { private get; set; }

    #endregion

    /// <summary>
    /// Returns this so configuration and execution can be chained. Execute relies on Configure
    /// having been called first.
    /// </summary>
    public ICommand Configure(Texture2D atlasTexture, IDictionary<string, Rect> atlasRects,
                           Texture2D overlayTexture, IDictionary<string, Rect> overlayRects)
    {
        this.AtlasTexture = atlasTexture;
        this.AtlasRects = atlasRects;
        this.OverlayTexture = overlayTexture;
        this.OverlayRects = overlayRects;

        return this;
    }

    public virtual void Execute()
    {
        // The builder runs before the packer, and both receive the same four values.
        AtlasBuilder.Build(AtlasTexture, AtlasRects, OverlayTexture, OverlayRects);
        AtlasPacker.Pack(AtlasTexture, AtlasRects, OverlayTexture, OverlayRects);
    }
}
