using System;
using System.Collections.Generic;
using Common;
using Nebula.Chat;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items.Components;
using Nebula.Resources;
using UnityEngine;

namespace Nebula.Mmo.Items
{
    /// <summary>
    /// A world object the game server told the client about: its id, item type, components and
    /// properties, and View, the GameObject that shows it while it is near.
    /// </summary>
    public class Item : MmoItem
    {
        private static ItemNameResolver sNames;
        private static ItemDescriptionIconResolver sDescriptionIcons;
        private static ItemUIIconResolver sUIIcons;

        private readonly string mName;
        private readonly Dictionary<byte, object> mProperties = new Dictionary<byte, object>();

        public Item(string id, byte type, NetworkGame game, string name, object[] inComponents, float size, int subZone)
            : base(inComponents)
        {
            Id = id;
            Type = type;
            Game = game;
            mName = name;
            this.size = size;
            this.subZone = subZone;
        }

        public string Id { get; private set; }
        public string id { get { return Id; } }

        /// <summary>The item type byte (see Common.ItemType).</summary>
        public byte Type { get; private set; }
        public byte type { get { return Type; } }

        public NetworkGame Game { get; private set; }

        /// <summary>Radius of the object, added to action distances.</summary>
        public float size { get; private set; }

        public int subZone { get; private set; }

        public bool invisible { get; set; }

        /// <summary>True once the object was destroyed in the world; its view stays hidden.</summary>
        public bool ShipDestroyed { get; set; }

        public GameObject View { get; protected set; }
        public GameObject view { get { return View; } }

        public bool ExistsView
        {
            get { return View; }
        }

        public virtual bool IsMine
        {
            get { return false; }
        }

        /// <summary>The space object behaviour of the view, or null while there is no view.</summary>
        public virtual BaseSpaceObject Component
        {
            get { return View ? View.GetComponent<BaseSpaceObject>() : null; }
        }

        public virtual ObjectInfoType InfoType
        {
            get { return ObjectInfoType.Item; }
        }

        public virtual string Description
        {
            get { return Name; }
        }

        /// <summary>The map name of the object, or the name the server gave it when none resolves.</summary>
        public string Name
        {
            get
            {
                if (NRes.Get == null)
                {
                    return mName;
                }
                if (sNames == null)
                {
                    sNames = new ItemNameResolver(NRes.Get.strings);
                }
                string name = sNames.Resolve(this);
                return string.IsNullOrEmpty(name) ? mName : name;
            }
        }

        public Sprite descriptionIcon
        {
            get
            {
                if (sDescriptionIcons == null)
                {
                    sDescriptionIcons = new ItemDescriptionIconResolver(new ObjectCache<Sprite>());
                }
                return sDescriptionIcons.Resolve(this);
            }
        }

        public Sprite uiIcon
        {
            get
            {
                if (sUIIcons == null)
                {
                    sUIIcons = new ItemUIIconResolver(new ObjectCache<Sprite>());
                }
                return sUIIcons.Resolve(this);
            }
        }

        public MmoBotComponent bot { get { return GetMmoComponent<MmoBotComponent>(); } }
        public MmoCharacterComponent character { get { return GetMmoComponent<MmoCharacterComponent>(); } }
        public MmoDamagableComponent damagable { get { return GetMmoComponent<MmoDamagableComponent>(); } }
        public MmoRaceableComponent raceable { get { return GetMmoComponent<MmoRaceableComponent>(); } }
        public MmoTargetComponent target { get { return GetMmoComponent<MmoTargetComponent>(); } }
        public MmoWeaponComponent weapon { get { return GetMmoComponent<MmoWeaponComponent>(); } }
        public MmoShipComponent ship { get { return GetMmoComponent<MmoShipComponent>(); } }
        public MmoModelComponent model { get { return GetMmoComponent<MmoModelComponent>(); } }

        /// <summary>The race of the raceable component, else of the character, else NONE.</summary>
        public Race Race
        {
            get
            {
                if (raceable != null) return raceable.race;
                if (character != null) return character.race;
                return Race.NONE;
            }
        }

        public bool isBot { get { return Type == (byte)ItemType.bot; } }
        public bool isPlanet { get { return GetMmoComponent<MmoPlanetComponent>() != null; } }
        public bool isMiningStation { get { return GetMmoComponent<MmoMiningStationComponent>() != null; } }
        public bool isOutpost { get { return GetMmoComponent<MmoMainOutpostComponent>() != null; } }
        public bool isFortification { get { return GetMmoComponent<MmoOutpostComponent>() != null; } }

        public bool isPvpStore
        {
            get
            {
                var b = bot;
                return b != null && (b.botSubType == BotItemSubType.PVPSTORE || b.botSubType == BotItemSubType.PvpStoreStation);
            }
        }

        /// <summary>The item type as the given enum, e.g. MmoType&lt;ItemType&gt;().</summary>
        public T MmoType<T>()
        {
            return (T)Enum.ToObject(typeof(T), Type);
        }

        public void SetSubZone(int subZone)
        {
            this.subZone = subZone;
        }

        public void SetSize(float size)
        {
            this.size = size;
        }

        /// <summary>Keeps the value the server set for the property and tells the item of the change.</summary>
        public void SetProperty(byte key, object value)
        {
            object oldValue;
            mProperties.TryGetValue(key, out oldValue);
            mProperties[key] = value;
            OnPropertySetted(key, oldValue, value);
        }

        public virtual void OnPropertySetted(byte key, object oldValue, object newValue)
        {
        }

        /// <summary>Takes the GameObject that shows the item and binds its space object to the item.</summary>
        public virtual void Create(GameObject obj)
        {
            View = obj;
            var spaceObject = obj.GetComponent<BaseSpaceObject>();
            if (spaceObject)
            {
                spaceObject.Initialize(Game, this);
            }
        }

        /// <summary>The view leaves at once (with its marker) and is destroyed at the end of the frame.</summary>
        public virtual void DestroyView()
        {
            if (View)
            {
                View.SetActive(false);
                UnityEngine.Object.Destroy(View);
            }
            View = null;
        }

        /// <summary>Called by the game every frame while the item exists.</summary>
        public virtual void AdditionalUpdate()
        {
        }

        /// <summary>Whether the item's icon shows on screen: it has a view and is not invisible.</summary>
        public virtual bool CheckIconVisibility()
        {
            return ExistsView && !invisible;
        }

        /// <summary>The ship model under the view, or null.</summary>
        public ShipModel GetShipModel()
        {
            return View ? View.GetComponentInChildren<ShipModel>() : null;
        }

        /// <summary>The component of the view, or null while there is no view.</summary>
        public T GetViewComponent<T>() where T : UnityEngine.Component
        {
            return View ? View.GetComponent<T>() : null;
        }
    }
}
