/*
 * Entity node bundling a player's anchor part, state and profile components.
 */
using Svelto.ECS;

internal sealed class PlayerEntityNode2 : NodeWithID
{
    public AnchorPart playerData;
    public IPlayerStateComponent playerState;
    public IPlayerProfileComponent playerProfile;
}
