/// <summary>
/// Keeps a chat channel popup list in step with view events and turns user picks back into events.
/// HandleEvent relabels, refills, disables or re-enables the list. OnPopupSelectionChanged
/// dispatches Adding when the leading entry, whose data is null, is picked, and ChannelChanged with
/// the chosen ChannelInfo otherwise. SetView must be called before any event, and PopulateChannels
/// does nothing until SetChannelList has been called.
/// </summary>
internal sealed class ChatFilterPopupController
{
    private IServiceBehaviourHost _channelList;

    private ChatFilterView _view;

    public ChatFilterPopupController()
    {
    }

    internal void SetView(ChatFilterView view)
    {
        _view = view;
    }

    private ChatFilterView GetView()
    {
        return _view;
    }

    public void SetChannelList(IServiceBehaviourHost channelList)
    {
        _channelList = channelList;
    }

    public void HandleEvent(TypedValue value)
    {
        switch (value.GetKind())
        {
            case TypedValue.ViewEventType.ChannelChanged:
                GetView().popupList.value = GetChannelDisplayName(value.GetValueAsChannel());
                break;
            case TypedValue.ViewEventType.Adding:
                // Uses the same localized text as the null-data leading entry added in
                // PopulateChannels.
                GetView().popupList.value = Localization.Get(StringLookup.Get(-1237741676));
                break;
            case TypedValue.ViewEventType.ChannelsUpdated:
                PopulateChannels();
                break;
            case TypedValue.ViewEventType.Selected:
                // The Selected event disables the list, and Removing enables it again.
                GetView().popupList.enabled = false;
                break;
            case TypedValue.ViewEventType.Removing:
                GetView().popupList.enabled = true;
                break;
        }
    }

    internal void OnPopupSelectionChanged()
    {
        object data = GetView().popupList.data;
        // Null data marks the leading entry; any non-null data is cast to ChannelInfo, which
        // throws if the data is another type.
        if (data == null)
        {
            GetView().Dispatch(TypedValue.ViewEventType.Adding, null);
        }
        else
        {
            ChannelInfo channel = (ChannelInfo)data;
            GetView().Dispatch(TypedValue.ViewEventType.ChannelChanged, channel);
        }
    }

    private void PopulateChannels()
    {
        // Without a channel list the refresh is skipped and the old entries stay.
        if (_channelList == null)
        {
            return;
        }
        GetView().popupList.Clear();
        GetView().popupList.AddItem(Localization.Get(StringLookup.Get(-1237741676)), null);
        // After the leading entry, channels are added in the host's index order, and the count is
        // re-read on each pass.
        for (int i = 0; i < _channelList.GetChannelCount(); i++)
        {
            ChannelInfo channel = _channelList.GetChannel<ChannelInfo>(i);
            GetView().popupList.AddItem(GetChannelDisplayName(channel), channel);
        }
    }

    private static string GetChannelDisplayName(ChannelInfo channel)
    {
        string result;
        // Private channels show their name inserted into a looked-up format string; all other
        // channels show the bare name.
        if (channel.GetPrivacy() == ChannelPrivacy.Private)
        {
            result = string.Format(StringLookup.Get(-1237741695), channel.GetName());
        }
        else
        {
            result = channel.GetName();
        }
        return result;
    }
}
