using System;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	// The popup asking the player for a review: its confirm and cancel buttons tell onClick.
	internal sealed class ReviewRequestView : MonoBehaviour, IDependenciesInjectedListener
	{
		/// <summary>
		/// Starts with an empty handler, so OnButtonClicked needs no null check even with no
		/// listeners.
		/// </summary>
		public event Action<ButtonType> onClick = delegate { };

		[Inject]
		internal ReviewPromptController Prompt { private get; set; }

		public void OnDependenciesInjected()
		{
			// Prompt only gets this view once injection is done.
			Prompt.SetReviewView(this);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		// GUI: the player clicked one of the buttons.
		public void OnButtonClicked(ButtonType button)
		{
			onClick(button);
		}
	}
}
