/*
 * Stores a collider's size and its position relative to the cube transform that
 * SceneUtilities.FindParentCubeTransform returns for it, both set once at construction and read
 * through Size and Offset.
 */
using UnityEngine;

internal sealed class ColliderBounds : ColliderShape
{
    private Vector3 _size;

    private Vector3 _offset;

    public ColliderBounds(Collider collider)
    {
        Transform colliderTransform = collider.GetComponent<Transform>();
        Transform cubeTransform = SceneUtilities.FindParentCubeTransform(colliderTransform);
        Vector3 size = colliderTransform.rotation * collider.bounds.size;
        // Rotating can flip signs, e.g. a 90° turn about Y maps size (2,1,4) to (4,1,-2), so each
        // axis is made positive.
        for (int axis = 0; axis < 3; axis++)
        {
            size[axis] = Mathf.Abs(size[axis]);
        }
        SetSize(size);
        SetOffset(colliderTransform.position - cubeTransform.position);
    }

    public Vector3 Size()
    {
        return _size;
    }

    private void SetSize(Vector3 size)
    {
        _size = size;
    }

    public Vector3 Offset()
    {
        return _offset;
    }

    private void SetOffset(Vector3 offset)
    {
        _offset = offset;
    }
}
