/*
 * Plain holder that ties a UI sprite to a target transform and a Vector3 offset; the constructor
 * copies all three arguments.
 */
using UnityEngine;

sealed class SpriteAnchor
{
    public Transform TargetTransform;
    public UISprite  IconSprite;
    public Vector3   Offset;

    public SpriteAnchor(Transform targetTransform, UISprite iconSprite, Vector3 offset)
    {
        TargetTransform = targetTransform;
        IconSprite = iconSprite;
        Offset = offset;
    }
}
