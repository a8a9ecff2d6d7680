namespace Mothership
{
	internal enum SocialMessageType
	{
		DataNeedsRefreshing,
		SingleTabOnTopBackClicked,
		AllInvitationsDealtWith
	}

	// A message between the social screens: what happened, a text and the data that goes with it.
	internal sealed class SocialMessage
	{
		public readonly SocialMessageType messageDispatched;
		public readonly string text;
		public readonly object data;

		public SocialMessage(SocialMessageType messageDispatched, string text, object data)
		{
			this.messageDispatched = messageDispatched;
			this.text = text;
			this.data = data;
		}
	}
}
