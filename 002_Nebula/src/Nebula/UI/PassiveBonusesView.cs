/*
 * Builds a modal list with one PassiveBonusView per bonus defined in resources, then asks the
 * server for the player's bonuses. Server replies and bonus-completion events are routed to the
 * row whose bonus type matches. Inventory updates refresh only the element counts. Setup does its
 * work once, and a flag guards subscription so the calls from Setup and OnEnable never subscribe
 * twice; OnDisable removes the handlers.
 */
namespace Nebula.UI
{
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Nebula.Client.PassiveBonuses;
using Nebula.Client.Res;
using Nebula.Keyboard;
using Nebula.Mmo.Games;

public class PassiveBonusesView : BaseView, IModalView
{
	public GameObject   viewPrefab;
	public Transform    content;
	public Button       closeButton;
	
	readonly List<PassiveBonusView> mViews = new List<PassiveBonusView>();
	bool mEventSubscrived = false;
	bool mSetupCompleted = false;
	
	public override void Setup(object objData)
	{
		if (!mSetupCompleted)
		{
			mSetupCompleted = true;
			// Subscribes before GetPassiveBonuses so the handlers are in place for its reply.
			SubscribeEvent();
			foreach (var bonus in NRes.Get.raw.passiveBonuses.bonuses)
				CreateView(bonus);
			closeButton.SetSingleListener(OnCloseButton);
			NetworkGame.Instance().GetPassiveBonuses();
			
			TipsManager.FireEvent("pb_opened");
		}
	}
	
	void OnCloseButton()
	{
		MainCanvas.Get.Destroy(CanvasPanelType.PassiveBonusesView);
	}

	void CreateView(ResPassiveBonusData data)
	{
		GameObject prefab               = GameObject.Instantiate(viewPrefab);
		PassiveBonusView view           = prefab.GetComponent<PassiveBonusView>();
		// Init runs before reparenting, and SetParent with false keeps the prefab's local layout
		// instead of its world position.
		view.Init(data);
		prefab.transform.SetParent(content, false);
		mViews.Add(view);
	}
	
	/// <summary>
	/// Every row with the matching type is updated; if no row matches, the data is ignored.
	/// </summary>
	void Override(PassiveBonusInfo bonus)
	{
		foreach (var view in mViews)
			if (view.initData.type == bonus.type)
				view.OverrideBonus(bonus);
	}
	
	void OnEnable()
	{
		SubscribeEvent();
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	void SubscribeEvent()
	{
		if (mEventSubscrived == false)
		{
			UnityEvents.PlayerPassiveBonusesReceived += UnityEvents_PlayerPassiveBonusesReceived;
			UnityEvents.PassiveBonusComplete         += UnityEvents_PassiveBonusComplete;
			Events.PlayerInventoryUpdated            += Events_PlayerInventoryUpdated;
			mEventSubscrived                         = true;
		}
	}
	
	void UnsubscribeEvent()
	{
		if (mEventSubscrived)
		{
			UnityEvents.PlayerPassiveBonusesReceived -= UnityEvents_PlayerPassiveBonusesReceived;
			UnityEvents.PassiveBonusComplete         -= UnityEvents_PassiveBonusComplete;
			Events.PlayerInventoryUpdated            -= Events_PlayerInventoryUpdated;
			mEventSubscrived                         = false;
		}
	}
	
	void UnityEvents_PassiveBonusComplete(PassiveBonusInfo bonus)
	{
		Override(bonus);
	}
	
	void UnityEvents_PlayerPassiveBonusesReceived(PlayerPassiveBonuses obj)
	{
		foreach (var val in obj.bonuses)
			Override(val.Value);
	}
	
	/// <summary>
	/// Only counts and their colors change here; button interactability is left as it was.
	/// </summary>
	void Events_PlayerInventoryUpdated()
	{
		foreach (var bonus in mViews)
			bonus.OverrideCountText();
	}

	/// <summary>
	/// Escape closes the panel the same way the close button does.
	/// </summary>
	public void OnCommand(KeyboardCommand command)
	{
		if (command.code == KeyCode.Escape)
			OnCloseButton();
	}
}
}
