/*
 * An entity node with only the ID it inherits and no fields.
 */
using Svelto.ECS;

internal sealed class AimNode : NodeWithID
{
}
