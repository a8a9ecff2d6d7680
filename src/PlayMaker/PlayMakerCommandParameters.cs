namespace PlayMaker
{
	internal sealed class PlayMakerCommandParameters : sm
	{
		public PlayMakerCommandParameters(object[] inputs) : base(inputs)
		{
		}
	}
}
