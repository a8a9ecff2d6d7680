/*
 * Loads a ServiceReply once and keeps it in a static field shared by every instance. When
 * dependencies are injected, a later instance finds the reply stored and marks itself loaded at
 * once; otherwise it sends a request and becomes loaded in the reply callback.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class StaticDataLoader : IDependenciesInjectedListener
{
	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		if (StaticDataLoader.s_ServiceReply == null)
		{
			this.RetrieveServiceReply();
		}
		else
		{
			this.m_IsLoaded = true;
		}
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get;
		set;
	}

	public bool IsLoaded()
	{
		return this.m_IsLoaded;
	}

	private void OnServiceReplyRetrieved(ServiceReply serviceReply)
	{
		StaticDataLoader.s_ServiceReply = serviceReply;
		this.m_IsLoaded = true;
	}

	private void RetrieveServiceReply()
	{
		// IsLoaded stays false until OnServiceReplyRetrieved runs with the reply.
		this.RequestFactory.Create<IServiceAnswerSink>().SetAnswer(new ServiceAnswer<ServiceReply>(new Action<ServiceReply>(this.OnServiceReplyRetrieved))).Execute();
	}

	private static ServiceReply s_ServiceReply;

	private bool m_IsLoaded;
}
