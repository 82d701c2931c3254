/*
 * Shows the slots of the planet the local avatar is targeting. On enable it clears the header,
 * subscribes to planet info and sends a request only when the target carries an
 * MmoPlanetComponent. The reply fills the element name, icon and slot count, stores the info and
 * hands off to the base class's UpdateViews. Rows are matched by slotNumber for updating and
 * removal, and the list is sorted by it. Slot rows ask this view, through
 * iAmdDontHasAnyStationAtThisPlanet, whether a free slot may be claimed.
 */
namespace Nebula.UI
{
using System;

using UnityEngine;
using UnityEngine.UI;

using Nebula.Client.Planets;
using Nebula.Client.Res;
using Nebula.Keyboard;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;

public class PlanetScrollView : BaseListView<PlanetSlotView, PlanetSlot>, IModalView
{
	/// <summary>
	/// Set to the same info as mLastReceivedPlanetInfo by the reply handler; UpdateDataList builds
	/// the slot list from it.
	/// </summary>
	PlanetObjectInfo planet;
	
	public Transform content;
	public GameObject viewPrefab;
	public Text slotCountText;
	public Button closeButton;
	
	public Text resourceNameText;
	public Image resourceIconImage;
	string mResSlotCount;
	bool mResourceCached = false;
	
	
	void OnEnable()
	{
		UnityEvents.PlanetObjectInfoReceived += UnityEvents_PlanetObjectInfoReceived;
		slotCountText.text                                  = string.Empty;
		resourceNameText.text                               = string.Empty;
		resourceIconImage.overrideSprite                    = NRes.Get.sprites.TransparentSprite();
		closeButton.SetSingleListener(OnCloseButton);
		RequestPlanetInfo();
	}
	
	void OnCloseButton()
	{
		MainCanvas.Get.Destroy(CanvasPanelType.PlanetView);
	}
	
	void OnDisable()
	{
		UnityEvents.PlanetObjectInfoReceived -= UnityEvents_PlanetObjectInfoReceived;
	}
	
	/// <summary>
	/// Looks up the slot-count format once and reuses it on later replies.
	/// </summary>
	void CacheStrings()
	{
		if (mResourceCached == false)
		{
			mResSlotCount           = this.ResourceString("s_planet_station_count");
			mResourceCached         = true;
		}
	}
	
	void RequestPlanetInfo()
	{
		// Without an avatar, a target, or a planet component on that target, no request is sent
		// and the header stays empty.
		MyItem localPlayer = NetworkGame.Instance().Avatar;
		if (localPlayer != null)
		{
			if (localPlayer.Target.HasTarget && localPlayer.Target.targetItem != null)
			{
				MmoPlanetComponent planetComponent = localPlayer.Target.targetItem.GetMmoComponent<MmoPlanetComponent>();
				if (planetComponent != null)
				{
					NetworkGame.Instance().GetPlanetInfo(localPlayer.Target.targetItem.id);
				}
			}
		}
	}

	PlanetObjectInfo mLastReceivedPlanetInfo;
	
	void UnityEvents_PlanetObjectInfoReceived(PlanetObjectInfo planetInfo)
	{
		mLastReceivedPlanetInfo                 = planetInfo;
		
		NebulaElementData nebulaElementData     = null;
		// If the element ID is unknown, the name and icon keep their earlier values, which are
		// empty and transparent right after OnEnable.
		if (NRes.Get.raw.nebulaElements.TryGetData(mLastReceivedPlanetInfo.nebulaElementID, out nebulaElementData))
		{
			resourceNameText.text               = this.ResourceString(nebulaElementData.name);
			resourceIconImage.overrideSprite    = NRes.Get.sprites.GetNebulaElementIcon(mLastReceivedPlanetInfo.nebulaElementID);
		}
		
		CacheStrings();
		// For example, 3 occupied slots out of 8 pass 3 and 8 to the format.
		slotCountText.text = String.Format(mResSlotCount, planetInfo.countNonFreeSlots, planetInfo.count);
		planet = planetInfo;
		UpdateViews();
	}

	/// <summary>
	/// False when no info has arrived or the avatar ID is empty, so free-slot buttons are wired
	/// only once the player is known to lack a station here.
	/// </summary>
	public bool iAmdDontHasAnyStationAtThisPlanet
	{
		get
		{
			if (mLastReceivedPlanetInfo == null)
				return false;
			var myId = NetworkGame.Instance().AvatarId;
			if (string.IsNullOrEmpty(myId))
				return false;
			return !mLastReceivedPlanetInfo.HasStationOfPlayer(myId);
		}
	}
	
	protected override void AddView(PlanetSlot data)
	{
		GameObject prefab = GameObject.Instantiate(viewPrefab);
		PlanetSlotView view = prefab.GetComponent<PlanetSlotView>();
		prefab.transform.SetParent(content, false);
		// The parent is set before SetItem because setting up a free slot asks the parent whether
		// that slot can be claimed.
		view.SetParent(this);
		view.SetItem(data);
		mViews.Add(view);
	}

	protected override bool IsEqual(PlanetSlot first, PlanetSlot second)
	{
		return first.slotNumber == second.slotNumber;
	}

	protected override void RemoveView(PlanetSlot data)
	{
		int index = mViews.FindIndex(v => v.data.slotNumber == data.slotNumber);
		if (index >= 0)
		{
			PlanetSlotView view = mViews[index];
			mViews.RemoveAt(index);
			GameObject.Destroy(view.gameObject);
		}
	}

	protected override void UpdateDataList()
	{
		// Rebuilds the list on each call: slots 3, 1, 2 come out as 1, 2, 3. Without planet info,
		// nothing is added after InitDataList.
		InitDataList();
		if (planet != null)
		{
			foreach (var slot in planet.slots)
				dataList.Add(slot.Value);
			dataList.Sort((PlanetSlot x, PlanetSlot y) => x.slotNumber.CompareTo(y.slotNumber));
		}
	}

	protected override void UpdateView(PlanetSlot data)
	{
		// Unity's bool conversion skips a view that is null or whose object has been destroyed.
		PlanetSlotView view = mViews.Find(v => v.data.slotNumber == data.slotNumber);
		if (view)
			view.SetItem(data);
	}

	public void OnCommand(KeyboardCommand command)
	{
		if (command.code == KeyCode.Escape)
			OnCloseButton();
	}
}
}
