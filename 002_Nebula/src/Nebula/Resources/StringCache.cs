/*
 * Get loads the StringResource on its first call and answers every lookup from it. The named
 * lookups only build keys, upper-casing enum names with the invariant culture so that a key is the
 * same whatever the user's locale. The workshop helper and the three resolvers are handed this
 * cache as their string source. Clear drops the resource and asks each helper to clear, so the
 * next Get loads the strings again.
 */
using Common;
using Nebula.Client.Inventory;
using ServerClientCommon;

namespace Nebula.Resources
{
    /// <summary>
    /// The game's localized strings, read from DataClient/Strings in the user's language on first
    /// use, and the named lookups built on them (keys such as RACE_HUMANS, GUILD_STATUS_MODERATOR).
    /// </summary>
    public class StringCache : IStringCache
    {
        private StringResource mResource;
        private readonly WorkshopStringsObject mWorkshops;

        public StringCache()
        {
            mWorkshops = new WorkshopStringsObject(this);
            inventoryItemNameResolver = new InventoryItemNameResolver(this);
            inventoryItemDescriptionResolver = new InventoryItemDescriptionResolver(this);
            skillDescriptionResolver = new SkillDescriptionResolver(this);
        }

        public InventoryItemNameResolver inventoryItemNameResolver { get; private set; }
        public InventoryItemDescriptionResolver inventoryItemDescriptionResolver { get; private set; }
        public SkillDescriptionResolver skillDescriptionResolver { get; private set; }

        public string Get(string key)
        {
            // The null check makes loading lazy: the first Get after construction or after Clear
            // reads every string, and later calls reuse them.
            if (mResource == null)
            {
                mResource = new StringResource();
                mResource.LoadStrings();
            }
            return mResource.Get(key);
        }

        public string Race(Race race)
        {
            // The race name is upper-cased, so Race.Humans looks up RACE_HUMANS.
            return Get("RACE_" + CommonUtils.RaceName(race).ToUpperInvariant());
        }

        public string Workshop(Workshop workshop)
        {
            return mWorkshops.Get(workshop);
        }

        public string GetGuildStatus(GuildMemberStatus status)
        {
            return Get("GUILD_STATUS_" + status.ToString().ToUpperInvariant());
        }

        /// <summary>
        /// The number is appended as it is, so status 1 looks up COMMAND_STATUS_1.
        /// </summary>
        public string GetCommandRaceStatus(int status)
        {
            return Get("COMMAND_STATUS_" + status);
        }

        public string GetConsumableName(string id)
        {
            return Get("CONSUMABLE_NAME_" + id);
        }

        public string GetConsumableDescription(string id)
        {
            return Get("CONSUMABLE_DESC_" + id);
        }

        public string GetInventoryItemObjectTypeName(IInventoryObjectInfo info)
        {
            return Get("ITEM_TYPE_" + info.Type.ToString().ToUpperInvariant());
        }

        public string GetPassiveBonusName(int type)
        {
            return Get("PASSIVE_BONUS_NAME_" + type);
        }

        public string GetPassiveBonusDescription(int type)
        {
            return Get("PASSIVE_BONUS_DESC_" + type);
        }

        public string SlotTypeName(ShipModelSlotType slotType, Workshop workshop)
        {
            // Only the workshop is upper-cased here; the slot type keeps its member name's casing.
            return Get("SLOT_" + slotType + "_" + workshop.ToString().ToUpperInvariant());
        }

        /// <summary>Forgets the strings, so a changed language is read on the next use.</summary>
        public void Clear()
        {
            mResource = null;
            // Each helper is cleared as well, because the description resolver, for one, keeps its
            // own StringSubCache of strings it has already looked up.
            mWorkshops.Clear();
            inventoryItemNameResolver.Clear();
            inventoryItemDescriptionResolver.Clear();
            skillDescriptionResolver.Clear();
        }
    }
}
