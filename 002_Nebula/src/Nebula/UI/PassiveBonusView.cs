/*
 * Shows one passive bonus as a UI row. Init fills the static parts from resource data and wires
 * the learn button. OverrideBonus then applies the player's server state: tier, learning flag and
 * progress. Both paths read the inventory count of the bonus's nebula element fresh on each
 * access, so counts and button states match the inventory at call time. OverrideBonus must follow
 * Init because it reads initData. The learn button is hidden outside the nebula game world by
 * DisableOnStation, which both button setups call first.
 */
namespace Nebula.UI
{
using System;

using UnityEngine;
using UnityEngine.UI;

using Common;
using Nebula.Client.Inventory;
using Nebula.Client.PassiveBonuses;
using Nebula.Client.Res;
using Nebula.Keyboard;
using Nebula.Mmo.Games;

public class PassiveBonusView : MonoBehaviour 
{
	public Image        bonusImage;
	public Text         bonusNameText;
	public Text         bonusDescriptionText;
	public Text         currentTierText;
	public Text         currentBonusText;
	public Image        tierProgressImage;
	public Image        nebulaElementImage;
	public Text         elementsForNextTier;
	public Text         timeToNextTier;
	public Image        learningInProgressImage;
	public Button       learnNextTierButton;
	public Text         remainTimeText;

	/// <summary>
	/// Resource definition passed to Init; most other methods read it, so Init must run before
	/// them.
	/// </summary>
	public  ResPassiveBonusData     initData { get; private set; }
	
	/// <summary>
	/// Latest server state for this bonus; it stays null until OverrideBonus runs, and
	/// OverrideCountText checks for that.
	/// </summary>
	public  PassiveBonusInfo        overrideData { get; private set; }
	
	public void Init(ResPassiveBonusData inInitBonus)
	{
		initData                                = inInitBonus;
		bonusImage.overrideSprite               = NRes.Get.sprites.GetPassiveBonusSprite(initData.type);
		bonusNameText.text                      = NRes.Get.strings.GetPassiveBonusName(initData.type);
		bonusDescriptionText.text               = NRes.Get.strings.GetPassiveBonusDescription(initData.type);
		// Before any server data arrives, the row shows tier zero, a zero bonus and an empty
		// progress bar.
		currentTierText.text                    = "0";
		currentBonusText.text                   = "0 %";
		tierProgressImage.fillAmount            = 0.0f;
		nebulaElementImage.overrideSprite       = NRes.Get.sprites.GetNebulaElementIcon(initData.nebulaElementID);
		// Shows owned versus needed elements for tier 1, the first tier that can be learned.
		elementsForNextTier.text                = String.Format("{0} / {1}", countItemsInInventory, initData.CountElementsForTier(1));
		timeToNextTier.text                     = GetTimeString(initData.timeToSingleTier);
		learningInProgressImage.DeactivateSelf();
		remainTimeText.text                     = string.Empty;
		// Makes the button interactable only if the inventory already holds the element count for
		// tier 1.
		SetupButton(1);
		
		// Clearing first keeps a repeated Init from stacking duplicate StartLearning listeners.
		learnNextTierButton.onClick.RemoveAllListeners();
		learnNextTierButton.onClick.AddListener(() =>
		{
			NetworkGame.Instance().StartLearning(initData.type);
		});
		
		// Re-applies the world check so the button's visibility matches the current game state
		// once setup is done.
		DisableOnStation();
	}

	/// <summary>
	/// Read from the inventory on every access rather than cached, so callers always see the count
	/// at that moment.
	/// </summary>
	int countItemsInInventory
	{
		get
		{
			return GameData.instance.inventory.ItemCount(InventoryObjectType.NebulaElement, initData.nebulaElementID);
		}
	}
	
	public void OverrideBonus(PassiveBonusInfo inOverrideBonus)
	{
		overrideData                            = inOverrideBonus;
		currentTierText.text                    = overrideData.tier.ToString();
		// The bonus grows linearly with tier: valueForTier 0.015 at tier 3 gives 0.045 * 100,
		// shown as 4.50%.
		currentBonusText.text                   = String.Format("{0:F2}%",(initData.valueForTier * overrideData.tier) * 100.0f);
		// Tier 50 fills half the bar; tiers of 100 and above clamp to a full bar.
		tierProgressImage.fillAmount            = Mathf.Clamp01(overrideData.tier / 100.0f);
		if (overrideData.learningStarted)
			learningInProgressImage.ActivateSelf();
		else
			learningInProgressImage.DeactivateSelf();
		OverrideCountText();
		// Time for the next tier scales with its number: with timeToSingleTier 60 and tier 2, (2 +
		// 1) * 60 = 180 seconds.
		timeToNextTier.text                     = GetTimeString((overrideData.tier + 1) * initData.timeToSingleTier);
		OverrideButton();
		OverrideRemainTime();
	}

