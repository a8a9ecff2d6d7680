/*
 * Groups a VisualPart and an AnchorPart on a NodeWithID-derived node.
 */
using Svelto.ECS;

sealed class PieceNode: NodeWithID
{
    public VisualPart Visual;
    public AnchorPart Anchor;

    public PieceNode() { }
}
