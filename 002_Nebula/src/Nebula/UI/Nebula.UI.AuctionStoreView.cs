/*
 * Switches between the auction, store and consumables panels using three toggles, and shows the
 * player's credits. On each enable it subscribes to store and credit events to refresh the count
 * and requests the player store. OnDisable removes both handlers, so a disabled panel stops
 * updating.
 */
using Nebula.Client;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class AuctionStoreView : MonoBehaviour
	{
		public GameObject auctionView;
		public GameObject storeView;
		public GameObject consumablesView;
		public Toggle auctionToggle;
		public Toggle storeToggle;
		public Toggle consumablesToggle;
		public Text playerCreditsCount;

		private void OnEnable()
		{
			Nebula.Events.PlayerStoreUpdated += Events_PlayerStoreUpdated;
			Nebula.Events.CreditsAdded += Events_CreditsAdded;
			SelectCharacterGame.Instance().GetPlayerStore();
		}

		/// <summary>
		/// The amount added is ignored, and the total is read again from GameData.
		/// </summary>
		private void Events_CreditsAdded(int obj)
		{
			playerCreditsCount.text = GameData.instance.store.credits.ToString();
		}

		private void Events_PlayerStoreUpdated()
		{
			playerCreditsCount.text = GameData.instance.store.credits.ToString();
		}

		private void OnDisable()
		{
			Nebula.Events.PlayerStoreUpdated -= Events_PlayerStoreUpdated;
			Nebula.Events.CreditsAdded -= Events_CreditsAdded;
		}

		public void OnAuctionToggle()
		{
			// Each handler acts only when its toggle turns on, so a toggle turning off changes
			// nothing.
			if (auctionToggle.isOn)
			{
				auctionView.gameObject.SetActive(true);
				storeView.gameObject.SetActive(false);
				consumablesView.DeactivateSelf();
			}
		}

		public void OnStoreToggle()
		{
			if (storeToggle.isOn)
			{
				auctionView.gameObject.SetActive(false);
				storeView.gameObject.SetActive(true);
				consumablesView.DeactivateSelf();
			}
		}

		public void OnConsumableToggle()
		{
			if (consumablesToggle.isOn)
			{
				auctionView.DeactivateSelf();
				storeView.DeactivateSelf();
				consumablesView.ActivateSelf();
			}
		}
	}
}
