/*
 * Entity node declaring nothing beyond what NodeWithID itself provides.
 */
using Svelto.ECS;

internal sealed class cbb : NodeWithID
{
}
