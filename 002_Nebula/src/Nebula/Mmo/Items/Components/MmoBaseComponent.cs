using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Items.Components
{
    /// <summary>
    /// One component of a world object, filled from the table the game server sends for it. The
    /// table holds "id" (the ComponentID, by number or name) and the component's own fields.
    /// </summary>
    public abstract class MmoBaseComponent
    {
        public abstract ComponentID componentID { get; }

        /// <summary>Reads the fields present in the table; fields not in it keep their value.</summary>
        public abstract void ParseInfo(Hashtable info);

        /// <summary>
        /// A new component of the kind the id names (the server's id or the client's, e.g. bot or
        /// BOT, PLANET_OBJECT or Planet), or null for a kind the client does not keep.
        /// </summary>
        public static MmoBaseComponent Create(ComponentID id)
        {
            switch (id)
            {
                case ComponentID.asteroid: return new MmoAsteroidComponent();
                case ComponentID.bot:
                case ComponentID.BOT: return new MmoBotComponent();
                case ComponentID.bot_character: return new MmoCharacterComponent();
                case ComponentID.damagable: return new MmoDamagableComponent();
                case ComponentID.energy: return new MmoEnergyComponent();
                case ComponentID.ship_movable: return new MmoMovableComponent();
                case ComponentID.bot_ship: return new MmoShipComponent();
                case ComponentID.SHIP_WEAPON: return new MmoWeaponComponent();
                case ComponentID.MAIN_OTPOST: return new MmoMainOutpostComponent();
                case ComponentID.OUTPOST: return new MmoOutpostComponent();
                case ComponentID.MiningStation: return new MmoMiningStationComponent();
                case ComponentID.MODEL: return new MmoModelComponent();
                case ComponentID.PLANET_OBJECT:
                case ComponentID.Planet: return new MmoPlanetComponent();
                case ComponentID.RACE: return new MmoRaceableComponent();
                case ComponentID.SUB_ZONE: return new MmoSubZoneComponent();
                case ComponentID.TARGET: return new MmoTargetComponent();
            }
            return null;
        }
    }
}
