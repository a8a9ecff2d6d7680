/*
 * Submits the user's invitation responses, then fetches the invitation list again and tells the
 * social screens about the result, all behind a loading screen. Execute chains three steps in a
 * SerialTaskCollection, so each step starts only after the previous one ends. The fetched array is
 * kept in a field that the last step reads. Inject must supply CommandArgs before Execute runs. A
 * failure in either request goes to HandleError, which offers a retry.
 */
using Mothership;
using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections;

internal class FetchInvitationsCommand : ICommand, IInjectableCommand<CommandArgs>
{
    private Invitation[] invitations;
    private CommandArgs commandArgs;
    private MessageBus messageBus;
    private BusyService busyService;
    private IServiceRequestFactory serviceRequestFactory;
    private FriendRequestFactory friendRequestFactory;

    [Inject]
    internal MessageBus MessageDispatcher
    {
        private get
        {
            return messageBus;
        }
        set
        {
            messageBus = value;
        }
    }

    [Inject]
    internal BusyService LoadingScreen
    {
        private get
        {
            return busyService;
        }
        set
        {
            busyService = value;
        }
    }

    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory
    {
        private get
        {
            return serviceRequestFactory;
        }
        set
        {
            serviceRequestFactory = value;
        }
    }

    [Inject]
    internal FriendRequestFactory SocialRequests
    {
        private get
        {
            return friendRequestFactory;
        }
        set
        {
            friendRequestFactory = value;
        }
    }

    public void Execute()
    {
        // The loading screen is hidden either at the end of PostFetch or when a request fails.
        LoadingScreen.Show(StringLookup.Get(-1237765851));
        var serialTaskCollection = new SerialTaskCollection();
        serialTaskCollection.Add(SubmitInvitations());
        serialTaskCollection.Add(FetchInvitations());
        serialTaskCollection.Add(PostFetch());
        TaskRunner.Instance.Run(serialTaskCollection);
    }

    private IEnumerator PostFetch()
    {
        MessageDispatcher.Publish(new SocialMessage(SocialMessageType.DataNeedsRefreshing, StringLookup.Get(-1237766421), null));
        MessageDispatcher.Broadcast(new InvitationsLoaded(invitations));
        // An empty list also closes the tab and reports that every invitation has been dealt with.
        if (invitations.Length == 0)
        {
            MessageDispatcher.Publish(new SocialMessage(SocialMessageType.SingleTabOnTopBackClicked, string.Empty, null));
            MessageDispatcher.Publish(new SocialMessage(SocialMessageType.AllInvitationsDealtWith, string.Empty, null));
        }

        LoadingScreen.Hide();
        // The single yield makes this method an iterator so it can run inside the task collection.
        yield return null;
    }

    private ITask FetchInvitations()
    {
        var request = SocialRequests.Create<FetchInvitationsRequest>();
        request.SetForceRefresh(true);
        request.SetAnswer(new ServiceAnswer<Invitation[]>(new Action<Invitation[]>(OnInvitationsFetched), delegate(ServiceBehaviour behaviour)
        {
            HandleError(behaviour);
        }));
        return request;
    }

    private ITask SubmitInvitations()
    {
        var request = SocialRequests.Create<SubmitInvitationsRequest>();
        request.Inject(commandArgs.InvitationResponses);
        // Success needs no handling; the submit step only has to finish before the fetch begins.
        request.SetAnswer(new ServiceAnswer(delegate { }, new Action<ServiceBehaviour>(HandleError)));
        return request;
    }

    public void HandleError(ServiceBehaviour serviceBehaviour)
    {
        LoadingScreen.Hide();
        var errorDialog = new ConfirmationDialogData(serviceBehaviour.errorTitle, serviceBehaviour.errorBody, serviceBehaviour.mainText, serviceBehaviour.alternativeText, delegate
        {
            // The retry shows the loading screen again, which HandleError hid, before running the
            // service's main behaviour.
            LoadingScreen.Show(StringLookup.Get(-1237765851));
            serviceBehaviour.MainBehaviour();
        }, serviceBehaviour.Alternative);
        ErrorDialogueService.ShowError(errorDialog, null, true);
    }

    /// <summary>
    /// Stores the arguments whose InvitationResponses the submit step sends.
    /// </summary>
    public ICommand Inject(CommandArgs model)
    {
        this.commandArgs = model;
        return this;
    }

    private void OnInvitationsFetched(Invitation[] fetchedInvitations)
    {
        Utility.Console.Log(fetchedInvitations.Length + StringLookup.Get(-1237768338));
        // Stored for PostFetch, which runs later in the same serial collection.
        invitations = fetchedInvitations;
    }
}
