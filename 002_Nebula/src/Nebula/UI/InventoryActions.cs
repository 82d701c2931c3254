/*
 * Builds the action buttons shown for whatever entry is selected in an InventoryView. UpdateView
 * is the entry point. It picks a builder by inventory type (ship, station or bank) and, for ships,
 * by whether the game is in the world-entered or workshop-entered state. Each case fills button
 * slots from 0 upward with SetButton and then passes the next free slot to DeactivateFrom. Label
 * strings are cached once by LoadResources, which both Start and UpdateView call, so the labels
 * exist before any button is built. Button callbacks send moves and equips through NRPC or
 * SelectCharacterGame, or open panels on MainCanvas.
 */
using Common;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using Nebula.Mmo;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using UnityEngine;
using UnityEngine.UI;
using Game.Space;
using Nebula.Mmo.Items.Components;

namespace Nebula.UI
{
	/// <summary>
	/// Turns the view's current selection into a row of labelled buttons. A slot index is a
	/// position in the base class's button list, and each case counts slots with a local index that
	/// starts at 0.
	/// </summary>
	public class InventoryActions : BaseActions
	{		
		/// <summary>
		/// Supplies the selection, the inventory type and the player. Builders read it when they
		/// run, and many callbacks read it again when clicked, so they act on the selection at
		/// click time.
		/// </summary>
		public InventoryView inventory;
		
		/// <summary>
		/// Set once, so the resource lookups below run only on the first call of LoadResources for
		/// this component.
		/// </summary>
		bool		mResLoaded = false;
		
		/// <summary>
		/// Localized button and message texts filled by LoadResources. They stay null until that
		/// method has run.
		/// </summary>
		string 		mStrResDelete;
		string 		mStrResPutToStation;
		string		mStrResSell;
		string 		mStrResCraft;
		string 		mStrResPutToInventory;
		string 		mStrResEquip;
		string		mStrResLowLevel;
		string		mStrResInvalidWorkshop;
		string		mStrResWaiting;
		string		mStrResOK;
		string		mStrResYes;
		string		mStrResNo;
		string		mStrDeleteWarning;
		string		mStrResConstruct;
		string		mStrResUse;
		string		mStrResUseOnFort;
		string		mStrResUseOnOut;		
		string		mStrResSetBeacon;
		string 		mStrResPutToBank;
		string 		mStrResDeposit;
		
		/// <summary>
		/// The flag is set before the lookups, so every later call returns at once.
		/// </summary>
		void LoadResources()
		{
			if (!mResLoaded)
			{
				mResLoaded = true;
				
				mStrResDelete			= this.ResourceString("DELETE");
				mStrResPutToStation		= this.ResourceString("put_to_station");
				mStrResSell				= this.ResourceString("sell");				
				mStrResCraft			= this.ResourceString("craft");
				mStrResPutToInventory	= this.ResourceString("put_to_inventory");
				mStrResEquip			= this.ResourceString("equip");
				mStrResLowLevel			= this.ResourceString("low_level");
				mStrResInvalidWorkshop	= this.ResourceString("invalid_workshop");				
				mStrResWaiting			= this.ResourceString("waiting");
				mStrResOK				= this.ResourceString("OK");
				mStrResYes				= this.ResourceString("yes");
				mStrResNo				= this.ResourceString("no");
				mStrDeleteWarning		= this.ResourceString("delete_warning");
				mStrResConstruct		= this.ResourceString("s_construct");
				mStrResUse				= this.ResourceString("s_use");
				mStrResUseOnFort		= this.ResourceString("s_use_on_fort");
				mStrResUseOnOut			= this.ResourceString("s_use_on_out");
				mStrResSetBeacon		= this.ResourceString("s_set_beacon");
				mStrResPutToBank		= this.ResourceString("s_put_to_bank");
				mStrResDeposit			= this.ResourceString("s_deposit");
			}
		}
		
		/// <summary>
		/// Loads the labels, then clears the buttons so nothing shows before the first selection.
		/// </summary>
		void Start()
		{
			LoadResources();
			Clear();
		}
		
		/// <summary>
		/// True only while the network game is in the world-entered state. isStation below is the
		/// workshop counterpart.
		/// </summary>
		bool isSpace
	    {
		  get { return (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorldEntered); }
	    }
		
