/*
 * Chooses the description icon for a world item from its item type, race and bot subtype. Sprites
 * are loaded through a SpriteSubCache over the shared ObjectCache<Sprite>. Each request passes a
 * cache key and a resource path under ObjectIcons, and race-specific keys carry a leading race
 * letter so different races' sprites never share a key. Player and drill icons come from
 * NRes.Get.sprites instead, and unmatched cases get the transparent sprite.
 */
using Common;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using System;
using UnityEngine;

namespace Nebula.Resources {
	public class ItemDescriptionIconResolver {
		/// <summary>
		/// Every ObjectIcons sprite this class returns is requested through this sub cache; Clear
		/// resets it.
		/// </summary>
		private readonly SpriteSubCache<string> mSubCache;

		public ItemDescriptionIconResolver(ObjectCache<Sprite> incache) {
			this.mSubCache = new SpriteSubCache<string>(incache);
		}

		public void Clear() {
			this.mSubCache.Clear();
		}

		/// <summary>
		/// item.Type is cast to ItemType; the seven handled types each have a helper and any other
		/// type gets the transparent sprite.
		/// </summary>
		public Sprite Resolve(Nebula.Mmo.Items.Item item) {
			Common.ItemType type = (Common.ItemType) item.Type;
			switch (type) {
				case Common.ItemType.ASTEROID: {
					return this.ResolveAsteroid(item);
				}
				case Common.ItemType.PLAYER: {
					return this.ResolvePlayer(item);
				}
				case Common.ItemType.BOT: {
					return this.ResolveBot(item);
				}
				case Common.ItemType.CONTAINER: {
					return this.ResolveChest(item);
				}
				case Common.ItemType.SHAREDCONTAINER: {
					return this.ResolveSharedChest(item);
				}
				case Common.ItemType.TELEPORT: {
					return this.ResolveTeleport(item);
				}
				case Common.ItemType.STATION: {
					return this.ResolveStation(item);
				}
			}
			return NRes.Get.sprites.TransparentSprite();
		}

		/// <summary>
		/// All teleports share the TELEPORT type name, so the race letter keeps the three paths
		/// under distinct keys. A null raceable, and any race other than Criptizids or Borguzands,
		/// falls back to the Humans icon.
		/// </summary>
		private Sprite ResolveTeleport(Nebula.Mmo.Items.Item item) {
			if (item.raceable == null) {
				return this.mSubCache.GetObject("H" + Common.ItemType.TELEPORT.ToString(), "ObjectIcons/Humans/Teleport");
			}
			switch (item.raceable.race) {
				case Common.Race.CRIPTIZIDS: {
					return this.mSubCache.GetObject("C" + Common.ItemType.TELEPORT.ToString(), "ObjectIcons/Criptizids/Teleport");
				}
				case Common.Race.BORGUZANDS_: {
					return this.mSubCache.GetObject("B" + Common.ItemType.TELEPORT.ToString(), "ObjectIcons/Borguzands/Teleport");
				}
				case Common.Race.HUMANS:
				default: {
					return this.mSubCache.GetObject("H" + Common.ItemType.TELEPORT.ToString(), "ObjectIcons/Humans/Teleport");
				}
			}
		}

		/// <summary>
		/// Same race selection as ResolveTeleport, with Station paths; a missing raceable or
		/// unlisted race gives the Humans station.
		/// </summary>
		private Sprite ResolveStation(Nebula.Mmo.Items.Item item) {
			if (item.raceable == null) {
				return this.mSubCache.GetObject("H" + Common.ItemType.STATION.ToString(), "ObjectIcons/Humans/Station");
			}
			switch (item.raceable.race) {
				case Common.Race.CRIPTIZIDS: {
					return this.mSubCache.GetObject("C" + Common.ItemType.STATION.ToString(), "ObjectIcons/Criptizids/Station");
				}
				case Common.Race.BORGUZANDS_: {
					return this.mSubCache.GetObject("B" + Common.ItemType.STATION.ToString(), "ObjectIcons/Borguzands/Station");
				}
				case Common.Race.HUMANS:
				default: {
					return this.mSubCache.GetObject("H" + Common.ItemType.STATION.ToString(), "ObjectIcons/Humans/Station");
				}
			}
		}

		/// <summary>
		/// Regular and shared containers load the same Container path, but under different keys
		/// (CONTAINER and SHAREDCONTAINER).
		/// </summary>
		private Sprite ResolveChest(Nebula.Mmo.Items.Item item) {
			return this.mSubCache.GetObject(Common.ItemType.CONTAINER.ToString(), "ObjectIcons/Container");
		}

		private Sprite ResolveSharedChest(Nebula.Mmo.Items.Item item) {
			return this.mSubCache.GetObject(Common.ItemType.SHAREDCONTAINER.ToString(), "ObjectIcons/Container");
		}

