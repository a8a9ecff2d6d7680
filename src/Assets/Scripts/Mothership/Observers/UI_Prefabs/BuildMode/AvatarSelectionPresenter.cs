/*
 * Runs the avatar picker screen. Initialize wires up the view and preset buttons. OnShow, and the
 * timer callback while the view is active, load the player's avatar info and then premium status
 * before the view is revealed. Button input selects a preset or the custom image, or confirms the
 * choice. An image picked from disk is decoded, scaled to 100 by 100, re-encoded as JPG and kept
 * until Confirm uploads it and then saves the avatar info; otherwise the info is saved directly.
 * Initialize must run after injection, because it reads the preset map fetched in
 * OnDependenciesInjected.
 */
using System;
using System.Collections;
using Mothership;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class AvatarSelectionPresenter : IWaitForFrameworkDestruction, IComponent, IDependenciesInjectedListener, IGuiState
{
    AvatarSelectionView view;

    PresetAvatarMap _presetAvatarMap;

    /// <summary>
    /// Set once an image from disk has been loaded; while it is true, Confirm uploads
    /// customAvatarJpgBitmap before saving the avatar info.
    /// </summary>
    bool isCustomAvatarSelectedUnUploaded;
    bool isPremiumUser;
    FileBrowser imageFileBrowser;
    /// <summary>
    /// With isCustomAvatarSelected, this is what Confirm sends; it is 0 whenever the custom avatar
    /// is chosen, because OnCustomAvatarClicked passes 0.
    /// </summary>
    int selectedPresetAvatar;
    bool isCustomAvatarSelected;
    UITexture CustomAvatarUploadedImage;
    GameObject[] allPreviews;
    GameObject CustomAvatarPreviewUploadedSelected;
    /// <summary>
    /// Raised for 0.25 seconds after the file browser returns; HandleButtonInput drops all input
    /// meanwhile.
    /// </summary>
    bool isInputSuppressed;
    /// <summary>
    /// JPG bytes of the last image picked from disk; isCustomAvatarUploaded tests it for non-null.
    /// </summary>
    byte[] customAvatarJpgBitmap;

    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    internal FriendRequestFactory ServiceRequestFactoryBase { private get; set; }

    [Inject]
    internal ShortCutManager ShortcutController { private get; set; }

    [Inject]
    internal ICommandBuilder CommandBuilderService { private get; set; }

    [Inject]
    internal TimeSubscriptionService TimerService { private get; set; }

    [Inject]
    internal BusyService LoadingScreenService { private get; set; }

    [Inject]
    internal IAvatarService AvatarCatalogService { private get; set; }

    [Inject]
    internal IAvatarLoader AvatarLoaderService { private get; set; }

    /// <summary>
    /// Fetches the preset map before Initialize uses it and subscribes OnReconnect to the timer;
    /// OnFrameworkDestroyed removes the same subscription.
    /// </summary>
    public void OnDependenciesInjected()
    {
        _presetAvatarMap = AvatarCatalogService.GetMaps();

        TimerService.AddTimeListener (OnReconnect);
    }

    public void OnFrameworkDestroyed()
    {
        TimerService.RemoveTimeListener (OnReconnect);
    }

    /// <summary>
    /// True once an image has been picked and converted, even before it has been sent to the
    /// server.
    /// </summary>
    bool isCustomAvatarUploaded()
    {
        return customAvatarJpgBitmap != null;
    }

    public void Initialize (AvatarSelectionView viewRef)
    {
        view = viewRef;

        // Hide the view by default
        view.gameObject.SetActive (false);

        // Both lookups need children with exactly these names under the uploaded-avatar object.
        CustomAvatarUploadedImage = view.CustomAvatarGameObjectHasUploaded.transform.Find ("texture").GetComponent<UITexture> ();
        CustomAvatarPreviewUploadedSelected = view.CustomAvatarGameObjectHasUploaded.transform.Find ("border default image").gameObject;
        allPreviews = new GameObject[view.PresetAvatarGameObjects.Length];
        for (int i = 0; i < view.PresetAvatarGameObjects.Length; ++i)
        {
            // Each preset button's highlight border, stored at the same index as its button so
            // SetAvatarSelected can toggle one per index.
            allPreviews[i] = view.PresetAvatarGameObjects[i].transform.Find ("border default image").gameObject;
        }

        // The preset map's entry count drives SetPresetButtonTextures, so the view needs at least
        // that many preset buttons.
        Texture2D[] previewTextures = new Texture2D[_presetAvatarMap.AllEntries.Length];
        for (int i = 0; i < _presetAvatarMap.AllEntries.Length; ++i)
        {
            previewTextures[i] = _presetAvatarMap.AllEntries[i].Texture;
        }

        SetPresetButtonTextures (previewTextures);

        imageFileBrowser = viewRef.GetComponent<FileBrowser>();
    }

    /// <summary>
    /// Returns false at the first null entry; an empty array counts as loaded.
    /// </summary>
    bool IsAllAvatarButtonsLoaded(AvatarSelectionView selectionView)
    {
        for (int i = 0; i < selectionView.PresetAvatarGameObjects.Length; ++i)
        {
            if (selectionView.PresetAvatarGameObjects[i] == null)
            {
                return false;
            }
        }
        return true;
    }

    public void HandleButtonInput(object inVal)
    {
        // Drops every input while the short suppression after the file browser is active.
        if (isInputSuppressed)
        {
            return;
        }
        if (inVal is ButtonType)
        {
            ButtonType button = (ButtonType)inVal;
            switch (button)
            {
                case ButtonType.Confirm:
                    // Confirm sends the current selection and then restores the previous shortcut
                    // mode, as Cancel does.
                    OnConfirmClicked(new AvatarInfo(isCustomAvatarSelected, selectedPresetAvatar));
                    ShortcutController.RestoreShortCutMode();
                    break;
                case ButtonType.Cancel:
                    ShortcutController.RestoreShortCutMode();
                    break;
                case ButtonType.PurchasePremium:
                    OnPurchasePremiumClicked();
                    break;
                case ButtonType.Upload:
                    OnUploadClicked();
                    break;
                case ButtonType.SelectCustomAvatar:
                    OnCustomAvatarClicked();
                    break;
                default:
                    throw new Exception("Unknown Button:" + button);
            }
        }
        else if (inVal is int)
        {
            SetAvatarSelected(false, (int)inVal);
        }
        else
        {
            // Any other type, null included, throws.
            throw new Exception("Unknown val: " + inVal);
        }
    }

    void OnClosed()
    {
        view.gameObject.SetActive (false);
    }

    void OnConfirmClicked(AvatarInfo data)
    {
        // A picked image that has not been sent yet is uploaded first. Only the upload's success
        // callback goes on to SaveAvatarInfo, so a failed upload leaves the avatar info unsaved.
        if (isCustomAvatarSelectedUnUploaded)
        {
            LoadingScreenService.Show ("Sending avatar to server...");
            var request = ServiceRequestFactory.Create<UploadCustomAvatarRequest>();
            request.Inject(customAvatarJpgBitmap);
            request.SetAnswer(new ServiceAnswer(() => OnCustomAvatarUploaded(data), OnServiceRequestFailed)).Execute();
        }
        else
        {
            SaveAvatarInfo(data);
        }
    }

    void OnImageSelectedToUploadFromFileBrowser(string imageFilePath)
    {
        // Puts back this screen's Esc-only mode, replacing the no-keyboard mode set when the
        // browser opened; this runs on both pick and cancel.
        ShortcutController.SetShortCutMode (GetShortCutMode());

        SuppressInputBriefly();

        if (string.IsNullOrEmpty (imageFilePath))
        {
            return; // Cancel clicked
        }

        byte[] imageBytes;
        try
        {
            imageBytes = System.IO.File.ReadAllBytes (imageFilePath);
        }
        catch (Exception e)
        {
            // Read failures are rethrown with the original as inner exception, and the stored
            // bitmap stays unchanged.
            throw new Exception ("IO exception when trying to read file: ", e);
        }
        // LoadImage replaces the 1x1 size with the decoded image's dimensions and returns false
        // for bytes it cannot decode.
        Texture2D avatarTexture = new Texture2D (1, 1, TextureFormat.ARGB32, false);
        if (!avatarTexture.LoadImage (imageBytes))
        {
            throw new Exception ("Failed to load image bytes into texture.");
        }
        // Scales to 100 by 100 and re-encodes as JPG; if the result exceeds 50000 bytes the pick
        // throws and nothing is stored.
        TextureScale.Bilinear (avatarTexture, 100, 100);
        imageBytes = avatarTexture.EncodeToJPG();
        if (imageBytes.Length > 50000)
        {
            throw new Exception ("Failed to reduce image to the required number of bytes.");
        }

        // Reloads the texture from the JPG bytes, so the button shows the same data that will be
        // uploaded.
        avatarTexture.LoadImage (imageBytes);

        // Store image
        customAvatarJpgBitmap = imageBytes;

        // Set image
        SetUploadedAvatarButtonImage (avatarTexture);
        // Marks the bitmap as pending upload; isCustomAvatarUploaded is now true, so the button
        // refresh below sees it.
        isCustomAvatarSelectedUnUploaded = true;
        UpdatePremiumRelatedButtonData (isPremiumUser, isCustomAvatarUploaded());
    }

    /// <summary>
    /// A coroutine on TaskRunner clears the flag after 0.25 s. If a second call lands inside that
    /// window, the first coroutine to finish clears it.
    /// </summary>
    void SuppressInputBriefly()
    {
        isInputSuppressed = true;
        TaskRunner.Instance.Run(new Func<IEnumerator>(ResetInputSuppression));
    }

    IEnumerator ResetInputSuppression()
    {
        yield return new WaitForSecondsEnumerator(0.25f);
        isInputSuppressed = false;
    }

    void OnPurchasePremiumClicked()
    {
        CommandBuilderService.Build<OpenPremiumPurchaseCommand>().Execute();
    }

    /// <summary>
    /// Blocks keyboard shortcuts while the browser is open; OnImageSelectedToUploadFromFileBrowser
    /// restores them.
    /// </summary>
    void OnUploadClicked()
    {
        ShortcutController.SetShortCutMode (ShortCutMode.NoKeyboardInputAllowed);
        imageFileBrowser.ShowBrowser (Localization.Get ("TEXT_CUSTOM_FOLDER_AVATAR"), new FileBrowser.FinishedCallback(OnImageSelectedToUploadFromFileBrowser));
    }

    /// <summary>
    /// A custom avatar fetches the player's image by username, and either callback selects the
    /// custom slot through SetUploadedAvatarButtonImage; a preset only highlights its index.
    /// Premium data is requested in both cases, and the busy screen shown by
    /// GetClientAvatarPoolInfo stays up until it answers.
    /// </summary>
    void OnAvatarInfoLoaded(AvatarInfo data)
    {
        if (data.IsCustomAvatar)
        {
            AvatarLoaderService.RequestAvatarImage (Authentication.User.Instance().Username, SetUploadedAvatarButtonImage, SetUploadedAvatarButtonImage, false);
        }
        else
        {
            SetAvatarSelected (false, data.presetAvatarIndex);
        }
        ServiceRequestFactory.Create<LoadPremiumDataRequest>().SetAnswer(new ServiceAnswer<PremiumData>(OnPremiumDataLoaded, OnServiceRequestFailed)).Execute();
    }

    /// <summary>
    /// Ends the load chain: the busy screen is hidden, and only then is the view shown.
    /// </summary>
    void OnPremiumDataLoaded(PremiumData data)
    {
        LoadingScreenService.Hide();
        isPremiumUser = data.IsPremium();
        UpdatePremiumRelatedButtonData (isPremiumUser, isCustomAvatarUploaded());
        view.gameObject.SetActive (true);
    }

    /// <summary>
    /// The upload succeeded, so this hides its busy screen; SaveAvatarInfo then shows it again for
    /// the second request.
    /// </summary>
    void OnCustomAvatarUploaded(AvatarInfo data)
    {
        LoadingScreenService.Hide();
        SaveAvatarInfo (data);
    }

    void SaveAvatarInfo(AvatarInfo data)
    {
        LoadingScreenService.Show ("Sending avatar to server...");
        var request = ServiceRequestFactory.Create<SetAvatarInfoRequest>();
        request.Inject(data);
        request.SetAnswer(new ServiceAnswer(() => OnAvatarSelectionDataSet(data), OnServiceRequestFailed)).Execute();
    }

    /// <summary>
    /// Shared failure path for every request here: it hides the busy screen and shows the service
    /// error, leaving the view as it was.
    /// </summary>
    void OnServiceRequestFailed(ServiceBehaviour behaviour)
    {
        LoadingScreenService.Hide();
        ErrorDialogueService.ShowServiceError (behaviour);
    }

    /// <summary>
    /// Once the server has stored the choice, this applies it locally through SetAvatarInfoCommand
    /// and sends a CloseLobbyRequest whose only callback logs a failure. It closes the view without
    /// waiting for that request.
    /// </summary>
    void OnAvatarSelectionDataSet(AvatarInfo avatarData)
    {
        LoadingScreenService.Hide();
        CommandBuilderService.Build<SetAvatarInfoCommand>().WithAvatarInfo(avatarData).Execute();

        var request = ServiceRequestFactoryBase.Create<CloseLobbyRequest>();
        request.SetAnswer(new ServiceAnswer((ServiceBehaviour sb) =>
            {
                Utility.Console.LogError ("Could not close lobby: " + sb.errorBody, true);
            })).Execute();
        OnClosed();
    }

    /// <summary>
    /// At most one highlight shows: preset i when the avatar is not custom and i matches, otherwise
    /// only the custom border. Example: (false, 2) lights preview 2, (true, 0) lights no preset,
    /// and an out-of-range index lights nothing.
    /// </summary>
    void SetAvatarSelected(bool isCustomAvatar, int presetSelectedIndex)
    {
        isCustomAvatarSelected = isCustomAvatar;
        selectedPresetAvatar = presetSelectedIndex;

        for (int i = 0; i < allPreviews.Length; ++i)
        {
            allPreviews[i].SetActive (!isCustomAvatar && presetSelectedIndex == i);
        }
        CustomAvatarPreviewUploadedSelected.SetActive (isCustomAvatar);
    }

    void OnCustomAvatarClicked()
    {
        SetAvatarSelected (true, 0);
    }

    void SetUploadedAvatarButtonImage(Texture2D texture)
    {
        CustomAvatarUploadedImage.mainTexture = texture;
        SetCustomAvatarPreviewImage (texture);

        // Any custom texture applied here also makes the custom avatar the current selection.
        OnCustomAvatarClicked();
    }

    void SetCustomAvatarPreviewImage(Texture2D texture)
    {
        for (int i = 0; i < view.CustomAvatarPreviewTextures.Length; ++i)
        {
            UITexture preview = view.CustomAvatarPreviewTextures[i];
            preview.mainTexture = texture;
        }
    }

    void ResetCustomAvatarButtonImages()
    {
        // Upload button image
        CustomAvatarUploadedImage.mainTexture = view.CustomAvatarButtonDefaultTexture;
        // Preview
        SetCustomAvatarPreviewImage (view.CustomAvatarPreviewDefaultTexture);
    }

    /// <summary>
    /// A null texture restores the default images. Either way, SetAvatarSelected then overrides the
    /// custom selection that SetUploadedAvatarButtonImage makes.
    /// </summary>
    void UpdateCustomAvatarButtonImages(bool isCustomAvatar, int presetSelectedIndex, Texture2D customAvatarTexture)
    {
        if (customAvatarTexture != null)
        {
            SetUploadedAvatarButtonImage (customAvatarTexture);
        }
        else
        {
            ResetCustomAvatarButtonImages();
        }

        SetAvatarSelected (isCustomAvatar, presetSelectedIndex);
    }

    /// <summary>
    /// Go by the callers, not the parameter names: the first argument is premium status and the
    /// second is whether an image from disk is held. Example: premium with no image shows the
    /// upload button and the not-uploaded-has-premium slot, and hides buy-premium and the uploaded
    /// slot.
    /// </summary>
    void UpdatePremiumRelatedButtonData(bool isUploadedViewChosen, bool isPremiumAvailable)
    {
        view.UploadButtonGameObject.SetActive (isUploadedViewChosen);
        view.BuyPremiumButtonGameObject.SetActive (!isUploadedViewChosen);
        view.CustomAvatarGameObjectHasUploaded.SetActive (isPremiumAvailable);
        view.CustomAvatarGameObjectNotUploadedHasPremium.SetActive (!isPremiumAvailable && isUploadedViewChosen);
        view.CustomAvatarGameObjectNotUploadedNoPremium.SetActive (!isPremiumAvailable && !isUploadedViewChosen);
    }

    /// <summary>
    /// Textures are paired with buttons by index, so preSets must not be longer than the view's
    /// preset buttons. Each button gets a broadcaster that sends its index to the view's transform.
    /// </summary>
    void SetPresetButtonTextures(Texture2D[] preSets)
    {
        for (int i = 0; i < preSets.Length; ++i)
        {
            Texture2D preSet = preSets[i];
            UITexture texture = view.PresetAvatarGameObjects[i].transform.Find ("texture").GetComponent<UITexture>();
            texture.mainTexture = preSet;
            UIButtonBroadcasterInt bc = view.PresetAvatarGameObjects[i].AddComponent<UIButtonBroadcasterInt>();
            bc.listener = view.transform;
            bc.sendValue = i;
        }
    }

    /// <summary>
    /// Timer callback; it reloads avatar data only while the view is active in the hierarchy.
    /// </summary>
    void OnReconnect(TimeSpan ignore)
    {
        if (view.gameObject.activeInHierarchy)
        {
            GetClientAvatarPoolInfo();
        }
    }

    void GetClientAvatarPoolInfo()
    {
        LoadingScreenService.Show ("Sending avatar to server...");
        ServiceRequestFactory.Create<LoadAvatarInfoRequest>().SetAnswer(new ServiceAnswer<AvatarInfo>(OnAvatarInfoLoaded, OnServiceRequestFailed)).Execute();
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.AvatarSelection;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.SameAsPrevious;
    }

    /// <summary>
    /// Also reapplied when the file browser closes, which brings keyboard shortcuts back to
    /// Esc-only.
    /// </summary>
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public CursorMode GetCursorMode()
    {
        return CursorMode.Default;
    }

    public bool IsTopBarVisible()
    {
        return false;
    }

    public bool IsPanelOpen()
    {
        return false;
    }

    public bool IsMenuOpen()
    {
        return false;
    }

    /// <summary>
    /// Starts the load chain; the view becomes visible only in OnPremiumDataLoaded.
    /// </summary>
    public ScreenResult OnShow()
    {
        GetClientAvatarPoolInfo();
        return ScreenResult.None;
    }

    /// <summary>
    /// Always allows hiding, and deactivates the view.
    /// </summary>
    public bool OnHide()
    {
        OnClosed();
        return true;
    }

    public void SetInputBlocked(bool blocked)
    {
    }

    public bool IsActive()
    {
        return view.gameObject.activeInHierarchy;
    }
}
