/*
 * Supplies localized UI strings and shared inventory actions for HUD panels. LoadResources fills
 * the public string fields once from the NRes string table, guarded by mLoaded, while GetUIString
 * looks up any other key on demand and caches it. The instance property returns the HudUtils owned
 * by MainCanvas when that singleton exists. The action methods read the selected item of an
 * IInventoryView and send a request through NRPC or NetworkGame. All of them except DeleteSelected
 * then close the hub panel.
 */
using System.Collections.Generic;
using Nebula;
using Nebula.Mmo.Games;
using UnityEngine;
using UnityEngine.UI;
using Common;
using System;

namespace Nebula.UI
{
    public class HudUtils
    {
        /// <summary>
        /// Per-key cache filled by GetUIString; Reload refreshes only the named fields, not this
        /// cache, so a key keeps the text from its first lookup.
        /// </summary>
        private readonly Dictionary<string, string> localizeStrings = new Dictionary<string, string>();
        /// <summary>
        /// Set by LoadResources and cleared only by Reload; while true, LoadResources does nothing.
        /// </summary>
        private bool mLoaded;

        /// <summary>
        /// Localized texts assigned by LoadResources; they stay null if it has not run or if NRes
        /// was missing when it ran.
        /// </summary>
        public string mStrResDelete;
        public string mStrResPutToStation;
        public string mStrResSell;
        public string mStrResCraft;
        public string mStrResPutToInventory;
        public string mStrResEquip;
        public string mStrResLowLevel;
        public string mStrResInvalidWorkshop;
        public string mStrResWaiting;
        public string mStrResOK;
        public string mStrResYes;
        public string mStrResNo;
        public string mStrDeleteWarning;
        public string mStrResConstruct;
        public string mStrResUse;
        public string mStrResUseOnFort;
        public string mStrResUseOnOut;
        public string mStrResSetBeacon;
        public string mStrResPutToBank;
        public string mStrResDeposit;
        public string mStrResDetail;
        public string mStrResEditFilters;
        public string mStrResBuy;
        public string mStrYes;
        public string mStrNo;
        public string mStrBuyWarning;
        public string mStrNextButton;
        public string mStrPrevButton;
        public string mStrRefreshButton;
        public string mStrResEditPrice;
        public string mStrResDeleteFromAuction;
        public string mStrResDeleteMessage;
        public string mStrTakeAttachment;
        public string mStrDeleteMessageWarning;
        public string mStrResRead;
        public string mStrStartChat;
        public string mStrRemoveFriend;
        public string mStrRemoveFriendwarning;
        public string mStrResCurrentPrice;
        public string mStrResDeleteCoalition;
        public string mStrCoalitionMakePrivate;
        public string mStrCoalitionMakePublic;
        public string mStrCoalitionKickMember;
        public string mStrCoalitionMakeOfficier;
        public string mStrCoalitionMakeSoldier;
        public string mStrCoalitionMakeAdmiral;
        public string mStrCoalitionExit;
        public string mStrGroupExit;
        public string mStrGroupMakeLeader;
        public string mStrGroupDeleteMember;
        public string mStrGroupOpened;
        public string mStrGroupClosed;
        public string mStrConnectionerror;
        
        /// <summary>
        /// The first request for a key reads the NRes string table and stores the result, and later
        /// requests return the stored value; a key is never looked up twice.
        /// </summary>
        public string GetUIString(string key)
        {
            if (!localizeStrings.ContainsKey(key))
            {
                localizeStrings.Add(key, Game.Space.Singleton<NRes>.Get.strings.Get(key));
            }

            return localizeStrings[key];
        }

        /// <summary>
        /// Without a MainCanvas singleton, every access builds and loads a new HudUtils, so nothing
        /// set on one such instance is seen by the next.
        /// </summary>
        public static HudUtils instance
        {
            get
            {
                if (Game.Space.Singleton<MainCanvas>.Get)
                    return Game.Space.Singleton<MainCanvas>.Get.hudUtils;
                
                var t = new HudUtils();
                t.LoadResources();
                return t;
            }
        }

        /// <summary>
        /// Clearing the flag first is what lets LoadResources read the string table again, for
        /// example after NRes becomes available.
        /// </summary>
        public void Reload()
        {
            mLoaded = false;
            LoadResources();
        }

