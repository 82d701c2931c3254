/*
 * Keeps the context menu button usable only while the player's avatar has a target within action
 * distance that offers at least one action, and opens or closes the menu on click. UpdateState
 * does the check; it runs on enable, every two seconds from Update, on each target-updated event
 * and again on each click, and a failed check makes the button non-interactable and hides the
 * items list. In landscape a click toggles the in-scene ContextMenuItems and tints the icon, while
 * in portrait it creates or destroys a separate panel on MainCanvas. GetActionDistance and
 * GetActionCount are public static helpers that need no instance.
 */
using UnityEngine ;
using UnityEngine.UI ;
using Game.Space ;
using Common ;
using Nebula.Mmo.Items ;
using Nebula.Mmo.Items.Components ;
using Nebula.Mmo.Games ;
using Nebula.Unity ;
using Nebula.Resources ;

namespace Nebula.UI
{
	public class ContextMenuButton : Singleton<ContextMenuButton>
	{
		private const float UPDATE_INTERVAL = 2.0f ;

		public ContextMenuItems menuItems ;
		public Button contextMenuButton ;
		public Image iconImage ;
		
		/// <summary>
		/// Counts down by frame time in Update; when it reaches zero it is reset to UPDATE_INTERVAL
		/// and the state is rechecked.
		/// </summary>
		private float mTimer = UPDATE_INTERVAL ;
		
		private void OnDisable()
		{
			Events.TargetUpdated -= Events_TargetUpdated ;
			menuItems.DeactivateSelf() ;
		}
		
		private void OnEnable()
		{
			Events.TargetUpdated += Events_TargetUpdated ;
			
			// Clearing first keeps one listener after repeated enables; two stacked listeners
			// would each toggle the menu, so a click would open and close it again.
			contextMenuButton.onClick.RemoveAllListeners() ;
			contextMenuButton.onClick.AddListener( () =>
			{
				// The target is checked again at click time, so a click that comes before the next
				// periodic check does nothing if the target has gone or moved out of range.
				if ( UpdateState() )
				{
					AudioControloller.Get.PlayUI( UISoundType.ButtonClick ) ;
					
					if ( !UserSettings.instance.isPortaitMode )
					{
						if ( !menuItems.gameObject.activeSelf )
						{
							menuItems.ActivateSelf() ;
							menuItems.Setup( null ) ;
							// The orange tint marks the menu as open; each close path sets the
							// icon back to white.
							iconImage.color = Utils.RGB( 253, 150, 28 ) ;
						}
						else
						{
							menuItems.DeactivateSelf() ;
							iconImage.color = Color.white ;
						}

					}
					else
					{
						// In portrait mode the existence of the panel is the open state, and the
						// HUD toggle is switched off whether the panel is opened or closed.
						if ( !MainCanvas.Get.Exists( CanvasPanelType.PortraitContextMenuItems ) )
						{
							MainCanvas.Get.Show( CanvasPanelType.PortraitContextMenuItems,null,null) ;
							MainCanvas.Get.hud.OffToggle();
						}
						else 
						{
							MainCanvas.Get.Destroy(CanvasPanelType.PortraitContextMenuItems);
							MainCanvas.Get.hud.OffToggle();
						}
					}
				}
			}) ;
			
			UpdateState() ;
		}
		
		private void Update()
		{
			mTimer -= Time.deltaTime ;
			if ( mTimer <= 0.0f )
			{
				mTimer = UPDATE_INTERVAL ;
				
				UpdateState() ;
			}
		}
		
		private void Events_TargetUpdated( bool has )
		{
			if ( has )
			{
				UpdateState() ;
			}
			else
			{
				// A lost target disables the button at once instead of running the full check.
				Disable() ;
			}
		}

		public void CloseItems()
		{
			menuItems.DeactivateSelf() ;
			iconImage.color = Color.white ;
		}
		
		/// <summary>
		/// Runs its checks in order: avatar, avatar view, target flag, target item, target view,
		/// distance, action count. The first one that fails calls Disable and returns false. For
		/// example, if the resolver gives 50 for the target and the views are 60 apart, the button
		/// is disabled.
		/// </summary>
		private bool UpdateState()
		{
			MyItem myItem = NetworkGame.Instance().Avatar ;
			if ( myItem == null )
			{
				Disable() ;
				return false ;
			}
			
			if ( myItem.View == null )
			{
				Disable() ;
				return false ;
			}
			
			if ( !myItem.Target.HasTarget )
			{
				Disable() ;
				return false ;
			}
			
			Item targetItem = myItem.Target.targetItem ;
			if ( targetItem == null )
			{
				Disable() ;
				return false ;
			}
			
			if ( targetItem.View == null )
			{
				Disable() ;
				return false ;
			}
			
			//check distance between target and our
			float distance = Vector3.Distance( myItem.View.transform.position, targetItem.View.transform.position ) ;
			if ( distance > GetActionDistance( targetItem ) )
			{
				Disable() ;
				return false ;
			}
			
			//check that this target has actions
			Enable() ;

			// Enable has already run, but a count of zero disables the button again within this
			// call, so a target without actions never leaves it interactable.
			int count = GetActionCount( targetItem ) ;
			if ( count == 0 )
			{
				Disable() ;
				return false ;
			}
			
			// An open list is refreshed on each successful check so its entries follow the current
			// target.
			if ( menuItems.gameObject.activeSelf )
			{
				menuItems.UpdateItems() ;
			}
			
			return true ;
		}

		private void Disable()
		{
			contextMenuButton.interactable = false ;
			menuItems.DeactivateSelf() ;
		}

		private void Enable()
		{
			contextMenuButton.interactable = true ;
		}
		
		/// <summary>
		/// The allowed distance comes from NetworkGame's distance resolver for the given item, so
		/// it can differ for each target.
		/// </summary>
		public static float GetActionDistance( Item item )
		{
			return NetworkGame.Instance().distanceResolver.Resolve( item ) ;
		}
		
		/// <summary>
		/// Returns how many actions a target offers; callers here only test for zero. Gates give 3.
		/// Outposts and fortifications count only when they belong to the player's race, and a
		/// mining station counts only when its owner id equals the avatar id, so another player's
		/// station gives 0 and disables the button. Any type not listed falls through to 0.
		/// </summary>
		public static int GetActionCount( Item item )
		{
			switch ( (ItemType)item.Type )
			{
			case ItemType.ItemTypeCluster:
				return 1 ;
			case ItemType.ItemTypeGate:
				return 3 ;
			case ItemType.ItemTypeGift:
			case ItemType.ItemTypeSalvage:
				return 1 ;
			case ItemType.ItemTypeBotProgressive:
				return 1 ;
			case ItemType.ItemTypeShip:
				return 1 ;
			case ItemType.ItemTypeObject:
				if ( item.isOutpost && item.Race == NetworkGame.playerRace )
				{
					return 1 ;
				}

				if ( item.isFortification && item.Race == NetworkGame.playerRace )
				{
					return 1 ;
				}

				if ( item.isPlanet )
				{
					return 1 ;
				}

				if ( item.isMiningStation )
				{
					MmoMiningStationComponent mmoMiningStation = item.GetMmoComponent<MmoMiningStationComponent>() ;
					if ( mmoMiningStation != null && mmoMiningStation.ownedPlayerID == NetworkGame.Instance().AvatarId )
					{
						return 1 ;
					}

					return 0 ;
				}

				if ( item.isPvpStore )
				{
					return 1 ;
				}

				break ;
			}
			
			return 0 ;
		}
	}
}
