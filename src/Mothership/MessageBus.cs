using System;

namespace Mothership
{
	// The social screens' message bus: published social messages and broadcast values go to its listeners; it is connected
	// once the social client is.
	internal sealed class MessageBus
	{
		public event Action<SocialMessage> published;
		public event Action<object> broadcast;

		public void Publish(SocialMessage message)
		{
			// With no listeners the message is dropped.
			if (published != null)
				published(message);
		}

		// Connects the social client the messages come through.
		public void Connect()
		{
			ServiceLayerCleanup.GetInstance().GetPeer().Connect();
		}

		public bool IsConnected()
		{
			return ServiceLayerCleanup.GetInstance().GetPeer().IsConnected();
		}

		/// <summary>
		/// The message is boxed to object, so listeners must test its type themselves.
		/// </summary>
		public void Broadcast<T>(T message)
		{
			if (broadcast != null)
				broadcast(message);
		}
	}
}
