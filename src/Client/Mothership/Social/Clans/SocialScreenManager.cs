using System.Collections.Generic;
using Mothership;
using Svelto.IoC;

// The social screen: the section presenters registered with it get the messages on the social bus (the clan sections
// the social messages too); while the clan tab is closed the clan sections keep their state, and get it back on reopening.
internal sealed class SocialScreenManager : IDependenciesInjectedListener
{
	readonly List<BaseSocialViewDispatcher> dispatchers = new List<BaseSocialViewDispatcher>();

	[Inject] internal MessageBus Bus { private get; set; }

	public void OnDependenciesInjected()
	{
		Bus.published += OnSocialMessage;
		Bus.broadcast += OnMessage;
	}

	public void RegisterDispatchers(List<BaseSocialViewDispatcher> sectionDispatchers)
	{
		dispatchers.AddRange(sectionDispatchers);
	}

	public void OnClanTabActivated()
	{
		foreach (BaseClanSectionsDispatcher section in ClanSections())
			section.RestoreState();
	}

	public void OnClanTabClosed()
	{
		foreach (BaseClanSectionsDispatcher section in ClanSections())
			section.SaveState();
	}

	void OnSocialMessage(SocialMessage message)
	{
		foreach (BaseClanSectionsDispatcher section in ClanSections())
			section.HandleSocialMessage(message);
	}

	void OnMessage(object message)
	{
		foreach (BaseSocialViewDispatcher dispatcher in dispatchers.ToArray())
			dispatcher.HandleMessage(message);
	}

	List<BaseClanSectionsDispatcher> ClanSections()
	{
		List<BaseClanSectionsDispatcher> sections = new List<BaseClanSectionsDispatcher>();
		foreach (BaseSocialViewDispatcher dispatcher in dispatchers)
			if (dispatcher is BaseClanSectionsDispatcher)
				sections.Add((BaseClanSectionsDispatcher)dispatcher);
		return sections;
	}
}
