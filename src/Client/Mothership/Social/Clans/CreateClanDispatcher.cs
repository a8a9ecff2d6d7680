/*
 * Keeps the clan invitations list for a player in no clan. GetLoadTask replaces it with the
 * server's invitations, taking each one's inviter, while a received invite event appends the clan
 * name. Both paths end in Show, which fills the view and raises onDataChanged. SetForceRefresh
 * only affects a load started after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.ServiceLayer;

// The clan section for a player in no clan: the clan invitations waiting for an answer, refetched from the server when
// asked; an invitation arriving adds to them.
internal sealed class CreateClanDispatcher
{
	readonly FriendRequestFactory requestFactory;
	readonly List<string> invitations = new List<string>();
	GenericListComponent list;
	ClanViewMode viewMode;
	bool forceRefresh;

	public event Action onDataChanged = delegate { };

	public CreateClanDispatcher(FriendRequestFactory requestFactory, Provider provider)
	{
		this.requestFactory = requestFactory;
		provider.Subscribe<ClanInviteReceivedEvent, ClanInviteData>(OnInviteReceived, null);
	}

	public void SetView(GenericListComponent invitationsList)
	{
		list = invitationsList;
	}

	public void SetClanView(ClanViewMode mode, string tag)
	{
		viewMode = mode;
	}

	public void SetForceRefresh(bool force)
	{
		forceRefresh = force;
	}

	public IEnumerator GetLoadTask()
	{
		// In any mode other than NoClan nothing is fetched and the list keeps its contents.
		if (viewMode != ClanViewMode.NoClan)
			yield break;
		FetchInvitationsRequest request = requestFactory.Create<FetchInvitationsRequest>();
		request.SetForceRefresh(forceRefresh);
		request.SetAnswer(new ServiceAnswer<Invitation[]>(delegate(Invitation[] loaded)
		{
			// A load replaces the whole list, including invitations appended by events before it.
			invitations.Clear();
			foreach (Invitation invitation in loaded)
				invitations.Add(invitation.inviter);
			Show();
		}, ErrorDialogueService.ShowServiceError));
		yield return request;
	}

	void OnInviteReceived(ClanInviteData invite)
	{
		// An invite is appended to the current list and shown at once; the next load replaces it
		// with the server's list.
		invitations.Add(invite.ClanName);
		Show();
	}

	void Show()
	{
		list.SetItems(invitations.ToArray());
		onDataChanged();
	}
}
