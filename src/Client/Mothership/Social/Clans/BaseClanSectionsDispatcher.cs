using Mothership;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.IoC;

// Base of the clan screen's section presenters: the section view they drive, its messages, and the social bus.
internal abstract class BaseClanSectionsDispatcher : BaseSocialViewDispatcher
{
	[Inject] internal MessageBus SocialBus { get; set; }

	protected ClanSectionViewBase ParentView { get; private set; }

	public abstract ClanSectionType GetClanSectionType();

	public abstract void Initialize();

	public abstract void OnClanViewReady(ClanSectionViewBase dispatcherView);

	public abstract void SaveState();

	public abstract void RestoreState();

	public abstract void HandleSocialMessage(SocialMessage evt);

	public abstract void HandleGenericMessage(GenericComponentMessage message);

	// Joins the presenter to its section view, built by the GUI.
	public void SetView(ClanSectionViewBase view)
	{
		ParentView = view;
		view.InjectController(this);
		OnClanViewReady(view);
	}

	protected void DispatchGenericMessage(GenericComponentMessage message)
	{
		ParentView.DispatchGenericMessage(message);
	}
}