		private Sprite ResolveAsteroid(Nebula.Mmo.Items.Item item) {
			return this.mSubCache.GetObject(Common.ItemType.ASTEROID.ToString(), "ObjectIcons/Asteroid");
		}

		/// <summary>
		/// Only the three listed races get a race sprite; a missing raceable or any other race
		/// gives the transparent sprite.
		/// </summary>
		private Sprite ResolvePlayer(Nebula.Mmo.Items.Item item) {
			MmoRaceableComponent raceable = item.raceable;
			if (raceable == null) {
				return NRes.Get.sprites.TransparentSprite();
			}
			Common.Race race = raceable.race;
			switch (race) {
				case Common.Race.BORGUZANDS_:
				case Common.Race.CRIPTIZIDS:
				case Common.Race.HUMANS: {
					return NRes.Get.sprites.RaceSprite(race);
				}
			}
			return NRes.Get.sprites.TransparentSprite();
		}

		/// <summary>
		/// Needs a bot component with a subtype, otherwise transparent. Race defaults to HUMANS
		/// when the item has no raceable component.
		/// </summary>
		private Sprite ResolveBot(Nebula.Mmo.Items.Item item) {
			MmoBotComponent bot = item.bot;
			if (bot == null) {
				return NRes.Get.sprites.TransparentSprite();
			}
			if (bot.botSubType == null) {
				return NRes.Get.sprites.TransparentSprite();
			}
			Common.Race race = Common.Race.HUMANS;
			if (item.raceable != null) {
				race = item.raceable.race;
			}
			Common.BotItemSubType subType = bot.botSubType.Value;
			switch (subType) {
				case Common.BotItemSubType.MAIN_OUTPOST: {
					switch (race) {
						case Common.Race.BORGUZANDS_:
							return this.mSubCache.GetObject("B" + subType.ToString(), "ObjectIcons/Borguzands/Outpost");
						case Common.Race.CRIPTIZIDS:
							return this.mSubCache.GetObject("C" + subType.ToString(), "ObjectIcons/Criptizids/Outpost");
						case Common.Race.HUMANS:
							return this.mSubCache.GetObject("H" + subType.ToString(), "ObjectIcons/Humans/Outpost");
					}
					// A race outside the three handled ones leaves the inner switch, breaks here
					// and ends in the transparent sprite at the bottom; the same holds for the
					// OUTPOST, BOT and TURRET cases.
					break;
				}
				case Common.BotItemSubType.OUTPOST: {
					switch (race) {
						case Common.Race.BORGUZANDS_:
							return this.mSubCache.GetObject("B" + subType.ToString(), "ObjectIcons/Borguzands/Fortification");
						case Common.Race.CRIPTIZIDS:
							return this.mSubCache.GetObject("C" + subType.ToString(), "ObjectIcons/Criptizids/Fortification");
						case Common.Race.HUMANS:
							return this.mSubCache.GetObject("H" + subType.ToString(), "ObjectIcons/Humans/Fortification");
					}
					break;
				}
				case Common.BotItemSubType.BOT: {
					switch (race) {
						case Common.Race.BORGUZANDS_:
							return this.mSubCache.GetObject("B" + subType.ToString(), "ObjectIcons/Borguzands/Bot");
						case Common.Race.CRIPTIZIDS:
							return this.mSubCache.GetObject("C" + subType.ToString(), "ObjectIcons/Criptizids/Bot");
						case Common.Race.HUMANS:
							return this.mSubCache.GetObject("H" + subType.ToString(), "ObjectIcons/Humans/Bot");
					}
					break;
				}
				case Common.BotItemSubType.TURRET: {
					switch (race) {
						case Common.Race.BORGUZANDS_:
							return this.mSubCache.GetObject("B" + subType.ToString(), "ObjectIcons/Borguzands/Turret");
						case Common.Race.CRIPTIZIDS:
							return this.mSubCache.GetObject("C" + subType.ToString(), "ObjectIcons/Criptizids/Turret");
						case Common.Race.HUMANS:
							return this.mSubCache.GetObject("H" + subType.ToString(), "ObjectIcons/Humans/Turret");
					}
					break;
				}
				case Common.BotItemSubType.PLANET: {
					return this.mSubCache.GetObject(subType.ToString(), "ObjectIcons/Planet");
				}
				case Common.BotItemSubType.DRILL: {
					// Drill icons are taken from NRes.Get.sprites per race, not from the sub
					// cache.
					return NRes.Get.sprites.GetDrillSprite(race);
				}
				case Common.BotItemSubType.PVPSTORE: {
					// PVPSTORE reuses the Planet path but under its own key, separate from the
					// PLANET entry.
					return this.mSubCache.GetObject(subType.ToString(), "ObjectIcons/Planet");
				}
			}
			return NRes.Get.sprites.TransparentSprite();
		}
	}
}
