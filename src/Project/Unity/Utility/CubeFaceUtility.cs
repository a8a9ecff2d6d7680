/*
 * Helpers for cube placement. They convert between CubeFace values, integer directions and float
 * vectors, compute bounding boxes and centres of transform sets, give comparison functions for
 * sorting by position or hit distance, and find a neighbour's grid position from a face and size.
 * The vector-to-face conversions test the up, forward and right axes in that order with a 0.95 dot
 * threshold.
 */
using System;
using Svelto.DataStructures;
using UnityEngine;

static class CubeFaceUtility
{
    public static Int3 FaceToDirection(CubeFace face)
    {
        switch (face)
        {
            case CubeFace.Up:
                return Int3.up;
            case CubeFace.Down:
                return Int3.down;
            case CubeFace.Front:
                return Int3.forward;
            case CubeFace.Back:
                return Int3.back;
            case CubeFace.Right:
                return Int3.right;
            case CubeFace.Left:
                return Int3.left;
            default:
                // Any value other than the six faces, such as Other, throws.
                throw new Exception(StringLookup.Get(-1237762743));
        }
    }

    public static CubeFace VectorToFace(Vector3 direction)
    {
        // Unity's normalized gives zero for a zero or tiny vector, so every dot is 0 and the
        // method ends in the exception.
        Vector3 normalized = direction.normalized;
        float dot = Vector3.Dot(normalized, Vector3.up);
        // A dot of 0.95 means within about 18.2° of the axis. Because up is tested first, a vector
        // near up wins even if it is also close to another axis.
        if (dot > 0.95f)
        {
            return CubeFace.Up;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Down;
        }
        // Example: (0.1, 0, 1) normalizes to about (0.0995, 0, 0.995). Its dot with up is 0 and
        // with forward 0.995, so it maps to Front.
        dot = Vector3.Dot(normalized, Vector3.forward);
        if (dot > 0.95f)
        {
            return CubeFace.Front;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Back;
        }
        dot = Vector3.Dot(normalized, Vector3.right);
        if (dot > 0.95f)
        {
            return CubeFace.Right;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Left;
        }
        // Reached when no axis is within the threshold. For example, (1, 1, 0) gives a dot of
        // about 0.707 with both up and right.
        throw new Exception(StringLookup.Get(-1237762922));
    }

    public static CubeFace DirectionToFace(Int3 direction)
    {
        // Only exact unit directions match, so (0, 2, 0) throws.
        if (direction == Int3.back)
        {
            return CubeFace.Back;
        }
        if (direction == Int3.forward)
        {
            return CubeFace.Front;
        }
        if (direction == Int3.left)
        {
            return CubeFace.Left;
        }
        if (direction == Int3.right)
        {
            return CubeFace.Right;
        }
        if (direction == Int3.up)
        {
            return CubeFace.Up;
        }
        if (direction == Int3.down)
        {
            return CubeFace.Down;
        }
        throw new Exception(StringLookup.Get(-1237762922));
    }

    public static CubeFace VectorToFaceOrOther(Vector3 direction)
    {
        Vector3 normalized = direction.normalized;
        float dot = Vector3.Dot(normalized, Vector3.up);
        if (dot > 0.95f)
        {
            return CubeFace.Up;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Down;
        }
        dot = Vector3.Dot(normalized, Vector3.forward);
        if (dot > 0.95f)
        {
            return CubeFace.Front;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Back;
        }
        dot = Vector3.Dot(normalized, Vector3.right);
        if (dot > 0.95f)
        {
            return CubeFace.Right;
        }
        if (dot < -0.95f)
        {
            return CubeFace.Left;
        }
        // The same tests as VectorToFace, but an unmatched direction returns Other instead of
        // throwing.
        return CubeFace.Other;
    }

    public static Vector3 GetBoundsCenter(out Vector3 min, FasterList<Transform> transforms)
    {
        Vector3[] bounds = GetBounds(transforms);
        min = bounds[0];
        // The centre is (min + max + 1) / 2, with the max extended one unit per axis. For example,
        // min (0,0,0) and max (2,0,0) give (1.5, 0.5, 0.5).
        return (min + bounds[1] + Vector3.one) * 0.5f;
    }

    public static Vector3[] GetBounds(Transform[] transforms)
    {
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        // An empty array leaves min and max at the origin.
        if (transforms.Length > 0)
        {
            min = max = transforms[0].position;
        }
        foreach (Transform transform in transforms)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                // Each axis is handled separately, so min and max can take their coordinates from
                // different transforms.
                if (transform.position[axis] < min[axis])
                {
                    min[axis] = transform.position[axis];
                }
                if (transform.position[axis] > max[axis])
                {
                    max[axis] = transform.position[axis];
                }
            }
        }
        return new Vector3[] { min, max };
    }

    /// <summary>
    /// The same as the array overload, for a FasterList.
    /// </summary>
    public static Vector3[] GetBounds(FasterList<Transform> transforms)
    {
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        if (transforms.Count > 0)
        {
            min = max = transforms[0].position;
        }
        foreach (Transform transform in transforms)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (transform.position[axis] < min[axis])
                {
                    min[axis] = transform.position[axis];
                }
                if (transform.position[axis] > max[axis])
                {
                    max[axis] = transform.position[axis];
                }
            }
        }
        return new Vector3[] { min, max };
    }

    public static int CompareByPosition(Transform first, Transform second)
    {
        Vector3 firstPosition = first.position;
        Vector3 secondPosition = second.position;
        // Compares x first, then y, then z. For example, (1,5,0) against (1,2,9) is decided on y
        // and returns 1. It returns 0 only when all three components are exactly equal.
        for (int axis = 0; axis < 3; axis++)
        {
            if (firstPosition[axis] < secondPosition[axis])
            {
                return -1;
            }
            if (firstPosition[axis] > secondPosition[axis])
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// The same order as CompareByPosition, read from each component's transform.
    /// </summary>
    public static int CompareComponentsByPosition<T>(T first, T second) where T : Component
    {
        Vector3 firstPosition = first.transform.position;
        Vector3 secondPosition = second.transform.position;
        for (int axis = 0; axis < 3; axis++)
        {
            if (firstPosition[axis] < secondPosition[axis])
            {
                return -1;
            }
            if (firstPosition[axis] > secondPosition[axis])
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sorts hits nearest first. Equal distances return 0.
    /// </summary>
    public static int CompareByDistance(RaycastHit first, RaycastHit second)
    {
        if (first.distance < second.distance)
        {
            return -1;
        }
        if (first.distance > second.distance)
        {
            return 1;
        }
        return 0;
    }

    internal static ChunkDamageEntry GetBlockData(Byte3 position, GridService grid)
    {
        return grid.GetCell(position).GetEntry();
    }

    public static Byte3 GetNeighbourPosition(CubeFace face, int size, Byte3 position)
    {
        Vector3 direction = FaceToDirection(face).ToVector3();
        // The face's unit direction is scaled by the neighbour distance for the size. For example,
        // Up gives (0, d, 0), which is added to the position.
        Vector3 offset = PlacedItem.NeighbourDistance(size) * direction;
        return position + new Byte3(offset);
    }
}
