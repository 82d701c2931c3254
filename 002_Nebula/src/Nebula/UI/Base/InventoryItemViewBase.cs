/*
 * Shows one inventory entry as a selectable row. SetItem chooses between a full redraw and a
 * count-only refresh, and both paths end in UpdateAvailability, which recolours the icon, name and
 * level text against the player's level, workshop and race. The row's toggle reports selection to
 * the owning IInventoryView, which must be set through SetInventoryView before the toggle is used.
 * Subclasses extend the drawing through the virtual Clear, SetNewItem, SetLevelText,
 * UpdateCountText and UpdateAvailability.
 */
using UnityEngine;
using UnityEngine.UI;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Mmo.Games;
using Common;
using Nebula.Client;
using Nebula.Mmo.Items;


namespace Nebula.UI.Base
{
    public class InventoryItemViewBase : MonoBehaviour
    {
        public Image iconImage;
        public Text nameText;
        public Text typeText;
        public Text countText;
        public Text priceText;
        public Toggle toggle;
        public Text levelText;
        public Image bindedImage;

        /// <summary>
        /// Character level captured on each SetItem call. Level checks compare against this copy,
        /// not a live value.
        /// </summary>
        private int mPlayerLevel;
        protected ClientInventoryItem mItem;

        /// <summary>
        /// In SetAsRed each reason colours one element: Workshop the icon, Race the name, Level the
        /// level text. Price and Login only reset colours to white.
        /// </summary>
        public enum UnavailableReason
        {
            Level,
            Workshop,
            Price,
            Race,
            Login,
        }

        private MyItem player
        {
            get
            {
                return NetworkGame.player;
            }
        }

        public ClientInventoryItem item
        {
            get
            {
                return mItem;
            }
        }

        protected IInventoryView mInventoryView;


