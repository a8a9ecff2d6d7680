/*
 * Adds three developer chat commands that add, remove and list friends, and keeps a
 * case-insensitive set of friend names that IsKnownFriend answers from. After injection the
 * commands are registered and a single request fills the set. Add and remove answers then replace
 * the whole set with the names the service returns. Adding sends a bool request whose answer goes
 * to EnforceWhitelist along with the username. The dialog path runs a confirmation, then a friend
 * lookup, then AddFriend.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed partial class FriendListCommands : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    IServiceRequestFactory serviceFactory { get; set; }
    ChatCommandRegistry commands { get; set; }
    ServiceRequestFactory2 requests { get; set; }
    ChatLog log { get; set; }
    FriendRequestFactory friendRequests { get; set; }
    DialogPresenter dialogs { get; set; }
    ICommandBuilder commandBuilder { get; set; }

    /// <summary>
    /// The three command keys registered here must match the keys OnFrameworkDestroyed unregisters,
    /// or stale commands stay in the registry.
    /// </summary>
    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        commands.RegisterCommand(
                        StringLookup.Get(-1237722475), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722471)),
            AddFriendCommand,
            0, int.MaxValue);
        commands.RegisterCommand(StringLookup.Get(-1237722436), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722462)),
            RemoveFriendCommand,
            0, int.MaxValue);
        commands.RegisterCommand(StringLookup.Get(-1237722425), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722384)),
            ListFriendsCommand, 0,
            int.MaxValue);

        // The friend names are fetched once; until the answer arrives, IsKnownFriend and the
        // commands see the empty initial set.
        requests.Create<IPlayerListRequest>()
            .SetAnswer(new ServiceAnswer<HashSet<string>>(SetFriendNames, OnFriendNamesFailed
            )).Execute();
    }

    [Inject]
    internal IServiceRequestFactory ServiceFactory
    {
        get { return serviceFactory; }
        private set { serviceFactory = value; }
    }

    [Inject]
    internal ChatCommandRegistry Commands
    {
        get { return commands; }
        private set { commands = value; }
    }

    [Inject]
    internal ServiceRequestFactory2 Requests
    {
        get { return requests; }
        private set { requests = value; }
    }

    [Inject]
    internal ChatLog Log
    {
        get { return log; }
        private set { log = value; }
    }

    [Inject]
    internal FriendRequestFactory FriendRequests
    {
        private get { return friendRequests; }
        set { friendRequests = value; }
    }

    [Inject]
    internal DialogPresenter Dialogs
    {
        private get { return dialogs; }
        set { dialogs = value; }
    }


    [Inject]
    internal ICommandBuilder CommandBuilder
    {
        private get { return commandBuilder; }
        set { commandBuilder = value; }
    }

    public void OnFrameworkDestroyed()
    {
        Commands.UnregisterCommand(StringLookup.Get(-1237722475));
        Commands.UnregisterCommand(StringLookup.Get(-1237722436));
        Commands.UnregisterCommand(StringLookup.Get(-1237722425));
    }

    public bool IsKnownFriend(string tag)
    {
        return _friendNames.Contains(tag);
    }

    /// <summary>
    /// Replaces the set outright, so later lookups use whatever comparer the returned set carries
    /// instead of the initial case-insensitive one.
    /// </summary>
    private void SetFriendNames(HashSet<string> tags)
    {
        _friendNames = tags;
    }

    /// <summary>
    /// Runs when the lookup before AddFriend fails, so no add request is sent; it sets a no-op
    /// alternative behaviour with a localized label and then shows the service error dialog.
    /// </summary>
    private void OnFriendLookupFailed(ServiceBehaviour originalBehaviour)
    {
        originalBehaviour.SetAlternativeBehaviour(() => { }, StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237744788)));
        ErrorDialogueService.ShowServiceError(originalBehaviour);
    }

    private void AddFriend(string username)
    {
        requests.Create<AddFriendRequest, string>(username)
            .SetAnswer(new ServiceAnswer<SelectionState2>(OnFriendAdded, OnRequestFailed)).Execute();
    }

    private void OnFriendAdded(SelectionState2 state)
    {
        // On success the local set is replaced with the answer's full list rather than patched, so
        // local state follows what the service reports.
        if (state.Succeeded)
        {
            _friendNames = state.FriendNames;
            log.AddMessage(StringLookup.Get(-1237722731));
        }
        else
        {
            commands.PrintError(state.FailureReason);
        }
    }

    /// <summary>
    /// Returns false only for null or empty args; every other path returns true, even when it only
    /// prints an error. Only the first space-separated token is used, so bob extra removes bob,
    /// while a leading space yields an empty token.
    /// </summary>
    private bool RemoveFriendCommand(string args)
    {
        if (string.IsNullOrEmpty(args))
            return false;
        string username = args.Split(' ')[0];
        // A name missing from the local set is rejected here without contacting the service.
        if (!_friendNames.Contains(username))
        {
            commands.PrintError(StringLookup.Get(-1237722718));
            return true;
        }
        requests.Create<RemoveFriendRequest, string>(username)
            .SetAnswer(new ServiceAnswer<SelectionState2>(OnFriendRemoved, ErrorDialogueService.ShowServiceError)).Execute();
        return true;
    }

    /// <summary>
    /// Prints a localized header, a space, then the names joined by a separator with none after the
    /// last, so a, b, c give header a sep b sep c. Order follows the set's enumeration; args is
    /// ignored and the result is always true.
    /// </summary>
    private bool ListFriendsCommand(string args)
    {
        if (_friendNames.Count > 0)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Localization.Get(StringLookup.Get(-1237722649)));
            builder.Append(' ');
            bool first = true;
            foreach (string name in _friendNames)
            {
                if (!first)
                    builder.Append(StringLookup.Get(-1237739551));
                else
                    first = false;
                builder.Append(name);
            }
            log.AddMessage(builder.ToString());
        }
        else
        {
            log.AddMessage(Localization.Get(StringLookup.Get(-1237722854)));
        }
        return true;
    }

    private bool AddFriendCommand(string args)
    {
        if (string.IsNullOrEmpty(args))
            return false;
        string username = args.Split(' ')[0];
        // Self-adding is checked with ToLower on both sides, independent of the set's comparer.
        if (username.ToLower() == Authentication.User.Instance().Username.ToLower())
        {
            commands.PrintError(StringLookup.Get(-1237722608));
            return true;
        }
        // Duplicates are rejected locally before any request is made.
        if (_friendNames.Contains(username))
        {
            commands.PrintError(StringLookup.Get(-1237722576));
            return true;
        }
        // username is captured by the lambda and passed with the bool response to
        // EnforceWhitelist.
        friendRequests.Create<IBoolAnswerRequest>()
            .SetAnswer(new ServiceAnswer<BoolAnswer>(
                answer => { EnforceWhitelist(answer.Response, username); }, OnRequestFailed)).Execute();
        return true;
    }

    /// <summary>
    /// Confirming runs LookUpAndAddFriend with arg; cancelling does nothing. The four localized
    /// strings go to ConfirmationDialogData in the order head, ok, logout, cancel.
    /// </summary>
    void ShowWhitelistNotOnDialog(string arg)
    {
        var whitelistHead = Localization.Get(StringLookup.Get(-1237722535));
        var ok = Localization.Get(StringLookup.Get(-1237722500));
        var logout = Localization.Get(StringLookup.Get(-1237743646));
        var cancel = Localization.Get(StringLookup.Get(-1237744788));

        Action action = () => { LookUpAndAddFriend(arg); };
        Action cancelAction = () => { };
        dialogs.Show(new ConfirmationDialogData(whitelistHead, ok, logout, cancel, action, cancelAction));
    }

    /// <summary>
    /// The lookup result list is ignored; any successful answer leads to AddFriend, and a failure
    /// goes to OnFriendLookupFailed instead.
    /// </summary>
    private void LookUpAndAddFriend(string username)
    {
        friendRequests.Create<FriendLookupRequest, string>(username)
            .SetAnswer(new ServiceAnswer<IList<Friend>>(answer => { AddFriend(username); }, OnFriendLookupFailed)).Execute();
    }

    private void ShowError(ServiceBehaviour behaviour, string username)
    {
        ErrorDialogueService.ShowServiceError(behaviour);
    }

    /// <summary>
    /// Error code 5 becomes a chat log line; every other code opens the service error dialog.
    /// </summary>
    private void OnRequestFailed(ServiceBehaviour behaviour)
    {
        if (behaviour.errorCode == 5)
            log.AddMessage(StringLookup.Get(-1237722749));
        else
            ErrorDialogueService.ShowServiceError(behaviour);
    }

    /// <summary>
    /// Mirrors OnFriendAdded: success replaces the set from the answer, failure prints the reason.
    /// </summary>
    private void OnFriendRemoved(SelectionState2 state)
    {
        if (state.Succeeded)
        {
            _friendNames = state.FriendNames;
            log.AddMessage(StringLookup.Get(-1237722673));
        }
        else
        {
            commands.PrintError(state.FailureReason);
        }
    }

    private void ShowError(ServiceBehaviour behaviour)
    {
        ErrorDialogueService.ShowServiceError(behaviour);
    }

    /// <summary>
    /// A failed initial fetch is only logged, with no dialog, and the friend set stays as it was.
    /// </summary>
    private void OnFriendNamesFailed(ServiceBehaviour behaviour)
    {
        ErrorLogger.Log(behaviour.errorTitle, behaviour.errorBody, null, null);
        Utility.Console.LogError(behaviour.errorTitle + StringLookup.Get(-1237730255) + behaviour.errorBody, true);
    }

    /// <summary>
    /// Starts empty with a current-culture ignore-case comparer; SetFriendNames, OnFriendAdded and
    /// OnFriendRemoved replace the whole instance.
    /// </summary>
    private HashSet<string> _friendNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
}
