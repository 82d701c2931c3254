/*
 * Fills the auction's action buttons in a fixed order: next page, previous page, refresh, edit
 * filters, details for the selected lot, then buy. Each step binds the current slot and moves on
 * with Next. An early return hands the rest to DeactivateNext: after filters when nothing is
 * selected, and after details when the lot is the player's own or credits fall short. Invalid
 * data, or a source that is not an AuctionViewBase, deactivates from the first button. Page
 * actions show a wait view, send the request and close the actions panel.
 */
using UnityEngine;
using UnityEngine.UI;

using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Nebula.UI.Base;

namespace Nebula.UI.Portrait
{
public class AuctionItemActionsManager : BaseItemActionsManager
{
	public AuctionItemActionsManager(Button[] buttons, HudActionsView.Data data) : base(buttons, data) { }
	
	public override void Setup()
	{
		if (!CheckData())
		{
			DeactivateFrom(0);
			return;
		}

		AuctionViewBase auction = data.source as AuctionViewBase;
		if (auction == null)
		{
			DeactivateFrom(0);
			return;
		}
		
		StartIndex();
		
		SetButton(current, HudUtils.instance.mStrNextButton, () =>
		{
			WaitView.Create(0.1f, 0.2f);
			SelectCharacterGame.Instance().GetNextAuctionPage();
			CloseSelf();
		});
		
		Next();

		SetButton(current, HudUtils.instance.mStrPrevButton, () =>
		{
			WaitView.Create(0.1f, 0.2f);
			SelectCharacterGame.Instance().GetPrevAuctionPage();
			CloseSelf();
		});

		Next();

		SetButton(current, HudUtils.instance.mStrRefreshButton, () =>
		{
			WaitView.Create(0.1f, 0.2f);
			// Refresh passes whether the filters changed, so the request can reflect edited
			// filters.
			SelectCharacterGame.Instance().GetCurrentAuctionPage(GameData.instance.auction.filtersChanged);
			CloseSelf();
		});
		
		Next();

		SetButton(current, HudUtils.instance.mStrResEditFilters, () =>
		{
			MainCanvas.Get.Show(CanvasPanelType.FiltersView, null, null);
			CloseSelf();
		});

		if (auction.selected == null)
		{
			DeactivateNext();
			return;
		}
		
		Next();
		
		// Details always use a count of 1, whatever the lot's count.
		DetailButton(new ClientInventoryItem(InventoryObjectInfoFactory.Get(auction.selected.objectInfo), 1));

		// Safe to read here only because selected was checked for null above.
		if (isMyLogin)
		{
			DeactivateNext();
			return;
		}
					
		if (!enoughCredits)
		{
			DeactivateNext();
			return;
		}

		Next();

		SetButton(current, HudUtils.instance.mStrResBuy, () =>
		{
			// Ownership and credits are checked again at click time, since either may have changed
			// after Setup.
			if (!isMyLogin && enoughCredits)
			{
				ClientInventoryItem	item		= new ClientInventoryItem(InventoryObjectInfoFactory.Get(auction.selected.objectInfo), auction.selected.count);
				string				itemName	= NRes.Get.strings.inventoryItemNameResolver.Resolve(item);
				int					price		= auction.selected.price;
				// The lot's store ID is captured now so the confirm handler can tell whether the
				// selection changed while the dialog was open.
				string				storeID		= auction.selected.storeItemId;
				
				MessageBoxView.CreaseSimpleTwoButton(string.Empty, string.Format(HudUtils.instance.mStrBuyWarning, itemName, price),
					HudUtils.instance.mStrYes, () =>
					{
						// Buys only if the same lot is still selected; if the player picked
						// another lot before pressing Yes, the IDs differ and nothing is sent.
						if (auction.selected != null && auction.selected.storeItemId == storeID)
						{
							SelectCharacterGame.Instance().Buy(auction.selected.storeItemId);
							CloseSelf();
						}
					},
					HudUtils.instance.mStrNo, () =>
					{
					})
				;
			}
			
		});
		DeactivateNext();
	}
	
	/// <summary>
	/// Both properties dereference the selected lot, so they may be read only after the null check
	/// on selected.
	/// </summary>
	bool isMyLogin
	{
		get
		{
		    AuctionViewBase auction = data.source as AuctionViewBase;
			return auction.selected.login == LoginGame.Instance().login;
		}
	}
	
	bool enoughCredits
	{
		get
		{
		    AuctionViewBase auction = data.source as AuctionViewBase;
			// Credits exactly equal to the price are enough.
			return GameData.instance.store.credits >= auction.selected.price;
		}
	}
}
}