		bool isStation
	    {
		  get { return (NetworkGame.Instance().CurrentStrategy == GameState.NebulaGameWorkshopEntered); }
	    }
		
		/// <summary>
		/// The player held by the view. When it is null, the craft and equip slots in station
		/// actions are disabled instead of built.
		/// </summary>
		MyItem player
		{
		  get { return inventory.player; }
	    }

		/// <summary>
		/// Loads labels in case Start has not run yet. With no selection, every button is cleared.
		/// Otherwise the method dispatches on the view's inventory type, and any other type value
		/// leaves the buttons untouched.
		/// </summary>
		public void UpdateView()
		{
			LoadResources();
			if (inventory.selected == null)
				Clear();
			else
			switch(inventory.currentType)
			{
				case Common.InventoryType.Ship: UpdateShipActions(); break;
				case Common.InventoryType.Station: UpdateStationActions(); break;
				case Common.InventoryType.Bank: UpdateBankActions(); break;
			}
		}
		
		/// <summary>
		/// Space is checked first. If the game is in neither state, this method changes no buttons.
		/// </summary>
		void UpdateShipActions()
		{
			if (isSpace)
			{
				UpdateShipAtSpaceActions();
				return;
			}
			if (isStation)
			{
				UpdateShipAtStationActions();
				return;
			}
		}
		
