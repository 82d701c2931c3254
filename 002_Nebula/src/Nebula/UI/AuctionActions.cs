/*
 * Fills the auction panel's action buttons. Slots 0 to 3 always go to the next page, refresh, go
 * to the previous page or open the filters, and slot 4 offers to buy the selected lot. Each paging
 * button shows a WaitView before requesting a page from SelectCharacterGame. The buy slot is
 * deactivated when nothing is selected, when the lot belongs to the current login, or when credits
 * are below its price.
 */
using Game.Space;
using Nebula.Client;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class AuctionActions : BaseActions
	{
		public AuctionView auction;

		private bool mResourceLoaded = false;

		private void LoadResources()
		{
			if (!mResourceLoaded)
			{
				mResourceLoaded = true;
			}
		}

		/// <summary>
		/// These indices match the SetButton slots below: 0 next, 1 refresh, 2 previous.
		/// </summary>
		private Button nextButton
		{
			get
			{
				return buttons[0];
			}
		}

		private Button refreshButton
		{
			get
			{
				return buttons[1];
			}
		}

		private Button prevButton
		{
			get
			{
				return buttons[2];
			}
		}

		public void UpdateButtons()
		{
			LoadResources();

			SetButton(0, HudUtils.instance.mStrNextButton, delegate ()
			{
				WaitView.Create(() => { }, 0.1f, 10f);
				SelectCharacterGame.Instance().GetNextAuctionPage();
			});

			SetButton(1, HudUtils.instance.mStrRefreshButton, delegate ()
			{
				WaitView.Create(() => { }, 0.1f, 10f);
				SelectCharacterGame.Instance().GetCurrentAuctionPage(GameData.instance.auction.filtersChanged);
			});

			SetButton(2, HudUtils.instance.mStrPrevButton, delegate ()
			{
				WaitView.Create(() => { }, 0.1f, 10f);
				SelectCharacterGame.Instance().GetPrevAuctionPage();
			});

			SetButton(3, HudUtils.instance.mStrResEditFilters, delegate ()
			{
				MainCanvas.Get.Show(CanvasPanelType.FiltersView);
			});

			// The null check must come first because isMyLogin and enoughCredits both dereference
			// auction.selected.
			if (auction.selected == null)
			{
				DeactivateFrom(4);
				return;
			}

			if (isMyLogin)
			{
				DeactivateFrom(4);
				return;
			}

			if (!enoughCredits)
			{
				DeactivateFrom(4);
				return;
			}

			SetButton(4, HudUtils.instance.mStrResBuy, delegate ()
			{
				// The conditions are checked again at click time, because the selection or the
				// credits may have changed since the buttons were built.
				if (!isMyLogin && enoughCredits)
				{
					var info = InventoryObjectInfoFactory.Get(auction.selected.objectInfo);
					var item = new ClientInventoryItem(info, auction.selected.count);
					var message = string.Format(HudUtils.instance.mStrBuyWarning, NRes.Get.strings.inventoryItemNameResolver.Resolve(item), auction.selected.price);
					// The store id is captured now and compared in the Yes handler, so the
					// purchase goes through only if the same lot is still selected when the dialog
					// is confirmed.
					string storeID = auction.selected.storeItemId;
					MessageBoxView.CreaseSimpleTwoButton(string.Empty,
						message,
						HudUtils.instance.mStrYes, () =>
						{
							if (auction.selected != null)
							{
								if (auction.selected.storeItemId == storeID)
									SelectCharacterGame.Instance().Buy(auction.selected.storeItemId);
							}
						}, HudUtils.instance.mStrNo, () => { });
				}
			});
		}

		private bool isMyLogin { get { return auction.selected.login == LoginGame.Instance().login; } }
		private bool enoughCredits { get { return GameData.instance.store.credits >= auction.selected.price; } }
	}
}
