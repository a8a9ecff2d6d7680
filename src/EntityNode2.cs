/// <summary>
/// Svelto ECS node with an ID that carries ProfileData and an IDiminishingReturns reference.
/// </summary>
internal sealed class EntityNode2 : Svelto.ECS.NodeWithID
{
    public ProfileData profileData;

    public IDiminishingReturns diminishingReturns;

    public EntityNode2()
    {
    }
}
