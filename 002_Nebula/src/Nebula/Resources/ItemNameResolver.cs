/*
 * Produces map description names for world items. Resolve dispatches on item type, and bots are
 * further split by subtype, race and faction, each ending in a localized string fetched through a
 * StringSubCache over the global IStringCache. Player names are the character login returned as
 * is. Teleport names combine a localized label with a destination built from the current world
 * name and the teleport's subzone id, either synthesized locally or read from zone data. Unhandled
 * types or missing components yield string.Empty.
 */
using System;
using Nebula.Mmo.Items.Components;
using Nebula.Client.Res;

namespace Nebula.Resources
{
    /// <summary>
    /// get or create name for item for map description
    /// </summary>
    public class ItemNameResolver
    {
        /// <summary>
        /// Every localized fragment here is fetched through this sub cache with the same text as
        /// key and lookup id; Clear resets it.
        /// </summary>
        StringSubCache<string> subCache;

        public ItemNameResolver(IStringCache globalCache)
		{
		    subCache = new StringSubCache<string>(globalCache);
		}

        public void Clear()
        {
            subCache.Clear();
        }

        /// <summary>
        /// Containers and shared containers share one name; any item type not listed returns
        /// string.Empty.
        /// </summary>
        public String Resolve(Nebula.Mmo.Items.Item item)
        {
            switch((Common.ItemType)(item.Type))
            {
                case Common.ItemType.ASTEROID:
                    return ResolveAsteroidName(item);

                case Common.ItemType.PLAYER:
                    return ResolvePlayerName(item);

                case Common.ItemType.BOT:
                    return ResolveBotName(item);

                case Common.ItemType.CONTAINER:
                case Common.ItemType.SHAREDCONTAINER:
                    return ResolveContainerName(item);

                case Common.ItemType.TELEPORT:
                    return ResolveTeleportName(item);

                case Common.ItemType.STATION:
                    return ResolveStationName(item);
            }

            return string.Empty;
        }

