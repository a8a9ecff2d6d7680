/*
 * Value pair linking a view Transform with a Material.
 */
using UnityEngine;

internal struct ViewMaterialPair
{
    public Transform ViewTransform;

    public Material ViewMaterial;
}