		/// <summary>
		/// In space, every listed type gets a delete button. Some types also get one action button
		/// in slot 0 first, which moves delete to slot 1. Types not listed go to default, which
		/// deactivates from slot 0 and so hides every slot from the first one.
		/// </summary>
		void UpdateShipAtSpaceActions()
		{
			switch (inventory.selected.Object.Type) 
			{
				case InventoryObjectType.Scheme:
				{
					int index = 0;
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Equipment:
				{
					int index = 0;
					CreateDeleteButton(index++, inventory.selected.Object);
				
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Module:
				{
					int index = 0;
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Weapon:
				{
					int index = 0;
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Outpost:
				{
					int index = 0;
					OutpostInventoryObjectInfo outpostInfo = inventory.selected.Object as OutpostInventoryObjectInfo;
					// Construct is offered only when the outpost's race matches the player's race
					// cast to int. For another race, delete takes slot 0.
					if (outpostInfo.race == (int)NetworkGame.playerRace)
					{
						SetButton(index++, 	mStrResConstruct, delegate {
	                        		HudUtils.instance.ConstructOutpostFromSelected(inventory);  	
	                        });
					}
					CreateDeleteButton(index++, outpostInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Fortification:
				{
					int index = 0;
					FortificationInventoryObjectInfo fortInfo = inventory.selected.Object as FortificationInventoryObjectInfo;
					// Uses the same race match as outposts before offering construct.
					if (fortInfo.race == (int)NetworkGame.playerRace)
					{
						SetButton(index++, 	mStrResConstruct, delegate {
                            HudUtils.instance.ConstructFortificationFromSelected(inventory);  	
	                    });
					}
					CreateDeleteButton(index++, fortInfo);
					
					DeactivateFrom(index);
					break;
				}	
				case InventoryObjectType.Turret:
				{
					int index = 0;
					TurretInventoryObjectInfo turretInfo = inventory.selected.Object as TurretInventoryObjectInfo;
					// Uses the same race match again, this time for turrets.
					if (turretInfo.race == (int)NetworkGame.playerRace)
					{
						SetButton(index++, 	mStrResConstruct, delegate {
                            HudUtils.instance.ConstructTurretFromSelected(inventory);  	
	                    });
					}
					CreateDeleteButton(index++, turretInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.RepairKit:
				{
					int index = 0;
					RepairKitInventoryObjectInfo turretInfo = inventory.selected.Object as RepairKitInventoryObjectInfo;
					// Repair kits always get Use in slot 0 and delete in slot 1.
					SetButton(index++, 	mStrResUse, delegate {
                        HudUtils.instance.UseSelectedRepairKit(inventory);  	
	                });
					CreateDeleteButton(index++, turretInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.RepairPatch:
				{
					int index = 0;
					RepairPatchInventoryObjectInfo turretInfo = inventory.selected.Object as RepairPatchInventoryObjectInfo;
					SetButton(index++, 	mStrResUse, delegate {
                            HudUtils.instance.UseSelectedRepairPatch(inventory);  	
	                    });
					CreateDeleteButton(index++, turretInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.FortRank:
				{
					int index = 0;
					FortUpgradeInventoryObjectInfo turretInfo = inventory.selected.Object as FortUpgradeInventoryObjectInfo;
					
					// Use-on-fort appears only when the player's current target exists, has an
					// MmoOutpostComponent, is raceable and belongs to the player's race. The
					// checks run left to right, so a null target stops evaluation before the
					// component lookup.
					MyItem item = NetworkGame.player;
					if (item.Target.targetItem != null && 						
						item.Target.targetItem.GetMmoComponent<MmoOutpostComponent>() != null && 
						item.Target.targetItem.raceable != null && 
						item.Target.targetItem.Race == NetworkGame.playerRace)
					{
						SetButton(index++, 	mStrResUseOnFort, delegate {
                            HudUtils.instance.UpgradeFortFromSelected(inventory);  	
	                    });
					}
					CreateDeleteButton(index++, turretInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.OutRank:
				{
					int index = 0;
					OutpostUpgradeInventoryObjectInfo turretInfo = inventory.selected.Object as OutpostUpgradeInventoryObjectInfo;
					
					MyItem item = NetworkGame.player;
					// Same target test as FortRank, except the target must carry an
					// MmoMainOutpostComponent.
					if (item.Target.targetItem != null && 						
						item.Target.targetItem.GetMmoComponent<MmoMainOutpostComponent>() != null && 
						item.Target.targetItem.raceable != null && 
						item.Target.targetItem.Race == NetworkGame.playerRace)
					{
						SetButton(index++, 	mStrResUseOnOut, delegate {
                            HudUtils.instance.UpgradeOutpostFromSelected(inventory);  	
	                    });
					}
					CreateDeleteButton(index++, turretInfo);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.PersonalBeacon:
				{
					int index = 0;
					PersonalBeaconInventoryObjectInfo beaconInfo = inventory.selected.Object as PersonalBeaconInventoryObjectInfo;
					// Beacons always get a set-beacon button before delete.
					SetButton(index++, 	mStrResSetBeacon, delegate {
                        HudUtils.instance.CreateBeaconFromSelected(inventory);  	
	                });
					CreateDeleteButton(index++, beaconInfo);
					
					DeactivateFrom(index);
					break;
				}
				
				case InventoryObjectType.MiningStationBlueprint:
				{
					int index = 0;	
					MiningStationInventoryObjectInfo blueprintInfo = inventory.selected.Object as MiningStationInventoryObjectInfo;					
					CreateDeleteButton(index++, blueprintInfo);		
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.UpgradeBonus:
				{					
					int index = 0;	
					// Use here does not act on the item itself. It shows the passive bonuses panel
					// and then destroys the hub panel.
					SetButton(index++, 	mStrResUse, delegate {
                        var mainCanvas = Singleton<MainCanvas>.Get;
                        mainCanvas.Show(CanvasPanelType.PassiveBonusesView);
                        mainCanvas.Destroy(CanvasPanelType.PanelHub);		
                    });
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				default:
					DeactivateFrom(0);
					break;
			}
		}
		
		/// <summary>
		/// While docked, every listed type gets the same two buttons: put-to-station in slot 0 and
		/// delete in slot 1. A type with no case here reaches no DeactivateFrom call, so this
		/// method changes no buttons for it.
		/// </summary>
		void UpdateShipAtStationActions()
		{			
			switch (inventory.selected.Object.Type) 
			{
				case InventoryObjectType.Scheme:
				{
					int index = 0;
					CreatePutToStationButton(index++, inventory.selected);
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Weapon:
				{
					int index = 0;
					CreatePutToStationButton(index++, inventory.selected);
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Equipment:
				{
					int index = 0;
					CreatePutToStationButton(index++, inventory.selected);
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Module:
				case InventoryObjectType.PersonalBeacon:
				case InventoryObjectType.RepairKit:
				case InventoryObjectType.RepairPatch:
				case InventoryObjectType.FortRank:
				case InventoryObjectType.OutRank:
				case InventoryObjectType.Turret:
				case InventoryObjectType.Fortification:
				case InventoryObjectType.Outpost:
				case InventoryObjectType.MiningStationBlueprint:
				{
					int index = 0;
					CreatePutToStationButton(index++, inventory.selected);
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;	
				}
				case InventoryObjectType.UpgradeBonus:
				{					
					int index = 0;	
					CreatePutToStationButton(index++, inventory.selected);					
					CreateDeleteButton(index++, inventory.selected.Object);
					
					DeactivateFrom(index);
					break;
				}
			}
		}

		void UpdateBankActions()
		{
			int index = 0;
						
			var objectType = inventory.selected.Object.Type;
			// The selected entry is captured when the buttons are built, so both callbacks act on
			// this entry even if the selection changes before the click.
			var item = inventory.selected;			
			
			SetButton(index++, mStrResPutToStation, delegate {
								// A stack of three or fewer moves one unit at once. For example,
								// Count 5 opens a splitter over 1..5 and moves the chosen amount.
								if (item.Count <= 3)
								{
									var game = SelectCharacterGame.Instance();														    	
									game.MoveBankToStation(item.Object.Id, 1);						
								}
								else
								{
									SplitterView.Create(1, item.Count, delegate(int cnt) {
										var game = SelectCharacterGame.Instance();

										game.MoveBankToStation(item.Object.Id, cnt);
									});
								}
						});
			// Delete uses the same rule: a stack of up to three removes one unit, and a larger
			// stack asks for an amount.
			SetButton(index++, mStrResDelete, delegate {
								if (item.Count <= 3)
								{
									var game = SelectCharacterGame.Instance();														    	
									game.RemoveBankItem(item.Object.Id, 1);						
								}
								else
								{
									SplitterView.Create(1, item.Count, delegate(int cnt) {
										var game = SelectCharacterGame.Instance();
										game.RemoveBankItem(item.Object.Id, cnt);
									});
								}
						});

			DeactivateFrom(index);
		}
		
		/// <summary>
		/// Station inventory has the widest set. Scheme and Weapon get five slots, Equipment,
		/// Module and UpgradeBonus get four, and the grouped types get three. Types not listed
		/// change nothing.
		/// </summary>
		void UpdateStationActions()
		{			
			switch (inventory.selected.Object.Type) 
			{
				case InventoryObjectType.Scheme:
				{
					int index = 0;														
					SchemeInventoryObjectInfo scheme = inventory.selected.Object as SchemeInventoryObjectInfo;
					
					// Without a player, slot 0 is disabled rather than built, so put-to-ship still
					// lands in slot 1 and the layout stays stable.
					if (inventory.player != null)
					{
						SetButton(index++, 	mStrResCraft, delegate {
							// Workshop is checked before level. A workshop mismatch shows the
							// invalid-workshop message. With a matching workshop, a scheme of
							// Level 5 and a character of level 4 shows the low-level message,
							// while level 5 or higher opens the craft view with the selection.
							if (scheme.Workshop == player.character.workshop)
							{
								if (scheme.Level <= player.character.level)
								{
									var mainCanvas = Singleton<MainCanvas>.Get;
									mainCanvas.Show(CanvasPanelType.SchemeCraftView, inventory.selected);
								}
								else
									MessageBoxView.CreateSimple(string.Empty, 
                                string.Format(mStrResLowLevel), 
                                mStrResOK, 
                                delegate {});
							}
							else
							MessageBoxView.CreateSimple(string.Empty, 
                                string.Format(mStrResInvalidWorkshop), 
                                mStrResOK, 
                                delegate {});
	                        });
					}
					else
					{
						// Only the interactable flag is changed here. The label and callback that
						// were last set on this slot stay as they were.
						buttons[index++].interactable = false;
					}
						
					CreatePutToShipButton(index++, inventory.selected);
					// Sell opens SellView with the selection and inventory type at click time. If
					// the selection has been cleared in the meantime, the method clears the
					// buttons instead.
					SetButton(index++, 	mStrResSell, delegate {
							if (inventory.selected != null)
							{
								var mainCanvas = Singleton<MainCanvas>.Get;
								mainCanvas.Show(CanvasPanelType.SellView, new SellView.InitData 						                {
							item = inventory.selected,
							inventoryType = inventory.currentType
							});
							}
							else
							{
								Clear();
							}
	                        });
					CreateDeleteButton(index++, inventory.selected.Object);
					CreateMoveToBankButton(index++, inventory.selected);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Equipment:
				{
					int index = 0;
					CreatePutToShipButton(index++, inventory.selected);
					SetButton(index++, 	mStrResSell, delegate {
							if (inventory.selected != null)
							{
								var mainCanvas = Singleton<MainCanvas>.Get;
								mainCanvas.Show(CanvasPanelType.SellView, new SellView.InitData 						                {
							item = inventory.selected,
							inventoryType = inventory.currentType
							});
							}
							else
							{
								Clear();
							}
	                        });
					CreateDeleteButton(index++, inventory.selected.Object);
					CreateMoveToBankButton(index++, inventory.selected);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.UpgradeBonus:
				{
					int index = 0;
					CreatePutToShipButton(index++, inventory.selected);
					// Uses the shared helper, which has the same sell callback that the other
					// cases write inline.
					CreateSellButton(index++);
					CreateDeleteButton(index++, inventory.selected.Object);
					CreateMoveToBankButton(index++, inventory.selected);
					
					// The post-increment here has no effect, because index is not read again.
					DeactivateFrom(index++);
					break;
				}
				case InventoryObjectType.Weapon:
				{
					int index = 0;			
					
					if (player != null)
					{
						SetButton(index++, 	mStrResEquip, delegate {
							// Weapons check level first and workshop second, which is the reverse
							// of the scheme craft check. Each failure shows its own message box.
							if (player.character.level >= (inventory.selected.Object as WeaponInventoryObjectInfo).Level)
							{
								if (player.character.workshop == (inventory.selected.Object as WeaponInventoryObjectInfo).workshop)
								{
									// The RPC is sent from the ActionProgressView callback. The
									// selection is checked again at that point (still station
									// inventory, not null, still a weapon), because it may have
									// changed while the view was shown.
									ActionProgressView.Create(mStrResWaiting, 1f, 0.3f, delegate 
			                        {
										if (inventory.currentType == InventoryType.Station && inventory.selected != null &&
			                                inventory.selected.Object.Type == InventoryObjectType.Weapon)
			                            {
			                           		NRPC.EquipWeapon(inventory.currentType, inventory.selected.Object.Id);
			                            }
			                        });
								}
								else
								MessageBoxView.CreateSimple(string.Empty, 
                                string.Format(mStrResInvalidWorkshop), 
                                mStrResOK, 
                                delegate{});
							}
			                else
							MessageBoxView.CreateSimple(string.Empty, 
                                string.Format(mStrResLowLevel), 
                                mStrResOK, 
                                delegate{});
	                        });
					}
					else
					{
						// Disables the equip slot when there is no player, so the other buttons
						// keep their slot positions.
						buttons[index++].interactable = false;
					}
					CreatePutToShipButton(index++, inventory.selected);
					SetButton(index++, 	mStrResSell, delegate {
							if (inventory.selected != null)
							{
								var mainCanvas = Singleton<MainCanvas>.Get;
								mainCanvas.Show(CanvasPanelType.SellView, new SellView.InitData 						                {
							item = inventory.selected,
							inventoryType = inventory.currentType
							});
							}
							else
							{
								Clear();
							}
	                        });
					CreateDeleteButton(index++, inventory.selected.Object);
					CreateMoveToBankButton(index++, inventory.selected);
					
					DeactivateFrom(index);
					break;
				}
				case InventoryObjectType.Module:
				{
					int index = 0;
					// Modules skip the level and workshop checks and have no put-to-ship button.
					// Equip takes slot 0, and sell, delete and bank follow.
					SetButton(index++, 	mStrResEquip, delegate {
			              ActionProgressView.Create(mStrResWaiting, 1f, 0.3f, delegate 
			                        {
										// Re-checks the selection after the wait, as the weapon
										// path does, but for the Module type and a hold-to-ship
										// equip.
										if (inventory.currentType == InventoryType.Station && inventory.selected != null && 
											inventory.selected.Object.Type == InventoryObjectType.Module)
										{
			                        		NRPC.EquipModuleFromHoldToShip(inventory.selected.Object.Id);
			                        	}
			                        });
	                        });
					SetButton(index++, 	mStrResSell, delegate {
							if (inventory.selected != null)
							{
								var mainCanvas = Singleton<MainCanvas>.Get;
								mainCanvas.Show(CanvasPanelType.SellView, new SellView.InitData 						                {
							item = inventory.selected,
							inventoryType = inventory.currentType
							});
							}
							else
							{
								Clear();
							}
							});
					CreateDeleteButton(index++, inventory.selected.Object);
					CreateMoveToBankButton(index++, inventory.selected);
					
					DeactivateFrom(index);
					break;
				}
				// These types can only be moved to the ship, deleted or moved to the bank while at
				// the station.
				case InventoryObjectType.PersonalBeacon:
				case InventoryObjectType.RepairKit:
				case InventoryObjectType.RepairPatch:
				case InventoryObjectType.FortRank:
				case InventoryObjectType.OutRank:
				case InventoryObjectType.Turret:
				case InventoryObjectType.Fortification:
				case InventoryObjectType.Outpost:
				case InventoryObjectType.MiningStationBlueprint:
				{
					int index = 0;
					CreatePutToShipButton(index++, inventory.selected);					
					CreateDeleteButton(index++, inventory.selected.Object);		
					CreateMoveToBankButton(index++, inventory.selected);
					
					DeactivateFrom(index++);
					break;
				}
			}
		}
		
		/// <summary>
		/// The callback ignores the captured arguments and asks HudUtils to delete whatever the
		/// view has selected at click time.
		/// </summary>
		private void CreateDeleteButton(int index, IInventoryObjectInfo obj)
		{
			SetButton(index++, 	mStrResDelete, delegate {
								HudUtils.instance.DeleteSelected(inventory);                        	
	                        });
		}
		
		private void CreatePutToStationButton(int index, ClientInventoryItem item)
		{
			SetButton(index, 	mStrResPutToStation, delegate {
								// Stacks of three or fewer move one unit per click without asking.
								// Larger stacks open a splitter from 1 to Count. For example,
								// Count 3 moves 1, and Count 4 offers 1..4. Count is read from the
								// item captured when the button was built, but for a single unit the
								// id and type are read from the selection at click time.
								if (item.Count <= 3)
								{
									NRPC.MoveItemFromInventoryToStation(inventory.selected.Object.Type, inventory.selected.Object.Id, 1);
								}
								else
								{
									SplitterView.Create(1, item.Count, delegate(int cnt) {
										NRPC.MoveItemFromInventoryToStation(item.Object.Type, item.Object.Id, cnt);									
									});
								}
						});
		}
		
		/// <summary>
		/// Mirrors CreatePutToStationButton in the other direction. It uses the same three-unit
		/// threshold and reads a single unit from the click-time selection, while the splitter path
		/// uses the captured item.
		/// </summary>
		private void CreatePutToShipButton(int index, ClientInventoryItem item)
		{
			SetButton(index++, 	mStrResPutToInventory, delegate {
								if (item.Count <= 3)
								{
									NRPC.MoveItemFromStationToInventory(inventory.selected.Object.Type, inventory.selected.Object.Id, 1);
								}	
								else
								{
									SplitterView.Create(1, item.Count, delegate(int cnt) {
										NRPC.MoveItemFromStationToInventory(item.Object.Type, item.Object.Id, cnt);									
									});
								}
	                        });
		}
		
		/// <summary>
		/// Moves a station entry to the bank through SelectCharacterGame using only the captured
		/// item's id. It follows the same rule: one unit up to three, otherwise a splitter from 1
		/// to Count.
		/// </summary>
		private void CreateMoveToBankButton(int index, ClientInventoryItem item)
		{
			SetButton(index, 	mStrResPutToBank, delegate {
								if (item.Count <= 3)
								{
									var game = SelectCharacterGame.Instance();														    	
									game.MoveStationToBank(item.Object.Id, 1);						
								}
								else
								{
									SplitterView.Create(1, item.Count, delegate(int cnt) {
										var game = SelectCharacterGame.Instance();
										
										game.MoveStationToBank(item.Object.Id, cnt);
									});
								}
						});
		}
			
		/// <summary>
		/// Shared sell button, currently called only by the station UpgradeBonus case. Its
		/// behaviour matches the inline sell callbacks.
		/// </summary>
		private void CreateSellButton(int index)
		{			
			SetButton(index, 	mStrResSell, delegate {
							if (inventory.selected != null)
							{
								var mainCanvas = Singleton<MainCanvas>.Get;
								mainCanvas.Show(CanvasPanelType.SellView, new SellView.InitData 						                {
							item = inventory.selected,
							inventoryType = inventory.currentType
							});
							}
							else
							{
								Clear();
							}
	                        });
		}	
	}
}
