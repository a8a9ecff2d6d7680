/*
 * Two shop views bind themselves to the injected RobotShopPresenter once injection has finished,
 * and expose Action fields for their events along with methods that show data. The list view keeps
 * the categories and robots it is given and shows the player's earnings and the collected-earnings
 * popup. The model view shows one robot's name and its previous and next buttons. Two enums name
 * movement and weapon kinds.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	// The community robot shop's list screen: its events are raised by its buttons and fields, and it shows the
	// categories, the player's earnings and the collected-earnings popup.
	internal sealed class RobotShopCommunityListView : MonoBehaviour, IDependenciesInjectedListener
	{
		public UIButton earningButton;
		public UILabel earningsLabel;
		public UILabel collectedEarningsLabel;
		public Action<int> OnRobotPreviewEvent;
		public Action<int> OnRobotBuyFullCostEvent;
		public Action<int> OnRobotBuySunkCostEvent;
		public Action<SearchParameters> OnSearchParametersUpdatedEvent;
		public Action<SearchParameters> OnTextSearchStringUpdatedEvent;
		public Action ShowMoreEvent;
		public Action OnClaimCommunityShopEarningsEvent;
		public List<CategoryEntry> Categories;

		/// <summary>
		/// ShowRobots stores the list instance it is given, not a copy, so later changes to that
		/// list show here.
		/// </summary>
		public IList<RobotEntry> Robots;
		public bool CanShowMore;

		[Inject]
		internal RobotShopPresenter Presenter { private get; set; }

		/// <summary>
		/// Runs after injection has set Presenter, and hands this view to the presenter.
		/// </summary>
		public void OnDependenciesInjected()
		{
			Presenter.BindCommunityView(this);
		}

		public void ShowRobots(IList<RobotEntry> robots, bool canShowMore)
		{
			Robots = robots;
			CanShowMore = canShowMore;
		}

		public void Init(List<CategoryEntry> categories)
		{
			Categories = categories;
		}

		public void LoadEarnings(PlayerLevelData earnings)
		{
			earningsLabel.text = earnings.Earnings.ToString();
			// The collect button is enabled only for a positive balance: 0 disables it, while 12
			// enables it.
			earningButton.isEnabled = earnings.Earnings > 0;
		}

		public void ShowCollectedEarningsPopup(int earnings, int purchases)
		{
			// For 150 earnings and 3 purchases the label reads "150 / 3".
			collectedEarningsLabel.text = earnings + " / " + purchases;
			collectedEarningsLabel.gameObject.SetActive(true);
		}
	}

	// The community robot shop's screen of one robot.
	internal sealed class RobotShopModelView : MonoBehaviour, IDependenciesInjectedListener
	{
		public UILabel nameLabel;
		public GameObject previousButton;
		public GameObject nextButton;
		public Action OnCloseRequestedEvent;
		public Action OnBuyFullPriceRobotRequestedEvent;
		public Action OnBuySunkPriceRobotRequestedEvent;
		public Action OnDevOnlySetFeaturedRequestedEvent;
		public Action OnDevOnlyHideFeaturedRequestedEvent;
		public Action OnDevOnlyRestoreFeaturedRequestedEvent;
		public Action OnRemovePlayerShopSubmissionRequestedEvent;
		public Action<string> OnReportAbuseRequestedEvent;
		public Action OnPreviousRobotRequestedEvent;
		public Action OnNextRobotRequestedEvent;

		[Inject]
		internal RobotShopPresenter Presenter { private get; set; }

		public void OnDependenciesInjected()
		{
			// Like the list view, this view binds itself only once injection has set Presenter.
			Presenter.BindModelView(this);
		}

		public void ShowItem(RobotEntry robot, bool showMoreButton)
		{
			nameLabel.text = robot.GetData().GetName();
			// Both browse buttons follow showMoreButton together, and the view itself is shown
			// last.
			previousButton.SetActive(showMoreButton);
			nextButton.SetActive(showMoreButton);
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The same five movement kinds as MovementCategory, in the same order, but declared as a
	/// separate type.
	/// </summary>
	internal enum MovementType
	{
		Wheel,
		Hover,
		Thruster,
		Track,
		Leg
	}

	internal enum WeaponType
	{
		LaserCannon,
		RocketLauncher,
		Chaingun
	}
}