        public void LoadResources()
        {
            if (!mLoaded)
            {
                // The flag is set before the NRes check, so a call made while NRes is missing
                // leaves every field null, and later calls return at once until Reload is used.
                mLoaded = true;
                if (!Game.Space.Singleton<NRes>.Get)
                    return;
                mStrResDelete = Game.Space.Singleton<NRes>.Get.strings.Get("DELETE");
                mStrResPutToStation = Game.Space.Singleton<NRes>.Get.strings.Get("put_to_station");
                mStrResSell = Game.Space.Singleton<NRes>.Get.strings.Get("sell");
                mStrResCraft = Game.Space.Singleton<NRes>.Get.strings.Get("craft");
                mStrResPutToInventory = Game.Space.Singleton<NRes>.Get.strings.Get("put_to_inventory");
                mStrResEquip = Game.Space.Singleton<NRes>.Get.strings.Get("equip");
                mStrResLowLevel = Game.Space.Singleton<NRes>.Get.strings.Get("low_level");
                mStrResInvalidWorkshop = Game.Space.Singleton<NRes>.Get.strings.Get("invalid_workshop");
                mStrResWaiting = Game.Space.Singleton<NRes>.Get.strings.Get("waiting");
                mStrResOK = Game.Space.Singleton<NRes>.Get.strings.Get("OK");
                mStrResYes = Game.Space.Singleton<NRes>.Get.strings.Get("yes");
                mStrResNo = Game.Space.Singleton<NRes>.Get.strings.Get("no");
                mStrDeleteWarning = Game.Space.Singleton<NRes>.Get.strings.Get("delete_warning");
                mStrResConstruct = Game.Space.Singleton<NRes>.Get.strings.Get("s_construct");
                mStrResUse = Game.Space.Singleton<NRes>.Get.strings.Get("s_use");
                mStrResUseOnFort = Game.Space.Singleton<NRes>.Get.strings.Get("s_use_on_fort");
                mStrResUseOnOut = Game.Space.Singleton<NRes>.Get.strings.Get("s_use_on_out");
                mStrResSetBeacon = Game.Space.Singleton<NRes>.Get.strings.Get("s_set_beacon");
                mStrResPutToBank = Game.Space.Singleton<NRes>.Get.strings.Get("s_put_to_bank");
                mStrResDeposit = Game.Space.Singleton<NRes>.Get.strings.Get("s_deposit");
                mStrResDetail = Game.Space.Singleton<NRes>.Get.strings.Get("s_detail");
                mStrResEditFilters = Game.Space.Singleton<NRes>.Get.strings.Get("edit_filters");
                mStrResBuy = Game.Space.Singleton<NRes>.Get.strings.Get("sbuy");
                // Reads the same "yes" and "no" keys as mStrResYes and mStrResNo, so both pairs
                // hold the same texts.
                mStrYes = Game.Space.Singleton<NRes>.Get.strings.Get("yes");
                mStrNo = Game.Space.Singleton<NRes>.Get.strings.Get("no");
                mStrBuyWarning = Game.Space.Singleton<NRes>.Get.strings.Get("buy_warning");
                mStrNextButton = Game.Space.Singleton<NRes>.Get.strings.Get("NEXT_BUTTON_AUC");
                mStrPrevButton = Game.Space.Singleton<NRes>.Get.strings.Get("PREV_BUTTON_AUC");
                mStrRefreshButton = Game.Space.Singleton<NRes>.Get.strings.Get("REFRESH_BUTTON_AUC");
                mStrResEditPrice = Game.Space.Singleton<NRes>.Get.strings.Get("edit_price");
                mStrResDeleteFromAuction = Game.Space.Singleton<NRes>.Get.strings.Get("delete_from_auction");
                mStrResDeleteMessage = Game.Space.Singleton<NRes>.Get.strings.Get("del_msg");
                mStrTakeAttachment = Game.Space.Singleton<NRes>.Get.strings.Get("take_attach");
                mStrDeleteMessageWarning = Game.Space.Singleton<NRes>.Get.strings.Get("delete_mail_warning");
                mStrResRead = Game.Space.Singleton<NRes>.Get.strings.Get("s_read");
                mStrStartChat = Game.Space.Singleton<NRes>.Get.strings.Get("s_startchat");
                mStrRemoveFriend = Game.Space.Singleton<NRes>.Get.strings.Get("s_removefriend");
                mStrRemoveFriendwarning = Game.Space.Singleton<NRes>.Get.strings.Get("s_delete_friend_warning");
                mStrResCurrentPrice = Game.Space.Singleton<NRes>.Get.strings.Get("cur_price");
                
                // Coalition
            
                mStrResDeleteCoalition = Game.Space.Singleton<NRes>.Get.strings.Get("s_delete_coalition");
                mStrCoalitionMakePrivate = Game.Space.Singleton<NRes>.Get.strings.Get("s_coal_make_private");
                mStrCoalitionMakePublic = Game.Space.Singleton<NRes>.Get.strings.Get("s_coal_make_public");
                mStrCoalitionKickMember = Game.Space.Singleton<NRes>.Get.strings.Get("s_coal_kick_member");
                mStrCoalitionMakeOfficier = Game.Space.Singleton<NRes>.Get.strings.Get("s_make_officier");
                mStrCoalitionMakeSoldier = Game.Space.Singleton<NRes>.Get.strings.Get("s_make_soldier");
                mStrCoalitionMakeAdmiral = Game.Space.Singleton<NRes>.Get.strings.Get("make_as_admiral");
                mStrCoalitionExit= Game.Space.Singleton<NRes>.Get.strings.Get("s_exit_coal");
                
                // Group
            
                mStrGroupExit = Game.Space.Singleton<NRes>.Get.strings.Get("m_str_exit_group");
                mStrGroupMakeLeader = Game.Space.Singleton<NRes>.Get.strings.Get("m_str_make_leader");
                mStrGroupDeleteMember = Game.Space.Singleton<NRes>.Get.strings.Get("m_str_delete_member");
                mStrGroupOpened = Game.Space.Singleton<NRes>.Get.strings.Get("mg_opened");
                mStrGroupClosed = Game.Space.Singleton<NRes>.Get.strings.Get("mg_closed");
                
                // App
                mStrConnectionerror = Game.Space.Singleton<NRes>.Get.strings.Get("s_connection_error");
            }
        }

