/*
 * Searches a GameObject's hierarchy: FindChildByName returns the first descendant with the given
 * name, never the parent itself, or null if none matches; GetAllComponents appends every component
 * of a type, including the parent's and inactive ones.
 */
using System.Collections.Generic;
using UnityEngine;

static partial class SceneUtilities
{
    public static GameObject FindChildByName(GameObject parent, string childName, bool includeInactive)
    {
        foreach (Transform child in parent.GetComponentsInChildren<Transform>(includeInactive))
        {
            if (child != parent.transform && child.name == childName)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    public static void GetAllComponents<T>(GameObject parent, ref List<T> components) where T : Component
    {
        components.AddRange(parent.GetComponentsInChildren<T>(true));
    }
}
