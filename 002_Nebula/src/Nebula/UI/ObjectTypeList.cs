/*
 * Category screen showing the number of known items and one view per object type. It refreshes on
 * enable and every 10 seconds. ShowList opens ObjectList for a chosen type and fires a tip event.
 * The static GetItems is the filter ObjectList uses. It keeps only items the player can see
 * (ISeeYou) and sorts them into five categories. Misc is everything visible that falls in none of
 * the other four. GetTypeName supplies the localized category names.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Nebula.UI.Base;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using UnityEngine.UI;

namespace Nebula.UI
{
	public class ObjectTypeList : Game.Space.Singleton<ObjectTypeList>
	{
		public enum ObjectType
		{
			Asteroids,
			Ships,
			ZoneFort,
			Misc,
			Teleport
		}

		public ObjectList objectList;
		public ObjectTypeViewBase[] typeViews;
		public Text totalObjectsText;
		
		/// <summary>
		/// Seconds since the last refresh; reaching 10 triggers UpdateViews and resets it to 0.
		/// </summary>
		private float mTimer = 0;

		/// <summary>
		/// Cached localized label, loaded once by CheckResources and loaded again only while empty.
		/// </summary>
		private string mTotalFounded;

		void OnEnable()
		{
			UpdateViews();
		}

		/// <summary>
		/// Hides the list only in landscape mode; in portrait the list stays as it is.
		/// </summary>
		void OnDisable()
		{
			if(!Unity.UserSettings.instance.isPortaitMode && objectList.gameObject.activeSelf)
			{				
				objectList.gameObject.SetActive(false);
			}
		}
		
		void Update()
		{
			mTimer += Time.deltaTime;
			if(mTimer >= 10.0f)
			{
				mTimer = 0;

				UpdateViews();
			}
		}

		void CheckResources()
		{
			if(string.IsNullOrEmpty(mTotalFounded))
				mTotalFounded = this.ResourceString("TOTAL_FOUNDED");
		}
		
		void UpdateViews()
		{		
			CheckResources();

			// Label and total item count joined by a space; a count of 42 gives "<label> 42".
			totalObjectsText.text = string.Format("{0} {1}", mTotalFounded, NetworkGame.Instance().itemCount);

			foreach(var v in typeViews)
			{
				v.Update();
			}
		}
		
		/// <summary>
		/// The list object is activated before Show, so the list's OnEnable also schedules its
		/// one-second refresh. The Teleport category fires the "beacon_list_opened" event.
		/// </summary>
		public void ShowList(ObjectType type)
		{
            Debug.Log(string.Format("show list {0}", type).Color("yellow"));

            objectList.gameObject.SetActive(true);

			objectList.Show(type);

			switch(type)
			{
			case ObjectType.Asteroids:
				TipsManager.FireEvent("asteroid_list_opened");
				break;
			case ObjectType.Ships:
				TipsManager.FireEvent("ship_list_opened");
				break;
			case ObjectType.ZoneFort:
				TipsManager.FireEvent("fort_list_opened");
				break;
			case ObjectType.Misc:
				TipsManager.FireEvent("misc_list_opened");
				break;
			case ObjectType.Teleport:
				TipsManager.FireEvent("beacon_list_opened");
				break;
			}
		}

		public void HideList()
		{
			objectList.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns a new empty list when there is no player item. Ships holds players plus bots of
		/// subtype Material; the player's own item is included and ObjectList skips it. ZoneFort
		/// holds Outpost, Stronghold and CoalitionBuilding bots. Misc is the complement: bots with
		/// no subtype, or any other subtype, count as Misc.
		/// </summary>
		public static List<Nebula.Mmo.Items.Item> GetItems(ObjectType otype)
		{
			var player = G.PlayerItem;
			if(player == null)
				return new List<Nebula.Mmo.Items.Item>();

			switch(otype)
			{
			case ObjectType.Asteroids:

				return NetworkGame.Instance().FindItems(it=>
				{
					if(!player.ISeeYou(it))
						return false;

					var type = (ItemType)it.Type;
					if(type == ItemType.Asteroid)
						return true;
					
					return false;
				});
			case ObjectType.Teleport:
				
				return NetworkGame.Instance().FindItems(it=>
				{
					if(!player.ISeeYou(it))
						return false;
					
					var type = (ItemType)it.Type;
					if(type == ItemType.Teleport)
						return true;
					
					return false;
				});
			case ObjectType.Ships:
				
				return NetworkGame.Instance().FindItems(it=>
				{
					if(!player.ISeeYou(it))
						return false;

					var type = (ItemType)it.Type;
					if(type == ItemType.Player)
						return true;

					if(type == ItemType.Bot)
					{
						var bot = it.bot;
						if(bot.botSubType.HasValue)
						{
							if(bot.botSubType == BotItemSubType.Material)
								return true;
						}
					}
					
					return false;
				});
			case ObjectType.ZoneFort:
				
				return NetworkGame.Instance().FindItems(it=>
				{
					if(!player.ISeeYou(it))
						return false;

					var type = (ItemType)it.Type;
					if(type == ItemType.Bot)
					{
						var bot = it.bot;
						if(bot.botSubType.HasValue)
						{
							switch(bot.botSubType.Value)
							{
							case BotItemSubType.Outpost:
							case BotItemSubType.Stronghold:
							case BotItemSubType.CoalitionBuilding:
								return true;
							default:
								break;
							}
						}
					}
					
					return false;
				});
			case ObjectType.Misc:
				
				return NetworkGame.Instance().FindItems( it=>
				{
					if(!player.ISeeYou(it))
						return false;

                    var type = (ItemType)it.Type;
					if(type == ItemType.Asteroid || type == ItemType.Player || type == ItemType.Teleport)
					{
						return false;
					}

					if(type == ItemType.Bot)
					{
						var bot = it.bot;
						if(bot.botSubType.HasValue)
						{
							switch(bot.botSubType.Value)
							{
							case BotItemSubType.Outpost:
							case BotItemSubType.Stronghold:
							case BotItemSubType.CoalitionBuilding:							
							case BotItemSubType.Material:
								return false;
							default:
								break;
							}
						}
					}
					
					return true;
				});
			default:
				return new List<Nebula.Mmo.Items.Item>();
			}
		}

		/// <summary>
		/// Unknown values give an empty string.
		/// </summary>
		public static string GetTypeName(ObjectType otype)
		{
			switch(otype)
			{
			case ObjectType.Asteroids:
				return NRes.Get.strings.Get("ASTEROID_TYPE");
			case ObjectType.Ships:
				return NRes.Get.strings.Get("SHIPS_TYPE");
			case ObjectType.ZoneFort:
				return NRes.Get.strings.Get("SYS_FORT_TYPE");
			case ObjectType.Misc:
				return NRes.Get.strings.Get("MISC_TYPE");
			case ObjectType.Teleport:
				return NRes.Get.strings.Get("TELEPORT_TYPE");
			default:
				return string.Empty;
			}
		}
	}
}