        /// <summary>
        /// Two modes chosen by subZoneID. Below 1000 a code is synthesized: a letter from the first
        /// character of worldID (H→H, B→B, E→C, anything else→N), then "W-", then every digit found
        /// in worldID followed by subZoneID. For example worldID "H12" with subzone 3 gives
        /// "HW-123". At 1000 or more the subzone connection gives a target world whose zone
        /// DisplayName is returned; an unknown zone is logged and gives string.Empty.
        /// </summary>
        string ConvertZoneAndTeleportToName(string worldID, int subZoneID)
        {
            string teleportName = "H";
            if(worldID.StartsWith("H"))
            {
                teleportName = "H";
            }
            else if(worldID.StartsWith("B"))
            {
                teleportName = "B";
            }
            else if(worldID.StartsWith("E"))
            {
                teleportName = "C"; // C for Criptizids, E for Editor
            }
            else
            {
                teleportName = "N";
            }

            teleportName += "W";
            if(subZoneID < 1000)
            {
                string resultString = string.Empty;
                foreach(char character in worldID)
                {
                    if(Char.IsDigit(character))
                    {
                        resultString += character;
                    }
                }

                // Digits are concatenated with no separator, so world "H1" with subzone 23 and
                // world "H12" with subzone 3 both yield "HW-123".
                resultString += subZoneID.ToString();

                teleportName += "-" + resultString;

                return teleportName;
            }
            else
            {
                SubZoneWorldConnection subZoneConnection = NRes.Get.raw.subZoneCollection.GetConnection(subZoneID);
                string teleportWorldId = subZoneConnection.world;

                ResZoneInfo teleportZoneInfo = NRes.Get.raw.ZoneForId(teleportWorldId);
                if(teleportZoneInfo != null)
                {
                    return subCache.String(teleportZoneInfo.DisplayName(), teleportZoneInfo.DisplayName());
                }
                else
                {
                    UnityEngine.Debug.LogErrorFormat("zone not found = {0}", teleportWorldId);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The label is always the teleport text. A description is appended after ": " only when
        /// the item has a subzone component and conversion returns non-empty text. With no current
        /// world, localZone is empty, so a local subzone 5 gives "NW-5".
        /// </summary>
        string ResolveTeleportName(Nebula.Mmo.Items.Item item)
        {
            string teleportName = subCache.String("teleport", "teleport");
            string localZone = string.Empty;
            if(GameData.instance.World != null)
            {
                localZone = GameData.instance.World.Name;
            }

            MmoSubZoneComponent subZoneComponent = item.GetMmoComponent<MmoSubZoneComponent>();
            string teleportDesc = string.Empty;
            if(subZoneComponent != null)
            {
                teleportDesc = ConvertZoneAndTeleportToName(localZone, subZoneComponent.subZoneID);
            }

            if(!string.IsNullOrEmpty(teleportDesc))
            {
                teleportName = teleportName + ": " + teleportDesc;
            }

            return teleportName;
        }

        string ResolveStationName(Nebula.Mmo.Items.Item item)
        {
            return subCache.String("station", "station");
        }

        string ResolveContainerName(Nebula.Mmo.Items.Item item)
        {
            return subCache.String("CONTAINER_NAME", "CONTAINER_NAME");
        }

        /// <summary>
        /// A missing bot component or a null botSubType gives string.Empty, as does any subtype not
        /// listed below.
        /// </summary>
        string ResolveBotName(Nebula.Mmo.Items.Item item)
        {
            MmoBotComponent bot = item.GetMmoComponent<MmoBotComponent>();
            if(bot == null)
                return string.Empty;

            if(bot.botSubType == null)
                return string.Empty;

            switch(bot.botSubType.Value)
            {
                case Common.BotItemSubType.MAIN_OUTPOST:
                    return ResolveMainOutpostName(item);

                case Common.BotItemSubType.OUTPOST:
                    return ResolveOutpostName(item);

                case Common.BotItemSubType.BOT:
                    return ResolveCombatNPCName(item);

                case Common.BotItemSubType.TURRET:
                    return ResolveTurretName(item);

                case Common.BotItemSubType.PLANET:
                    return ResolvePlanetName(item);

                case Common.BotItemSubType.DRILL:
                    return ResolveMiningStationName(item);

                case Common.BotItemSubType.PVPSTORE:
                    return ResolvePvpStoreName(item);
            }

            return string.Empty;
        }

        string ResolvePvpStoreName(Nebula.Mmo.Items.Item item)
        {
            return subCache.String("pvpstore_name", "pvpstore_name");
        }

        string ResolveMiningStationName(Nebula.Mmo.Items.Item item)
        {
            // Race is read from item.Race here, whereas the turret, outpost and NPC helpers read
            // item.raceable.
            Common.Race race = item.Race;
			switch(race)
			{
			case Common.Race.HUMANS:
				return subCache.String("human_drill", "human_drill");
			
			case Common.Race.BORGUZANDS_:
				return subCache.String("borg_drill", "borg_drill");
			
			case Common.Race.CRIPTIZIDS:
				return subCache.String("crip_drill", "crip_drill");
			
			default:
				return string.Empty;
			}
        }

        /// <summary>
        /// Only three planet types have names; a missing planet component or any other planetType
        /// gives string.Empty.
        /// </summary>
        string ResolvePlanetName(Nebula.Mmo.Items.Item item)
        {
            MmoPlanetComponent planet = item.GetMmoComponent<MmoPlanetComponent>();
            if(planet != null)
            {
                switch(planet.planetType)
                {
                case Common.PlanetType.PLANET:
                    return subCache.String("s_planet", "s_planet");
                case Common.PlanetType.NEBULA:
                    return subCache.String("s_nebula", "s_nebula");
                case Common.PlanetType.ASTEROIDS:
                    return subCache.String("s_asteroidfield", "s_asteroidfield");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Turret names are chosen by race alone; no raceable or an unlisted race gives
        /// string.Empty.
        /// </summary>
        string ResolveTurretName(Nebula.Mmo.Items.Item item)
        {
            MmoRaceableComponent raceable = item.raceable;
			if(raceable == null)
				return string.Empty;
			
			switch(raceable.race)
			{
				case Common.Race.HUMANS:
					return subCache.String("H_TURRET_NAME", "H_TURRET_NAME");
					
				case Common.Race.BORGUZANDS_:
					return subCache.String("B_TURRET_NAME", "B_TURRET_NAME");
					
				case Common.Race.CRIPTIZIDS:
					return subCache.String("C_TURRET_NAME", "C_TURRET_NAME");
					
				default:
					return string.Empty;
			}
        }

        /// <summary>
        /// Needs both character and raceable components. VK maps to the race's pirate name, and
        /// each race has its own list of factions that map to its security name. A faction not
        /// listed for that race, e.g. WANTED for Borguzands, breaks out and returns string.Empty.
        /// </summary>
        string ResolveCombatNPCName(Nebula.Mmo.Items.Item item)
        {
            MmoCharacterComponent character = item.character;
			if(character == null)
				return string.Empty;
			
			MmoRaceableComponent raceable = item.raceable;
			if(raceable == null)
				return string.Empty;
			
			switch(raceable.race)
			{
				// HUMANS
				case Common.Race.HUMANS:
					switch(character.fraction)
					{
						// pirate
						case Common.FractionType.VK:
							return subCache.String("H_PIRATE_NAME", "H_PIRATE_NAME");

						// security
						case Common.FractionType.SECURITY:
						case Common.FractionType.WANTED:
						case Common.FractionType.BLUE:
						case Common.FractionType.NONE_BLUE:
							return subCache.String("H_SEC_NAME", "H_SEC_NAME");
					}
					break;

				// BORGUZANDS_
				case Common.Race.BORGUZANDS_:
					switch(character.fraction)
					{
						// pirate
						case Common.FractionType.VK:
							return subCache.String("B_PIRATE_NAME", "B_PIRATE_NAME");

						// security
						case Common.FractionType.MILITARI:
						case Common.FractionType.RECRUIT:
						case Common.FractionType.SECURITY:
						case Common.FractionType.TECHNICI:
							return subCache.String("B_SEC_NAME", "B_SEC_NAME");
					}
					break;

				// CRIPTIZIDS
				case Common.Race.CRIPTIZIDS:
					switch(character.fraction)
					{
						// pirate
						case Common.FractionType.VK:
							return subCache.String("C_PIRATE_NAME", "C_PIRATE_NAME");

						// security
						case Common.FractionType.CLERGY:
						case Common.FractionType.OPIFICER:
						case Common.FractionType.SECURITY:
						case Common.FractionType.WARRIOR:
							return subCache.String("C_SEC_NAME", "C_SEC_NAME");
					}
					break;
			}
			
			return string.Empty;
        }

        /// <summary>
        /// Fortification names are chosen by race, with the same empty result for a missing
        /// raceable or unlisted race.
        /// </summary>
        string ResolveOutpostName(Nebula.Mmo.Items.Item item)
        {
            MmoRaceableComponent raceable = item.raceable;
			if(raceable == null)
				return string.Empty;
            
			switch(raceable.race)
			{
				case Common.Race.HUMANS:
					return subCache.String("H_FORT_NAME", "H_FORT_NAME");
				
				case Common.Race.BORGUZANDS_:
					return subCache.String("B_FORT_NAME", "B_FORT_NAME");
				
				case Common.Race.CRIPTIZIDS:
					return subCache.String("C_FORT_NAME", "C_FORT_NAME");
				
				default:
					return string.Empty;
			}            
        }

        /// <summary>
        /// Main outpost names follow the same race pattern as ResolveOutpostName, using the _OUT_
        /// keys.
        /// </summary>
        string ResolveMainOutpostName(Nebula.Mmo.Items.Item item)
        {
			MmoRaceableComponent raceable = item.raceable;
			if(raceable == null)
				return string.Empty;
            
			switch(raceable.race)
			{
				case Common.Race.HUMANS:
					return subCache.String("H_OUT_NAME", "H_OUT_NAME");
				
				case Common.Race.BORGUZANDS_:
					return subCache.String("B_OUT_NAME", "B_OUT_NAME");
				
				case Common.Race.CRIPTIZIDS:
					return subCache.String("C_OUT_NAME", "C_OUT_NAME");
				
				default:
					return string.Empty;
			}
        }

        /// <summary>
        /// The login is returned directly, not through the cache, and may be whatever the character
        /// component holds.
        /// </summary>
        string ResolvePlayerName(Nebula.Mmo.Items.Item item)
        {
			MmoCharacterComponent character = item.character;
			if(character == null)
				return string.Empty;
			return character.login;
        }

        /// <summary>
        /// Requires an asteroid component, a non-empty dataID and a matching AsteroidData entry;
        /// the name is then fetched from its nameID.
        /// </summary>
        string ResolveAsteroidName(Nebula.Mmo.Items.Item item)
        {
			MmoAsteroidComponent asteroid = item.GetMmoComponent<MmoAsteroidComponent>();
			if(asteroid == null)
			{
				return string.Empty;
			}
				
			string dataID = asteroid.dataID;
			if(string.IsNullOrEmpty(dataID))
			{
				return string.Empty;
			}
			
			Nebula.Client.Res.AsteroidData asteroidData;
			if(NRes.Get.raw.asteroids.TryGetAsteroidData(dataID, out asteroidData) == false)
			{
				return string.Empty;
			}
			
			return subCache.String(asteroidData.nameID, asteroidData.nameID);
        }
    }
}