        public void DeleteSelected(IInventoryView source)
        {
            // The selection is read only when Yes is pressed, so the item selected at that moment
            // is the one destroyed, and nothing happens if the selection is empty.
            MessageBoxView.CreaseSimpleTwoButton(string.Empty, mStrDeleteWarning, mStrResYes, () =>
            {
                var selected = source.selected;
                if (selected != null)
                {

                    // Stacks of three or fewer lose one item per confirmation. Larger stacks open
                    // SplitterView with 1 and the stack size and destroy the amount chosen there.
                    // Example: a stack of 3 loses 1, while a stack of 10 lets the player pick any
                    // amount.
                    if (selected.Count <= 3)
                        NRPC.DestroyInventoryItem(source.currentType, selected.Object.Type, selected.Object.Id, 1);
                    else
                        SplitterView.Create(1, selected.Count, cnt =>
                            NRPC.DestroyInventoryItem(source.currentType, selected.Object.Type, selected.Object.Id, cnt)
                        );
                }
            }, mStrResNo, () =>
            {
            });
        }

        /// <summary>
        /// Sends the selected item's id as an outpost request and then closes the hub panel; the
        /// fortification, turret, repair kit, repair patch and beacon methods below follow the same
        /// send-then-close order.
        /// </summary>
        public void ConstructOutpostFromSelected(IInventoryView source)
        {
             NetworkGame.Instance().MakeOutpostFromItem(source.selected.Object.Id);
             Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        public void ConstructFortificationFromSelected(IInventoryView source)
        {
            NetworkGame.Instance().MakeFortificationFromItem(source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        public void ConstructTurretFromSelected(IInventoryView source)
        {
            NetworkGame.Instance().MakeTurretFromItem(source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        public void UseSelectedRepairKit(IInventoryView source)
        {
            NetworkGame.Instance().ApplyRepairKit(source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        public void UseSelectedRepairPatch(IInventoryView source)
        {
            NetworkGame.Instance().ApplyRepairPatch(source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        /// <summary>
        /// Upgrades the structure the player is currently targeting: the target's id and the
        /// selected item's id go into one request, so player.Target.targetItem must be set before
        /// this is called.
        /// </summary>
        public void UpgradeFortFromSelected( IInventoryView source)
        {
            var player = NetworkGame.player;
            NetworkGame.Instance().ApplyUpgradeToFortification(player.Target.targetItem.Id, source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        /// <summary>
        /// Same two-id request as UpgradeFortFromSelected, sent for an outpost.
        /// </summary>
        public void UpgradeOutpostFromSelected(IInventoryView source)
        {
            var player = NetworkGame.player;
            NetworkGame.Instance().ApplyUpgradeToOutpost(player.Target.targetItem.Id, source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }

        public void CreateBeaconFromSelected(IInventoryView source)
        {
            NetworkGame.Instance().CreatePersonalBeacon(source.selected.Object.Id);
            Game.Space.Singleton<MainCanvas>.Get.Destroy(CanvasPanelType.PanelHub);
        }
        
        /// <summary>
        /// Searches the scene for a NotificationMessageHandler on every call; when none is found,
        /// the message is dropped without error.
        /// </summary>
        public static void ShowNotification(string message, float interval)
        {
            var handler = UnityEngine.Object.FindObjectOfType<NotificationMessageHandler>();
            
            if (handler)        
                handler.Add(message, interval);
        }
    }
}