        public virtual void Start()
        {
            toggle.onValueChanged.RemoveAllListeners();
            // Turning the toggle on shows this item's details. Turning it off clears the details
            // only when no toggle in the group is still on, so the details pane empties only when
            // nothing is selected.
            toggle.onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    mInventoryView.SetItemDetails(mItem);
                }
                else
                {
                    if (!toggle.group.AnyTogglesOn())
                    {
                        mInventoryView.SetItemDetails(null);
                    }
                }

            });
        }

        /// <summary>
        /// Switching the toggle on runs the listener added in Start, which pushes this item to the
        /// details view.
        /// </summary>
        public void SelectToggle()
        {
            toggle.Select();
            toggle.isOn = true;
        }

        protected virtual void Clear()
        {
            iconImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            nameText.text = string.Empty;
            typeText.text = string.Empty;
            countText.text = string.Empty;
            priceText.text = string.Empty;
            levelText.text = string.Empty;
            toggle.interactable = false;
            bindedImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.TransparentSprite();
        }

        /// <summary>
        /// Rows are matched by object Id. A different Id, or no previous item, redraws everything;
        /// the same Id only refreshes count and availability. A null item on the first call reaches
        /// SetNewItem and clears the row.
        /// </summary>
        public void SetItem(ClientInventoryItem item)
        {
            mPlayerLevel = SelectCharacterGame.characterLevel;
            if (null == mItem || mItem.Object.Id != item.Object.Id)
            {
                mItem = item;
                SetNewItem(item);
            }
            else
            {
                mItem = item;
                UpdateCountText(item);
            }
        }

        public void SetInventoryView(IInventoryView iView)
        {
            mInventoryView = iView;
        }

        protected virtual void SetNewItem(ClientInventoryItem item)
        {
            if (null == item)
            {
                Clear();
                return;
            }
            
            iconImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.SpriteForItem(item.Object);
            nameText.text = Game.Space.Singleton<NRes>.Get.strings.inventoryItemNameResolver.Resolve(item);
            nameText.color = Utils.ItemColor(item.Object.MyColor());
            typeText.text = Game.Space.Singleton<NRes>.Get.strings.GetInventoryItemObjectTypeName(item.Object);
            typeText.color = Utils.ItemColor(item.Object.MyColor());
            int price = 0;
            // A failed price lookup leaves the price at 0, shown as "0".
            if (!GameData.instance.itemPriceCollection.TryGetPrice(item.Object, out price))
            {
                price = 0;
            }
            priceText.text = string.Format("{0}", price);
            priceText.color = Utils.ItemColor(item.Object.MyColor());
            if (item.Object.binded)
            {
                bindedImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.binded;
            }
            else
            {
                bindedImage.overrideSprite = Game.Space.Singleton<NRes>.Get.sprites.TransparentSprite();
            }
            SetLevelText(item);
            UpdateCountText(item);
        }

        /// <summary>
        /// The level comes from the object, cast according to its type. Types other than module,
        /// blueprint and weapon count as level 0, which hides the text. Example: at player level 5,
        /// a level 7 module shows "7" in red and a level 5 module shows green.
        /// </summary>
        protected virtual void SetLevelText(ClientInventoryItem item)
        {
            int level = 0;
            switch (item.Object.Type)
            {
                case InventoryObjectType.Module:
                    level = (item.Object as ClientShipModule).level;
                    break;
                case InventoryObjectType.Blueprint:
                    level = (item.Object as SchemeInventoryObjectInfo).Level;
                    break;
                case InventoryObjectType.Weapon:
                    level = (item.Object as WeaponInventoryObjectInfo).Level;
                    break;
                default:
                    level = 0;
                    break;
            }
            
            if (level > 0)
            {
                levelText.text = level.ToString();
            }
            else
            {
                levelText.text = string.Empty;
            }

            if (mPlayerLevel >= level)
            {
                levelText.color = Color.green;
            }
            else
            {
                levelText.color = Color.red;
            }
        }

        protected virtual void UpdateCountText(ClientInventoryItem item)
        {
            countText.text = string.Format("{0}", item.Count);
            countText.color = Utils.ItemColor(item.Object.MyColor());
            UpdateAvailability();
        }

        // to override
        protected virtual void UpdateAvailability()
        {
            // Colours are first reset to the item's normal look so an earlier red state does not
            // linger. The player checks after this return early, leaving the neutral colours, when
            // no player or character is known.
            if (mItem == null)
                return;

            iconImage.color = Color.white;
            nameText.color = Utils.ItemColor(mItem.Object.MyColor());
            SetLevelText(mItem);

            if (player == null)
                return;

            if (player.character == null)
                return;

            // A weapon can raise Level and Workshop separately. A blueprint reports either a
            // too-high level or a wrong workshop as Workshop, which reddens the icon.
            if (mItem.Object.Type == Common.InventoryObjectType.Weapon)
            {
                WeaponInventoryObjectInfo wInfo = mItem.Object as WeaponInventoryObjectInfo;
                if (wInfo.Level > mPlayerLevel)
                {
                    SetAsRed(UnavailableReason.Level);
                }
                if (wInfo.workshop != player.character.workshop)
                {
                    SetAsRed(UnavailableReason.Workshop);
                }
            }
            else if(mItem.Object.Type == Common.InventoryObjectType.Blueprint)
            {
                SchemeInventoryObjectInfo bInfo = mItem.Object as SchemeInventoryObjectInfo;
                if (bInfo.Level > mPlayerLevel || bInfo.Workshop != player.character.workshop)
                {
                    SetAsRed(UnavailableReason.Workshop);
                }
            }
            else if (mItem.Object is IRaceableInventoryObject)
            {
                // The race value is narrowed through byte before the enum cast, then compared with
                // NetworkGame.playerRace.
                Common.Race race = (Common.Race)(byte)(mItem.Object as IRaceableInventoryObject).race;
                if (race != NetworkGame.playerRace)
                {
                    SetAsRed(UnavailableReason.Race);
                }
            }
        }

        void SetAsRed(UnavailableReason reason)
        {
            SetAsRed(new UnavailableReason[] { reason });
        }

        /// <summary>
        /// For each reason, one element turns red and the other two turn white. With several
        /// reasons or repeated calls, the last reason decides each colour.
        /// </summary>
        void SetAsRed(UnavailableReason[] reasons)
        {
            foreach (UnavailableReason reason in reasons)
            {
                switch (reason)
                {
                    case UnavailableReason.Workshop:
                        iconImage.color = Color.red;
                        break;
                    default:
                        iconImage.color = Color.white;
                        break;
                }
                switch (reason)
                {
                    case UnavailableReason.Race:
                        nameText.color = Color.red;
                        break;
                    default:
                        nameText.color = Color.white;
                        break;
                }
                switch (reason)
                {
                    case UnavailableReason.Level:
                        levelText.color = Color.red;
                        break;
                    default:
                        levelText.color = Color.white;
                        break;
                }
            }
        }
    }
}
