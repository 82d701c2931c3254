/*
 * Works out how close the player must be to act on an item, and how much distance is left. Resolve
 * returns a reach for each item type. ResolveRemainDistance subtracts a reach from the current
 * distance between the two views, and returns -1 when a view is missing or no reach applies.
 */
using System;
using Nebula;
using Nebula.Mmo.Items;
using UnityEngine;
using Nebula.Mmo.Games;
using Game.Space;
using Nebula.Client;

namespace Nebula.Unity
{
	public class ItemActionDistanceResolver
	{
		public ItemActionDistanceResolver()
		{
		}

		public float Resolve(Item item)
		{
			switch ((Common.ItemType)item.Type)
			{
				case Common.ItemType.asteroid:
					return 70f;

				case Common.ItemType.player:
					// Players with no race get 0. Players of the same race as playerRace get
					// float.MaxValue, so they count as always in reach.
					if (item.raceable == null) return 0;

					if (item.raceable.race != NetworkGame.playerRace) return 0;
					return float.MaxValue;

				case Common.ItemType.wreck:
				case Common.ItemType.item:
					return 70f;

				case Common.ItemType.teleport:
					return float.MaxValue;

				case Common.ItemType.station:
					return item.size;

				// Own-race outposts and fortifications, and any planet, mining station or PvP
				// store, get the weapon's optimal distance plus the item's size. Other bots fall
				// through to 0.
				case Common.ItemType.bot:
					var race = NetworkGame.playerRace;

					if (item.isOutpost && item.Race == race)
					{
						return GameData.instance.ship.Weapon.optimalDistance + item.size;
					}

					if (item.isFortification && item.Race == race)
					{
						return GameData.instance.ship.Weapon.optimalDistance + item.size;
					}

					if (item.isPlanet)
					{
						return GameData.instance.ship.Weapon.optimalDistance + item.size;
					}

					if (item.isMiningStation)
					{
						return GameData.instance.ship.Weapon.optimalDistance + item.size;
					}

					if (item.isPvpStore)
					{
						return GameData.instance.ship.Weapon.optimalDistance + item.size;
					}
					break;
			}
			return 0f;
		}

		/// <summary>
		/// 计算机与物体之间的距离
		/// </summary>
		/// <param name="player"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public float ResolveRemainDistance(Item player, Item target)
		{
			if (!player.View) return -1.0f;
			if (!target.View) return -1.0f;

			var distance = Vector3.Distance(player.View.transform.position, target.View.transform.position);

			switch ((Common.ItemType)target.Type)
			{
				case Common.ItemType.asteroid:
					// For example, an asteroid 100 units away gives 100 - 70 = 30. At 50 units the
					// result is -20, so a negative value can also mean the item is already in
					// reach.
					return distance - this.Resolve(target);

				case Common.ItemType.player:
					if (target.raceable == null || player.raceable == null || target.raceable.race != player.raceable.race)
					{
						return distance - GameData.instance.ship.Weapon.optimalDistance;
					}
					// Same-race players leave the switch here and get -1.
					break;

				case Common.ItemType.bot:
					var race = NetworkGame.playerRace;

					if (target.isOutpost && target.Race == race)
					{
						return distance - this.Resolve(target);
					}

					if (target.isFortification && target.Race == race)
					{
						return distance - this.Resolve(target);
					}

					// Bots not handled above subtract optimal distance plus size directly.
					return distance - (GameData.instance.ship.Weapon.optimalDistance + target.size);

				case Common.ItemType.wreck:
				case Common.ItemType.item:
					return distance - this.Resolve(target);

				case Common.ItemType.station:
					return distance - target.size;

				case Common.ItemType.teleport:
					return -1.0f;
			}
			return -1.0f;
		}
	}
}
