using System;

namespace Mothership
{
	// The social screens' message bus: published social messages and broadcast values go to its listeners.
	internal sealed class MessageBus
	{
		public event Action<SocialMessage> published;
		public event Action<object> broadcast;

		public void Publish(SocialMessage message)
		{
			if (published != null)
				published(message);
		}

		public void Broadcast<T>(T message)
		{
			if (broadcast != null)
				broadcast(message);
		}
	}
}
