using Svelto.IoC;
using UnityEngine;

// The avatar selection screen: the preset avatar buttons, the custom avatar button in its three looks (uploaded, not
// uploaded with premium, not uploaded without), the previews, and the upload and buy-premium buttons. Its buttons' input
// goes to the presenter.
internal sealed class AvatarSelectionView : MonoBehaviour, IDependenciesInjectedListener
{
	public GameObject[] PresetAvatarGameObjects;
	/// <summary>
	/// The presenter keeps exactly one of these three custom-avatar looks active.
	/// </summary>
	public GameObject CustomAvatarGameObjectHasUploaded, CustomAvatarGameObjectNotUploadedHasPremium, CustomAvatarGameObjectNotUploadedNoPremium;
	public GameObject UploadButtonGameObject, BuyPremiumButtonGameObject;
	public UITexture[] CustomAvatarPreviewTextures;
	public Texture2D CustomAvatarButtonDefaultTexture, CustomAvatarPreviewDefaultTexture;

	[Inject]
	internal AvatarSelectionPresenter Presenter { private get; set; }

	public void OnDependenciesInjected()
	{
		// Initialize also hides the view until its data has loaded.
		Presenter.Initialize(this);
	}

	// GUI: a button sent its value (a ButtonType, or the index of a preset avatar).
	public void HandleButtonInput(object value)
	{
		Presenter.HandleButtonInput(value);
	}
}
