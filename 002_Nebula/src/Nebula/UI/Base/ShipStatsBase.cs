/*
 * Shows the player's ship on a stats panel: five module slot toggles, a weapon toggle, seven
 * labelled stat rows, PvP points and a login, workshop and race line. The localized row labels
 * load once, on the first enable. The values refresh on enable, whenever combat stats update, and
 * on Update timers: slots every 5 seconds and texts every 3. Tapping a filled slot stores its
 * object and type as the selection and passes it to OnShowDetail, which derived classes override.
 * UpdateSelected later swaps in the ship's current object for the same slot or the weapon.
 */
using Common;
using Nebula.Client;
using Nebula.Client.Inventory;
using Nebula.Client.Mail;
using Nebula.Mmo.Games;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Nebula.UI.Base
{
    [Serializable]
    public class TextKeyValuePair
    {
        public Text key;
        public Text value;
    }

    public class ShipStatsBase : MonoBehaviour
    {
        public Text pvpPointsText;
        public Text loginWorkshopRaceText;

        public TextKeyValuePair hp;
        public TextKeyValuePair resist;
        public TextKeyValuePair energy;
        public TextKeyValuePair damage;
        public TextKeyValuePair criticalHit;
        public TextKeyValuePair criticalDamage;
        public TextKeyValuePair speed;

        public Toggle dfToggle;
        public Toggle cbToggle;
        public Toggle cmToggle;
        public Toggle dmToggle;
        public Toggle esToggle;
        public Toggle wToggle;

        public IInventoryObjectInfo selected { get; private set; }
        public Common.InventoryObjectType selectedType { get; private set; }

        /// <summary>
        /// Makes the seven resource lookups run once per component, however often it is enabled.
        /// </summary>
        private bool mResourceLoaded = false;

        private string mStrResHP;
        private string mStrResResist;
        private string mStrResEnergy;
        private string mStrResDamage;
        private string mStrResCritHit;
        private string mStrCritDamage;
        private string mStrResSpeed;

        private void LoadResources()
        {
            if (!mResourceLoaded)
            {
                mResourceLoaded = true;
                mStrResHP = this.ResourceString("hum_inventoryHP");
                mStrResResist = this.ResourceString("hum_inventoryresistance");
                mStrResEnergy = this.ResourceString("hum_inventoryenergy");
                mStrResDamage = this.ResourceString("inventorydamage");
                mStrResCritHit = this.ResourceString("inventorycritchance");
                mStrCritDamage = this.ResourceString("inventorycritdamage");
                mStrResSpeed = this.ResourceString("inventoryspeed");
            }
        }

        public virtual void OnEnable()
        {
            LoadResources();
            // Joins login, home workshop and race with " / ". The selected character's numeric
            // fields are cast to the enums so the string tables can name them.
            loginWorkshopRaceText.text = LoginGame.Instance().login + " / " + NRes.Get.strings.Workshop((Common.Workshop)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().HomeWorkshop) + " / " + NRes.Get.strings.Race((Common.Race)SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter().Race);
            // Both subscriptions are removed in OnDisable, so a disabled panel stops reacting.
            Events.CombatStatsUpdated += Events_CombatStatsUpdated;
            UnityEvents.PvpPointsUpdated += UnityEvents_PvpPointsUpdated;
            // This runs after LoadResources, so UpdateTexts writes loaded labels and not null
            // keys.
            UpdateToggles();
            UpdateTexts();
            UpdateSelected();
            UpdateWeaponToggleColor();
            UpdatePvpPoints();
        }

        public virtual void OnDisable()
        {
            Events.CombatStatsUpdated -= Events_CombatStatsUpdated;
            UnityEvents.PvpPointsUpdated -= UnityEvents_PvpPointsUpdated;
        }

        /// <summary>
        /// Empty hook; derived classes show the tapped module or weapon here.
        /// </summary>
        public virtual void OnShowDetail(IInventoryObjectInfo obj)
        {

        }

        /// <summary>
        /// Tapping an empty slot does nothing and keeps the previous selection; the other module
        /// handlers below follow the same pattern.
        /// </summary>
        public void OnDF()
        {
            if (GameData.instance.ship.ShipModel.df.HasModule)
            {
                selected = GameData.instance.ship.ShipModel.df.Module;
                selectedType = InventoryObjectType.SHIP_MODULE;
                OnShowDetail(selected);
                TipsManager.FireEvent("module_info_tapped");
            }
        }

        void UpdatePvpPoints()
        {
            if (pvpPointsText != null)
            {
                pvpPointsText.text = GameData.instance.store.pvpPoints.ToString();
            }
        }

        public void OnCB()
        {
            if (GameData.instance.ship.ShipModel.cb.HasModule)
            {
                selected = GameData.instance.ship.ShipModel.cb.Module;
                selectedType = InventoryObjectType.SHIP_MODULE;
                OnShowDetail(selected);
                TipsManager.FireEvent("module_info_tapped");
            }
        }
        public void OnCM()
        {
            if (GameData.instance.ship.ShipModel.cm.HasModule)
            {
                selected = GameData.instance.ship.ShipModel.cm.Module;
                selectedType = InventoryObjectType.SHIP_MODULE;
                OnShowDetail(selected);
                TipsManager.FireEvent("module_info_tapped");
            }
        }
        public void OnDM()
        {
            if (GameData.instance.ship.ShipModel.dm.HasModule)
            {
                selected = GameData.instance.ship.ShipModel.dm.Module;
                selectedType = InventoryObjectType.SHIP_MODULE;
                OnShowDetail(selected);
                TipsManager.FireEvent("module_info_tapped");
            }
        }
        public void OnES()
        {
            if (GameData.instance.ship.ShipModel.es.HasModule)
            {
                selected = GameData.instance.ship.ShipModel.es.Module;
                selectedType = InventoryObjectType.SHIP_MODULE;
                OnShowDetail(selected);
                TipsManager.FireEvent("module_info_tapped");
            }
        }

        /// <summary>
        /// Unlike the module handlers, this recolours the weapon icon whether or not a weapon is
        /// fitted. When the toggle is on, the icon gets a fixed highlight colour; when it is off,
        /// the icon goes back to the weapon's item colour.
        /// </summary>
        public void OnWeapon()
        {
            if (GameData.instance.ship.Weapon.HasWeapon)
            {
                selected = GameData.instance.ship.Weapon.WeaponObject;
                selectedType = InventoryObjectType.WEAPON;
                OnShowDetail(selected);
            }

            if (wToggle.isOn)
            {
                var image = wToggle.GetComponentInChildren<WhiteWeaponImage>();
                if (image)
                {
                    image.GetComponent<Image>().color = Utils.RGB(253, 150, 28);
                }
            }
            else
            {
                UpdateWeaponToggleColor();
            }
        }

        private void UpdateWeaponToggleColor()
        {
            var image = wToggle.GetComponentInChildren<WhiteWeaponImage>();
            if (image)
            {
                image.GetComponent<Image>().color = Utils.ItemColor(GameData.instance.ship.Weapon.WeaponObject.MyColor());
            }
        }

        private void Events_CombatStatsUpdated()
        {
            UpdateToggles();
            UpdateTexts();
            UpdateSelected();
        }

        /// <summary>
        /// Uses the count carried by the event instead of reading the store again.
        /// </summary>
        private void UnityEvents_PvpPointsUpdated(int oldCount, int count)
        {
            if (pvpPointsText != null)
            {
                pvpPointsText.text = count.ToString();
            }
        }

        /// <summary>
        /// A filled slot shows its item sprite tinted by item colour. An empty slot gets a
        /// transparent override sprite, so it shows nothing even though its colour is left
        /// unchanged.
        /// </summary>
        private void UpdateToggles()
        {
            if (GameData.instance.ship.ShipModel.df.HasModule)
            {
                dfToggle.image.overrideSprite = NRes.Get.sprites.SpriteForItem(GameData.instance.ship.ShipModel.df.Module);
                dfToggle.image.color = Utils.ItemColor(GameData.instance.ship.ShipModel.df.Module.MyColor());
            }
            else
            {
                dfToggle.image.overrideSprite = NRes.Get.sprites.TransparentSprite();
            }

            if (GameData.instance.ship.ShipModel.cb.HasModule)
            {
                cbToggle.image.overrideSprite = NRes.Get.sprites.SpriteForItem(GameData.instance.ship.ShipModel.cb.Module);
                cbToggle.image.color = Utils.ItemColor(GameData.instance.ship.ShipModel.cb.Module.MyColor());
            }
            else
            {
                cbToggle.image.overrideSprite = NRes.Get.sprites.TransparentSprite();
            }

            if (GameData.instance.ship.ShipModel.cm.HasModule)
            {
                cmToggle.image.overrideSprite = NRes.Get.sprites.SpriteForItem(GameData.instance.ship.ShipModel.cm.Module);
                cmToggle.image.color = Utils.ItemColor(GameData.instance.ship.ShipModel.cm.Module.MyColor());
            }
            else
            {
                cmToggle.image.overrideSprite = NRes.Get.sprites.TransparentSprite();
            }

            if (GameData.instance.ship.ShipModel.dm.HasModule)
            {
                dmToggle.image.overrideSprite = NRes.Get.sprites.SpriteForItem(GameData.instance.ship.ShipModel.dm.Module);
                dmToggle.image.color = Utils.ItemColor(GameData.instance.ship.ShipModel.dm.Module.MyColor());
            }
            else
            {
                dmToggle.image.overrideSprite = NRes.Get.sprites.TransparentSprite();
            }

            if (GameData.instance.ship.ShipModel.es.HasModule)
            {
                esToggle.image.overrideSprite = NRes.Get.sprites.SpriteForItem(GameData.instance.ship.ShipModel.es.Module);
                esToggle.image.color = Utils.ItemColor(GameData.instance.ship.ShipModel.es.Module.MyColor());
            }
            else
            {
                esToggle.image.overrideSprite = NRes.Get.sprites.TransparentSprite();
            }
        }

        /// <summary>
        /// Examples: a resist of 0.257 becomes 25.7, which the int cast truncates to "25%". A
        /// critChance of 0.125 becomes "12.5%". A speed of 0.5 becomes "50.0". Energy is truncated
        /// to a whole number, and the other values keep one decimal place.
        /// </summary>
        private void UpdateTexts()
        {
            hp.key.text = mStrResHP;
            hp.value.text = string.Format("{0:F1}", GameData.instance.stats.maxHealth);

            resist.key.text = mStrResResist;
            resist.value.text = string.Format("{0}%", (int)(GameData.instance.stats.resist * 100f));

            energy.key.text = mStrResEnergy;
            energy.value.text = string.Format("{0}", (int)(GameData.instance.stats.energy));

            damage.key.text = mStrResDamage;
            damage.value.text = string.Format("{0:F1}", GameData.instance.stats.damage);

            criticalHit.key.text = mStrResCritHit;
            criticalHit.value.text = string.Format("{0:F1}%", GameData.instance.stats.critChance * 100f);

            criticalDamage.key.text = mStrCritDamage;
            criticalDamage.value.text = string.Format("{0:F1}", GameData.instance.stats.critDamage);

            speed.key.text = mStrResSpeed;
            speed.value.text = string.Format("{0:F1}", GameData.instance.stats.speed * 100f);
        }

        /// <summary>
        /// Looks the selection up again by slot type, or takes the current weapon, so it follows a
        /// swapped module. It does not call OnShowDetail, so any display refresh is left to derived
        /// classes.
        /// </summary>
        protected virtual void UpdateSelected()
        {
            if (selected != null)
            {
                if (selectedType == InventoryObjectType.SHIP_MODULE)
                {
                    this.selected = GameData.instance.ship.ShipModel.Module((selected as ClientShipModule).type);
                }
                else if (selectedType == InventoryObjectType.WEAPON)
                {
                    this.selected = GameData.instance.ship.Weapon.WeaponObject;
                }
            }
        }

        /// <summary>
        /// Countdown timers that start at full length on creation and are not reset on enable. They
        /// reset to a fixed value when they expire, so any overshoot past zero in a frame is
        /// dropped rather than carried over.
        /// </summary>
        float mTogglesTimer = 5.0f;
        float mTextsTimer = 3.0f;
        public virtual void Update()
        {
            mTogglesTimer -= Time.deltaTime;
            if (mTogglesTimer < 0)
            {
                mTogglesTimer = 5.0f;
                UpdateToggles();
                UpdateSelected();
            }

            mTextsTimer -= Time.deltaTime;
            if (mTextsTimer < 0)
            {
                mTextsTimer = 3.0f;
                UpdateTexts();
            }
        }
    }
}
