// Base of the presenters of the social screen's sections: the social screen hands them the messages sent on its bus.
internal abstract class BaseSocialViewDispatcher
{
	public abstract void HandleMessage(object message);
}
