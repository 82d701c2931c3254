/*
 * Picks generic per-type map UI icons from ItemTypes resources through a SpriteSubCache over the
 * shared ObjectCache<Sprite>. Bots are split by subtype, and teleports by whether their subzone id
 * marks an inner or outer zone. Any other case returns the transparent sprite. Resolvable runs the
 * same resolution and checks whether the result is that transparent sprite.
 */
using System;
using Nebula.Mmo.Items.Components;
using Nebula.Client.Res;
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// get or create icon sprite for item for map description
    /// </summary>
    public class ItemUIIconResolver
    {
        /// <summary>
        /// Cache keys are type or subtype names, with an I/O suffix for the two teleport variants.
        /// </summary>
        private readonly SpriteSubCache<string> subCache;

        public ItemUIIconResolver(ObjectCache<Sprite> c)
		{
		    subCache = new SpriteSubCache<string>(c);
		}

        public void Clear()
        {
          subCache.Clear();
        }

        /// <summary>
		/// Returns true if item resolves to a non-transparent icon
		/// </summary>
		public bool Resolvable(Nebula.Mmo.Items.Item item)
		{
			// This does a full Resolve, so resolvability is judged only by whether the returned
			// sprite is named "transparent".
			Sprite sprite = Resolve(item);
			if(sprite.name == "transparent")
				return false;
			return true;
		}

		public Sprite Resolve(Nebula.Mmo.Items.Item item)
		{
			switch((Common.ItemType)item.Type)
			{
				case Common.ItemType.ASTEROID:
					return subCache.GetObject(Common.ItemType.ASTEROID.ToString(), "ItemTypes/asteroid");
				
				case Common.ItemType.PLAYER:
					return subCache.GetObject(Common.ItemType.PLAYER.ToString(), "ItemTypes/player");
				
				case Common.ItemType.BOT:
					return ResolveBotSprite(item);
				
				case Common.ItemType.CONTAINER:
				case Common.ItemType.SHAREDCONTAINER:
					// Both container types share the CONTAINER key and the misc icon.
					return subCache.GetObject(Common.ItemType.CONTAINER.ToString(), "ItemTypes/misc");
				
				case Common.ItemType.TELEPORT:
					return ResolveTeleportIcon(item);

				case Common.ItemType.STATION:
					return subCache.GetObject(Common.ItemType.STATION.ToString(), "ItemTypes/station");
			}
			return NRes.Get.sprites.TransparentSprite();
		}

        /// <summary>
        /// Resolve teleport icon:
        /// 
        /// => subZoneID <= 1000 = inner zone
        /// => otherwise = outer zone
        /// 
        /// </summary>
		Sprite ResolveTeleportIcon(Nebula.Mmo.Items.Item item)
		{
		    // A teleport without a subzone component gets the outer icon. Subzone 1000 counts as
		    // inner here, while ItemNameResolver treats 1000 as a global connection when naming
		    // it.
		    MmoSubZoneComponent cmp = item.GetMmoComponent<MmoSubZoneComponent>();
		    
            // local or editor subzone id
            if (cmp != null &&  cmp.subZoneID <= 1000)
			{
				// inner zone
				return subCache.GetObject(Common.ItemType.TELEPORT.ToString() + "I", "ItemTypes/teleport_inner");
			}
            else // global subzoneId
			{
				return subCache.GetObject(Common.ItemType.TELEPORT.ToString() + "O", "ItemTypes/teleport");
			}
		}

        /// <summary>
        /// A missing bot component or subtype, or an unlisted subtype, gives the transparent
        /// sprite. PVPSTORE reuses the planet path under its own key.
        /// </summary>
        Sprite ResolveBotSprite(Nebula.Mmo.Items.Item item)
        {
            MmoBotComponent bot = item.bot;
			if(bot == null)
				return NRes.Get.sprites.TransparentSprite();
	
			if(bot.botSubType == null)
				return NRes.Get.sprites.TransparentSprite();
	
			switch(bot.botSubType.Value)
			{
				case Common.BotItemSubType.MAIN_OUTPOST:
					return subCache.GetObject(Common.BotItemSubType.MAIN_OUTPOST.ToString(), "ItemTypes/outpost");
		
				case Common.BotItemSubType.OUTPOST:
					return subCache.GetObject(Common.BotItemSubType.OUTPOST.ToString(), "ItemTypes/fortification");
		
				case Common.BotItemSubType.BOT:
					return subCache.GetObject(Common.BotItemSubType.BOT.ToString(), "ItemTypes/bot_enemy");
		
				case Common.BotItemSubType.TURRET:
					return subCache.GetObject(Common.BotItemSubType.TURRET.ToString(), "ItemTypes/turret");
		
				case Common.BotItemSubType.PLANET:
					return subCache.GetObject(Common.BotItemSubType.PLANET.ToString(), "ItemTypes/planet");
		
				case Common.BotItemSubType.DRILL:
					return subCache.GetObject(Common.BotItemSubType.DRILL.ToString(), "ItemTypes/drill");
		
				case Common.BotItemSubType.PVPSTORE:
					return subCache.GetObject(Common.BotItemSubType.PVPSTORE.ToString(), "ItemTypes/planet");
			}
	
			return NRes.Get.sprites.TransparentSprite();
        }
    }
}
