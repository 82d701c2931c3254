/*
 * Builds the context menu for the avatar's current target. Setup and UpdateItems read the target
 * item and pass it to UpdateActions. UpdateActions picks a setter by item type, and for bots also
 * by outpost, fortification or bot subtype. Each setter shows a leading run of the items buttons,
 * sets their captions through a lazily created string cache, and stores a closure in the matching
 * mActions slot. The OnItem1 to OnItem5 handlers run slots 0 to 4. Update calls DestroySelf once
 * the cached target is gone, and subclasses react to panel visibility through
 * OnPanelVisibilityChanged while the component is enabled.
 */
using System;
using System.Collections.Generic;
using Common;
using GameMath;
using Nebula.Client.Inventory;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Resources;
using Nebula.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Nebula.UI.Base
{
    public class ContextMenuItemsBase : BaseView
    {
        #region Fields
        /// <summary>
        /// Backing field for subCache; stays null until the property is first read.
        /// </summary>
        private StringSubCache<string> m_SubCache;
        
        /// <summary>
        /// Menu buttons; index i pairs with mActions[i] and with handler OnItem(i+1). The player
        /// setter uses indices up to 3, and ActivateItems indexes the array directly, so it must be
        /// long enough for the indices used.
        /// </summary>
        public GameObject[] items;
        
        protected Item mCurrentItem = null;
        protected Camera mCamera;
        protected RectTransform mRectTransform;
        protected Canvas mCanvas;
        /// <summary>
        /// Five slots, one for each handler from OnItem1 to OnItem5. The setters overwrite slots
        /// for the current target but do not clear the other slots.
        /// </summary>
        private Action[] mActions = new Action[5];
        #endregion


        #region Properties
        /// <summary>
        /// The cache wraps NRes.Get.strings, which is read on first access rather than when the
        /// component is created.
        /// </summary>
        private StringSubCache<string> subCache
        {
            get
            {
                if(m_SubCache == null)
                    m_SubCache = new StringSubCache<string>(NRes.Get.strings);
                return m_SubCache;
            }
        }
        #endregion


        #region Unity events and basic class overrides
        /// <summary>
        /// objData is ignored; the menu is always built from the avatar's current target.
        /// </summary>
        override public void Setup (object objData)
        {
            UpdateItems();
        }


        /// <summary>
        /// Subscribes only while enabled; OnDisable removes the same handler, so a disabled menu
        /// gets no visibility events.
        /// </summary>
        public virtual void OnEnable()
        {
            CanvasUIManager.PanelVisibilityChanged += PanelVisibilityChanged;
        }


        public virtual void OnDisable()
        {
            CanvasUIManager.PanelVisibilityChanged -= PanelVisibilityChanged;
        }


        /// <summary>
        /// Private bridge to the static event, so subclasses override OnPanelVisibilityChanged
        /// without handling the subscription themselves.
        /// </summary>
        void PanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {
            OnPanelVisibilityChanged(panelType, visible);
        }


        protected virtual void OnPanelVisibilityChanged(CanvasPanelType panelType, bool visible)
        {}


        /// <summary>
        /// The target is stored in mCurrentItem before the actions are built, so Update watches the
        /// same item the menu was built for.
        /// </summary>
        public virtual void UpdateItems()
        {
            var currentItem = NetworkGame.Instance().Avatar.Target.targetItem;
            
            mCurrentItem = currentItem;

            UpdateActions(currentItem);
        }


        /// <summary>
        /// Empty here; subclasses supply the removal that Update asks for.
        /// </summary>
        protected virtual void DestroySelf()
        {}


        /// <summary>
        /// Runs each frame and asks for removal when the cached target is null or its View tests
        /// false.
        /// </summary>
        public virtual void Update()
        {
            if(mCurrentItem == null)
            {
                DestroySelf();
                return;
            }
            
            if(!mCurrentItem.View)
            {
                DestroySelf();
                return;
            }
        }


        /// <summary>
        /// Dispatches on the item's MMO type. A type with no case leaves the buttons and actions as
        /// they were.
        /// </summary>
        void UpdateActions(Item item)
        {
            switch(item.MmoType<ItemType>())
            {
                case ItemType.Asteroid:
                    SetAsteroidActions(item);
                    break;

                case ItemType.Player:
                    SetPlayerActions(item);
                    break;
                
                case ItemType.Chest:
                case ItemType.TreasureChest:
                    SetChestActions(item);
                    break;
                
                case ItemType.Teleport:
                    SetTeleportActions(item);
                    break;
                
                case ItemType.Station:
                    SetStationActions(item);
                    break;
                
                case ItemType.Bot:
                    // A same-race outpost or fortification takes this path before the subtype
                    // switch is reached. Other bots, including other-race outposts, go to the
                    // subtype switch.
                    if(item.isOutpost && item.Race == NetworkGame.playerRace)
                    {
                        SetOutpostActions(item);
                    }
                    else if(item.isFortification && item.Race == NetworkGame.playerRace)
                    {
                        SetFortificationActions(item);
                    }
                    else
                    {
                        var bot = item.bot;
                        if(bot != null)
                        {
                            // A bot with no subtype, or with a subtype not listed below, changes
                            // no buttons.
                            if(bot.botSubType.HasValue)
                            {
                                switch(bot.botSubType.Value)
                                {
                                    case BotItemSubType.Planet:
                                        SetPlanetActions(item);
                                        break;
                    
                                    case BotItemSubType.MiningStation:
                                        // A mining station that fails this check gets no button
                                        // change here. The fallback inside
                                        // SetMiningStationActions, which hides every button, is
                                        // not reached in that case.
                                        if(item.isMiningStation && item.Race == NetworkGame.playerRace)
                                            SetMiningStationActions(item);
                                        break;
                                    
                                    case BotItemSubType.PvpStoreStation:
                                        SetPvpStoreActions(item);
                                        break;
                                }
                            }
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Offers the single view button only when the avatar's id equals the station's
        /// ownedPlayerID; otherwise every button is hidden.
        /// </summary>
        void SetMiningStationActions(Item item)
        {
            var miningStation = item.GetMmoComponent<MmoMiningStationComponent>();
            
            if(miningStation                 != null           &&
               NetworkGame.Instance().Avatar != null           &&
               miningStation.ownedPlayerID   == NetworkGame.Instance().AvatarId)
            {
                // Single-button pattern shared by most setters: show index 0, then hide index 1
                // and everything after it.
                ActivateItems(0);
                DeactivateFrom(1);
            
                items[0].GetComponentInChildren<Text>().text = subCache.String("s_viewplanet", "s_viewplanet");
            
                // The closure captures item, so it opens the view for this station even if the
                // target changes before the click.
                mActions[0] = () =>
                {
                    MainCanvas.Get.Show(CanvasPanelType.MiningStationView, item);
                    Debug.Log("i am view mining station...".Color("green"));
                    CloseItems();
                };
            }
            else
            {
                DeactivateFrom(0);
            }
        }


        /// <summary>
        /// Unlike the mining station, the planet view is opened without passing the item.
        /// </summary>
        void SetPlanetActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("s_viewplanet", "s_viewplanet");
            
            mActions[0] = () =>
            {
                MainCanvas.Get.Show(CanvasPanelType.PlanetView);
                Debug.Log("i am view planet info...".Color("green"));
                CloseItems();
            };
        }


        void SetPvpStoreActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("s_open", "s_open");
            
            mActions[0] = () =>
            {
                MainCanvas.Get.Show(CanvasPanelType.PvpStore);
                Debug.Log("open pvp store".Format().Color("green"));
                CloseItems();
            };
        }
        

        /// <summary>
        /// Asteroids use the same collect flow as chests: the inventory source view opens for this
        /// item.
        /// </summary>
        void SetAsteroidActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("COLLECT", "COLLECT");
            
            mActions[0] = () =>
            {
                MainCanvas.Get.Show(CanvasPanelType.InventorySourceView, item);
                CloseItems();
            };
        }
        

        /// <summary>
        /// True only for a player of the same race who has a non-empty login and who is not yet a
        /// friend according to GameData, checked by item.Id.
        /// </summary>
        bool AllowInviteToFriend(Item item)
        {
            var raceable = item.raceable;
            var character = item.character;
            
            if(raceable != null       &&
               character != null      &&
               raceable.race == NetworkGame.playerRace &&
               !string.IsNullOrEmpty(character.login) &&
               GameData.instance.IsNotFriend(item.Id))
            {
                Debug.Log("item = {0} is not my friend, allow ".Format(item.Id).Color("orange"));
                return true;
            }
            return false;
        }
                

        /// <summary>
        /// A player with no raceable component, or of another race, gets no buttons. Otherwise
        /// buttons 0 to 2 (group, guild, whisper) are shown, plus button 3 for a friend invite when
        /// AllowInviteToFriend passes. For example, with five items and the invite allowed, indices
        /// 0 to 3 are active and 4 is hidden.
        /// </summary>
        void SetPlayerActions(Item item)
        {
            if(item.raceable == null)
            {
                DeactivateFrom(0);
                return;
            }
                   
            var isEnemy = item.Race != NetworkGame.playerRace;
            if(isEnemy)
            {
                DeactivateFrom(0);
                return;
            }
                   
            var allowInviteToFriends = AllowInviteToFriend(item);
            if(allowInviteToFriends)
            {
                ActivateItems(0, 1, 2, 3);
                DeactivateFrom(4);
            }
            else
            {
                ActivateItems(0, 1, 2);
                DeactivateFrom(3);
            }
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("INVITE_TO_GROUP", "INVITE_TO_GROUP");
            mActions[0] = () =>
            {
                // The character is read when the button is clicked, not when the menu was built.
                // The group invite is skipped if there is no character ID, but the menu still
                // closes.
                var character = item.character;
                if(character != null && !string.IsNullOrEmpty(character.characterID))
                    SelectCharacterGame.Instance().InviteToGroup(character.characterID);
               
                CloseItems();
            };
            
            items[1].GetComponentInChildren<Text>().text = subCache.String("INVITE_TO_GUILD", "INVITE_TO_GUILD");
            mActions[1] = () =>
            {
                // InviteToGuild takes no argument, so the target item is not passed.
                SelectCharacterGame.Instance().InviteToGuild();
                CloseItems();
            };
            
            items[2].GetComponentInChildren<Text>().text = subCache.String("CHAT_GROUP_WHISPER", "CHAT_GROUP_WHISPER");
            mActions[2] = () =>
            {
                if(item.character != null)
                {
                    var login = item.character.login;
                    var guid  = item.character.characterID;
                    var name  = item.character.characterName;
                    
                    // A whisper chat opens only when both the login and the character ID are
                    // known; the menu closes either way.
                    if(!string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(guid))
                    {
                        MainCanvas.Get.Show(CanvasPanelType.ChatView, new ChatPanel.ChatInitData()
                        {
                            group                = ChatGroup.Item,
                            receiverCharacterID  = guid,
                            receiverLogin        = login,
                            characterName        = name
                        });

                        // In portrait mode the chat panel's open button is hidden and the panel is
                        // moved to the last sibling so it draws above its siblings.
                        if(UserSettings.instance.isPortaitMode)
                        {
                            var chat     = MainCanvas.Get.GetView(CanvasPanelType.ChatView);
                            var chatPort = chat.GetComponent<Nebula.UI.Portrait.ChatPanelPortrait>();
                            
                            if(chatPort)
                            {
                                chatPort.SetActiveOpenButton(false);
                                chatPort.transform.SetAsLastSibling();
                            }
                        }
                    }
                }

                CloseItems();
            };

            // Slot 3 is assigned only in the invite case; otherwise its button is hidden by
            // DeactivateFrom(3).
            if(allowInviteToFriends)
            {
                items[3].GetComponentInChildren<Text>().text = subCache.String("INVITE_FRIEND", "INVITE_FRIEND");
                mActions[3] = () =>
                {
                    SelectCharacterGame.Instance().InviteFriend(item.Id, item.character.login);
                    CloseItems();
                };
            }
        }
        

        void SetChestActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("COLLECT", "COLLECT");
            
            mActions[0] = () =>
            {
                MainCanvas.Get.Show(CanvasPanelType.InventorySourceView, item);
                CloseItems();
            };
        }
        

        void SetTeleportActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("make_warp", "make_warp");
            
            mActions[0] = () =>
            {
                NRPC.RequestTeleportJump(item.Id);
                CloseItems();
            };
        }
        

        /// <summary>
        /// The button opens a picker that lists only OutpostUpgrade inventory items. Confirming a
        /// choice applies it to this outpost by id. The menu closes as soon as the picker is shown,
        /// before any choice is made.
        /// </summary>
        void SetOutpostActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("s_upgrade", "s_upgrade");
            
            mActions[0] = () =>
            {
                var list = new List<ClientInventoryItem>();
                
                foreach(var listItem in GameData.instance.inventory.itemList)
                {
                    var invType = listItem.Object.Type<InventoryObjectType>();
                    if(invType == InventoryObjectType.OutpostUpgrade)
                        list.Add(listItem);
                }
                
                var data = new UniversalInventoryViewBase.Data()
                {
                    items      = list,
                    okButtonText = this.ResourceString("OK"),
                    okAction = (selectedInventoryItem, count) => 
                    {
                        // If no item is selected, nothing is sent; the count argument is not used.
                        if(selectedInventoryItem != null)
                            NetworkGame.Instance().ApplyUpgradeToOutpost(item.Id, selectedInventoryItem.Object.Id);
                    }
                };
                MainCanvas.Get.Show(CanvasPanelType.UniversalInventoryView, data);
                
                CloseItems();
            };
        }
        

        /// <summary>
        /// Same flow as outposts, but filtered to FortificationUpgrade items and sent through
        /// ApplyUpgradeToFortification.
        /// </summary>
        void SetFortificationActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);

            items[0].GetComponentInChildren<Text>().text = subCache.String("s_upgrade", "s_upgrade");
            
            mActions[0] = () =>
            {
                var list = new List<ClientInventoryItem>();
                
                foreach(var listItem in GameData.instance.inventory.itemList)
                {
                    var invType = listItem.Object.Type<InventoryObjectType>();
                    if(invType == InventoryObjectType.FortificationUpgrade)
                        list.Add(listItem);
                }
                
                
                var data = new UniversalInventoryViewBase.Data()
                {
                    items      = list,
                    okButtonText = this.ResourceString("OK"),
                    okAction = (selectedInventoryItem, count) => 
                    {
                        if(selectedInventoryItem != null)
                            NetworkGame.Instance().ApplyUpgradeToFortification(item.Id, selectedInventoryItem.Object.Id);
                    }
                };
                MainCanvas.Get.Show(CanvasPanelType.UniversalInventoryView, data);
                
                CloseItems();
            };
        }
        

        void SetStationActions(Item item)
        {
            ActivateItems(0);
            DeactivateFrom(1);
            
            items[0].GetComponentInChildren<Text>().text = subCache.String("station_entrance_desc", "station_entrance_desc");
            
            // The click does nothing while the player item or its View is missing; these early
            // returns also skip CloseItems.
            mActions[0] = () =>
            {
                if(G.PlayerItem == null)
                    return;
                
                if(!G.PlayerItem.View)
                    return;

                // The race check uses the selected character's race through
                // RaceOfItemSameAsPlayer, not NetworkGame.playerRace as the other checks do. On a
                // mismatch a message is added to the log view instead of entering the workshop.
                if(RaceOfItemSameAsPlayer(item))
                    G.Game.EnterWorkshop(WorkshopStrategyType.Defense);
                
                else
                    MainCanvas.Get.logView.Add(this.ResourceString("invalid_station_race").Color("purple"));

                CloseItems();
            };
        }


        /// <summary>
        /// Returns false when the item has no raceable component.
        /// </summary>
        bool RaceOfItemSameAsPlayer(Item item)
        {
            var selectedCharacter = SelectCharacterGame.Instance().PlayerCharacters.SelectedCharacter();
            var playerRace        = (Race)selectedCharacter.Race;
            var itemRaceable      = item.raceable;
            
            if(itemRaceable == null)
                return false;
            
            if(itemRaceable.race == playerRace)
                return true;

            return false;
        }
        
        
        /// <summary>
        /// Closes through the ContextMenuButton singleton and does nothing if there is none.
        /// </summary>
        protected virtual void CloseItems()
        {
            if(ContextMenuButton.Get != null)
                ContextMenuButton.Get.CloseItems();
        }
        
        
        /// <summary>
        /// Only turns on the listed indices and leaves the others as they are; callers pair it with
        /// DeactivateFrom to hide the rest.
        /// </summary>
        void ActivateItems(params int[] indices)
        {
            foreach(var index in indices)
            {
                if(!items[index].activeSelf)
                    items[index].SetActive(true);
            }
        }
        
        
        /// <summary>
        /// Hides the given index and every later one. DeactivateFrom(0) hides all buttons, and an
        /// index at or past Length hides none.
        /// </summary>
        void DeactivateFrom(int index)
        {
            for(var i = index; i < items.Length; ++i)
                items[i].DeactivateSelf();            
        }
        #endregion


        #region Handlers
        /// <summary>
        /// Runs slot 0 if a closure was ever stored there; a slot that was never assigned is null,
        /// and the click is then ignored.
        /// </summary>
        public void OnItem1()
        {
            if(mActions[0] != null)
                mActions[0]();
        }
        
        
        public void OnItem2()
        {
            if(mActions[1] != null)
                mActions[1]();
        }
        
        
        public void OnItem3()
        {
            if(mActions[2] != null)
                mActions[2]();
        }
        
        
        public void OnItem4()
        {
            if(mActions[3] != null)
                mActions[3]();
        }
        
        
        public void OnItem5()
        {
            if(mActions[4] != null)
                mActions[4]();
        }
        
        
        /// <summary>
        /// Clears the player's target through G; this does not change mCurrentItem.
        /// </summary>
        public void OnResetTargetButton()
        {
            G.ResetPlayerTarget();
        }
        #endregion
    }
}
