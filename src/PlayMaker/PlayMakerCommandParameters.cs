/*
 * Inputs wrapped for lookup by type; adds nothing to PlayMakerInputs.
 */
namespace PlayMaker
{
	internal sealed class PlayMakerCommandParameters : PlayMakerInputs
	{
		public PlayMakerCommandParameters(object[] inputs) : base(inputs)
		{
		}
	}
}
