/*
 * Renders one planet slot. A free slot shows its number in green with a set-station prompt; a
 * filled slot shows the station's race sprite, race name and color, and marks the local player's
 * own station. SetItem chooses the layout from the slot's free flag and treats null as free. A
 * free slot's button is wired only when the parent reports that the player has no station on this
 * planet; it opens an inventory picker of same-race mining stations. A filled slot's button calls
 * LookAtItem on the station if found and closes the planet panel.
 */
namespace Nebula.UI
{
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Common;
using Nebula.UI.Base;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Client.Planets;
using Nebula.Client.Res;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Resources;

public class PlanetSlotView : MonoBehaviour, IDataView<PlanetSlot>
{
	public Image stationImage;
	public Text slotNumberText;
	public Text raceText;
	public Text freeText;
	public Button slotButton;
	public Text iAmOwnerText;
	PlanetScrollView mParent;
	
	/// <summary>
	/// Must be called before SetItem; without a parent, free slots never get a button handler.
	/// </summary>
	public void SetParent(PlanetScrollView parent)
	{
		mParent = parent;
	}
	
	public void SetItem(PlanetSlot item)
	{
		data = item;
		if (item == null || item.free)
			SetupAsFreeSlot();
		else
			SetupAsFilled();
	}

	void SetupAsFreeSlot()
	{
		stationImage.DeactivateSelf();
		slotNumberText.ActivateSelf();
		// A null slot shows no number.
		if (data != null)
			slotNumberText.text                 = data.slotNumber.ToString();
		else
			slotNumberText.text                 = string.Empty;
		slotNumberText.color                    = Color.green;
		raceText.DeactivateSelf();
		freeText.ActivateSelf();
		freeText.text                           = this.ResourceString("set_station");
		iAmOwnerText.DeactivateSelf();
		
		// For example, if the player already owns a station on this planet, the property is false
		// and the free slot gets no claim handler here.
		if (mParent && mParent.iAmdDontHasAnyStationAtThisPlanet)
		{
			slotButton.interactable = true;
			slotButton.onClick.RemoveAllListeners();
			slotButton.onClick.AddListener(OnStationPlanetButton);
		}
	}

	void SetEmptyHandler()
	{
		slotButton.interactable = true;
		slotButton.onClick.RemoveAllListeners();
		slotButton.onClick.AddListener(() =>
		{
			Item item = null;
			if (NetworkGame.Instance().TryGetItem(data.assignedStationType, data.assignedStationID, out item))
				ObjectListDataViewBase.LookAtItem(item);
			MainCanvas.Get.Destroy(CanvasPanelType.PlanetView);
		});
	}
	
	/// <summary>
	/// The handler reads data when clicked, so a later SetItem changes which station it looks up
	/// without rewiring.
	/// </summary>
	void SetDefaultButtonHandler()
	{
		slotButton.interactable = true;
		slotButton.onClick.RemoveAllListeners();
		slotButton.onClick.AddListener(() =>
		{
			Item item = null;
			if (NetworkGame.Instance().TryGetItem(data.assignedStationType, data.assignedStationID, out item))
				ObjectListDataViewBase.LookAtItem(item);
			MainCanvas.Get.Destroy(CanvasPanelType.PlanetView);
		});
	}

	void SetupAsFilled()
	{
		stationImage.ActivateSelf();
		// The stored race value is cast to Race to pick the drill sprite, name and color.
		stationImage.overrideSprite                     = NRes.Get.sprites.GetDrillSprite((Race)data.assignedStationRace);

		slotNumberText.text                             = data.slotNumber.ToString();
		// Filled slot numbers are orange, in contrast to the green of free ones.
		slotNumberText.color                            = Utils.RGB(253, 150, 28);

		raceText.text                                   = NRes.Get.strings.Race((Race)(int)data.assignedStationRace);
		raceText.color                                  = ColorCache.RaceColor((Race)data.assignedStationRace);
		
		freeText.text = string.Empty;
		
		SetDefaultButtonHandler();
		
		// The owner marker needs an avatar; without one it stays hidden.
		if (NetworkGame.Instance().Avatar != null && data.miningStationOwnedPlayerID == NetworkGame.Instance().Avatar.id)
						iAmOwnerText.ActivateSelf();
				else
						iAmOwnerText.DeactivateSelf();
	}
	
	public PlanetSlot data { get; private set; }
	
	/// <summary>
	/// Collects mining stations of the player's race from the inventory. The picker opens only
	/// while the avatar targets a planet, but the planet panel is closed in every case.
	/// </summary>
	void OnStationPlanetButton()
	{
		List<ClientInventoryItem> availableStations = new List<ClientInventoryItem>();
		foreach (ClientInventoryItem item in GameData.instance.inventory.itemList)
		{
			if (item.Object.Type == InventoryObjectType.MiningStation)
			{
				MiningStationInventoryObjectInfo info = item.Object as MiningStationInventoryObjectInfo;
				if(info.race == (int)NetworkGame.playerRace)
					availableStations.Add(item);
			}
		}
		
		if (NetworkGame.Instance().Avatar != null &&
			NetworkGame.Instance().Avatar.Target.HasTarget &&
			NetworkGame.Instance().Avatar.Target.targetItem != null &&
			NetworkGame.Instance().Avatar.Target.targetItem.isPlanet)
		{
			UniversalInventoryViewBase.Data inventoryData						= new UniversalInventoryViewBase.Data();
			inventoryData.items													= availableStations;
			inventoryData.okButtonText											= this.ResourceString("s_setup");
			// The target and slot are read when OK is pressed, not when the picker opens; a null
			// selection does nothing.
			inventoryData.okAction												= (ClientInventoryItem selectedItem, int count)=>
			{
				if (selectedItem != null)
					NetworkGame.Instance().CreateMiningStation(NetworkGame.Instance().Avatar.Target.TargetId, selectedItem.Object.Id, data.slotNumber);
			};
			UniversalInventoryViewBase.Show(inventoryData);
		}
		MainCanvas.Get.Destroy(CanvasPanelType.PlanetView);
		Debug.Log("select and set inventory station here".Color("yellow"));
	}
	
	void SelectStation(ClientInventoryItem selectedItem, int count)
	{
		if (selectedItem != null)
			NetworkGame.Instance().CreateMiningStation(NetworkGame.Instance().Avatar.Target.TargetId, selectedItem.Object.Id, data.slotNumber);
	}
}
}
