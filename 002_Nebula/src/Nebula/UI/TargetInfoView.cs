/*
 * Shows the avatar's current target: its name, icon, level, workshop, difficulty colour, distance
 * and health. Setup or SetItem load an item and run every refresh once. Each frame, Update then
 * checks that the avatar still has a target and closes the panel when it does not. It also swaps
 * items when the target id changes and refreshes the changing parts every 1.3 seconds. One live
 * instance is reachable through the static Get, and while enabled the view reparents itself
 * whenever a canvas panel becomes visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Mmo;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Resources;
using Nebula.Mmo.Items.Components;

namespace Nebula.UI
{
	public class TargetInfoView : BaseView
	{
        private static TargetInfoView instance = null;

        /// <summary>
        /// Set in Start and cleared in OnDestroy, so Get returns null before the first frame and
        /// after the view is destroyed.
        /// </summary>
        public static TargetInfoView Get()
        {
            return instance;
        }

        void Start()
        {
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        void OnEnable()
        {
            // Subscribed only while enabled and removed in OnDisable, so a disabled view is not
            // moved by panel changes.
            CanvasUIManager.PanelVisibilityChanged += PanelVisibilityChanged;
            mSynchronise = true;
        }

        void OnDisable()
        {
            CanvasUIManager.PanelVisibilityChanged -= PanelVisibilityChanged;
        }

		/// <summary>
		/// Seconds between refreshes of distance, health, icon and level; target changes are still
		/// checked every frame.
		/// </summary>
		private const float UPDATE_INTERVAL = 1.3f;

		public Image icon;
		public Text objectName;
        public Text objectWorkshop;
		public Text objectLevel;
		public Text objectDistance;
		public Text objectHealth;

		public Image objectHealthProgress;

		public Image workshopImage;
        public Image targetColorImage;

        public GameObject levelIcon;

		public Button resetTargetButton;

		private Item mItem;

		private float mTimer = UPDATE_INTERVAL;
		public bool mSynchronise = true;
		public float mCurrentHP;

		private string mDistStr;
		private string mODStr;

		public override void Setup(object objData)
		{
			// Arguments that are null or not an Item are ignored, leaving the view as it was.
			if (objData == null)
				return;

			if (!(objData is Nebula.Mmo.Items.Item))
				return;

			SetItem(objData as Nebula.Mmo.Items.Item);

			if (resetTargetButton)
			{
				// Clearing before adding keeps repeated Setup calls from stacking several reset
				// handlers on the button.
				resetTargetButton.onClick.RemoveAllListeners();
				resetTargetButton.onClick.AddListener(() =>
				{
					if (NetworkGame.Instance().Avatar != null)
						NetworkGame.Instance().Avatar.ResetTarget();
				});
			}
		}

		public void SetItem(Nebula.Mmo.Items.Item item)
		{
			mSynchronise = true;

			mItem = item;
			// A null item closes the whole target panel rather than showing empty fields.
			if (mItem == null)
			{
                MainCanvas.Get.Destroy(CanvasPanelType.TargetObjectView);
                return;
			}

			// Labels must be loaded before UpdateDynamic builds the distance text from them.
			CheckResources();

			UpdateIcon();
			UpdateLevel();
			UpdateName();
			UpdateWorkshop();
			UpdateDynamic();
            UpdateTargetColor();
		}

		public string itemID
		{
			get { return mItem.Id; }
		}

		private void CheckResources()
		{
			if (string.IsNullOrEmpty(mDistStr))
				mDistStr = this.ResourceString("DIST_SHORT");

			if (string.IsNullOrEmpty(mODStr))
				mODStr = this.ResourceString("OD_SHORT");
		}

        private void UpdateTargetColor()
        {
            // Only a bot that has both a weapon and a ship gets a difficulty colour; UNAVAILABLE
            // difficulty maps to a grey sprite and grey name, any other to the colour derived from
            // the difficulty.
            if (mItem.bot != null && mItem.weapon != null && mItem.ship != null)
            {
                Debug.Log(string.Format("select item with difficulty = {0}", mItem.weapon.difficulty));
                if (mItem.weapon.difficulty == Common.Difficulty.UNAVAILABLE)
                {
                    targetColorImage.overrideSprite = NRes.Get.sprites.GetObject("Colors/grey");
                    objectName.color = Utils.RGB(150, 150, 150);
                }
                else
                {
                    var color = Utils.Difficulty2ObjectColor(mItem.weapon.difficulty);
                    targetColorImage.overrideSprite = NRes.Get.sprites.SpriteColor(color);
                    objectName.color = Utils.ItemColor(color);
                }                
            }
            else//неактивная цель
            {
                targetColorImage.overrideSprite = NRes.Get.sprites.SpriteColor(Common.ObjectColor.NONE);
                objectName.color = Utils.ItemColor(Common.ObjectColor.NONE);
            }
        }

		private void UpdateIcon()
		{
			// A missing sprite, or the placeholder named "transparent", is replaced outright;
			// otherwise the sprite changes only when its name differs from the item's description
			// icon, so the timed refresh does not reassign the same sprite.
			if (icon.overrideSprite == null || icon.overrideSprite.name == "transparent")
            {
				icon.overrideSprite = mItem.descriptionIcon;
            }
			else
			{
				var s = mItem.descriptionIcon;
				if (icon.overrideSprite == null || icon.overrideSprite.name != s.name)
					icon.overrideSprite = s;
			}

		}

		private void UpdateName()
		{
			objectName.text = mItem.Name;
		}

        private void UpdateLevel()
        {
            var character = mItem.character;
            // Items without a character show no level and hide the icon.
            if (character == null)
            {
                objectLevel.text = string.Empty;
                levelIcon.SetActive(false);
            }
            else
            {
                if (mItem.type == (int)Common.ItemType.STATION)
                {
                    if (mItem.isMiningStation || mItem.isPlanet)//нет уровня
                    {
                        objectLevel.text = string.Empty;
                        levelIcon.DeactivateSelf();
                        return;
                    }
                }

                // The real level is shown for targets in weapon range, fortifications, outposts
                // and players of the local player's race; any other target shows "?" with the icon
                // still visible.
                if (NetworkGame.InWeaponRange(mItem) || mItem.isFortification || mItem.isOutpost || IsPlayerOfMyRace(mItem))
                {
                    objectLevel.text = character.level.ToString();
                    levelIcon.SetActive(true);
                }
                else
                {
                    objectLevel.text = "?";
                    levelIcon.SetActive(true);
                }
            }                
        }

        private bool IsPlayerOfMyRace(Item item)
        {
            if (item.Type == (int)Common.ItemType.PLAYER && item.Race == NetworkGame.playerRace)
                return true;

            return false;
        }

        private void UpdateWorkshop()
        {
            var character = mItem.character;
            // The workshop stays hidden for items with no character, items with no ship, and bots
            // that are planets or mining stations.
            if (character == null)
            {
                objectWorkshop.text = string.Empty;
                workshopImage.DeactivateSelf();
                return;
            }

            if (mItem.ship == null)
            {
                objectWorkshop.text = "";
                workshopImage.DeactivateSelf();
                return;
            }

            if (mItem.isBot)
            {
                if (mItem.isPlanet || mItem.isMiningStation)//нет цеха
                {
                    objectWorkshop.text = string.Empty;
                    workshopImage.DeactivateSelf();
                    return;
                }
            }

            objectWorkshop.text = NRes.Get.strings.Workshop(character.workshop);

            if (!workshopImage.gameObject.activeSelf)
                workshopImage.gameObject.SetActive(true);

            workshopImage.overrideSprite = NRes.Get.sprites.WorkshopSprite(character.workshop);            
        }

        private void UpdateDistance()
        {
            if (mItem == null)
                return;

            // Distance is blank whenever the avatar or either view is missing, since it is
            // measured between the two views' world positions.
            var myItem = NetworkGame.Instance().Avatar;

            if (myItem == null)
            {
                objectDistance.text = string.Empty;
                return;
            }

            if (!myItem.View)
            {
                objectDistance.text = string.Empty;
                return;
            }

            if (!mItem.View)
            {
                objectDistance.text = string.Empty;
                return;
            }

            var dist_f = (myItem.View.transform.position - mItem.View.transform.position).magnitude;
            int dist = (int)dist_f;
            int optDist = 0;
            Common.ItemType type = (Common.ItemType)mItem.Type;
            // Optimal distance comes from the distance resolver for planets, bots and resources,
            // is a fixed 100 for waypoints, and for other items is the own ship weapon's optimal
            // distance plus the target's size.
            if (type == Common.ItemType.PLANET || type == Common.ItemType.BOT || type == Common.ItemType.RESOURCE)
            {
                optDist = (int)NetworkGame.Instance().distanceResolver.Resolve(mItem);
            }
            else if (type == Common.ItemType.WAYPOINT)
            {
                optDist = 100;
            }
            else
            {
                optDist = (int)(GameData.instance.ship.Weapon.optimalDistance + mItem.size);
            }

            string colorStr = string.Empty;
            // Green marks being within optimal distance and orange being beyond it; waypoints
            // invert this, e.g. at distance 120 with optimum 100 a bot reads orange but a waypoint
            // reads green.
            if (type != Common.ItemType.WAYPOINT)
                colorStr = string.Format("{0} {1} A.U.", mODStr, optDist).Color(dist <= optDist ? "green" : "orange");
            else
                colorStr = string.Format("{0} {1} A.U.", mODStr, optDist).Color(dist > optDist ? "green" : "orange");

            // Landscape puts the current distance first and the optimal line below; portrait
            // reverses the order.
            if (!Unity.UserSettings.instance.isPortaitMode)
                objectDistance.text = string.Format("{0} {1} A.U.{2}{3}", mDistStr, dist, Environment.NewLine, colorStr);
            else
                objectDistance.text = string.Format("{0}{1}{2} {3} A.U.", colorStr, Environment.NewLine, mDistStr, dist);
        }		

        public void UpdateHealth()
		{
            var damagable = mItem.damagable;
			// Items that cannot take damage clear the text and hide the bar together with its
			// parent.
			if (damagable == null)
			{
				objectHealth.text = string.Empty;

				if (objectHealthProgress.gameObject.activeSelf)
				{
					objectHealthProgress.gameObject.SetActive(false);
                    objectHealthProgress.transform.parent.gameObject.SetActive(false);
				}

                return;
			}

			mCurrentHP = damagable.health;
			float maxHealth = damagable.maxHealth;
			// A zero maximum is treated as float.MaxValue, so the ratio is near zero instead of a
			// division by zero; with a normal maximum, e.g. 50 of 200, the bar fills to 0.25.
			if (maxHealth == 0f)
				maxHealth = float.MaxValue;

			float health = Mathf.Clamp01(mCurrentHP / maxHealth);

			objectHealth.text = string.Format("{0}/{1}", (int)mCurrentHP, (int)maxHealth);

			if (!objectHealthProgress.gameObject.activeSelf)
            {
				objectHealthProgress.gameObject.SetActive (true);
                objectHealthProgress.transform.parent.gameObject.SetActive(true);
            }

			objectHealthProgress.fillAmount = health;
		}

		private void Update()
		{
			// CheckTarget runs first because ChangeTargetCheck reads the avatar's target without a
			// null check.
			if (!CheckTarget())
			{
                MainCanvas.Get.Destroy(CanvasPanelType.TargetObjectView);
				return;
			}

			ChangeTargetCheck();

			mTimer -= Time.deltaTime;
			if (mTimer <= 0f)
			{
				mTimer = UPDATE_INTERVAL;
				UpdateDynamic();
			}
		}

		private void UpdateDynamic()
		{
			UpdateDistance();
			UpdateHealth();
			UpdateIcon();
			UpdateLevel();
		}

		private void ChangeTargetCheck()
		{
			MyItem myItem = NetworkGame.Instance().Avatar;
			if (mItem == null)
			{
				// With no item shown, one is loaded as soon as the avatar has a target; otherwise
				// any change of target id reloads the view.
				if (myItem.Target.HasTarget)
					SetItem(myItem.Target.targetItem);
			}
			else if (myItem.Target.TargetId != mItem.Id)
				SetItem(myItem.Target.targetItem);
		}

		private bool CheckTarget()
		{
			MyItem avatar = NetworkGame.Instance().Avatar;

			if (avatar == null)
				return false;

			if (!avatar.View)
				return false;

			if (!avatar.Target.HasTarget)
				return false;

			return true;
		}

        private void PanelVisibilityChanged(CanvasPanelType panelType, bool visible) 
        {
            // Whenever a panel is shown, the view moves under the main canvas's additional canvas
            // view; nothing happens while MainCanvas is absent.
            if (visible && MainCanvas.Get)
                this.transform.SetParent(MainCanvas.Get.mAdditionalCanvasView.transform);
        }
    }    
}
