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
    ICommandBuilder session { get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        commands.RegisterCommand(
                        StringLookup.Get(-1237722475), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722471)),
            ValidatorFunction,
            0, int.MaxValue);
        commands.RegisterCommand(StringLookup.Get(-1237722436), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722462)),
            LogoutFunc,
            0, int.MaxValue);
        commands.RegisterCommand(StringLookup.Get(-1237722425), ChatCommandRegistry.Command.Access.Developer, Localization.Get(StringLookup.Get(-1237722384)),
            StatusFunc, 0,
            int.MaxValue);

        requests.Create<IPlayerListRequest>()
            .SetAnswer(new ServiceAnswer<HashSet<string>>(RefreshLoginPermissions, Crash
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
    internal ICommandBuilder Session
    {
        private get { return session; }
        set { session = value; }
    }

    public void OnFrameworkDestroyed()
    {
        Commands.UnregisterCommand(StringLookup.Get(-1237722475));
        Commands.UnregisterCommand(StringLookup.Get(-1237722436));
        Commands.UnregisterCommand(StringLookup.Get(-1237722425));
    }

    public bool IsKnownFriend(string tag)
    {
        return _accessTags.Contains(tag);
    }

    private void RefreshLoginPermissions(HashSet<string> tags)
    {
        _accessTags = tags;
    }

    private void CancelAuthentication(ServiceBehaviour originalBehaviour)
    {
        ServiceBehaviour behaviour = originalBehaviour;
        behaviour.SetAlternativeBehaviour(() => { }, StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237744788)));
        ErrorDialogueService.ShowServiceError(originalBehaviour);
    }

    private void GetPresence(string username)
    {
        requests.Create<AddFriendRequest, string>(username)
            .SetAnswer(new ServiceAnswer<SelectionState2>(GetUserPresence, OnRequestFailed)).Execute();
    }

    private void GetUserPresence(SelectionState2 presence)
    {
        if (presence.Succeeded)
        {
            _accessTags = presence.FriendNames;
            log.AddMessage(StringLookup.Get(-1237722731));
        }
        else
        {
            commands.PrintError(presence.FailureReason);
        }
    }

    private bool LogoutFunc(string args)
    {
        if (string.IsNullOrEmpty(args))
            return false;
        string username = args.Split(' ')[0];
        if (!_accessTags.Contains(username))
        {
            commands.PrintError(StringLookup.Get(-1237722718));
            return true;
        }
        requests.Create<RemoveFriendRequest, string>(username)
            .SetAnswer(new ServiceAnswer<SelectionState2>(OnFriendRemoved, ErrorDialogueService.ShowServiceError)).Execute();
        return true;
    }

    private bool StatusFunc(string args)
    {
        if (_accessTags.Count > 0)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Localization.Get(StringLookup.Get(-1237722649)));
            builder.Append(' ');
            bool first = true;
            foreach (string name in _accessTags)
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

    private bool ValidatorFunction(string args)
    {
        if (string.IsNullOrEmpty(args))
            return false;
        string username = args.Split(' ')[0];
        if (username.ToLower() == Authentication.User.Instance().Username.ToLower())
        {
            commands.PrintError(StringLookup.Get(-1237722608));
            return true;
        }
        if (_accessTags.Contains(username))
        {
            commands.PrintError(StringLookup.Get(-1237722576));
            return true;
        }
        friendRequests.Create<IBoolAnswerRequest>()
            .SetAnswer(new ServiceAnswer<BoolAnswer>(
                answer => { EnforceWhitelist(answer.Response, username); }, OnRequestFailed)).Execute();
        return true;
    }

    void ShowWhitelistNotOnDialog(string arg)
    {
        var message = arg;
        var whitelistHead = Localization.Get(StringLookup.Get(-1237722535));
        var ok = Localization.Get(StringLookup.Get(-1237722500));
        var logout = Localization.Get(StringLookup.Get(-1237743646));
        var cancel = Localization.Get(StringLookup.Get(-1237744788));

        Action action = () => { WhitelistLoginAccess(message); };
        Action logoutAction = () => { };
        ConfirmationDialogData welcomePresentationArgs =
            new ConfirmationDialogData(whitelistHead, ok, logout, cancel, action, logoutAction);
        dialogs.Show(welcomePresentationArgs);
    }

    private void WhitelistLoginAccess(string username)
    {
        IServiceRequest request = friendRequests.Create<FriendLookupRequest, string>(username)
            .SetAnswer(new ServiceAnswer<IList<Friend>>(answer => { GetPresence(username); }, CancelAuthentication));
        request.Execute();
    }

    private void ShowError(ServiceBehaviour behaviour, string username)
    {
        ErrorDialogueService.ShowServiceError(behaviour);
    }

    private void OnRequestFailed(ServiceBehaviour behaviour)
    {
        if (behaviour.errorCode == 5)
            log.AddMessage(StringLookup.Get(-1237722749));
        else
            ErrorDialogueService.ShowServiceError(behaviour);
    }

    private void OnFriendRemoved(SelectionState2 state)
    {
        if (state.Succeeded)
        {
            _accessTags = state.FriendNames;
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

    private void Crash(ServiceBehaviour behaviour)
    {
        ErrorLogger.Log(behaviour.errorTitle, behaviour.errorBody, null, null);
        Utility.Console.LogError(behaviour.errorTitle + StringLookup.Get(-1237730255) + behaviour.errorBody, true);
    }

    private HashSet<string> _accessTags = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
}
