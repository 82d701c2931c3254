/*
 * Every lookup builds a resource path and asks the same ObjectCache, so two methods that build the
 * same path share one entry. The character, inapp and item icon helpers are handed that cache in
 * the constructor. Race paths use CommonUtils.RaceName, and enum values appear under their member
 * names. A missing file comes back as null, not as the missed sprite.
 */
using Common;
using Nebula.Client.Help;
using Nebula.Client.Inventory;
using Nebula.Client.Inventory.Objects;
using UnityEngine;

namespace Nebula.Resources
{
    /// <summary>
    /// The game's sprites by resource path. Icons live under Icons/ (Races/RaceIcon{n} for character
    /// pictures); a sprite with no file is null.
    /// </summary>
    public class SpriteCache
    {
        /// <summary>
        /// This is the single store behind every method here, and it is also given to the three
        /// helpers.
        /// </summary>
        private readonly ObjectCache<Sprite> mCache = new ObjectCache<Sprite>();
        private readonly CharacterIconsObject mCharacterIcons;
        private readonly InapIconsObject mInapIcons;

        public SpriteCache()
        {
            mCharacterIcons = new CharacterIconsObject(mCache);
            mInapIcons = new InapIconsObject(mCache);
            // The resolver gets the same cache as the other helpers, and its private setter means
            // it is assigned only here.
            uiIconResolver = new ItemUIIconResolver(mCache);
        }

        public ItemUIIconResolver uiIconResolver { get; private set; }

        public Sprite binded
        {
            get { return GetObject("Icons/binded"); }
        }

        public Sprite frame
        {
            get { return GetObject("Icons/frame"); }
        }

        public Sprite GetObject(string path)
        {
            return mCache.GetObject(path);
        }

        public Sprite TransparentSprite()
        {
            return GetObject("Icons/transparent");
        }

        public Sprite MissedSprite()
        {
            return GetObject("Icons/missed");
        }

        public Sprite CharacterIconSprite(int icon)
        {
            return mCharacterIcons.SpriteObject(icon);
        }

        public Sprite InapIcon(string icon)
        {
            return mInapIcons.SpriteObject(icon);
        }

        public Sprite RaceLogo(Race race)
        {
            return GetObject("Icons/Races/Logo" + CommonUtils.RaceName(race));
        }

        public Sprite RaceSprite(Race race)
        {
            return GetObject("Icons/Races/" + CommonUtils.RaceName(race));
        }

        public Sprite WorkshopSprite(Workshop workshop)
        {
            return GetObject("Icons/Workshops/" + workshop);
        }

        public Sprite GetCoalitionStatusImage(bool opened)
        {
            // Only two fixed paths are possible, so every coalition shows one of two sprites.
            return GetObject(opened ? "Icons/Coalitions/opened" : "Icons/Coalitions/closed");
        }

        public Sprite GetDrillSprite(Race race)
        {
            return GetObject("Icons/Drills/" + CommonUtils.RaceName(race));
        }

        public Sprite GetNebulaElementIcon(string id)
        {
            return GetObject("Icons/NebulaElements/" + id);
        }

        public Sprite OreSprite(string id)
        {
            return GetObject("Icons/Ores/" + id);
        }

        public Sprite GetPassiveBonusSprite(int type)
        {
            return GetObject("Icons/PassiveBonuses/" + type);
        }

        public Sprite GetTipSprite(TipInfo tip)
        {
            return GetObject("Icons/Tips/" + tip.id);
        }

        public Sprite GetConsumableImage(Race race, InventoryObjectType type)
        {
            // The race name is a folder and the type's member name is the file, giving paths of
            // the form Icons/Consumables/{race}/{type}.
            return GetObject("Icons/Consumables/" + CommonUtils.RaceName(race) + "/" + type);
        }

        public Sprite SpriteModule(string templateId)
        {
            return GetObject("Icons/Modules/" + templateId);
        }

        public Sprite SpriteSkill(int id)
        {
            // X8 writes the id as eight uppercase hex digits padded with zeros, so id 255 gives
            // Icons/Skills/000000FF.
            return GetObject("Icons/Skills/" + id.ToString("X8"));
        }

        public Sprite SpriteSkill(Race race, int id)
        {
            // This uses the same eight-digit hex form as the race-less overload, but under the
            // race's folder, so the race-less path and this one hold different files.
            return SpriteSkill(race, id.ToString("X8"));
        }

        public Sprite SpriteSkill(Race race, string hexId)
        {
            return GetObject("Icons/Skills/" + CommonUtils.RaceName(race) + "/" + hexId);
        }

        public Sprite WhiteWeaponIcon(WeaponInventoryObjectInfo weapon)
        {
            return GetObject("Icons/Weapons/" + weapon.Id);
        }

        public Sprite SpriteColor(ObjectColor color)
        {
            // The colour's member name is lower-cased, and the path lies under Colors/, not
            // Icons/.
            return GetObject("Colors/" + color.ToString().ToLower());
        }

        public Sprite SpriteColor(IInventoryObjectInfo info)
        {
            return SpriteColor(info.MyColor());
        }

        /// <summary>
        /// An item's icon: an ore's and a nebula element's by their id, as the craft and planet
        /// views show them; any other item's by its kind (its id is the object's own), e.g.
        /// Icons/Items/Weapon.
        /// </summary>
        public Sprite SpriteForItem(IInventoryObjectInfo info)
        {
            if (info == null)
            {
                // A null item gets the transparent sprite rather than null, and the check must
                // come before info.Type is read.
                return TransparentSprite();
            }
            switch (info.Type)
            {
                // Materials share the ore sprites, looked up by the item's own id rather than by
                // its type.
                case InventoryObjectType.Material: return OreSprite(info.Id);
                case InventoryObjectType.NebulaElement: return GetNebulaElementIcon(info.Id);
                // For any other type the file is named after the enum member, so every item of one
                // type shares the same icon.
                default: return GetObject("Icons/Items/" + info.Type);
            }
        }
    }
}
