using System;
using System.Collections;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	// The screen that shows a league badge reward: opened on the badge of a league slot, closed by a click on it after its hide animation.
	internal sealed class LeagueRewardBadgeUnlockScreen : MonoBehaviour, IDependenciesInjectedListener
	{
		public float hideAnimationSeconds = 0.5f;
		/// <summary>
		/// Stays -1 until Show is first called; Hide does not reset it, so it keeps the last slot
		/// shown.
		/// </summary>
		public int shownSlot = -1;

		[Inject]
		internal LeagueBadgeRewardController Controller { private get; set; }

		public void OnDependenciesInjected()
		{
			Controller.SetBadgeScreen(this);
		}

		public void Show(int slot)
		{
			shownSlot = slot;
			gameObject.SetActive(true);
		}

		public void PlayHideAnimation(Action onFinished)
		{
			StartCoroutine(HideAnimation(onFinished));
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private void OnClick()
		{
			Controller.OnHide();
		}

		public bool IsActive()
		{
			return gameObject.activeInHierarchy;
		}

		private IEnumerator HideAnimation(Action onFinished)
		{
			// onFinished runs only after the wait; deactivating the object first stops the
			// coroutine, so onFinished never runs.
			yield return new WaitForSeconds(hideAnimationSeconds);
			onFinished();
		}
	}
}