	/// <summary>
	/// The format strings are looked up once, on first use, and then reused; the flag guards that
	/// lookup.
	/// </summary>
	bool                mResourceLoaded;
	string              mFmtS               = null;
	string              mFmtMs              = null;
	string              mFmtGm              = null;
	string              mFmtDh              = null;

	void LoadResources()
	{
		if (mResourceLoaded == false)
		{
			mResourceLoaded = true;
			mFmtS   = this.ResourceString("fmt_s");
			mFmtMs  = this.ResourceString("fmt_ms");
			mFmtGm  = this.ResourceString("fmt_gm");
			mFmtDh  = this.ResourceString("fmt_dh");
		}
	}
	
	/// <summary>
	/// Picks a format by magnitude and passes two TimeSpan components, not totals. 45 s uses fmt_s
	/// with 45. 3725 s lies between an hour and a day, so fmt_gm gets 1 hour and 2 minutes. 90000 s
	/// uses fmt_dh with 1 day and 1 hour.
	/// </summary>
	string GetTimeString(float seconds)
	{
		LoadResources();
		
		TimeSpan    ts      = TimeSpan.FromSeconds(seconds);
		TimeSpan    minute  = TimeSpan.FromMinutes(1);
		TimeSpan    hour    = TimeSpan.FromHours(1);
		TimeSpan    day     = TimeSpan.FromDays(1);
		if (ts < minute)
			return String.Format(mFmtS, ts.Seconds);
		else
		if (ts >= minute && ts < hour)
			return String.Format(mFmtMs, ts.Minutes, ts.Seconds);
		else
		if (ts >= hour && ts < day)
			return String.Format(mFmtGm, ts.Hours, ts.Minutes);
		else
		if (ts >= day)
			return String.Format(mFmtDh, ts.Days,ts.Hours);
		return string.Empty;
	}

	/// <summary>
	/// Makes the learn button interactable when owned elements meet the given tier's requirement;
	/// off-world it only hides the button.
	/// </summary>
	void SetupButton(int tier)
	{
		if (DisableOnStation())
		{
			return;
		}
	
		if (countItemsInInventory >= initData.CountElementsForTier(tier))
			learnNextTierButton.interactable = true;
		else
			learnNextTierButton.interactable = false;
	}

	public void OverrideCountText()
	{
		if (overrideData != null)
		{
			// The requirement is for the tier after the current one; for example, tier 3 checks
			// CountElementsForTier(4).
			int needed = initData.CountElementsForTier(overrideData.tier + 1);
			int owned = countItemsInInventory;
			elementsForNextTier.text = String.Format("{0} / {1}",owned,needed);
			// Green when the next tier is affordable, red otherwise.
			if (owned >= needed)
				elementsForNextTier.color = Color.green;
			else
				elementsForNextTier.color = Color.red;
		}
	}
	
	/// <summary>
	/// Reads overrideData without a null check, so it may only run from OverrideBonus after that
	/// field is set.
	/// </summary>
	void OverrideRemainTime()
	{
		if (overrideData.learningStarted == false)
		{
			remainTimeText.text = String.Empty;
			return;
		}
		
		// Remaining fraction times the learning span: progress 0.25 with start 100 and end 500
		// gives 0.75 * 400 = 300, shown through the minutes format.
		float progress = Mathf.Clamp01(1.0f - overrideData.progress);
		float seconds = progress * (overrideData.learnEndTime - overrideData.learnStartTime);
		remainTimeText.text = GetTimeString(seconds);
	}
	
	/// <summary>
	/// Interactable only when elements suffice, no learning is running and the tier is below 100;
	/// if any condition fails, it is disabled.
	/// </summary>
	void OverrideButton()
	{
		if (DisableOnStation())
		{
			return;
		}
	
		int needed = initData.CountElementsForTier(overrideData.tier + 1);
		int owned = countItemsInInventory;
		if (owned >= needed && overrideData.learningStarted == false)
		{
			if (overrideData.tier < 100)
				learnNextTierButton.interactable = true;
			else
				learnNextTierButton.interactable = false;
		}
		else
			learnNextTierButton.interactable = false;
	}
	
	/// <summary>
	/// Hides the button and returns true unless the state is NebulaGameWorldEntered; otherwise it
	/// shows the button and returns false. Callers therefore both query and apply visibility in one
	/// call.
	/// </summary>
	bool DisableOnStation()
	{
		if (NetworkGame.Instance().CurrentStrategy != GameState.NebulaGameWorldEntered)
		{
			learnNextTierButton.DeactivateSelf();
			return true;
		}
		learnNextTierButton.ActivateSelf();
		return false;
	}
}
}
