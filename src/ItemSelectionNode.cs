/*
 * A Svelto node that carries its entity id and one PowerBar.
 */
using Svelto.ECS;

internal sealed class ItemSelectionNode : NodeWithID
{
	public PowerBar powerBar;
}
