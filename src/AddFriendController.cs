using Mothership;

// The controller of the add-friend panel.
internal sealed class AddFriendController
{
	public AddFriendView view;

	public void afmv(AddFriendView addFriendView)
	{
		view = addFriendView;
	}
}
