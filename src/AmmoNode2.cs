/*
 * Svelto ECS node that carries one entity's AmmoData for the engines that accept this node type.
 */
using Svelto.ECS;

sealed class AmmoNode2 : NodeWithID
{
    public AmmoData Ammo;
}
