/*
 * Turns a bot item into a fixed lowercase name chosen by its bot subtype. The constructor fills a
 * dictionary from BotItemSubType to delegates that each return one literal string. Resolve then
 * reads the subtype in one of two ways: from the BOT component of an MmoItem, or from the SubType
 * of an NpcItem. It looks that subtype up in the dictionary. Items that are not bots, MmoItems
 * with no bot component or no subtype, and items of any other class all resolve to an empty
 * string.
 */
using Common;
using GameMath;
using Nebula.Client;
using Nebula.Mmo;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.Unity
{
    public class BotItemTypeNameResolver
    {
        /// <summary>
        /// Subtype to name table, filled once by the constructor and only read afterwards by
        /// Resolve.
        /// </summary>
        private Dictionary<BotItemSubType, Func<string>> mNames;

        public BotItemTypeNameResolver()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each subtype may be
            // registered only once here.
            mNames = new Dictionary<BotItemSubType, Func<string>>();
            mNames.Add(BotItemSubType.ACTIVATOR, delegate
            {
                return "activator";
            });
            mNames.Add(BotItemSubType.DRILL, delegate
            {
                return "drill";
            });
            mNames.Add(BotItemSubType.OUTPOST, delegate
            {
                return "outpost";
            });
            mNames.Add(BotItemSubType.MISC, delegate
            {
                return "misc";
            });
            mNames.Add(BotItemSubType.UNKNOWN, delegate
            {
                return "unknown";
            });
            mNames.Add(BotItemSubType.FORTIFICATION, delegate
            {
                return "fortification";
            });
            mNames.Add(BotItemSubType.PIRATE_STATION, delegate
            {
                return "pirate_station";
            });
            mNames.Add(BotItemSubType.PLANET, delegate
            {
                return "planet";
            });
            // ENEMY is the one entry whose name differs from the lowercase enum name, giving
            // "bot_enemy".
            mNames.Add(BotItemSubType.ENEMY, delegate
            {
                return "bot_enemy";
            });
            mNames.Add(BotItemSubType.TURRET, delegate
            {
                return "turret";
            });
            mNames.Add(BotItemSubType.PVPSTORE, delegate
            {
                return "pvpstore";
            });
        }

        public string Resolve(Item item)
        {
            // Only items whose Type is ItemType.bot get a name; everything else yields an empty string.
            if (item.Type != (byte)ItemType.bot)
            {
                return string.Empty;
            }
            if (item is MmoItem)
            {
                // The as-cast gives null when the BOT slot is empty or holds another component
                // type, and the check below treats both cases alike.
                MmoBotComponent mmoBotComponent = (item as MmoItem).GetMmoComponent(ComponentID.BOT) as MmoBotComponent;
                if (mmoBotComponent == null)
                {
                    return string.Empty;
                }
                // botSubType is nullable; a bot component with no subtype set falls through to the
                // empty string.
                if (mmoBotComponent.botSubType.HasValue)
                {
                    // A subtype missing from the map yields an empty string, so any new
                    // BotItemSubType needs an entry in the constructor to get a name.
                    Func<string> name;
                    if (mNames.TryGetValue(mmoBotComponent.botSubType.Value, out name))
                    {
                        return name();
                    }
                }
                return string.Empty;
            }
            if (item is NpcItem)
            {
                // NpcItem subtypes go through the same map; indexing throws KeyNotFoundException
                // on an unmapped value.
                return mNames[(item as NpcItem).SubType]();
            }
            return string.Empty;
        }
    }
}
