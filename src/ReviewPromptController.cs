/*
 * Decides when to show the review request popup and handles its buttons. Once injection is done,
 * two service requests load the sample count and whether a review was requested.
 * TryShowReviewPopup then shows the generic popup only when Steam is ready, a review was
 * requested, and the sessions played equal the sample count exactly. ShowReviewView and
 * HideReviewView must be paired, because they add and remove the click handler.
 */
using Mothership;
using Steamworks;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class ReviewPromptController : IDependenciesInjectedListener
{
	/// <summary>
	/// Filled in by the ID request's answer; until that arrives it stays 0.
	/// </summary>
	private uint reviewSampleCount;

	private bool reviewRequested;

	private ReviewRequestView reviewView;

	private bool isReviewOpen;

	private HealthService reviewSession;

	private IServiceRequestFactory requestFactory;

	private IGuiScreenController popupNavigator;

	[Inject]
	public HealthService ReviewSession
	{
		private get
		{
			return reviewSession;
		}
		set
		{
			reviewSession = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	[Inject]
	internal IGuiScreenController PopupNavigator
	{
		get
		{
			return popupNavigator;
		}
		set
		{
			popupNavigator = value;
		}
	}

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		RequestReviewStatus();
	}

	public bool TryShowReviewPopup()
	{
		if (!SteamService.GetInstance().IsReady())
		{
			return false;
		}
		// The match must be exact: one session before or after the count shows nothing. With a
		// count of 5, only the fifth session triggers the popup.
		if (reviewRequested && ReviewSession.GetSessionsPlayed() == reviewSampleCount)
		{
			PopupNavigator.ShowScreen(GuiScreens.GenericPopUp);
			return true;
		}
		return false;
	}

	public bool IsReviewOpen()
	{
		return isReviewOpen;
	}

	private void RequestReviewStatus()
	{
		ReviewIdRequest idRequest = RequestFactory.Create<ReviewIdRequest>();
		idRequest.SetAnswer(new ServiceAnswer<TimedSample>(delegate(TimedSample sample)
		{
			reviewSampleCount = sample.Count;
		}));
		ReviewStatusRequest statusRequest = RequestFactory.Create<ReviewStatusRequest>();
		statusRequest.SetAnswer(new ServiceAnswer<ReviewStatus>(OnReviewStatusReceived));
		// The status request runs before the ID request, and each answer writes its own field
		// whenever it arrives.
		statusRequest.Execute();
		idRequest.Execute();
	}

	internal void SetReviewView(ReviewRequestView view)
	{
		reviewView = view;
	}

	private void OnReviewButtonClicked(ButtonType button)
	{
		if (button == ButtonType.Confirm)
		{
			// Uses the Steam overlay when it is available, and otherwise the system browser, for
			// the same page.
			if (SteamService.GetInstance().IsReady() && SteamUtils.IsOverlayEnabled())
			{
				SteamFriends.ActivateGameOverlayToWebPage(StringLookup.Get(-1237778004));
			}
			else
			{
				Application.OpenURL(StringLookup.Get(-1237778004));
			}
			AnalyticsEvents.LogTagA();
		}
		else
		{
			AnalyticsEvents.LogTagB();
		}
		// The popup is hidden whichever button was pressed.
		PopupNavigator.HideCurrentScreen(true);
	}

	public void ShowReviewView()
	{
		reviewView.Show();
		reviewView.onClick += OnReviewButtonClicked;
		isReviewOpen = true;
	}

	public void HideReviewView()
	{
		reviewView.Hide();
		reviewView.onClick -= OnReviewButtonClicked;
		isReviewOpen = false;
	}

	private void OnReviewStatusReceived(ReviewStatus status)
	{
		reviewRequested = status.ReviewRequested;
	}
}
