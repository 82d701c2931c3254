/*
 * Holds the shared state of an inventory screen. inventoryType chooses which ClientInventory from
 * GameData is read (ship, station or bank), and helper methods refresh the sub-toggles, credits,
 * slot counter and bank slot purchase view from that type. Concrete views implement
 * UpdateInventory. Item rows call SetItemDetails through IInventoryView, which records the
 * selection.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Client.Inventory.Objects;
using UnityEngine.UI;
using Nebula.Client;
using Nebula.Resources;
using Game.Space;

namespace Nebula.UI.Base
{
    abstract public class InventoryViewBase : MonoBehaviour, IInventoryView
    {
        /// <summary>
        /// Starts as Ship. The base ChangeInventoryType and SetInventoryType do not assign it; they
        /// only refresh the bank view from its current value.
        /// </summary>
        protected InventoryType inventoryType = InventoryType.Ship;

        public GameObject itemViewPrefab;
        public Transform content;
        public ToggleGroup subTogglesGroup;
        public Toggle stationToggle;
        public Toggle bankToggle;
        public Text inventorySpaceText;
        public Text creditsCountText;
        public BuyBankMaxSlotsView buyBanlMaxSlotsView;
        
        public ClientInventoryItem selected { get; private set; }

        protected readonly List<ObjectChange<ClientInventoryItem>> mChanges = new List<ObjectChange<ClientInventoryItem>>();

        #region Info

        /// <summary>
        /// Unknown types log an error and return null, so callers such as UpdateInventorySpace need
        /// one of the three known types.
        /// </summary>
        public ClientInventory inventory
        {
            get
            {
                if (inventoryType == InventoryType.Ship)
                {
                    return GameData.instance.inventory;
                }
                if (inventoryType == InventoryType.Station)
                {
                    return GameData.instance.station.StationInventory;
                }
                if (inventoryType == InventoryType.Bank)
                {
                    return GameData.instance.bank;
                }
                Debug.LogError("undefined inventory type");
                return null;
            }
        }

        #endregion

        public virtual void OnEnable()
        {
            UpdateBuyBankMaxSlotsView();
        }

        public virtual void OnDisable()
        {
        }

        public virtual void Update()
        {
        }

        protected virtual void OnBankUpdated()
        {
            UpdateBuyBankMaxSlotsView();
        }
        
        /// <summary>
        /// The buy-slots view is set up only in bank mode and hidden otherwise. This runs on
        /// enable, on bank updates and on every type change.
        /// </summary>
        private void UpdateBuyBankMaxSlotsView()
        {
            if(inventoryType == InventoryType.Bank)
            {
                buyBanlMaxSlotsView.Setup();
            }
            else
            {
                buyBanlMaxSlotsView.Hide();
            }
        }

        #region IInventoryView implementation

        public InventoryType currentType { get { return inventoryType; } }

        public abstract void UpdateInventory();

        /// <summary>
        /// Prefers the live network avatar and falls back to GameData.savedPlayer. Returns null
        /// when neither exists.
        /// </summary>
        public MyItem player
        {
            get
            {
                if (NetworkGame.Instance().Avatar != null)
                {
                    return NetworkGame.Instance().Avatar;
                }
                else if (GameData.instance.savedPlayer != null)
                {
                    return GameData.instance.savedPlayer;
                }

                return null;
            }
        }

        public virtual void ChangeInventoryType(InventoryType type)
        {
            UpdateBuyBankMaxSlotsView();
        }
        public virtual void SetInventoryType(InventoryType type)
        {
            UpdateBuyBankMaxSlotsView();
        }
        #endregion

        /// <summary>
        /// Ship hides the station/bank toggle group entirely. Otherwise the toggle for the current
        /// type is switched on, which fires its onValueChanged listener if it was off.
        /// </summary>
        protected void UpdateSubToggles()
        {
            if (inventoryType == InventoryType.Ship)
            {
                subTogglesGroup.DeactivateSelf();
                return;
            }

            subTogglesGroup.ActivateSelf();
            if (inventoryType == InventoryType.Station)
            {
                stationToggle.isOn = true;
            }
            else if (inventoryType == InventoryType.Bank)
            {
                bankToggle.isOn = true;
            }
        }

        protected void UpdateCreditsText()
        {
            // The text stays empty while no store data is loaded.
            if (null == GameData.instance.store)
            {
                creditsCountText.text = string.Empty;
            }
            else
            {
                creditsCountText.text = GameData.instance.store.credits.ToString();
            }
        }

        protected void Select(ClientInventoryItem it)
        {
            selected = it;
        }

        public virtual void SetItemDetails(ClientInventoryItem item)
        {
            Select(item);
        }

        protected void UpdateInventorySpace()
        {
            if (inventorySpaceText)
            {
                int used = inventory.SlotsUsed;
                int max = inventory.MaxSlots;

                inventorySpaceText.text = string.Format("{0}/{1}", used, max);
                // The colour moves from green to red with the fill ratio: 30 of 40 slots gives
                // 0.75, mostly red.
                inventorySpaceText.color = Color.Lerp(Color.green, Color.red, (float)used / (float)max);
            }
        }

        protected void SetupSubTogglesActions()
        {
            // Both listeners act only when their toggle turns on, because a toggle group also
            // fires the toggle that turns off. Opening the bank also fires the bank_opened tip
            // event.
            stationToggle.SetSingleListener((bool isOn) =>
            {
                if (isOn)
                {
                    ChangeInventoryType(InventoryType.Station);
                }
            });
            bankToggle.SetSingleListener((bool isOn) =>
            {
                if (isOn)
                {
                    ChangeInventoryType(InventoryType.Bank);
                    TipsManager.FireEvent("bank_opened");
                }
            });
        }
    }
}
