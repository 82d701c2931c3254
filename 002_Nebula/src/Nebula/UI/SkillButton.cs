/*
 * Drives one HUD skill button through three states. Normal polls the player's skill at skillIndex
 * once a second and shows its icon. WaitUseResponse locks the button after a use request until the
 * SkillUSed event arrives or ten seconds pass. CooldownProgress drains progressImage over the
 * skill's cooldown and then returns to Normal. Update runs the current handler every frame, and
 * ChangeState calls End on the old handler before Start on the new one. Separately, every half
 * second the button checks whether a self-passive skill is switched on and tints its background;
 * clicks only work once that check has cached the skill's data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Nebula.Client.Res;
using Nebula.Resources;
using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Mmo;
using Nebula.Keyboard;
using Nebula.UI.Base;
using StringSubCache = Nebula.Resources.StringSubCache<string>;

namespace Nebula.UI
{
	public class SkillButton : MonoBehaviour
	{
		/// <summary>
		/// Seconds between the persistent-skill checks run by UpdatePersistentView.
		/// </summary>
		public const float CHECK_PERSISTENT_INTERVAL = 0.5f;
		/// <summary>
		/// Minimum gap in seconds between two taps that OnSkillButtonClick will accept.
		/// </summary>
		public const float TAP_RESOLUTION_INTERVAL = 0.5f;
		public enum SkillButtonState
		{
			Normal = 0,
			WaitUseResponse = 1,
			CooldownProgress = 2
		}

		public enum SkillButtonViewState
		{
			off = 0,
			on = 1
		}

		public int skillIndex;
		public Image progressImage;
		public Image skillImage;
		public Image watchImage;
		public Image skillTargetImage;

		/// <summary>
		/// Stays true while no use request is outstanding; setting it false moves the button into
		/// WaitUseResponse.
		/// </summary>
		private bool mSkillUseReturned = true;
		private float mCheckPersistentTimer = CHECK_PERSISTENT_INTERVAL;
		private float mLastTappedTime;

		private SkillButtonState mCurrentState;
		private ClientPlayerSkill mCurrentSkill;
		private Button mUseButton;
		private Image mButtonBackgroundImage;
		/// <summary>
		/// Raw data for the skill last seen by CheckPersistentSkill; clicks and tips do nothing
		/// while it is null.
		/// </summary>
		private ResSkillData mCachedSkillData;
		private StringSubCache m_CachedStrings = null;

        private SkillButtonViewState mCurrentViewState = SkillButtonViewState.off;

		private Dictionary<SkillButtonState, SkillButtonStateHandler> mHandlers;

		/// <summary>
		/// Built on first read from the NRes string resources, then reused.
		/// </summary>
		private StringSubCache mCachedStrings
		{
			get
			{
				if (m_CachedStrings == null) {
					m_CachedStrings = new StringSubCache (Game.Space.Singleton<global::NRes>.Get.strings);
				}
				return m_CachedStrings;
			}
		}

		void Start()
		{
            mUseButton = GetComponent<Button>();
            mButtonBackgroundImage = GetComponent<Image>();

            // The handlers are built here, and Unity runs Start before the first Update, which
            // indexes this dictionary.
            mHandlers = new Dictionary<SkillButtonState, SkillButtonStateHandler>();
			mHandlers.Add(SkillButtonState.Normal, new NormalSkillButtonStateHandler());
			mHandlers.Add(SkillButtonState.WaitUseResponse, new WaitUseResponseSkillBittonStateHandler());
			mHandlers.Add(SkillButtonState.CooldownProgress, new CooldownProgressSkillButtonStateHandler());

			// Normal's Start clears the progress fill and hides the watch image.
			mCurrentState = SkillButtonState.Normal;
			mHandlers[mCurrentState].Start(this);
		}

		void Update()
		{
			mHandlers[mCurrentState].Handle(this);
            UpdatePersistentView();
		}

		void OnEnable()
		{
			// The subscription exists only while the button is enabled, so results that arrive
			// while it is disabled are missed.
			Events.SkillUSed += Events_SkillUSed;
		}

		void OnDisable()
		{
			Events.SkillUSed -= Events_SkillUSed;
		}

		private void ChangeState(SkillButtonState newState)
		{
			// Requests for the current state are ignored, so a handler's Start never runs twice
			// without its End; for example, a second success event during cooldown does not
			// restart the timer.
			if (newState != mCurrentState) {
				mHandlers[mCurrentState].End(this);
				mCurrentState = newState;
				mHandlers[mCurrentState].Start(this);
			}
		}

		public abstract class SkillButtonStateHandler
		{
			public abstract SkillButtonState name { get; }

			public virtual void Start(SkillButton button) { }
			public abstract void Handle(SkillButton button);
			public virtual void End(SkillButton button) { }
		}

		public class NormalSkillButtonStateHandler : SkillButtonStateHandler
		{
			private const float UPDATE_INTERVAL = 1.0f;
			private float mUpdateTime;

			public NormalSkillButtonStateHandler()
			{
				// The handler is created in Start, so the first poll comes one second after that.
				mUpdateTime = Time.time + UPDATE_INTERVAL;
			}

			public override SkillButtonState name { get { return SkillButtonState.Normal; } }

			public override void Start(SkillButton button)
			{
				button.progressImage.fillAmount = 0.0f;
				button.watchImage.gameObject.SetActive(false);
            }

			public override void Handle(SkillButton button)
			{
				// While in this state the button is forced back to interactable every frame.
				if (!button.useButton.interactable) { button.useButton.interactable = true; }

				if (Time.time >= mUpdateTime) {

					mUpdateTime = Time.time + UPDATE_INTERVAL;

					// The poll is skipped unless the active game is Game or the Nebula game has
					// entered the world; mUpdateTime has already moved on, so the next try is one
					// second later.
					if (Game.Space.Singleton<global::MmoEngine>.Get.ActiveGame != GameType.Game &&
						Game.Space.Singleton<global::MmoEngine>.Get.NebulaGame.CurrentStrategy != GameState.NebulaGameWorldEntered) {
						return;
					}

					var skill = GameData.instance.skills.Skill(button.skillIndex);
					button.SetSkill(skill);
				}
			}
		}

		public class WaitUseResponseSkillBittonStateHandler : SkillButtonStateHandler
		{
			/// <summary>
			/// Seconds to wait for a SkillUSed reply before giving up.
			/// </summary>
			private const float TIMEOUT = 10.0f;
			private float mTimeoutTimer;

			public override void Start(SkillButton button)
			{
				button.watchImage.gameObject.SetActive(true);
				button.useButton.interactable = false;
				mTimeoutTimer = TIMEOUT;
			}

			public override void Handle(SkillButton button)
			{
				mTimeoutTimer -= Time.deltaTime;

				// After the timeout this only acts if no reply has arrived; the bool test on
				// button uses Unity's destroyed-object check.
				if (mTimeoutTimer <= 0.0f && button && !button.skillUseReturned) {
					button.SetSkillUseReturned(true);
					button.ChangeState(SkillButtonState.Normal);
				}
			}

			public override void End(SkillButton button)
			{
				button.watchImage.gameObject.SetActive(false);
				button.useButton.interactable = true;
			}

			public override SkillButtonState name { get { return SkillButtonState.WaitUseResponse; } }
		}

		public class CooldownProgressSkillButtonStateHandler : SkillButtonStateHandler
		{
			private float mCooldown;
			private float mTimer;

			public override void Start(SkillButton button)
			{
				button.useButton.interactable = false;
				button.progressImage.fillAmount = 1.0f;

				// The extra 0.1 s makes the fill end slightly after the real cooldown; for
				// example, a Cooldown of 2 gives 2.1, so after 1.05 s fillAmount is 0.5.
				mCooldown = button.skill.Cooldown + 0.1f;
				mTimer = mCooldown;
			}

			public override void Handle(SkillButton button)
			{
				mTimer -= Time.deltaTime;
				var amount = Mathf.Clamp01(mTimer / mCooldown);
				button.progressImage.fillAmount = amount;

				// Either test ends the cooldown; Approximately catches a fill that is nearly zero
				// before the timer itself drops to zero.
				if (Mathf.Approximately(amount, 0.0f) || mTimer <= 0.0f) {
					button.OnProgressCompleted();
				}
			}

			public override void End(SkillButton button)
			{
				button.useButton.interactable = true;
				button.progressImage.fillAmount = 0.0f;
			}

			public override SkillButtonState name { get { return SkillButtonState.CooldownProgress; } }
		}

		public Button useButton { get { return mUseButton; } }

		public ClientPlayerSkill skill { get { return mCurrentSkill; } }

		public bool skillUseReturned { get { return mSkillUseReturned; } }

		/// <summary>
		/// A null or empty skill hides the icon and disables the button. The icon sprite and target
		/// marker are reloaded only when the skill id differs from the previous skill, and a
		/// non-empty skill re-enables the button.
		/// </summary>
		public void SetSkill(ClientPlayerSkill skill)
		{
			var old = mCurrentSkill;
			mCurrentSkill = skill;

			if (mCurrentSkill == null) {
				if (skillImage.gameObject.activeSelf) { skillImage.gameObject.SetActive(false); }
				if (useButton.interactable) { useButton.interactable = false; }
			}
			else {
				if (old == null || old.Id != mCurrentSkill.Id || old == null) {
					if (!mCurrentSkill.IsEmpty) {
						if (!skillImage.gameObject.activeSelf) { skillImage.gameObject.SetActive(true); }
						skillImage.overrideSprite = Game.Space.Singleton<global::NRes>.Get.sprites.SpriteSkill(mCurrentSkill.Id);
						SetSKillTargetImage (mCurrentSkill.Id);
					}
					else {
						if (skillImage.gameObject.activeSelf) { skillImage.gameObject.SetActive(false); }
						if (useButton.interactable) { useButton.interactable = false; }
					}
				}
				if (!mCurrentSkill.IsEmpty && !useButton.interactable) { useButton.interactable = true; }
			}
		}

		private void SetSKillTargetImage (int skillID)
		{
			// The marker is opaque red for Enemy targets and opaque green for Self; for missing
			// data or any other target type it is transparent.
			ResSkillData data = Game.Space.Singleton<global::NRes>.Get.raw.SkillData (skillID);
			if (data == null) {
				skillTargetImage.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				return;
			}
			if (data.targetType == SkillTargetType.Enemy) {
				skillTargetImage.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
				return;
			} else if (data.targetType == SkillTargetType.Self) {
				skillTargetImage.color = new Color (0.0f, 1.0f, 0.0f, 1.0f);
				return;
			} else {
				skillTargetImage.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			}
		}

		public void SetSkillUseReturned(bool returned)
		{
			mSkillUseReturned = returned;
			// Only false changes the state; true just records the reply, and callers pick the next
			// state themselves.
			if (!mSkillUseReturned) { ChangeState(SkillButtonState.WaitUseResponse); }
		}

		public void OnProgressCompleted()
		{
			ChangeState(SkillButtonState.Normal);
		}

		void Events_SkillUSed(int index, bool success)
		{
			// Events for other slot indices are ignored. ChangeState runs first, so the wait
			// handler's End restores the button before the cooldown handler disables it again; on
			// failure the button goes straight back to Normal.
			if (skillIndex == index) {
				Debug.LogFormat("Event Used skill = {0}", index);
				if (success) { ChangeState(SkillButtonState.CooldownProgress); }
				else { ChangeState(SkillButtonState.Normal); }
				SetSkillUseReturned(true);
			}
		}

        private void UpdatePersistentView()
        {
            mCheckPersistentTimer -= Time.deltaTime;
            // The timer starts at the full interval, so the first check happens half a second
            // after the component starts updating.
            if (mCheckPersistentTimer <= 0) {
                CheckPersistentSkill();
                mCheckPersistentTimer = CHECK_PERSISTENT_INTERVAL;
            }
        }

        private void CheckPersistentSkill()
        {
            ClientPlayerSkill skill = GameData.instance.skills.Skill(skillIndex);
            if(skill != null && !skill.IsEmpty) {
                // The button already shows this skill as on, so it returns early without
                // refreshing the cached data.
                if(skill.IsOn && mCurrentViewState == SkillButtonViewState.on) {
                    return;
                }

                // The raw data is reloaded only when the slot's skill id changes.
                if (mCachedSkillData == null || mCachedSkillData.id != skill.Id) {
                    // 缓存数据
                    mCachedSkillData = Game.Space.Singleton<global::NRes>.Get.raw.SkillData(skill.Id);
                }

                // Only SelfPassiveOn skills that report IsOn light up; every other case, including
                // a missing or empty skill, falls through to off.
                if(mCachedSkillData != null && mCachedSkillData.type == Common.SkillType.SelfPassiveOn && skill.IsOn) {
                    ChangeViewState(SkillButtonViewState.on);
                    return;
                }
            }
            ChangeViewState(SkillButtonViewState.off);
        }

        private void ChangeViewState(SkillButtonViewState viewState)
        {
            // The background color is written only when the view state actually changes.
            if(mCurrentViewState != viewState) {
                mCurrentViewState = viewState;
                if(mCurrentViewState == SkillButtonViewState.on) {
                    Debug.Log("set skill ON".Color("green"));
                    mButtonBackgroundImage.color = Utils.RGB(253, 150, 28);
                }
                else {
                    Debug.Log("set skill OFF".Color("green"));
                    mButtonBackgroundImage.color = Color.black;
                }
            }
        }

		public void OnSkillButtonClick()
		{
			// Nothing happens until CheckPersistentSkill has cached data for a non-empty skill.
			// Taps within half a second of the last accepted tap are dropped, but the tip is still
			// updated.
			if (mCachedSkillData != null) {
				if (Time.time >= mLastTappedTime + TAP_RESOLUTION_INTERVAL ) {
					mLastTappedTime = Time.time;
					// If the avatar's current energy is below the skill's energy cost, the button
					// logs a message and signals the PlayerInfo panel instead of sending a
					// request.
					if (NetworkGame.Instance ().Avatar.energy.currentEnergy < mCachedSkillData.energy) {
						Game.Space.Singleton<MainCanvas>.Get.logView.Add (Game.Space.Singleton<MainCanvas>.Get.logView.formatter.FormatLowEnergy());
						Game.Space.Singleton<MainCanvas>.Get.SendViewMessage (CanvasPanelType.PlayerInfo, "low_energy");
					} else {
						NRPC.RequestUseSkill (skillIndex);
						// Enters WaitUseResponse so the button stays locked until SkillUSed
						// arrives or the timeout passes.
						SetSkillUseReturned (false);
					}
				}
				UpdateTipsToSkill ();
			}
		}

		public void OnKeyboardUse()
		{
			// A keyboard use goes through only in Normal state, with a skill set, cached data
			// present and the button interactable.
			if (mCurrentState == SkillButtonState.Normal && mCurrentSkill != null && mCachedSkillData != null) {
				if (useButton.interactable) {
					useButton.SubmitMe();
				}
			}
		}

        private void UpdateTipsToSkill()
        {
			// A tip is registered only the first time for each skill id, using the race-specific
			// description and the current icon.
			if (mCachedSkillData != null && ContextTipsBase.Get.NotSetted (mCachedSkillData.id.ToString ())) {
				Debug.Log ("set tip....");
				ContextTipsBase.Get.SetTip (new ContextTipsBase.Data (
					mCachedSkillData.id.ToString (),
					Game.Space.Singleton<global::NRes>.Get.strings.skillDescriptionResolver.Resolve (NetworkGame.playerRace, mCachedSkillData), skillImage.overrideSprite, false
				));
			}
        }
	}
}
