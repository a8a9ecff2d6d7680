/*
 * Sends one feed request per Load and remembers only the latest as pending; each answer checks it
 * is still that request, and clears pending, before it calls back.
 */
using System;
using Svelto.ServiceLayer;

// Loads pages of the community robot feed; a page that arrives after CancelLoading is dropped.
internal sealed class CommunityFeedService
{
	readonly IServiceRequestFactory requestFactory;
	ICommunityFeedRequest pending;

	public CommunityFeedService(IServiceRequestFactory requestFactory)
	{
		this.requestFactory = requestFactory;
	}

	public void Load(SearchFilterState filter, Action<RobotEntry[]> onLoaded, Action<ServiceBehaviour> onError)
	{
		ICommunityFeedRequest request = requestFactory.Create<ICommunityFeedRequest, SearchFilterState>(filter);
		pending = request;
		request.SetAnswer(new ServiceAnswer<RobotEntry[]>(delegate(RobotEntry[] page)
		{
			// Example: Load A, then Load B, then A answers. Pending is B, so A's page is dropped
			// and only B's reaches its callback.
			if (pending != request)
				return;
			pending = null;
			onLoaded(page);
		}, delegate(ServiceBehaviour behaviour)
		{
			if (pending != request)
				return;
			pending = null;
			onError(behaviour);
		}));
		request.Execute();
	}

	public bool IsLoading()
	{
		return pending != null;
	}

	public void CancelLoading()
	{
		pending = null;
	}
}
