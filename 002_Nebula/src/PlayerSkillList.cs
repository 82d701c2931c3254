/*
 * Plays the visuals and heal messages for skill events. UseSkill takes a SkillUseEventInfo,
 * FireShotEventInfo or HealShotEventInfo, works out an int skill id and runs the handler stored
 * for that id in the caster's race table. When no handler is stored for that id, it runs the
 * handler stored under the key converted from "FFFFFFFF". The race tables and a skill-id to
 * SkillType map (read through GetSkillType) are static. The singleton made in Get fills them once,
 * on first use, from the shared SkillsIds list. Most handlers resolve the target, pick a spawn
 * pose with GetFireTransform, instantiate a prefab from NRes.Get.prefabsEffects and set up its
 * bullet or laser components by the caster's Workshop. Volleys create their projectiles inactive
 * and switch them on later with coroutines run on the caster's BaseSpaceObject. Heal skills turn a
 * share of max health into timed heal messages plus a shared "SkillHeal" glow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Nebula.Client;
using Nebula.Effects;
using System;
using Nebula.Mmo.Items;
using GameMath;
using Game.Space;
using Common;

public class PlayerSkillList
{
    /// <summary>
    /// Every handler in the race tables has this shape. It receives the caster item and the raw
    /// event object, casts the object to the event type it expects, and returns the created effect,
    /// a list of effects or null. UseSkill drops the return value, so returns matter only where
    /// handlers call each other; Skill6, for example, checks HumanSkill2's list for null to decide
    /// whether to heal.
    /// </summary>
    private delegate object _delegate(Item item, object skillProperties);

    /// <summary>
    /// Sizes _RacesDelegates. The code fills and reads only indices 0, 1 and 2 (plus the index cast
    /// from Race.Humans), so the enum value Max must be at least 3 or BuildSkillList indexes past
    /// the end of the array.
    /// </summary>
    const int RacesCount = (int)Common.Race.Max;

    /// <summary>
    /// Maps each converted skill id to its SkillType. It is static and shared by all callers,
    /// filled once by BuildSkillSeparate and read only through GetSkillType, which reports None for
    /// ids missing here.
    /// </summary>
    private static Dictionary<int, SkillType> SkillSeparateListByWeapon = new Dictionary<int, SkillType>();

    /// <summary>
    /// Created on first use by Get. The instance owns SkillsIds and runs the one-time table build;
    /// the tables themselves are static and outlive nothing but this reference.
    /// </summary>
    private static PlayerSkillList _class = null;

    /// <summary>
    /// Master list of skill id strings. Entry i is the key of the i-th Add in BuildSkillSeparate
    /// and of the i-th Add in each race block of BuildSkillList. Reordering, inserting or removing
    /// an entry therefore shifts every mapping after it in all four places at once. Each string
    /// goes through FromHex before use; two entries that convert to the same int would make the
    /// dictionary Add calls throw ArgumentException on the first build.
    /// </summary>
    private readonly string[] SkillsIds =
    {
        "000003EE",
        "000003E9",
        "000003F5",
        "000003EA",
        "000003EC",
        "000003EF",
        "000003ED",
        "000003EB",
        "FFFFFFFF",
        "000003E8",
        "000003F4",
        "000003FA",
        "00000406",
        "00000413",
        "00000412",
        "0000040c",
        "00000419",
        "00000418",
        "0000040d",
        "00000407",
        "00000424",
        "00000425",
        "00000430",
        "00000431",
        "00000437",
        "0000043d",
        "0000042b",
        "0000042a",
        "00000442",
        "00000443",
        "00000448",
        "0000044e",
        "00000454",
        "00000455",
        "0000045b",
        "0000044f",
        "00000449",
        "000003F0",
        "000003F1",
        "000003F2",
        "000003F3",
        "000003F6",
        "000003FF",
        "000007D1",
        "000003F7",
        "000003F8",
        "00000403",
        "000003FC",
        "000003F9",
        "00000404",
        "0000041A",
        "0000041B",
        "00000408",
        "00000409",
        "0000040A",
        "0000040B",
        "0000040E",
        "0000040F",
        "00000410",
        "00000411",
        "00000414",
        "00000416",
        "00000417",
        "0000041D",
        "00000423",
        "000007D6",
        "00000415",
        "00000426",
        "00000427",
        "00000428",
        "00000429",
        "0000042C",
        "0000042D",
        "0000042E",
        "0000042F",
        "00000432",
        "00000434",
        "00000435",
        "00000439",
        "0000043A",
        "0000043E",
        "0000043F",
        "000007DB",
        "00000444",
        "00000445",
        "00000446",
        "00000447",
        "0000044A",
        "0000044B",
        "0000044C",
        "0000044D",
        "00000450",
        "00000451",
        "00000452",
        "00000453",
        "00000456",
        "00000457",
        "00000458",
        "0000045C",
        "0000045D",
        "0000045F",
        "000007E0",
        "000007DA",
        "000007DF",
        "0000045E",
        "0000041C",
        "000007D5"
    };

    /// <summary>
    /// Category returned by GetSkillType. None means the id is not in SkillSeparateListByWeapon.
    /// The numeric values follow declaration order from None = 0, so inserting a member renumbers
    /// every member after it.
    /// </summary>
    public enum SkillType
    {
        None = 0,
        Weapon,
        Support,
        WeaponSupport,
        Heal,
        SupportHeal,
        All
    }

    /// <summary>
    /// One handler table per race. GetSkillDelegates reads slots 0, 1 and 2, and BuildSkillList
    /// fills them; each slot stays null until that build creates its dictionary.
    /// </summary>
    private static Dictionary<int, _delegate>[] _RacesDelegates = new Dictionary<int, _delegate>[RacesCount];

    /// <summary>
    /// Bundles a spawn pose and the object it came from, as GetFireTransform returns it. Vector3
    /// and Quaternion are structs, so position and rotation are copies taken when the struct is
    /// built, while the GameObject is a live reference. The timed laser coroutines read a
    /// TransUnion 0.4 s after firing: they spawn at the pose from firing time but parent to the
    /// object as it is at that moment.
    /// </summary>
    private struct TransUnion
    {
        private Vector3 mPos;
        private Quaternion mRot;
        private GameObject mObj;

        /// <summary>
        /// obj is optional; the only construction in this class, in GetFireTransform, always passes
        /// the object whose transform supplied the pose.
        /// </summary>
        public TransUnion(Vector3 p, Quaternion r, GameObject obj = null)
        {
            mPos = p;
            mRot = r;
            mObj = obj;
        }

        public Vector3 GetPos()
        {
            return mPos;
        }

        public Quaternion GetRot()
        {
            return mRot;
        }

        public GameObject GetObj()
        {
            return mObj;
        }

    }


    /// <summary>
    /// Builds a race's skill projectile prefab path as "Effects/SkillBullets/&lt;race&gt;/" plus
    /// the id in eight upper-case hexadecimal digits (format "X8"). For example, Humans with id 255
    /// gives "Effects/SkillBullets/Humans/000000FF". A race other than the three listed logs an
    /// error and leaves the folder name empty, giving "Effects/SkillBullets//" plus the id.
    /// </summary>
    static string GetPrefabPath(int id, Common.Race itemRace)
    {
        string race = string.Empty;
        if (itemRace == Common.Race.Humans)
        {
            race = "Humans";
        }
        else if (itemRace == Common.Race.Criptizoids)
        {
            race = "Criptizoids";
        }
        else if (itemRace == Common.Race.Borguzands)
        {
            race = "Borguzands";
        }
        else
        {
            Debug.LogError("Race None GetPrefabPath");
        }
        string path = "Effects/SkillBullets/" + race + "/" + id.ToString("X8");
        return path;
    }

    /// <summary>
    /// Fills SkillSeparateListByWeapon from SkillsIds, one category per index. Each key goes
    /// through FromHex, so it has the same int form that GetSkillType and UseSkill receive.
    /// </summary>
    void BuildSkillSeparate()
    {
        // Makes repeat calls no-ops. Without it, a second call would throw on the first duplicate
        // key, because Dictionary.Add does not overwrite.
        if (SkillSeparateListByWeapon.Count > 0) return;

        // Entries are positional: the category at index n belongs to the skill whose handler sits
        // at index n in each race block of BuildSkillList.
        SkillSeparateListByWeapon.Add(SkillsIds[0].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[1].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[2].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[3].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[4].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[5].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[6].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[7].FromHex(), SkillType.Weapon);
        // Index 8 holds "FFFFFFFF", the same string UseSkill converts when it falls back for an
        // unknown id. The fallback skill is therefore classified as Weapon.
        SkillSeparateListByWeapon.Add(SkillsIds[8].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[9].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[10].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[11].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[12].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[13].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[14].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[15].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[16].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[17].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[18].FromHex(), SkillType.Weapon);
        // Mixed categories appear only at indices 19 and 27 (WeaponSupport), 58 (SupportHeal) and
        // 65 (All). GetSkillType returns these combined values as they are; nothing here splits
        // them into their parts.
        SkillSeparateListByWeapon.Add(SkillsIds[19].FromHex(), SkillType.WeaponSupport);
        SkillSeparateListByWeapon.Add(SkillsIds[20].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[21].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[22].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[23].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[24].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[25].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[26].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[27].FromHex(), SkillType.WeaponSupport);
        SkillSeparateListByWeapon.Add(SkillsIds[28].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[29].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[30].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[31].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[32].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[33].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[34].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[35].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[36].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[37].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[38].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[39].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[40].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[41].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[42].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[43].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[44].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[45].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[46].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[47].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[48].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[49].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[50].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[51].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[52].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[53].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[54].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[55].FromHex(), SkillType.Weapon);
        // Heal appears at indices 56, 57 and 63. In every race table all three map to Skill47, the
        // handler that casts the event to HealShotEventInfo.
        SkillSeparateListByWeapon.Add(SkillsIds[56].FromHex(), SkillType.Heal);
        SkillSeparateListByWeapon.Add(SkillsIds[57].FromHex(), SkillType.Heal);
        SkillSeparateListByWeapon.Add(SkillsIds[58].FromHex(), SkillType.SupportHeal);
        SkillSeparateListByWeapon.Add(SkillsIds[59].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[60].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[61].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[62].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[63].FromHex(), SkillType.Heal);
        SkillSeparateListByWeapon.Add(SkillsIds[64].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[65].FromHex(), SkillType.All);
        SkillSeparateListByWeapon.Add(SkillsIds[66].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[67].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[68].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[69].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[70].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[71].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[72].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[73].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[74].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[75].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[76].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[77].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[78].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[79].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[80].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[81].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[82].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[83].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[84].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[85].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[86].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[87].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[88].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[89].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[90].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[91].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[92].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[93].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[94].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[95].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[96].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[97].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[98].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[99].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[100].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[101].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[102].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[103].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[104].FromHex(), SkillType.Weapon);
        SkillSeparateListByWeapon.Add(SkillsIds[105].FromHex(), SkillType.Support);
        SkillSeparateListByWeapon.Add(SkillsIds[106].FromHex(), SkillType.Support);
    }

    static void AddHpDeSync(BaseSpaceObject baseClass, float _hp)
    {
    }

    /// <summary>
    /// Constructing an instance builds no table. Only the instance created in Get runs
    /// BuildSkillList.
    /// </summary>
    public PlayerSkillList()
    {
    }

    /// <summary>
    /// Returns the singleton, creating it on first call and running BuildSkillList, which fills
    /// both static tables. Both lookups, GetSkillType and GetSkillDelegates, call this first, so
    /// the tables are never read before they are built.
    /// </summary>
    static PlayerSkillList Get()
    {
        if (_class == null)
        {
            _class = new PlayerSkillList();
            _class.BuildSkillList();
        }
        return _class;
    }

    /// <summary>
    /// Calls Get only to make sure the tables exist, then maps the three known races to slots 0, 1
    /// and 2. Any other race value returns null.
    /// </summary>
    static Dictionary<int, _delegate> GetSkillDelegates(Common.Race race)
    {
        Get();

        if (race == Common.Race.Humans)
        {
            return _RacesDelegates[0];
        }
        else if (race == Common.Race.Criptizoids)
        {
            return _RacesDelegates[1];
        }
        else if (race == Common.Race.Borguzands)
        {
            return _RacesDelegates[2];
        }
        return null;
    }

    /// <summary>
    /// Returns the handler for skillId in the race's table, or null when that table has no entry
    /// for the id. Race.Max is not a real race slot, so it is logged as an error and treated as
    /// Humans.
    /// </summary>
    static _delegate GetSkillDelegate(Common.Race race, int skillId)
    {
        _delegate d = null;
        Debug.Log("Get skill for race " + race);
        if (race == Common.Race.Max)
        {
            Debug.LogError("Race not found");
            race = Common.Race.Humans;
        }
        var _RaceDelegates = GetSkillDelegates(race);
        // ContainsKey guards the indexer, which would throw KeyNotFoundException for an unknown
        // id. Returning null instead lets UseSkill apply its fallback.
        if (_RaceDelegates.ContainsKey(skillId))
            d = _RaceDelegates[skillId];
        return d;
    }

    /// <summary>
    /// Picks one module at random from the ship model's fire-slot modules. Random.Range with int
    /// arguments excludes the upper bound, so with 4 modules the index is 0 to 3. The index is
    /// passed back to GetModuleFireSlot, so both calls must use the same module ordering.
    /// </summary>
    static ShipModule GetRandModule(ShipModel shipModel)
    {
        ArrayList modules = shipModel.GetModulesFireSlot();

        int randomIndex = UnityEngine.Random.Range(0, modules.Count);

        ShipModule shipModule = shipModel.GetModuleFireSlot(randomIndex);
        return shipModule;
    }

    /// <summary>
    /// Returns the fire slots of one randomly chosen module, or null when no module comes back.
    /// </summary>
    static ArrayList GetFireSlots(ShipModel shipModel)
    {
        ShipModule shipModule = GetRandModule(shipModel);
        if (shipModule == null) return null;
        return shipModule.GetFireSlots();
    }


    /// <summary>
    /// Asks one random module for the slot it picks for position targ. Returns null when no module
    /// comes back or the module has no slot; GetFireTransform then falls back to the ship model's
    /// own transform.
    /// </summary>
    static GameObject GetFireSlot(ShipModel shipModel, Vector3 targ)
    {
        ShipModule shipModule = GetRandModule(shipModel);
        if (shipModule == null) return null;
        GameObject fireSlot = shipModule.GetFireSlot(targ);

        return fireSlot;
    }

    /// <summary>
    /// Chooses where a skill effect spawns and what it can be parented to. With a ship model, it
    /// prefers a fire slot chosen for targ and falls back to the ship model's transform. Without a
    /// ship model, it uses the item's View. Each branch records the object whose transform supplied
    /// the pose, and many builders later parent their effects to it so the effects follow the ship.
    /// </summary>
    static TransUnion GetFireTransform(Item _shipModel, Vector3 targ)
    {
        ShipModel shipModel = _shipModel.GetShipModel();
        GameObject obj;
        Vector3 pos;
        Quaternion rot;
        if (shipModel != null)
        {
            GameObject fireSlot = GetFireSlot(shipModel, targ);
            // A missing slot is not an error: the effect then starts at the ship model's origin
            // and rotation.
            if (fireSlot == null)
            {
                pos = shipModel.transform.position;
                rot = shipModel.transform.rotation;
                obj = shipModel.gameObject;
            }
            else
            {
                pos = fireSlot.transform.position;
                rot = fireSlot.transform.rotation;
                obj = fireSlot;
            }

        }
        else
        {
            // Without a ship model, the item's View supplies both the pose and the parent object.
            pos = _shipModel.View.transform.position;
            rot = _shipModel.View.transform.rotation;
            obj = _shipModel.View.gameObject;
        }

        TransUnion t = new TransUnion(pos, rot, obj);
        return t;
    }


    /// <summary>
    /// Coroutine that switches on an inactive, pre-built effect after timer seconds; the volleys
    /// use it to stagger their shots. It runs on the caster's BaseSpaceObject, so it stops, and the
    /// effect stays hidden, if that object is destroyed or deactivated before the wait ends.
    /// </summary>
    static System.Collections.IEnumerator HumanSkill2T(float timer, GameObject obj)
    {
        yield return new WaitForSeconds(timer);
        obj.SetActive(true);
    }

    /// <summary>
    /// Builds one projectile of the human volley and returns it inactive; the caller decides when
    /// it appears (HumanSkill2 through HumanSkill2T, Skill9 at once). angl sets this projectile's
    /// spread angle in degrees, and dmgDiv splits the event damage: damage 100 with dmgDiv 5 gives
    /// this projectile 20.
    /// </summary>
    static object HumanSkill2CallDT(Item item, object skillProperties, float angl, float dmgDiv = 1f)
    {
        Item targetItem = null;
        // Returns null before anything is instantiated when the target cannot be resolved, so a
        // failed lookup leaves no effect in the scene.
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        GameObject targetObj = targetItem.View;

        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        // GetComponentInChildren skips inactive objects by default. These lookups work because the
        // new instance is still active; it is deactivated only at the very end of this method.
        BulletSecondPhaseHuman1 secondPhase = effectInstance.GetComponentInChildren<BulletSecondPhaseHuman1>();
        // isPlayerClass is false for the H_Ion and H_Star workshops and true for all others, and
        // is passed to the second phase's Init together with the divided damage.
        bool isPlayerClass = true;
        if (baseClass.GetWorkshop() == Common.Workshop.H_Ion || baseClass.GetWorkshop() == Common.Workshop.H_Star)
        {
            isPlayerClass = false;
        }
        float curDamage = ((FireShotEventInfo)skillProperties).damage;
        secondPhase.Init((FireShotEventInfo)skillProperties, curDamage / dmgDiv, isPlayerClass);
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletSecondPhase"));
        // Damage numbers stay visible only when the caster or the target has IsMine set; shots
        // between two other items show no number.
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        if (secondPhase == null) Debug.LogError("second phase null");

        BulletFirstPhaseHuman1 firstPhase = effectInstance.GetComponentInChildren<BulletFirstPhaseHuman1>();
        firstPhase.SetBulletType(BulletType.magnito);
        // Flight timing depends on the workshop. H_Fire passes 2 and 2.5 to StartPhase with a 1.5
        // look delay, and H_Tunder passes 0 and 0.5 with none. Both spread the volley by turning
        // the first phase angl degrees around its Y axis. Workshops with no branch here keep the
        // prefab's own settings.
        if (baseClass.GetWorkshop() == Common.Workshop.H_Fire)
        {
            firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
            firstPhase.SetDelayToLook(1.5f);
            firstPhase.transform.Rotate(new Vector3(0f, 1f, 0f), angl);
        }
        else if (baseClass.GetWorkshop() == Common.Workshop.H_Tunder)
        {
            firstPhase.StartPhase(0f, secondPhase, 0.5f, targetObj);
            firstPhase.SetDelayToLook(0f);
            firstPhase.transform.Rotate(new Vector3(0f, 1f, 0f), angl);
        }
        else if (baseClass.GetWorkshop() == Common.Workshop.H_Ion)
        {
            firstPhase.StartPhase(1f, secondPhase, 1.5f, targetObj);
            firstPhase.SetDelayToLook(0.2f);
            // The H_Ion curve axis lies in the Y–Z plane: axis = (0, cos a, sin a). An angle of 0°
            // gives (0, 1, 0), and 27.5° gives about (0, 0.887, 0.462). The flight object is then
            // turned to the caster's forward direction instead of keeping the spawn rotation.
            Vector3 axis = Vector3.zero;
            axis.z = Mathf.Sin(angl * Mathf.Deg2Rad);
            axis.y = Mathf.Cos(angl * Mathf.Deg2Rad);
            firstPhase.SetAxis(axis);
            if (targetObj != null)
            {
                Vector3 forviard = (item.View.transform.forward);
                firstPhase.transform.rotation = Quaternion.LookRotation(forviard);
            }
            secondPhase.SetNumParts(2);
        }
        else if (baseClass.GetWorkshop() == Common.Workshop.H_Star)
        {
            firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
            firstPhase.SetDelayToLook(0.8f, false);
            firstPhase.SetSpeed(8);
            // The H_Star axis is tilted in the X–Z plane with a fixed Y of 1: axis = (sin a, 1,
            // cos a). For a = -55° that is about (-0.819, 1, 0.574).
            Vector3 axis = Vector3.zero;
            axis.x = Mathf.Sin(angl * Mathf.Deg2Rad);
            axis.z = Mathf.Cos(angl * Mathf.Deg2Rad);
            axis.y = 1;
            firstPhase.SetAxis(axis);
            if (targetObj != null)
            {
                Vector3 forviard = (item.View.transform.forward);
                firstPhase.transform.rotation = Quaternion.LookRotation(forviard);
            }
            secondPhase.SetNumParts(2);
        }

        // The phase components bind to children found by name, "BulletFirstPhase" and
        // "BulletSecondPhase". The prefab at the path from GetPrefabPath must contain both
        // children.
        firstPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"), true);
        secondPhase.SetNumParts(0);
        if (firstPhase == null) Debug.LogError("firstPhase phase null");
        // Deactivated last so that all the setup above ran while the components could still be
        // found. The instance stays hidden until a caller activates it.
        effectInstance.SetActive(false);
        return effectInstance;
    }

    /// <summary>
    /// Builds one drone of the Borguzands burst in Skill32 and returns it inactive. Its damage is
    /// the event's P_X2 value divided by div; Skill32 passes 8, so P_X2 = 400 gives 50 per drone.
    /// Returns null when the target is missing or has no View.
    /// </summary>
    static object BorgSkill2_1Call(Item item, object skillProperties, float div)
    {
        Item targetItem = null;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        float dmg = ((SkillUseEventInfo)skillProperties).GetInfoValue(ServerClientCommon.SPC.P_X2) / div;
        TransUnion trans = GetFireTransform(item, targetItem.View.transform.position);

        if (targetItem.View)
        {
            string path = "Prefabs/Drone";

            GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

            // Flight speed is 5 by default. With a positive optimal distance it becomes distance ÷
            // (optimalDistance ÷ 5): an optimal distance of 50 and a target 40 units away give 40
            // ÷ 10 = 4. The check keeps the divisor above zero.
            float speed = 5;
            if (item.weapon != null && item.weapon.optimalDistance > 0)
            {
                float speedModifier = item.weapon.optimalDistance / 5;
                float magn = (targetItem.View.transform.position - trans.GetPos()).magnitude;
                speed = magn / speedModifier;
            }
            // Each component is a random float in [-5, 5] (the int and float arguments select the
            // float overload, which includes both ends). Each drone of a burst therefore gets a
            // different axis for Setup.
            Vector3 axis = new Vector3(UnityEngine.Random.Range(-5, 5f), UnityEngine.Random.Range(-5, 5f), UnityEngine.Random.Range(-5, 5f));
            var drone = effectInstance.GetComponent<Drone>();
            drone.SetDamage(dmg, false, false);
            if (!item.IsMine && !targetItem.IsMine)
            {
                drone.HideDmgMessage();
            }
            // Setup receives null instead of a FireShotEventInfo, because this path only has a
            // SkillUseEventInfo; the damage was already set through SetDamage above.
            drone.Setup(null, trans.GetObj().transform, targetItem.View.transform, speed, axis, 0);
            effectInstance.SetActive(false);

            return effectInstance;
        }

        return null;
    }

    /// <summary>
    /// Human counterpart of BorgSkill2_1Call for Skill32: one inactive two-phase projectile per
    /// call, with damage P_X2 ÷ div. The prefab path comes from the event's data.id rather than a
    /// shot's skillID. Unlike HumanSkill2CallDT, it applies one fixed timing for every workshop (2,
    /// 2.5 and a 1.5 look delay) and no spread angle.
    /// </summary>
    static object HumanSkill2_1Call(Item item, object skillProperties, float div)
    {
        Item targetItem = null;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        float dmg = ((SkillUseEventInfo)skillProperties).GetInfoValue(ServerClientCommon.SPC.P_X2) / div;

        GameObject targetObj = targetItem.View;

        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((SkillUseEventInfo)skillProperties).data.id, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BulletSecondPhaseHuman1 secondPhase = effectInstance.GetComponentInChildren<BulletSecondPhaseHuman1>();
        // Init receives null for the shot info, since a skill-use event has no FireShotEventInfo;
        // the damage argument carries the already divided value.
        secondPhase.Init(null, dmg);
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletSecondPhase"));

        if (secondPhase == null) Debug.LogError("second phase null");

        BulletFirstPhaseHuman1 firstPhase = effectInstance.GetComponentInChildren<BulletFirstPhaseHuman1>();
        firstPhase.SetBulletType(BulletType.magnito);

        firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
        firstPhase.SetDelayToLook(1.5f);
        firstPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"), true);
        firstPhase.transform.Rotate(new Vector3(0f, 1f, 0f), 0f);

        if (firstPhase == null) Debug.LogError("firstPhase phase null");
        effectInstance.SetActive(false);
        return effectInstance;
    }

    /// <summary>
    /// Human five-shot volley. The angles come from a = -2…2 times 27.5: -55, -27.5, 0, 27.5 and 55
    /// degrees. Each projectile gets one fifth of the shot damage. Only the first build is checked;
    /// a null there means the target could not be resolved, and the method returns null before any
    /// coroutine starts.
    /// </summary>
    static object HumanSkill2(Item item, object skillProperties)
    {
        float[] angles = new float[5];
        int i = 0;
        for (int a = -2; a < 3; a++)
        {
            angles[i] = a * 27.5f;
            i++;
        }
        ArrayList list = new ArrayList();
        GameObject b1 = (GameObject)HumanSkill2CallDT(item, skillProperties, angles[0], 5f);
        if (b1 == null) return null;
        list.Add(b1);
        list.Add(HumanSkill2CallDT(item, skillProperties, angles[1], 5f));
        list.Add(HumanSkill2CallDT(item, skillProperties, angles[2], 5f));
        list.Add(HumanSkill2CallDT(item, skillProperties, angles[3], 5f));
        list.Add(HumanSkill2CallDT(item, skillProperties, angles[4], 5f));

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        // Activation is staggered symmetrically: the centre shot at 0 s, the ±55° pair at 0.25 s
        // and the ±27.5° pair at 0.4 s.
        baseClass.StartCoroutine(HumanSkill2T(0.25f, (GameObject)list[0]));
        baseClass.StartCoroutine(HumanSkill2T(0.4f, (GameObject)list[1]));
        baseClass.StartCoroutine(HumanSkill2T(0, (GameObject)list[2]));
        baseClass.StartCoroutine(HumanSkill2T(0.4f, (GameObject)list[3]));
        baseClass.StartCoroutine(HumanSkill2T(0.25f, (GameObject)list[4]));

        // Returns the five GameObjects while they are still inactive, so callers such as Skill38
        // can change each projectile before it appears.
        return list;
    }


    /// <summary>
    /// Single human two-phase shot built from a FireShotEventInfo and returned active. Timing
    /// depends on the caster's workshop. Callers such as Skill8, Skill18 and Skill65 change the
    /// returned instance's first phase afterwards.
    /// </summary>
    static object HumanSkill1(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BulletSecondPhase secondPhase = effectInstance.GetComponentInChildren<BulletSecondPhase>();
        bool isPlayerClass = true;
        // Without a BaseSpaceObject on the caster, isPlayerClass stays true and the flight uses
        // the H_Fire timing in the final else branch.
        if (baseClass != null)
        {
            if (baseClass.GetWorkshop() == Common.Workshop.H_Star)
            {
                isPlayerClass = false;
            }
        }
        // -1f is passed as the damage argument here, whereas HumanSkill2CallDT passes the divided
        // event damage.
        secondPhase.Init((FireShotEventInfo)skillProperties, -1f, isPlayerClass);
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletSecondPhase"));
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        if (secondPhase == null) Debug.LogError("second phase null");
        BulletFirstPhaseHuman1 firstPhase = effectInstance.GetComponentInChildren<BulletFirstPhaseHuman1>();
        firstPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"), true);
        if (baseClass != null)
        {
            if (baseClass.GetWorkshop() == Common.Workshop.H_Fire)
            {
                firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
                firstPhase.SetDelayToLook(1.5f);
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Tunder)
            {
                firstPhase.StartPhase(0f, secondPhase, 0.5f, targetObj);
                firstPhase.SetDelayToLook(0f);
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Ion)
            {
                // H_Ion uses a shorter flight (1 and 1.2 with a 0.25 look delay) at speed 6. When
                // the first phase ends, it plays the "Effects/Beam_pre3finish2" explosion.
                firstPhase.StartPhase(1f, secondPhase, 1.2f, targetObj);
                firstPhase.SetDelayToLook(0.25f);
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            firstPhase.ExplosionPhase("Effects/Beam_pre3finish2");
        });
                firstPhase.SetSpeed(6);
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Star)
            {
                firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
                firstPhase.SetDelayToLook(0.8f, false);
                firstPhase.SetSpeed(8);
                // With a fixed angle of 0 the H_Star axis is (sin 0, 1, cos 0) = (0, 1, 1). The
                // flight is then turned to the caster's forward direction and ends with the
                // "Effects/Beam_pre3finish3" explosion.
                Vector3 axis = Vector3.zero;
                axis.x = Mathf.Sin(0);
                axis.z = Mathf.Cos(0);
                axis.y = 1;
                firstPhase.SetAxis(axis);
                if (targetObj != null)
                {
                    Vector3 forviard = (item.View.transform.forward);
                    firstPhase.transform.rotation = Quaternion.LookRotation(forviard);
                }
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            firstPhase.ExplosionPhase("Effects/Beam_pre3finish3");
        });

            }
        }
        else
        {
            firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
            firstPhase.SetDelayToLook(1.5f);
        }

        if (firstPhase == null) Debug.LogError("firstPhase phase null");
        return effectInstance;
    }

    /// <summary>
    /// Heals the caster by 10% of the max health that item.Game.Avatar reports: a max of 2000 gives
    /// one heal of 200. CryptoSkill5 and BorgSkill5 use the same formula.
    /// </summary>
    static object HumanSkill5(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 10f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Spawns the effect at the transform's pose and parents it there, so the explosion follows the
    /// moving flight object instead of staying where it was created.
    /// </summary>
    public static void Explosion6Phase(string path, Transform transform)
    {
        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), transform.position, transform.rotation) as GameObject;
        effectInstance.transform.SetParent(transform);
    }

    /// <summary>
    /// Heavy human shot: the same two-phase build as HumanSkill1, with bullet type explosion_big.
    /// Each workshop except H_Fire adds its own end-of-flight effect through Explosion6Phase or
    /// ExplosionPhase. Used by Skill45 and Skill55, and directly for index 11 in the Humans table.
    /// </summary>
    static object HumanSkill6(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);

        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;


        BulletSecondPhase secondPhase = effectInstance.GetComponentInChildren<BulletSecondPhase>();
        bool isPlayerClass = true;
        if (baseClass.GetWorkshop() == Common.Workshop.H_Star)
        {
            isPlayerClass = false;
        }
        secondPhase.Init((FireShotEventInfo)skillProperties, -1f, isPlayerClass);
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletSecondPhase"));
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        if (secondPhase == null) Debug.LogError("second phase null");
        BulletFirstPhaseHuman1 firstPhase = effectInstance.GetComponentInChildren<BulletFirstPhaseHuman1>();
        firstPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"), true);
        firstPhase.SetBulletType(BulletType.explosion_big);
        if (baseClass != null)
        {
            if (baseClass.GetWorkshop() == Common.Workshop.H_Fire)
            {
                firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
                firstPhase.SetDelayToLook(1.5f);
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Tunder)
            {
                firstPhase.StartPhase(0f, secondPhase, 0.5f, targetObj);
                firstPhase.SetDelayToLook(0f);
                // H_Tunder fires at once (0 and 0.5, no look delay). When the first phase ends, it
                // spawns "Effects/Beam_pre2_1BB" parented to the flight object.
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            Explosion6Phase("Effects/Beam_pre2_1BB", firstPhase.gameObject.transform);
        });
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Ion)
            {
                firstPhase.StartPhase(1f, secondPhase, 1.2f, targetObj);
                firstPhase.SetDelayToLook(0.25f);
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            firstPhase.ExplosionPhase("Effects/Beam_pre3finish2");
        });
                firstPhase.SetSpeed(6);
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            Explosion6Phase("Effects/Beam_pre2_1EQ", firstPhase.gameObject.transform);
        });
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.H_Star)
            {
                firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
                firstPhase.SetDelayToLook(0.8f, false);
                firstPhase.SetSpeed(8);
                Vector3 axis = Vector3.zero;
                axis.x = Mathf.Sin(0);
                axis.z = Mathf.Cos(0);
                axis.y = 1;
                firstPhase.SetAxis(axis);
                if (targetObj != null)
                {
                    Vector3 forviard = (item.View.transform.forward);
                    firstPhase.transform.rotation = Quaternion.LookRotation(forviard);
                }
                firstPhase.SetOnEndPhaseEvent(() =>
        {
            Explosion6Phase("Effects/Beam_pre2_1RE", firstPhase.gameObject.transform);
        });

            }
        }
        else
        {
            firstPhase.StartPhase(2f, secondPhase, 2.5f, targetObj);
            firstPhase.SetDelayToLook(1.5f);
        }

        if (firstPhase == null) Debug.LogError("firstPhase phase null");
        return effectInstance;
    }


    /// <summary>
    /// Waits timer seconds, then shows perc as a heal message on the item's BaseSpaceObject.
    /// item.View is read after the wait, so the item must still have a View when the delay runs
    /// out. perc is an amount already converted by the caller, not a percentage.
    /// </summary>
    static IEnumerator HumanSkillHealMsg(float timer, Item item, float perc)
    {
        yield return new WaitForSeconds(timer);

        float curHeal = perc;
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        AddHpDeSync(baseClass, curHeal);
        MyTools.AddDamageMassage(baseClass, curHeal, true, true);
    }

    static IEnumerator HumanSkillHeal2Msg(float timer, Item item, float heal)
    {
        yield return new WaitForSeconds(timer);

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        AddHpDeSync(baseClass, heal);
        MyTools.AddDamageMassage(baseClass, heal, true, true);
    }

    /// <summary>
    /// Fires the race's volley (HumanSkill2, CryptoSkill2 or BorgSkill2). Only if the volley was
    /// built does it heal the caster 2% of max health at 0, 1, 2, 3 and 4 s; a max of 1000 gives 20
    /// per tick and 100 in total. A race matching none of the three fires nothing but still gets
    /// the heal.
    /// </summary>
    static object Skill6(Item item, object skillProperties)
    {
        Debug.LogWarning("Skill6");
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
        }
        float perc = item.Game.Avatar.GetMaxHealth() * 2f / 100f;
        SkillHealSelfTimes(item, perc, 5);
        return null;
    }
    /// <summary>
    /// Fires the race's volley alone, with no extra effect; Skill10, Skill11 and Skill23 have the
    /// same body. The null checks only end the method early.
    /// </summary>
    static object Skill7(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
        }
        return null;
    }

    /// <summary>
    /// Fires the race's single shot with SetSplash(0, false, 1). The component type differs by race
    /// because each builder produces a different layout: BulletFirstPhaseHuman1, LaserPhase or
    /// BulletFirstPhase.
    /// </summary>
    static object Skill8(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<BulletFirstPhaseHuman1>().SetSplash(0f, false, 1);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<LaserPhase>().SetSplash(0f, false, 1);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill1(item, skillProperties);
            if (list == null) return null;
            list.GetComponentInChildren<BulletFirstPhase>().SetSplash(0f, false, 1);
        }
        return null;
    }

    /// <summary>
    /// Fires one shot per race with a splash of half the shot damage; damage 100 with isCritical
    /// gives a critical splash of 50. Humans use a single HumanSkill2CallDT projectile at angle 0
    /// with the full damage.
    /// </summary>
    static object Skill9(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject itm = (GameObject)HumanSkill2CallDT(item, skillProperties, 0);
            if (itm == null) return null;

            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            // Activated before the component lookups, since GetComponentInChildren skips inactive
            // objects by default and HumanSkill2CallDT returns the projectile inactive. No
            // coroutine is started, so it appears immediately.
            itm.SetActive(true);
            itm.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.explosion);
            itm.GetComponentInChildren<BulletFirstPhaseHuman1>().SetSplash(value / 2f, isCritical);
        }
        // Criptizoids use CryptoSkill2's laser and Borguzands BorgSkill2's projectile. Both
        // builders return active instances, so no activation step is needed.
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject itm = (GameObject)CryptoSkill2(item, skillProperties);
            if (itm == null) return null;

            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            itm.GetComponentInChildren<LaserPhase>().SetSplash(value / 2f, isCritical);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject itm = (GameObject)BorgSkill2(item, skillProperties);
            if (itm == null) return null;

            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            itm.GetComponentInChildren<BulletHeal2>().SetSplash(value / 2f, isCritical);
        }
        return null;
    }


    static object Skill10(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
        }

        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
        }
        return null;
    }

    static object Skill11(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
        }
        return null;
    }

    /// <summary>
    /// Heals 1% of max health per tick over 20 ticks, one per second from 0 to 19 s, 20% in total.
    /// </summary>
    static object Skill12(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 1f / 100f;
        SkillHealSelfTimes(item, perc, 20);
        return null;
    }

    /// <summary>
    /// A single heal of 25% of max health.
    /// </summary>
    static object Skill14(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 25f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Heals 3% per tick for 5 ticks, 15% in total.
    /// </summary>
    static object Skill15(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 3f / 100f;
        SkillHealSelfTimes(item, perc, 5);
        return null;
    }

    /// <summary>
    /// Fires the race's single shot with a race-specific bullet type: magnito for Humans, gravi for
    /// Criptizoids, poison for Borguzands. Skill21, Skill29's shot branch and Skill36 use the same
    /// mapping.
    /// </summary>
    static object Skill18(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.magnito);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<LaserPhase>().SetBulletType(BulletType.gravi);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill1(item, skillProperties);
            if (list == null) return null;
            list.GetComponentInChildren<BulletFirstPhase>().SetBulletType(BulletType.poison);
        }
        return null;
    }

    /// <summary>
    /// Marks the target with "Effects/SkillDebuff" for one second. It needs the event's isSuccess
    /// flag and a resolvable target; if either fails, it returns null and shows nothing. Skill29
    /// also calls it for non-shot events, and Skill71 repeats the same body.
    /// </summary>
    static object Skill19(Item item, object skillProperties)
    {
        if (!((SkillUseEventInfo)skillProperties).isSuccess) return null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDebuff");

        GameObject gmb = GameObject.Instantiate(prefabEffect, targetItem.View.transform.position, targetItem.View.transform.rotation) as GameObject;
        // Parenting to the target's View makes the mark follow the target for its one-second life.
        gmb.transform.parent = targetItem.View.transform;

        // Each instance gets a TimedObjectDestructorManual with the lifetime chosen by the caller:
        // 1 s here, 11 s in Skill20 and Skill27, 20 s in Skill77 and Skill78.
        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(1);

        return gmb;
    }
    /// <summary>
    /// Shows a reload effect parented to the caster for 11 s; skillProperties is not read.
    /// </summary>
    static object Skill20(Item item, object skillProperties)
    {
        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillReloadD");

        Debug.LogError("skill 19");

        GameObject gmb = GameObject.Instantiate(prefabEffect, item.View.transform.position, item.View.transform.rotation) as GameObject;
        gmb.transform.parent = item.View.transform;

        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(11f);

        return gmb;

    }
    static object Skill21(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.magnito);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<LaserPhase>().SetBulletType(BulletType.gravi);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill1(item, skillProperties);
            if (list == null) return null;
            list.GetComponentInChildren<BulletFirstPhase>().SetBulletType(BulletType.poison);
        }
        return null;
    }

    /// <summary>
    /// Handles two event types. A FireShotEventInfo fires the race's volley. Any other object is
    /// cast to SkillUseEventInfo, whose useInfo keys are target id strings paired with target
    /// types. For every target that resolves, the caster heals 3% of max health, so three targets
    /// give three separate 3% heals. A heal beam is also drawn to each target other than the
    /// caster. An event of another type makes the cast throw InvalidCastException.
    /// </summary>
    static object Skill22(Item item, object skillProperties)
    {
        if (skillProperties is FireShotEventInfo)
        {
            if (item.Race == Common.Race.Humans)
            {
                ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
                if (list == null) return null;
            }
            if (item.Race == Common.Race.Criptizoids)
            {
                GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
                if (l == null) return null;
            }
            if (item.Race == Common.Race.Borguzands)
            {
                GameObject list = (GameObject)BorgSkill2(item, skillProperties);
                if (list == null) return null;
            }
        }
        else
        {
            SkillUseEventInfo skillUseParams = (SkillUseEventInfo)skillProperties;
            foreach (string _targetId in skillUseParams.useInfo.Keys)
            {
                Item targetItem;
                string targetId = _targetId;
                byte targetType = (byte)skillUseParams.useInfo[_targetId];
                if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) continue;


                float perc = item.Game.Avatar.GetMaxHealth() * 3f / 100f;
                SkillHealSelf(item, perc);

                // When the caster's own id is among the targets, this comparison skips drawing a
                // beam from a ship to itself; the self-heal above still runs.
                if(targetItem.Id != item.Id)
                {
                    Debug.LogError("Heal players " + targetItem.View.name);
                    TransUnion trans = GetFireTransform(item, targetItem.View.transform.position);
                    GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get("Effects/SkillPlayerHeal"), trans.GetPos(), trans.GetRot()) as GameObject;

                    var Bheal = effectInstance.GetComponentInChildren<BulletHeal>();
                    Bheal.Init(targetItem.View, item.View, 1, 1f);
                }
            }
        }
        return null;
    }

    static object Skill23(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill2(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
        }
        return null;

    }

    /// <summary>
    /// A single heal of 12% of max health.
    /// </summary>
    static object Skill24(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 12f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Heals 2% per tick for 8 ticks from 0 to 7 s, 16% in total.
    /// </summary>
    static object Skill25(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 2f / 100f;
        SkillHealSelfTimes(item, perc, 8);
        return null;
    }

    /// <summary>
    /// Shows "Effects/SkillInter" parented to the caster and destroys it after 11 s; the event data
    /// is not read.
    /// </summary>
    static object Skill27(Item item, object skillProperties)
    {
        Debug.LogError("Skill 27");

        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillInter");

        GameObject gmb = GameObject.Instantiate(prefabEffect, item.View.transform.position, item.View.transform.rotation) as GameObject;

        gmb.transform.parent = item.View.gameObject.transform;

        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(11f);

        return gmb;
    }

    /// <summary>
    /// A shot event fires the race's single shot with the Skill18 bullet types. Any other event
    /// shows the Skill19 debuff mark on the target.
    /// </summary>
    static object Skill29(Item item, object skillProperties)
    {
        if (skillProperties is FireShotEventInfo)
        {
            if (item.Race == Common.Race.Humans)
            {
                GameObject l = (GameObject)HumanSkill1(item, skillProperties);
                if (l == null) return null;
                l.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.magnito);
            }
            if (item.Race == Common.Race.Criptizoids)
            {
                GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
                if (l == null) return null;
                l.GetComponentInChildren<LaserPhase>().SetBulletType(BulletType.gravi);
            }
            if (item.Race == Common.Race.Borguzands)
            {
                GameObject list = (GameObject)BorgSkill1(item, skillProperties);
                if (list == null) return null;
                list.GetComponentInChildren<BulletFirstPhase>().SetBulletType(BulletType.poison);
            }
        }
        else
        {
            Skill19(item, skillProperties);
        }
        return null;
    }
    /// <summary>
    /// Fires the race's single shot unchanged.
    /// </summary>
    static object Skill30(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill1(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill1(item, skillProperties);
            if (list == null) return null;
        }
        return null;
    }

    /// <summary>
    /// A single heal of 11% of max health.
    /// </summary>
    static object Skill31(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 11f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Timed burst built from a SkillUseEventInfo. Humans: div = 2, giving 1 + 16 = 17 projectiles
    /// of P_X2 ÷ 16 each, activated every 0.5 s from 0 to 8 s. Borguzands: div = 1, giving 1 + 8 =
    /// 9 drones of P_X2 ÷ 8 each, one per second from 0 to 8 s. Criptizoids get one CryptoSkill6_1
    /// laser that receives P_X2 undivided and is activated at once.
    /// </summary>
    static object Skill32(Item item, object skillProperties)
    {
        ArrayList list = new ArrayList();
        int div = 1;
        GameObject itm;
        if (item.Race == Common.Race.Humans)
        {
            div = 2;
            itm = (GameObject)HumanSkill2_1Call(item, skillProperties, 8 * div);
        }
        else if (item.Race == Common.Race.Borguzands)
        {
            itm = (GameObject)BorgSkill2_1Call(item, skillProperties, 8 * div);
        }
        else
        {
            itm = (GameObject)CryptoSkill6_1(item, skillProperties);
        }
        // Only the first build is checked. A null here means the target could not be resolved, and
        // nothing has been scheduled yet.
        if (itm == null) return null;
        list.Add(itm);
        float value = 8 * div;
        if (item.Race != Common.Race.Criptizoids)
        {
            for (int i = 0; i < 8 * div; ++i)
            {
                if (item.Race == Common.Race.Humans)
                {
                    list.Add(HumanSkill2_1Call(item, skillProperties, value));
                }
                else
                {
                    list.Add(BorgSkill2_1Call(item, skillProperties, value));
                }
            }
        }

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (item.Race != Common.Race.Criptizoids)
        {
            // i is a float so that i / div gives half-second steps for Humans (div 2); the list
            // index is cast back to int.
            for (float i = 0; i < list.Count; ++i)
            {
                baseClass.StartCoroutine(HumanSkill2T(i / div, (GameObject)list[(int)i]));
            }
        }
        else
        {
            baseClass.StartCoroutine(HumanSkill2T(0, (GameObject)list[0]));
        }

        return list;
    }

    /// <summary>
    /// Builds a single drone, but only when the shot both allowed a hit and hit. Speed follows the
    /// same rule as BorgSkill2_1Call: 5 by default, otherwise distance × 5 ÷ optimal distance.
    /// Returns the drone or null.
    /// </summary>
    static object Skill33(Item item, object skillProperties)
    {
        FireShotEventInfo tmp = ((FireShotEventInfo)skillProperties);
        if (tmp.isHitAllowed && tmp.isHitted)
        {
            Item targetItem;
            if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

            TransUnion trans = GetFireTransform(item, targetItem.View.transform.position);

            if (targetItem.View)
            {
                float dmg = ((FireShotEventInfo)skillProperties).damage;
                bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
                bool miss = !((FireShotEventInfo)skillProperties).isHitted;


                string path = "Prefabs/Drone";

                GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

                float speed = 5;
                if (item.weapon != null && item.weapon.optimalDistance > 0)
                {
                    float speedModifier = item.weapon.optimalDistance / 5;
                    float magn = (targetItem.View.transform.position - trans.GetPos()).magnitude;
                    speed = magn / speedModifier;
                }
                var drone = effectInstance.GetComponent<Drone>();
                // Unlike the Skill32 drones, this one receives the shot info and a zero axis, and
                // SetDamage receives the shot's critical flag.
                drone.Setup((FireShotEventInfo)skillProperties, trans.GetObj().transform, targetItem.View.transform, speed, Vector3.zero, 0);

                drone.SetDamage(dmg, isCritical, miss);
                if (!item.IsMine && !targetItem.IsMine)
                {
                    drone.HideDmgMessage();
                }
                return effectInstance;
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the "Prefabs/Warp" effect at the parent's origin for three seconds, then destroys it.
    /// </summary>
    static IEnumerator TestCorJumpFroward(float distance, Transform parent)
    {
        GameObject prefab = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Prefabs/Warp");

        GameObject inst = GameObject.Instantiate(prefab);
        inst.transform.SetParent(parent);
        inst.transform.localPosition = Vector3.zero;
        inst.transform.localRotation = Quaternion.identity;
        yield return new WaitForSeconds(3.0f);
        GameObject.Destroy(inst);
    }

    /// <summary>
    /// Reads a float from useInfo under key 204 as dist. When item.IsMine, JumpForward(dist) is
    /// called on the MyPlayerSpaceObject component of G.PlayerItem's View. Otherwise only the warp
    /// effect plays on the caster's ship for three seconds.
    /// </summary>
    static object Skill34(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);


        float dist = tmp.useInfo.Value<float>(204);

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (item.IsMine)
        {
            (G.PlayerItem.View.GetComponent(typeof(Nebula.Mmo.Objects.MyPlayerSpaceObject)) as Nebula.Mmo.Objects.MyPlayerSpaceObject).JumpForward(dist);
        }
        else
        {
            baseClass.StartCoroutine(TestCorJumpFroward(dist, item.View.transform));
        }
        return null;

    }
    /// <summary>
    /// Heals the caster more when fewer targets were affected. With k targets and k below 5, each
    /// of 4 ticks heals (5 − k)% of max health, so 2 targets give 3% per tick; 5 or more targets
    /// give no self-heal. Each resolved target also gets a drone from the caster and four heal
    /// messages of 1%.
    /// </summary>
    static object Skill35(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (tmp.useInfo.Keys.Count < 5)
        {
            float cnt = 5 - tmp.useInfo.Keys.Count;
            float perc = item.Game.Avatar.GetMaxHealth() * 1f / 100f * cnt;
            SkillHealSelfTimes(item, perc, 4);
        }
        foreach (string _targetId in tmp.useInfo.Keys)
        {
            Item targetItem;
            string targetId = _targetId;
            byte targetType = (byte)tmp.useInfo[_targetId];
            if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) continue;
            if (targetItem == null || targetItem.View == null) continue;
            BaseSpaceObject baseClass = targetItem.View.GetComponent<BaseSpaceObject>();
            GameObject effectCore = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Prefabs/Drone");

            var effectInstance = GameObject.Instantiate(effectCore, item.View.transform.position, item.View.transform.rotation) as GameObject;
            float speed = 5;
            if (item.weapon != null && item.weapon.optimalDistance > 0)
            {
                float speedModifier = item.weapon.optimalDistance / 5;
                // Half the distance is used here, so speed is distance × 2.5 ÷ optimal distance.
                // The first heal message waits speed ÷ 2 seconds and the others follow one second
                // apart. Example: distance 40 and optimal distance 50 give speed 20 ÷ 10 = 2, so
                // messages come at 1, 2, 3 and 4 s.
                float magn = (targetItem.View.transform.position - item.View.transform.position).magnitude / 2;
                speed = magn / speedModifier;
            }
            // The axis points from the target back toward the caster, at half the distance between
            // them.
            Vector3 axis = (targetItem.View.transform.position - item.View.transform.position) / -2;
            effectInstance.GetComponent<Drone>().Setup(null, item.View.transform, targetItem.View.transform, speed, axis, 4, true);
            // Each tick is 1% of the max health read through targetItem.Game.Avatar.
            float perc = targetItem.Game.Avatar.GetMaxHealth() * 1f / 100f;

            for (int i = 0; i < 4; i++)
            {
                baseClass.StartCoroutine(HumanSkillHealMsg(speed / 2f + i, targetItem, perc));
            }
            // The glow is looked up in the target's skill list. An existing glow is extended to at
            // least 4 s. Otherwise a new one is created under the target's ship model with the
            // target race's colour and effect path: SkillHeal, SkillHeal2 or SkillHeal3.
            var cntain = baseClass.GetSkillFromList("SkillHeal");
            if (cntain != null)
            {
                HealEffect h = (HealEffect)cntain;
                if (h.GetTimer() <= 4)
                {
                    h.SetTime(4);
                }
            }
            else
            {
                ShipModel _shipModel = targetItem.GetShipModel();
                var healBt = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHeal");//instantiate and store
                healBt.name = "SkillHeal";
                var healEffectInstance = GameObject.Instantiate(healBt);
                healEffectInstance.transform.parent = _shipModel.transform;
                HealEffect healEffect = healEffectInstance.GetComponent<HealEffect>();
                if (targetItem.Race == Common.Race.Humans)
                {
                    healEffect.Init(targetItem, new Color(0.095974f, 0.3979813f, 0.5367529f, 0.0f), "Effects/SkillHeal", 4f);
                }
                else if (targetItem.Race == Common.Race.Criptizoids)
                {
                    healEffect.Init(targetItem, new Color(0.5367529f, 0.095974f, 0.3979813f, 0.0f), "Effects/SkillHeal2", 4f);

                }
                else if (targetItem.Race == Common.Race.Borguzands)
                {
                    healEffect.Init(targetItem, new Color(0.095974f, 0.5367529f, 0.979813f, 0.0f), "Effects/SkillHeal3", 4f);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Fires the Skill18-style shot and returns early if it fails. Then it adds a ShieldEffect
    /// initialised with 7 and a race colour (blue for Humans and Borguzands, orange otherwise),
    /// parented to the caster, registered as "SmallShield" and destroyed after 12 s.
    /// </summary>
    static object Skill36(Item item, object skillProperties)
    {

        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.magnito);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill1(item, skillProperties);
            if (l == null) return null;
            l.GetComponentInChildren<LaserPhase>().SetBulletType(BulletType.gravi);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill1(item, skillProperties);
            if (list == null) return null;
            list.GetComponentInChildren<BulletFirstPhase>().SetBulletType(BulletType.poison);
        }


        GameObject itm = item.View;
        GameObject effectCore = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillShield");

        var effectInstance = GameObject.Instantiate(effectCore, itm.transform.position, itm.transform.rotation) as GameObject;
        ShieldEffect shieldEffect = effectInstance.GetComponentInChildren<ShieldEffect>();
        if (item.Race == Common.Race.Humans)
        {
            shieldEffect.Init(7f, new Color(0.3f, 0.5f, 1f, 0.0f));
        }
        else if (item.Race == Common.Race.Borguzands)
        {
            shieldEffect.Init(7f, new Color(0.3f, 0.5f, 1f, 0.0f));

        }
        else
        {
            shieldEffect.Init(7f, new Color(1f, 0.5f, 0.3f, 0.0f));
        }

        effectInstance.transform.parent = itm.gameObject.transform;
        BaseSpaceObject baseClass = itm.GetComponent<BaseSpaceObject>();
        effectInstance.name = "SmallShield";
        // The ShieldEffect component, not its GameObject, is registered under "SmallShield";
        // Skill73 registers its shield under the same key.
        baseClass.AddSkillToList("SmallShield", shieldEffect);

        effectInstance.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(12);

        return null;
    }

    /// <summary>
    /// Heals 5% per tick for 3 ticks and plays a two-second splash on the caster. The splash is
    /// parented first and then set to identity rotation, so it stays world-aligned instead of
    /// turning with the ship's pose at cast time.
    /// </summary>
    static object Skill37(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 5f / 100f;
        SkillHealSelfTimes(item, perc, 3);
        GameObject itm = (GameObject) GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return null;

    }

    /// <summary>
    /// Turns the race volley into explosion shots with SetSplash(0, false, 1). For Humans, each of
    /// the five projectiles is briefly activated so GetComponentInChildren can find its flight
    /// component, then set inactive again. HumanSkill2's staggered activation therefore still
    /// decides when each one appears.
    /// </summary>
    static object Skill38(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            ArrayList list = (ArrayList)HumanSkill2(item, skillProperties);
            if (list == null) return null;
            for (int i = 0; i < list.Count; ++i)
            {
                GameObject instance = (GameObject)list[i];
                bool needBack = false;
                if (!instance.activeSelf)
                {
                    needBack = true;
                    instance.SetActive(true);
                }
                instance.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.explosion);
                instance.GetComponentInChildren<BulletFirstPhaseHuman1>().SetSplash(0f, false, 1);
                if (needBack)
                {
                    instance.SetActive(false);
                }
            }
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject listInstance = (GameObject)CryptoSkill2(item, skillProperties);
            if (listInstance == null) return null;
            listInstance.GetComponentInChildren<LaserPhase>().SetBulletType(BulletType.explosion);
            listInstance.GetComponentInChildren<LaserPhase>().SetSplash(0f, false, 1);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill2(item, skillProperties);
            if (list == null) return null;
            list.GetComponentInChildren<BulletHeal2>().SetBulletType(BulletType.explosion);
            list.GetComponentInChildren<BulletHeal2>().SetSplash(0f, false, 1);
        }
        return null;
    }

    /// <summary>
    /// Shows "Effects/SkillHealAbs" on the caster for as many seconds as the "hp_time" input holds;
    /// a missing input gives a delay of 0. Skill40 does the same with "SkillHealAbs2".
    /// </summary>
    static object Skill39(Item item, object skillProperties)
    {
        float value = Common.CommonExtensions.GetValue<float>(((SkillUseEventInfo)skillProperties).data.inputs, "hp_time", 0f);
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealAbs"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);

        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(value);
        return itm;
    }

    static object Skill40(Item item, object skillProperties)
    {

        float value = Common.CommonExtensions.GetValue<float>(((SkillUseEventInfo)skillProperties).data.inputs, "hp_time", 0f);
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealAbs2"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(value);
        return itm;
    }


    /// <summary>
    /// A 30% heal that runs only when the event's isOn is true; an off event does nothing.
    /// </summary>
    static object Skill41(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (!tmp.isOn)
            return null;

        float perc = item.Game.Avatar.GetMaxHealth() * 30f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Toggle pattern shared by Skill42, Skill43, Skill58, Skill59, Skill67, Skill69, Skill70 and
    /// Skill72. With isOn false, it destroys the instance registered under the effect's name and
    /// unregisters it. With isOn true, it creates the effect on the caster, names it and registers
    /// it under that same name so a later off event can find it. The key string has to match in
    /// every place it appears.
    /// </summary>
    static object Skill42(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            // GetSkillFromList returns an object, and "as GameObject" yields null for any other
            // entry type. In that case nothing is destroyed or removed.
            var itm = baseClass.GetSkillFromList("Skill3fc") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill3fc");
            }

            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill3fc"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);
        skill.name = "Skill3fc";
        // Registering under the key the off branch reads is what lets the next off event remove
        // this instance.
        baseClass.AddSkillToList("Skill3fc", skill);

        return skill;
    }

    static object Skill43(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill3f9") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill3f9");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill3f9"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);

        skill.name = "Skill3f9";
        baseClass.AddSkillToList("Skill3f9", skill);

        return skill;
    }

    /// <summary>
    /// Draws a line effect between caster and target for as many seconds as the "time" input holds.
    /// The "Skill404" caster effect is added only if none is registered, and
    /// RemoveSkillFromListByTimer gets the same duration to unregister it. Recasting while it is
    /// active only adds another line.
    /// </summary>
    static object Skill44(Item item, object skillProperties)
    {
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        float value = Common.CommonExtensions.GetValue<float>(((SkillUseEventInfo)skillProperties).data.inputs, "time", 0f);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill404L");

        GameObject gmb = GameObject.Instantiate(prefabEffect, targetItem.View.transform.position, targetItem.View.transform.rotation) as GameObject;
        gmb.GetComponent<SetLineRendererEndsToTargets>().SetStartAndEnd(item.View.transform, targetItem.View.transform);
        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(value);

        if (baseClass.GetSkillFromList("Skill404") == null)
        {
            GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill404"), item.View.transform.position, item.View.transform.rotation);
            skill.transform.SetParent(item.View.transform);
            skill.name = "Skill404";
            baseClass.AddSkillToList("Skill404", skill);
            skill.GetComponent<RemoveSkillFromListByTimer>().Init(baseClass, "Skill404", value);
        }

        return null;
    }

    /// <summary>
    /// Places "Effects/Skill41b" on the target and parents it there. The value held in scale is
    /// used only as the 2.5 s destruction delay.
    /// </summary>
    static object Skill46(Item item, object skillProperties)
    {

        GameObject targetObj = null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        targetObj = targetItem.View;
        float scale = 2.5f;
        GameObject particle = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill41b"), targetObj.transform.position, targetObj.transform.rotation);
        particle.transform.SetParent(targetObj.transform);

        particle.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(scale);
        return particle;
    }
    /// <summary>
    /// Fires the race's heavy shot (HumanSkill6, CryptoSkill6 or BorgSkill6) with SetSplash(0,
    /// false, 1, false) on its flight or beam component.
    /// </summary>
    static object Skill45(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject itm = (GameObject)HumanSkill6(item, skillProperties);
            if (itm == null) return null;
            itm.GetComponentInChildren<BulletFirstPhaseHuman1>().SetSplash(0f, false, 1, false);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject itm = (GameObject)CryptoSkill6(item, skillProperties);
            if (itm == null) return null;
            itm.GetComponentInChildren<LaserPhase>().SetSplash(0f, false, 1, false);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject itm = (GameObject)BorgSkill6(item, skillProperties);
            if (itm == null) return null;
            itm.GetComponentInChildren<BulletHeal2>().SetSplash(0f, false, 1, false);
        }
        return null;
    }

    /// <summary>
    /// Handles a HealShotEventInfo. It draws a heal beam from the caster's fire pose to the target
    /// and heals the target by healValue. The amount is used as given, not as a percentage, because
    /// SkillHealSelf shows whatever amount it receives.
    /// </summary>
    static object Skill47(Item item, object skillProperties)
    {
        HealShotEventInfo t = ((HealShotEventInfo)skillProperties);
        Item targetItem;
        string targetId = ((HealShotEventInfo)skillProperties).targetID;
        byte targetType = ((HealShotEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        TransUnion trans = GetFireTransform(item, targetItem.View.transform.position);

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get("Effects/SkillPlayerHeal"), trans.GetPos(), trans.GetRot()) as GameObject;


        var Bheal = effectInstance.GetComponentInChildren<BulletHeal>();
        Bheal.Init(targetItem.View, item.View, 3);

        Bheal.transform.parent = item.View.transform;

        float perc = ((HealShotEventInfo)skillProperties).healValue;
        SkillHealSelf(targetItem, perc);
        return null;
    }

    /// <summary>
    /// A skill-use event only plays the heal splash on the caster for 2 s. Any other event is
    /// handled as the Skill47 heal shot.
    /// </summary>
    static object Skill48(Item item, object skillProperties)
    {
        if (skillProperties is SkillUseEventInfo)
        {
            GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash"), item.View.transform.position, Quaternion.identity);
            itm.transform.SetParent(item.View.transform);
            itm.transform.rotation = Quaternion.identity;
            itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        }
        else
        {
            Skill47(item, skillProperties);
        }

        return null;
    }

    /// <summary>
    /// Plays the heal splash on the caster for 2 s, with no heal amount.
    /// </summary>
    static object Skill49(Item item, object skillProperties)
    {
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);

        return null;
    }

    /// <summary>
    /// Heals 7.5% for two ticks, at 0 and 1 s, and plays the splash.
    /// </summary>
    static object Skill50(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 7.5f / 100f;
        SkillHealSelfTimes(item, perc, 2);
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return null;
    }

    /// <summary>
    /// An instant 15% heal plus 20% spread over 8 ticks of 2.5% each. With max health 1000, that is
    /// 150 at once and then 25 per second for 8 s.
    /// </summary>
    static object Skill51(Item item, object skillProperties)
    {
        float healPerTick = item.Game.Avatar.GetMaxHealth() * 20f / 8f / 100f;

        float instantHeal = item.Game.Avatar.GetMaxHealth() * 15f / 100f;
        SkillHealSelf(item, instantHeal);
        SkillHealSelfTimes(item, healPerTick, 8);
        return null;
    }

    /// <summary>
    /// Shows "Effects/Skill423" on the caster for 2 s and returns it to the caller.
    /// </summary>
    static object Skill52(Item item, object skillProperties)
    {
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill423"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return itm;
    }

    /// <summary>
    /// Chooses by event type: a skill-use event plays the splash on the caster, a heal shot goes to
    /// Skill47, and anything else fires Skill11's volley.
    /// </summary>
    static object Skill53(Item item, object skillProperties)
    {
        if (skillProperties is SkillUseEventInfo)
        {
            GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash"), item.View.transform.position, Quaternion.identity);
            itm.transform.SetParent(item.View.transform);
            itm.transform.rotation = Quaternion.identity;
            itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);

        }
        else if (skillProperties is HealShotEventInfo)
        {
            Skill47(item, skillProperties);
            return null;
        }
        else
            Skill11(item, skillProperties);

        return null;
    }

    /// <summary>
    /// Adds a "DoubleHeal" marker to the caster's skill list for 15 s through
    /// RemoveSkillFromListByTimer. A second cast while the marker is registered returns at once, so
    /// the 15 s timer is not restarted. Skill56 does the same with "DoubleHealFire".
    /// </summary>
    static object Skill54(Item item, object skillProperties)
    {
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (baseClass.GetSkillFromList("DoubleHeal") != null) return null;
        GameObject buffControllerInst = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/RemoveSkillFromListByTimer"), item.View.transform.position, Quaternion.identity);
        baseClass.AddSkillToList("DoubleHeal", buffControllerInst);
        buffControllerInst.transform.SetParent(item.View.transform);
        buffControllerInst.GetComponent<RemoveSkillFromListByTimer>().Init(baseClass, "DoubleHeal", 15);
        return null;
    }

    /// <summary>
    /// Fires the race's heavy shot with no further changes; it is also the first step of Skill76.
    /// </summary>
    static object Skill55(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject l = (GameObject)HumanSkill6(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject l = (GameObject)CryptoSkill6(item, skillProperties);
            if (l == null) return null;
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject list = (GameObject)BorgSkill6(item, skillProperties);
            if (list == null) return null;
        }
        return null;
    }

    static object Skill56(Item item, object skillProperties)
    {
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (baseClass.GetSkillFromList("DoubleHealFire") != null) return null;
        GameObject buffControllerInst = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/RemoveSkillFromListByTimer"), item.View.transform.position, Quaternion.identity);
        baseClass.AddSkillToList("DoubleHealFire", buffControllerInst);
        buffControllerInst.transform.SetParent(item.View.transform);
        buffControllerInst.GetComponent<RemoveSkillFromListByTimer>().Init(baseClass, "DoubleHealFire", 15);
        return null;
    }

    /// <summary>
    /// An instant 10% heal plus 15% over 8 ticks of 1.875% each.
    /// </summary>
    static object Skill57(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 10f / 100f;
        SkillHealSelf(item, perc);
        float perc2 = item.Game.Avatar.GetMaxHealth() * 15f / 8f / 100f;
        SkillHealSelfTimes(item, perc2, 8);
        return null;
    }

    static object Skill58(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill439") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill439");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill439"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);
        // A 270° turn around the local X axis, applied after parenting, orients the effect
        // relative to the caster. Skill59, Skill70 and Skill72 apply the same turn; Skill42,
        // Skill43, Skill67 and Skill69 do not.
        skill.transform.Rotate(new Vector3(1, 0, 0), 270f, Space.Self);
        skill.name = "Skill439";
        baseClass.AddSkillToList("Skill439", skill);

        return skill;
    }

    static object Skill59(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill43a") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill43a");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill43a"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);
        skill.transform.Rotate(new Vector3(1, 0, 0), 270f, Space.Self);
        skill.name = "Skill43a";
        baseClass.AddSkillToList("Skill43a", skill);

        return skill;
    }

    /// <summary>
    /// Requires isSuccess and a resolved target. It then draws "Effects/Skill43e" from caster to
    /// target (BulletHeal arguments 3 and 0.5) and puts a two-second splash on the target. Skill61
    /// draws "Effects/Skill43F" with 3 and 1 and no splash.
    /// </summary>
    static object Skill60(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (!tmp.isSuccess) return null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get("Effects/Skill43e"), item.View.transform.position, item.View.transform.rotation) as GameObject;

        var Bheal = effectInstance.GetComponentInChildren<BulletHeal>();
        Bheal.Init(targetItem.View, item.View, 3, 0.5f);

        Bheal.transform.parent = item.View.transform;

        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill43eSplash"), targetItem.View.transform.position, targetItem.View.transform.rotation);
        itm.transform.SetParent(targetItem.View.transform);
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return null;
    }
    static object Skill61(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (!tmp.isSuccess) return null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get("Effects/Skill43F"), item.View.transform.position, item.View.transform.rotation) as GameObject;

        var Bheal = effectInstance.GetComponentInChildren<BulletHeal>();
        Bheal.Init(targetItem.View, item.View, 3, 1f);
        Bheal.transform.parent = item.View.transform;

        return null;
    }


    /// <summary>
    /// Shows "Effects/Skill7db" on the caster for 16 s.
    /// </summary>
    static object Skill62(Item item, object skillProperties)
    {
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill7db"), item.View.transform.position, item.View.transform.rotation);
        itm.transform.SetParent(item.View.transform);
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(16);
        return itm;
    }
    /// <summary>
    /// Fires Skill10's volley, then heals 1%. The heal runs even when the volley could not be
    /// built, because Skill10's result is ignored.
    /// </summary>
    static object Skill63(Item item, object skillProperties)
    {
        Skill10(item, skillProperties);
        float perc2 = item.Game.Avatar.GetMaxHealth() * 1f / 100f;
        SkillHealSelf(item, perc2);
        return null;
    }
    /// <summary>
    /// Checks the target first, so both the Skill10 volley and the two-second "Skill446" mark on
    /// the target run only when the target resolves.
    /// </summary>
    static object Skill64(Item item, object skillProperties)
    {
        Item targetItem;
        string targetId = ((FireShotEventInfo)skillProperties).targetID;
        byte targetType = ((FireShotEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        Skill10(item, skillProperties);
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill446"), targetItem.View.transform.position, targetItem.View.transform.rotation);
        itm.transform.SetParent(targetItem.View.transform);
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return itm;
    }

    /// <summary>
    /// Turns the race's single shot into a 10-part splash. Each part deals (damage + 0.6 × damage)
    /// ÷ 10 = 0.16 × damage, so damage 100 gives 10 parts of 16, 160 in total. Only Humans also
    /// switch the bullet type to explosion.
    /// </summary>
    static object Skill65(Item item, object skillProperties)
    {
        if (item.Race == Common.Race.Humans)
        {
            GameObject itm = (GameObject)HumanSkill1(item, skillProperties);
            if (itm == null) return null;
            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            float ukr = (value + value * 0.6f) / 10;
            itm.GetComponentInChildren<BulletFirstPhaseHuman1>().SetBulletType(BulletType.explosion);
            itm.GetComponentInChildren<BulletFirstPhaseHuman1>().SetSplash(ukr, isCritical, 10);
        }
        if (item.Race == Common.Race.Criptizoids)
        {
            GameObject itm = (GameObject)CryptoSkill1(item, skillProperties);
            if (itm == null) return null;
            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            float ukr = (value + value * 0.6f) / 10;
            itm.GetComponentInChildren<LaserPhase>().SetSplash(ukr, isCritical, 10);
        }
        if (item.Race == Common.Race.Borguzands)
        {
            GameObject itm = (GameObject)BorgSkill1(item, skillProperties);
            if (itm == null) return null;
            float value = ((FireShotEventInfo)skillProperties).damage;
            bool isCritical = ((FireShotEventInfo)skillProperties).isCritical;
            float ukr = (value + value * 0.6f) / 10;
            itm.GetComponentInChildren<BulletFirstPhase>().SetSplash(ukr, isCritical, 10);
        }
        return null;
    }

    /// <summary>
    /// Heals 10% over 4 ticks of 2.5% each.
    /// </summary>
    static object Skill66(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 10f / 4f / 100f;
        SkillHealSelfTimes(item, perc, 4);
        return null;

    }

    static object Skill67(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill451") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill451");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill451"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);

        skill.name = "Skill451";
        baseClass.AddSkillToList("Skill451", skill);

        return skill;
    }

    /// <summary>
    /// Fires Skill10's volley. When the shot hit, the caster is healed by the shot's full damage:
    /// 80 damage heals 80. The damage comes from the event even if the volley was not built.
    /// </summary>
    static object Skill68(Item item, object skillProperties)
    {
        Skill10(item, skillProperties);
        float dmg = ((FireShotEventInfo)skillProperties).damage;
        bool isItHit = ((FireShotEventInfo)skillProperties).isHitted;
        if (isItHit)
        {
            float perc = dmg;
            SkillHealSelf(item, perc);
        }
        return null;
    }

    static object Skill69(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill453") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill453");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill453"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);

        skill.name = "Skill453";
        baseClass.AddSkillToList("Skill453", skill);

        return skill;
    }

    static object Skill70(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill456") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill456");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill456"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);
        skill.transform.Rotate(new Vector3(1, 0, 0), 270f, Space.Self);
        skill.name = "Skill456";
        baseClass.AddSkillToList("Skill456", skill);

        return skill;
    }

    /// <summary>
    /// Same body as Skill19: shows the debuff mark for one second on a successful, resolvable
    /// target.
    /// </summary>
    static object Skill71(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (!tmp.isSuccess) return null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDebuff");

        GameObject gmb = GameObject.Instantiate(prefabEffect, targetItem.View.transform.position, targetItem.View.transform.rotation) as GameObject;
        gmb.transform.parent = targetItem.View.transform;

        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(1);

        return gmb;
    }

    static object Skill72(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (!tmp.isOn)
        {
            var itm = baseClass.GetSkillFromList("Skill45C") as GameObject;
            if (itm != null)
            {
                GameObject.Destroy(itm);
                baseClass.RemoveSkillFromList("Skill45C");
            }
            return null;
        }
        GameObject skill = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill45C"), item.View.transform.position, item.View.transform.rotation);
        skill.transform.SetParent(item.View.transform);
        skill.transform.Rotate(new Vector3(1, 0, 0), 270f, Space.Self);
        skill.name = "Skill45C";
        baseClass.AddSkillToList("Skill45C", skill);

        return skill;
    }
    /// <summary>
    /// Adds a ShieldEffect initialised with 10 and a red colour on the caster, registers it as
    /// "SmallShield" like Skill36's shield, and destroys it after 5 s. Returns null, not the
    /// instance.
    /// </summary>
    static object Skill73(Item item, object skillProperties)
    {
        GameObject itm = item.View;
        GameObject effectCore = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillShield");

        var effectInstance = GameObject.Instantiate(effectCore, itm.transform.position, itm.transform.rotation) as GameObject;
        ShieldEffect headEffect1 = effectInstance.GetComponentInChildren<ShieldEffect>();
        headEffect1.Init(10f, new Color(1f, 0, 0, 0f));

        effectInstance.transform.parent = itm.gameObject.transform;
        BaseSpaceObject baseClass = itm.GetComponent<BaseSpaceObject>();
        effectInstance.name = "SmallShield";
        baseClass.AddSkillToList("SmallShield", headEffect1);

        effectInstance.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(5);

        return null;

    }
    /// <summary>
    /// Shows "Effects/Skill45F" on the caster for 4 s.
    /// </summary>
    static object Skill74(Item item, object skillProperties)
    {
        GameObject prefabEffect = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill45F");

        GameObject gmb = GameObject.Instantiate(prefabEffect, item.View.transform.position, item.View.transform.rotation) as GameObject;

        gmb.transform.parent = item.View.transform;

        gmb.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(4);
        return gmb;

    }
    /// <summary>
    /// Draws a heal beam to the target, then schedules splash damage on it. perc is 25% of the
    /// event's P_X2 (P_X2 = 200 gives 50) and is wrapped in a SplashDamage built with 6. One
    /// ExplosionCallByTimer coroutine per GetTimes() is started on the target's BaseSpaceObject,
    /// each passed its loop index i as the first argument.
    /// </summary>
    static object Skill75(Item item, object skillProperties)
    {
        SkillUseEventInfo tmp = ((SkillUseEventInfo)skillProperties);
        if (!tmp.isSuccess) return null;
        Item targetItem;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        BaseSpaceObject baseClass = targetItem.View.GetComponent<BaseSpaceObject>();

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get("Effects/Skill7E0"), item.View.transform.position, item.View.transform.rotation) as GameObject;

        var Bheal = effectInstance.GetComponentInChildren<BulletHeal>();
        Bheal.Init(targetItem.View, item.View, 1, 3f);

        Bheal.transform.parent = item.View.transform;

        float val = ((SkillUseEventInfo)skillProperties).GetInfoValue(ServerClientCommon.SPC.P_X2);
        float perc = val * 25f / 100;

        MyTools.SplashDamage splash = new MyTools.SplashDamage(6f, perc, false, false);
        if (splash != null)
        {

            for (int i = 0; i < splash.GetTimes(); ++i)
            {
                baseClass.StartCoroutine(MyTools.ExplosionCallByTimer(i, true, null, targetItem.View, 6, BulletType.explosion, splash, Vector3.zero, true));
            }
        }
        return null;
    }

    /// <summary>
    /// Fires Skill55's heavy shot, then places "Effects/Skill45E" at the midpoint between caster
    /// and target. The effect is scaled uniformly to half their distance (a distance of 20 gives
    /// scale 10) and destroyed after 8 s. It is not parented, so it stays where the ships were at
    /// cast time.
    /// </summary>
    static object Skill76(Item item, object skillProperties)
    {
        Skill55(item, skillProperties);
        Item targetItem;
        string targetId = ((FireShotEventInfo)skillProperties).targetID;
        byte targetType = ((FireShotEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        Vector3 mid = (item.View.transform.position + targetItem.View.transform.position) / 2;
        float scaleValue = Vector3.Distance(item.View.transform.position, targetItem.View.transform.position) / 2f;
        GameObject particle = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill45E"), mid, Quaternion.identity);
        particle.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(8);
        particle.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
        return null;

    }
    /// <summary>
    /// Shows "Effects/Skill41C" at the caster's pose for 20 s. It is not parented, so it stays
    /// where it was spawned.
    /// </summary>
    static object Skill77(Item item, object skillProperties)
    {
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill41C"), item.View.transform.position, item.View.transform.rotation);
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(20);
        return null;
    }

    /// <summary>
    /// A skill-use event puts "Effects/Skill41d" on the resolved target for 20 s. A shot event
    /// fires Skill10's volley. Any other type does nothing.
    /// </summary>
    static object Skill78(Item item, object skillProperties)
    {
        if (skillProperties is SkillUseEventInfo)
        {
            Item targetItem;
            string targetId = ((SkillUseEventInfo)skillProperties).targetID;
            byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
            if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

            GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill41d"), targetItem.View.transform.position, targetItem.View.transform.rotation);
            itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(20);
            itm.transform.SetParent(targetItem.View.transform);
        }
        else if (skillProperties is FireShotEventInfo)
        {
            Skill10(item, skillProperties);
        }
        return null;
    }

    /// <summary>
    /// Plays "Effects/SkillHealSplash2" on the item for 2 s, parented and then reset to
    /// world-identity rotation.
    /// </summary>
    public static object SkillHealCritSplash(Item item)
    {
        GameObject itm = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealSplash2"), item.View.transform.position, Quaternion.identity);
        itm.transform.SetParent(item.View.transform);
        itm.transform.rotation = Quaternion.identity;
        itm.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
        return null;
    }
    /// <summary>
    /// Shared heal-over-time helper. It starts times coroutines on the item's BaseSpaceObject, the
    /// i-th waiting i seconds, so ticks land at 0, 1, …, times − 1 s. Each tick shows perc, which
    /// callers pass already converted to a health amount. The glow registered as "SkillHeal" is
    /// reused and extended to at least times seconds; if none is registered, a new HealEffect is
    /// created under the item's ship model.
    /// </summary>
    static object SkillHealSelfTimes(Item item, float perc, int times)
    {
        float perc2 = perc;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        for (int i = 0; i < times; ++i)
        {
            baseClass.StartCoroutine(HumanSkillHealMsg(i, item, perc2));
        }
        var cntain = baseClass.GetSkillFromList("SkillHeal");
        if (cntain != null)
        {
            HealEffect h = (HealEffect)cntain;
            // Only extends: a glow with more time left than times keeps its longer timer.
            if (h.GetTimer() <= times)
            {
                h.SetTime(times);
            }
        }
        else
        {
            ShipModel _shipModel = item.GetShipModel();
            var healBt = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHeal");//instantiate and store
            healBt.name = "SkillHeal";
            var healEffectInstance = GameObject.Instantiate(healBt);
            healEffectInstance.transform.parent = _shipModel.transform;
            HealEffect healEffect = healEffectInstance.GetComponent<HealEffect>();
            // All three races load "Effects/SkillHeal" here and differ only in colour. A race
            // outside the three gets the instance without Init.
            if (item.Race == Common.Race.Humans)
            {
                healEffect.Init(item, new Color(0.095974f, 0.3979813f, 0.5367529f, 0.0f), "Effects/SkillHeal", times);
            }
            else if (item.Race == Common.Race.Criptizoids)
            {
                healEffect.Init(item, new Color(0.5367529f, 0.095974f, 0.3979813f, 0.0f), "Effects/SkillHeal", times);

            }
            else if (item.Race == Common.Race.Borguzands)
            {
                healEffect.Init(item, new Color(0.095974f, 0.5367529f, 0.979813f, 0.0f), "Effects/SkillHeal", times);
            }
        }
        return null;

    }
    /// <summary>
    /// Single-tick heal: one message with zero delay and a glow kept or extended to 2.5 s. The
    /// instant-heal skills and Skill47's heal on the target go through here.
    /// </summary>
    public static object SkillHealSelf(Item item, float _perc)
    {
        float mHealBase = _perc;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        // Even with delay 0, the message is shown from inside the coroutine after its
        // WaitForSeconds yield, not during this call.
        baseClass.StartCoroutine(HumanSkillHealMsg(0, item, mHealBase));

        var cntain = baseClass.GetSkillFromList("SkillHeal");
        if (cntain != null)
        {
            HealEffect h = (HealEffect)cntain;
            if (h.GetTimer() <= 2.5f)
            {
                h.SetTime(2.5f);
            }
        }
        else
        {
            ShipModel _shipModel = item.GetShipModel();
            var healBt = Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHeal");//instantiate and store
            healBt.name = "SkillHeal";
            var healEffectInstance = GameObject.Instantiate(healBt);
            healEffectInstance.transform.parent = _shipModel.transform;
            HealEffect healEffect = healEffectInstance.GetComponent<HealEffect>();
            if (item.Race == Common.Race.Humans)
            {
                healEffect.Init(item, new Color(0.095974f, 0.3979813f, 0.5367529f, 0.0f), "Effects/SkillHeal", 2.5f);
            }
            else if (item.Race == Common.Race.Criptizoids)
            {
                healEffect.Init(item, new Color(0.5367529f, 0.095974f, 0.3979813f, 0.0f), "Effects/SkillHeal", 2.5f);

            }
            else if (item.Race == Common.Race.Borguzands)
            {
                healEffect.Init(item, new Color(0.095974f, 0.5367529f, 0.979813f, 0.0f), "Effects/SkillHeal", 2.5f);
            }
        }
        return null;
    }

    /// <summary>
    /// Criptizoids' 10% heal, the same formula as HumanSkill5.
    /// </summary>
    static object CryptoSkill5(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 10f / 100f;
        SkillHealSelf(item, perc);

        return null;
    }


    /// <summary>
    /// Criptizoids' volley laser. The LaserPhase is initialised from the shot, aimed at the target,
    /// started at once and parented to the fire object so it follows the ship. For the Shadow,
    /// Gravity and Wave laser workshops, an extra beam is also spawned. On a miss, that beam ends
    /// at a temporary "EndLaser" marker at the target position plus the laser's target offset,
    /// instead of at the ship.
    /// </summary>
    static object CryptoSkill2(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        LaserPhase secondPhase = effectInstance.GetComponentInChildren<LaserPhase>();

        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"));
        // The numeric Init arguments differ per laser builder: CryptoSkill2 uses 1.77, 0.43, 0.75
        // with gravi_big; CryptoSkill1 uses 4, 0.4, 0.75 with gravi; CryptoSkill6 uses 4, 0.7, 3;
        // CryptoSkill6_1 uses 8, 0.7, 6.3. LaserPhase decides what they control.
        secondPhase.Init((FireShotEventInfo)skillProperties, 1.77f, 0.43f, 0.75f, effectInstance.GetChildrenWithName("GameObject 1"), BulletType.gravi_big, -1f);
        secondPhase.SetTarget(targetObj);
        secondPhase.SetVelValue(new MyTools.ValueByTwoPoint(0, 5f, 0.1f, MyTools.ValueByTwoPoint.Type.linear, 0));
        secondPhase.StartPhase();
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        // Parented after StartPhase, so the laser's origin follows the fire slot while it plays.
        effectInstance.transform.parent = trans.GetObj().transform;
        bool miss = !((FireShotEventInfo)skillProperties).isHitted;


        if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.C_ShadowLaser)
        {
            GameObject l = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Beam_pre4_2_1BB"), trans.GetPos(), trans.GetRot());
            var Bheal = l.GetComponentInChildren<BulletHeal>();
            if (miss)
            {
                // The marker is created at the origin, moved next to the target and destroyed
                // after 2 s; binding the beam to it makes a miss end beside the target rather than
                // on it.
                GameObject endLaser = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/EndLaser"), Vector3.zero, Quaternion.identity);
                endLaser.transform.position = targetItem.View.transform.position + secondPhase.GetTargetOffset();
                endLaser.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
                Bheal.Init(endLaser, trans.GetObj(), 1, 2f);
            }
            else
            {
                Bheal.Init(targetItem.View, trans.GetObj(), 1, 2f);
            }
            l.transform.SetParent(trans.GetObj().transform);

        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.C_GravityLaser)
        {

            // The Gravity laser passes 1.5 as the third BulletHeal Init argument, where Shadow and
            // Wave pass 1.
            GameObject l = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Beam_pre4_2_1KR"), trans.GetPos(), trans.GetRot());
            var Bheal = l.GetComponentInChildren<BulletHeal>();
            if (miss)
            {
                GameObject endLaser = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/EndLaser"), Vector3.zero, Quaternion.identity);
                endLaser.transform.position = targetItem.View.transform.position + secondPhase.GetTargetOffset();
                endLaser.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
                Bheal.Init(endLaser, trans.GetObj(), 1.5f, 2f);
            }
            else
            {
                Bheal.Init(targetItem.View, trans.GetObj(), 1.5f, 2f);
            }
            l.transform.SetParent(trans.GetObj().transform);
        } else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.C_WaveLaser)
		{

            GameObject l = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Beam_pre4_2_1AR"), trans.GetPos(), trans.GetRot());
            var Bheal = l.GetComponentInChildren<BulletHeal>();
            if (miss)
            {
                GameObject endLaser = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/EndLaser"), Vector3.zero, Quaternion.identity);
                endLaser.transform.position = targetItem.View.transform.position + secondPhase.GetTargetOffset();
                endLaser.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
                Bheal.Init(endLaser, trans.GetObj(), 1, 2f);
            }
            else
            {
                Bheal.Init(targetItem.View, trans.GetObj(), 1, 2f);
            }
            l.transform.SetParent(trans.GetObj().transform);
        }

        return effectInstance;
    }

    /// <summary>
    /// Second stage of CryptoSkill1, started 0.4 s after the laser. After the wait, it checks
    /// baseClass and secondPhase with Unity's == null, which is also true for destroyed objects, so
    /// a caster or laser destroyed in the meantime gets no beam. The workshop picks the beam
    /// prefab, and trans supplies the pose from firing time.
    /// </summary>
    static IEnumerator CryptoSkill1Timed(float timer, BaseSpaceObject baseClass, bool isMissed, TransUnion trans, Item _item, LaserPhase secondPhase)
    {
        yield return new WaitForSeconds(timer);
        if (baseClass != null && secondPhase != null)
        {
            string path = string.Empty;
            if (baseClass.GetWorkshop() == Common.Workshop.C_WaveLaser)
            {
                path = "Effects/Beam_pre4_1AR";
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.C_GravityLaser)
            {
                path = "Effects/Beam_pre4_1KR";
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.C_ShadowLaser)
            {
                path = "Effects/Beam_pre4_1DN";
            }

            GameObject effectInstance2 = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

            var secondPhaseB = effectInstance2.GetComponentInChildren<BulletHeal>();
            if (isMissed)
            {
                // On a miss, the marker is placed only when the target and its View still exist
                // after the delay.
                if (_item != null && _item.View && secondPhase != null)
                {
                    GameObject missEnd = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/EndLaser"), Vector3.zero, Quaternion.identity);
                    missEnd.transform.position = _item.View.transform.position + secondPhase.GetTargetOffset();
                    missEnd.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
                    secondPhaseB.Init(missEnd, trans.GetObj(), 1, 2f);
                }

            }
            else
            {
                secondPhaseB.Init(_item.View, trans.GetObj(), 1, 2f);
            }
            effectInstance2.transform.SetParent(trans.GetObj().transform);
        }

    }

    /// <summary>
    /// Criptizoids' single-shot laser. For every workshop except C_LaserEmpire, a follow-up beam is
    /// scheduled 0.4 s later and told whether the shot missed (the negation of isHitted).
    /// </summary>
    static object CryptoSkill1(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        LaserPhase secondPhase = effectInstance.GetComponentInChildren<LaserPhase>();

        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"));
        secondPhase.Init((FireShotEventInfo)skillProperties, 4f, 0.4f, 0.75f, effectInstance.GetChildrenWithName("GameObject 1"), BulletType.gravi, -1f);
        secondPhase.SetVelValue(new MyTools.ValueByTwoPoint(0, 5f, 0.25f, MyTools.ValueByTwoPoint.Type.linear, 0));
        secondPhase.SetTarget(targetObj);
        secondPhase.StartPhase();
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        effectInstance.transform.parent = trans.GetObj().transform;
        if (baseClass != null && baseClass.GetWorkshop() != Common.Workshop.C_LaserEmpire)
        {
            baseClass.StartCoroutine(CryptoSkill1Timed(0.4f, baseClass, !((FireShotEventInfo)skillProperties).isHitted, trans, targetItem, secondPhase));
        }

        return effectInstance;
    }

    /// <summary>
    /// Second stage of CryptoSkill6, with the same structure as CryptoSkill1Timed but the
    /// "Beam_pre4_2" prefab family.
    /// </summary>
    static IEnumerator CryptoSkill6Timed(float timer, BaseSpaceObject baseClass, bool isMissed, TransUnion trans, Item _item, LaserPhase secondPhase)
    {
        yield return new WaitForSeconds(timer);
        if (baseClass != null && secondPhase != null)
        {
            string path = string.Empty;
            if (baseClass.GetWorkshop() == Common.Workshop.C_WaveLaser)
            {
                path = "Effects/Beam_pre4_2YS";
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.C_GravityLaser)
            {
                path = "Effects/Beam_pre4_2KR";
            }
            else if (baseClass.GetWorkshop() == Common.Workshop.C_ShadowLaser)
            {
                path = "Effects/Beam_pre4_2DN";
            }

            GameObject effectInstance2 = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

            var secondPhaseB = effectInstance2.GetComponentInChildren<BulletHeal>();
            if (isMissed)
            {
                GameObject missEnd = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/EndLaser"), Vector3.zero, Quaternion.identity);
                missEnd.transform.position = _item.View.transform.position + secondPhase.GetTargetOffset();
                missEnd.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(2);
                secondPhaseB.Init(missEnd, trans.GetObj(), 1, 2f);
            }
            else
            {
                secondPhaseB.Init(_item.View, trans.GetObj(), 1, 2f);
            }
            effectInstance2.transform.SetParent(trans.GetObj().transform);
        }

    }

    /// <summary>
    /// Criptizoids' heavy laser for Skill45 and Skill55. It has the same delayed follow-up beam as
    /// CryptoSkill1, using the CryptoSkill6Timed prefabs.
    /// </summary>
    static object CryptoSkill6(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        LaserPhase secondPhase = effectInstance.GetComponentInChildren<LaserPhase>();
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"));
        secondPhase.Init((FireShotEventInfo)skillProperties, 4f, 0.7f, 3f, effectInstance.GetChildrenWithName("GameObject 1"), BulletType.gravi_big, -1f);
        secondPhase.SetTarget(targetObj);
        secondPhase.SetVelValue(new MyTools.ValueByTwoPoint(0, 5f, 0.1f, MyTools.ValueByTwoPoint.Type.linear, 0));
        secondPhase.StartPhase();
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        effectInstance.transform.parent = trans.GetObj().transform;

        if (baseClass != null && baseClass.GetWorkshop() != Common.Workshop.C_LaserEmpire)
        {
            baseClass.StartCoroutine(CryptoSkill6Timed(0.4f, baseClass, !((FireShotEventInfo)skillProperties).isHitted, trans, targetItem, secondPhase));
        }
        return effectInstance;
    }

    /// <summary>
    /// Criptizoids' part of Skill32: one laser built from a SkillUseEventInfo, with the prefab
    /// chosen by data.id and P_X2 passed as the last Init argument. It is started and then
    /// deactivated, so Skill32's coroutine decides when it shows.
    /// </summary>
    static object CryptoSkill6_1(Item item, object skillProperties)
    {
        Item targetItem = null;
        string targetId = ((SkillUseEventInfo)skillProperties).targetID;
        byte targetType = ((SkillUseEventInfo)skillProperties).targetType;
        if (!CheckIfSkillIsSuccess(targetType, targetId, out targetItem)) return null;

        float val = ((SkillUseEventInfo)skillProperties).GetInfoValue(ServerClientCommon.SPC.P_X2);

        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        GameObject targetObj = targetItem.View;


        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        string path = GetPrefabPath(((SkillUseEventInfo)skillProperties).data.id, item.Race);
        var effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        LaserPhase secondPhase = effectInstance.GetComponentInChildren<LaserPhase>();
        secondPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"));
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }
        secondPhase.Init(null, 8f, 0.7f, 6.3f, effectInstance.GetChildrenWithName("GameObject 1"), BulletType.gravi_big, val);
        secondPhase.SetTarget(targetObj);
        secondPhase.SetVelValue(new MyTools.ValueByTwoPoint(0, 5f, 0.05f, MyTools.ValueByTwoPoint.Type.linear, 0));
        secondPhase.StartPhase();
        effectInstance.transform.parent = trans.GetObj().transform;
        effectInstance.SetActive(false);
        return effectInstance;

    }

    /// <summary>
    /// Borguzands' heavy shot. The workshop adds a suffix to the prefab path: "_1" for
    /// B_LightningMaster, "_2" for B_GroundEngineer, "_3" for B_EthernetEng, and none for others. A
    /// "Beam_pre7" muzzle effect is parented to the fire object for 4 s before the projectile is
    /// created.
    /// </summary>
    static object BorgSkill6(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        GameObject targetObj = targetItem.View;
        TransUnion trans = GetFireTransform(item, targetObj.transform.position);

        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();
        if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_LightningMaster)
        {
            path += "_1";
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_GroundEngineer)
        {
            path += "_2";
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_EthernetEng)
        {
            path += "_3";
        }

        GameObject l = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Beam_pre7"), trans.GetPos(), trans.GetRot());
        l.transform.parent = trans.GetObj().transform;
        l.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(4);

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BulletHeal2 secondPhase = effectInstance.GetComponentInChildren<BulletHeal2>();


        secondPhase.Init(targetItem.View, trans.GetObj(), 0.2f, 2f, 1f);
        secondPhase.InitDmg((FireShotEventInfo)skillProperties, -1f, BulletType.poison2);

        secondPhase.SetStackParts();
        effectInstance.transform.SetParent(trans.GetObj().transform);
        return effectInstance;
    }

    static object BorgSkill5(Item item, object skillProperties)
    {
        float perc = item.Game.Avatar.GetMaxHealth() * 10f / 100f;
        SkillHealSelf(item, perc);
        return null;
    }

    /// <summary>
    /// Borguzands' volley, used where other races use HumanSkill2 or CryptoSkill2. It has the same
    /// muzzle effect as BorgSkill6. The workshop sets the BulletHeal2 type (LightningMaster 3,
    /// GroundEngineer 1, EthernetEng 2), and GroundEngineer lowers the last Init argument, held in
    /// speed, from 0.25 to 0.1.
    /// </summary>
    static object BorgSkill2(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        GameObject targetObj = targetItem.View;
        TransUnion trans = GetFireTransform(item, targetObj.transform.position);

        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);

        GameObject l = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/Beam_pre7"), trans.GetPos(), trans.GetRot());
        l.transform.parent = trans.GetObj().transform;
        l.AddComponent<TimedObjectDestructorManual>().DestroyWithDelay(4);

        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BulletHeal2 secondPhase = effectInstance.GetComponentInChildren<BulletHeal2>();
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        float speed = 0.25f;
        if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_LightningMaster)
        {
            secondPhase.SetType(3);
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_GroundEngineer)
        {
            secondPhase.SetType(1);
            speed = 0.1f;
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_EthernetEng)
        {
            secondPhase.SetType(2);
        }


        secondPhase.Init(targetItem.View, trans.GetObj(), 0.2f, 1f, speed);
        secondPhase.InitDmg((FireShotEventInfo)skillProperties, -1f, BulletType.poison2);

        effectInstance.transform.SetParent(trans.GetObj().transform);
        return effectInstance;
    }
    /// <summary>
    /// Borguzands' single shot: a two-phase projectile with bullet type poison whose first-phase
    /// effect is re-parented to the fire object. GroundEngineer and EthernetEng add "skill_med_1"
    /// or "skill_med_2" under the second phase, and skill_med_1 is turned 90° around its local X
    /// axis.
    /// </summary>
    static object BorgSkill1(Item item, object skillProperties)
    {
        Item targetItem = null;
        if (!ParseSkillParam((FireShotEventInfo)skillProperties, out targetItem)) return null;

        GameObject targetObj = targetItem.View;
        TransUnion trans = GetFireTransform(item, targetObj.transform.position);
        BaseSpaceObject baseClass = item.View.GetComponent<BaseSpaceObject>();

        string path = GetPrefabPath(((FireShotEventInfo)skillProperties).skillID, item.Race);
        GameObject effectInstance = GameObject.Instantiate(NRes.Get.prefabsEffects.Get(path), trans.GetPos(), trans.GetRot()) as GameObject;

        BulletSecondPhase secondPhase = effectInstance.GetComponentInChildren<BulletSecondPhase>();
        secondPhase.Init((FireShotEventInfo)skillProperties);
        if (!item.IsMine && !targetItem.IsMine)
        {
            secondPhase.HideDmgMsg();
        }

        BulletFirstPhase firstPhase = effectInstance.GetComponentInChildren<BulletFirstPhase>();
        firstPhase.SetBulletType(BulletType.poison);
        firstPhase.SetEffect(effectInstance.GetChildrenWithName("BulletFirstPhase"), false);
        firstPhase.StartPhase(0.2f, secondPhase, 2.5f, targetObj);
        firstPhase.GetEffect().transform.parent = trans.GetObj().transform;

        if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_LightningMaster)
        {
            path += "_1";
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_GroundEngineer)
        {
            GameObject firstPhase2 = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillBullets/Borguzands/skill_med_1"), effectInstance.transform.position, effectInstance.transform.rotation);
            firstPhase2.transform.parent = secondPhase.gameObject.transform;
            firstPhase2.transform.Rotate(new Vector3(1, 0, 0), 90f, Space.Self);
        }
        else if (baseClass != null && baseClass.GetWorkshop() == Common.Workshop.B_EthernetEng)
        {
            GameObject firstPhase2 = (GameObject)GameObject.Instantiate(Game.Space.Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillBullets/Borguzands/skill_med_2"), effectInstance.transform.position, effectInstance.transform.rotation);
            firstPhase2.transform.parent = secondPhase.gameObject.transform;
        }
        return effectInstance;

    }

    /// <summary>
    /// Reads the target id and type from a shot event and resolves them through
    /// CheckIfSkillIsSuccess. Returns true only when the target exists and has a View.
    /// </summary>
    static bool ParseSkillParam(FireShotEventInfo skillProperties, out Item targetItem)
    {
        string targetId = skillProperties.targetID;
        byte targetType = skillProperties.targetType;

        bool itemExist = CheckIfSkillIsSuccess(targetType, targetId, out targetItem);
        return itemExist;
    }

    /// <summary>
    /// Resolves the target through TryGetItem on G.Game. Logs an error and returns false when the
    /// item is unknown, or when its View is null or destroyed (Unity's implicit bool conversion on
    /// objects).
    /// </summary>
    static bool CheckIfSkillIsSuccess(byte targetType, string targetId, out Item targetItem)
    {
        if (!G.Game.TryGetItem(targetType, targetId, out targetItem))
        {
            Debug.LogError("skill target item not founded");
            return false;
        }
        if (!targetItem.View)
        {
            Debug.LogError("skill target item don't have view");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Public category lookup that builds the tables through Get on first use. An unknown id gives
    /// SkillType.None.
    /// </summary>
    public static SkillType GetSkillType(int id)
    {
        Get();

        SkillType t = SkillType.None;
        if (SkillSeparateListByWeapon.ContainsKey(id)) t = SkillSeparateListByWeapon[id];

        return t;
    }

    /// <summary>
    /// Builds both static tables once. Each null check returns early when that race table already
    /// exists, so a second call adds nothing; without them the Add calls below would throw on
    /// duplicate keys. All three blocks register the same 107 ids in the same order. Only indices
    /// 0, 1, 2, 8, 11, 52, 67, 69 and 70 point at race-specific methods; the rest are shared Skill
    /// methods that branch on item.Race themselves.
    /// </summary>
    void BuildSkillList()
    {
        // BuildSkillSeparate runs first and has its own guard, so the category map is filled even
        // when the handler tables already exist.
        BuildSkillSeparate();
        if (_RacesDelegates[(int)Common.Race.Humans] == null)
        {
            _RacesDelegates[(int)Common.Race.Humans] = new Dictionary<int, _delegate>();
        }
        else return;
        if (_RacesDelegates[1] == null)
        {
            _RacesDelegates[1] = new Dictionary<int, _delegate>();
        }
        else return;
        if (_RacesDelegates[2] == null)
        {
            _RacesDelegates[2] = new Dictionary<int, _delegate>();
        }
        else return;

        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[0].FromHex(), HumanSkill1);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[1].FromHex(), HumanSkill2);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[2].FromHex(), HumanSkill5);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[3].FromHex(), Skill6);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[4].FromHex(), Skill7);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[5].FromHex(), Skill8);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[6].FromHex(), Skill9);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[7].FromHex(), Skill10);

        // Index 8 is the "FFFFFFFF" entry UseSkill falls back to. Each race maps it to its basic
        // single shot: HumanSkill1, CryptoSkill1 or BorgSkill1.
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[8].FromHex(), HumanSkill1);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[9].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[10].FromHex(), Skill12);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[11].FromHex(), HumanSkill6);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[12].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[13].FromHex(), Skill14);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[14].FromHex(), Skill15);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[15].FromHex(), Skill18);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[16].FromHex(), Skill19);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[17].FromHex(), Skill20);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[18].FromHex(), Skill21);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[19].FromHex(), Skill22);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[20].FromHex(), Skill23);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[21].FromHex(), Skill10);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[22].FromHex(), Skill24);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[23].FromHex(), Skill25);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[24].FromHex(), Skill27);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[25].FromHex(), Skill19);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[26].FromHex(), Skill8);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[27].FromHex(), Skill29);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[28].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[29].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[30].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[31].FromHex(), Skill31);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[32].FromHex(), Skill32);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[33].FromHex(), Skill33);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[34].FromHex(), Skill34);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[35].FromHex(), Skill35);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[36].FromHex(), Skill36);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[37].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[38].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[39].FromHex(), Skill18);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[40].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[41].FromHex(), Skill37);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[42].FromHex(), Skill38);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[43].FromHex(), Skill45);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[44].FromHex(), Skill39);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[45].FromHex(), Skill40);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[46].FromHex(), Skill41);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[47].FromHex(), Skill42);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[48].FromHex(), Skill43);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[49].FromHex(), Skill44);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[50].FromHex(), Skill19);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[51].FromHex(), Skill46);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[52].FromHex(), HumanSkill2);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[53].FromHex(), Skill38);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[54].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[55].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[56].FromHex(), Skill47);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[57].FromHex(), Skill47);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[58].FromHex(), Skill48);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[59].FromHex(), Skill49);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[60].FromHex(), Skill50);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[61].FromHex(), Skill51);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[62].FromHex(), Skill43);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[63].FromHex(), Skill47);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[64].FromHex(), Skill52);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[65].FromHex(), Skill53);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[66].FromHex(), Skill54);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[67].FromHex(), HumanSkill2);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[68].FromHex(), Skill38);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[69].FromHex(), HumanSkill2);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[70].FromHex(), HumanSkill2);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[71].FromHex(), Skill45);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[72].FromHex(), Skill11);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[73].FromHex(), Skill8);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[74].FromHex(), Skill55);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[75].FromHex(), Skill56);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[76].FromHex(), Skill57);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[77].FromHex(), Skill43);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[78].FromHex(), Skill58);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[79].FromHex(), Skill59);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[80].FromHex(), Skill60);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[81].FromHex(), Skill61);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[82].FromHex(), Skill62);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[83].FromHex(), Skill63);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[84].FromHex(), Skill10);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[85].FromHex(), Skill64);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[86].FromHex(), Skill38);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[87].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[88].FromHex(), Skill65);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[89].FromHex(), Skill30);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[90].FromHex(), Skill8);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[91].FromHex(), Skill66);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[92].FromHex(), Skill67);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[93].FromHex(), Skill68);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[94].FromHex(), Skill69);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[95].FromHex(), Skill70);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[96].FromHex(), Skill71);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[97].FromHex(), Skill55);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[98].FromHex(), Skill72);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[99].FromHex(), Skill73);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[100].FromHex(), Skill74);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[101].FromHex(), Skill75);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[102].FromHex(), Skill8);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[103].FromHex(), Skill7);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[104].FromHex(), Skill76);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[105].FromHex(), Skill77);
        _RacesDelegates[(int)Common.Race.Humans].Add(SkillsIds[106].FromHex(), Skill78);

        // Slot 1 is the table GetSkillDelegates returns for Race.Criptizoids.
        _RacesDelegates[1].Add(SkillsIds[0].FromHex(), CryptoSkill1);
        _RacesDelegates[1].Add(SkillsIds[1].FromHex(), CryptoSkill2);
        _RacesDelegates[1].Add(SkillsIds[2].FromHex(), CryptoSkill5);
        _RacesDelegates[1].Add(SkillsIds[3].FromHex(), Skill6);
        _RacesDelegates[1].Add(SkillsIds[4].FromHex(), Skill7);
        _RacesDelegates[1].Add(SkillsIds[5].FromHex(), Skill8);
        _RacesDelegates[1].Add(SkillsIds[6].FromHex(), Skill9);
        _RacesDelegates[1].Add(SkillsIds[7].FromHex(), Skill10);
        
        _RacesDelegates[1].Add(SkillsIds[8].FromHex(), CryptoSkill1);
        _RacesDelegates[1].Add(SkillsIds[9].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[10].FromHex(), Skill12);
        _RacesDelegates[1].Add(SkillsIds[11].FromHex(), CryptoSkill6);
        _RacesDelegates[1].Add(SkillsIds[12].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[13].FromHex(), Skill14);
        _RacesDelegates[1].Add(SkillsIds[14].FromHex(), Skill15);
        _RacesDelegates[1].Add(SkillsIds[15].FromHex(), Skill18);
        _RacesDelegates[1].Add(SkillsIds[16].FromHex(), Skill19);
        _RacesDelegates[1].Add(SkillsIds[17].FromHex(), Skill20);
        _RacesDelegates[1].Add(SkillsIds[18].FromHex(), Skill21);
        _RacesDelegates[1].Add(SkillsIds[19].FromHex(), Skill22);
        _RacesDelegates[1].Add(SkillsIds[20].FromHex(), Skill23);
        _RacesDelegates[1].Add(SkillsIds[21].FromHex(), Skill10);
        _RacesDelegates[1].Add(SkillsIds[22].FromHex(), Skill24);
        _RacesDelegates[1].Add(SkillsIds[23].FromHex(), Skill25);
        _RacesDelegates[1].Add(SkillsIds[24].FromHex(), Skill27);
        _RacesDelegates[1].Add(SkillsIds[25].FromHex(), Skill19);
        _RacesDelegates[1].Add(SkillsIds[26].FromHex(), Skill8);
        _RacesDelegates[1].Add(SkillsIds[27].FromHex(), Skill29);
        _RacesDelegates[1].Add(SkillsIds[28].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[29].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[30].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[31].FromHex(), Skill31);
        _RacesDelegates[1].Add(SkillsIds[32].FromHex(), Skill32);
        _RacesDelegates[1].Add(SkillsIds[33].FromHex(), Skill33);
        _RacesDelegates[1].Add(SkillsIds[34].FromHex(), Skill34);
        _RacesDelegates[1].Add(SkillsIds[35].FromHex(), Skill35);
        _RacesDelegates[1].Add(SkillsIds[36].FromHex(), Skill36);
        _RacesDelegates[1].Add(SkillsIds[37].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[38].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[39].FromHex(), Skill18);
        _RacesDelegates[1].Add(SkillsIds[40].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[41].FromHex(), Skill37);
        _RacesDelegates[1].Add(SkillsIds[42].FromHex(), Skill38);
        _RacesDelegates[1].Add(SkillsIds[43].FromHex(), Skill45);
        _RacesDelegates[1].Add(SkillsIds[44].FromHex(), Skill39);
        _RacesDelegates[1].Add(SkillsIds[45].FromHex(), Skill40);
        _RacesDelegates[1].Add(SkillsIds[46].FromHex(), Skill41);
        _RacesDelegates[1].Add(SkillsIds[47].FromHex(), Skill42);
        _RacesDelegates[1].Add(SkillsIds[48].FromHex(), Skill43);
        _RacesDelegates[1].Add(SkillsIds[49].FromHex(), Skill44);
        _RacesDelegates[1].Add(SkillsIds[50].FromHex(), Skill19);
        _RacesDelegates[1].Add(SkillsIds[51].FromHex(), Skill46);
        _RacesDelegates[1].Add(SkillsIds[52].FromHex(), CryptoSkill2);
        _RacesDelegates[1].Add(SkillsIds[53].FromHex(), Skill38);
        _RacesDelegates[1].Add(SkillsIds[54].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[55].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[56].FromHex(), Skill47);
        _RacesDelegates[1].Add(SkillsIds[57].FromHex(), Skill47);
        _RacesDelegates[1].Add(SkillsIds[58].FromHex(), Skill48);
        _RacesDelegates[1].Add(SkillsIds[59].FromHex(), Skill49);
        _RacesDelegates[1].Add(SkillsIds[60].FromHex(), Skill50);
        _RacesDelegates[1].Add(SkillsIds[61].FromHex(), Skill51);
        _RacesDelegates[1].Add(SkillsIds[62].FromHex(), Skill43);
        _RacesDelegates[1].Add(SkillsIds[63].FromHex(), Skill47);
        _RacesDelegates[1].Add(SkillsIds[64].FromHex(), Skill52);
        _RacesDelegates[1].Add(SkillsIds[65].FromHex(), Skill53);
        _RacesDelegates[1].Add(SkillsIds[66].FromHex(), Skill54);
        _RacesDelegates[1].Add(SkillsIds[67].FromHex(), CryptoSkill2);
        _RacesDelegates[1].Add(SkillsIds[68].FromHex(), Skill38);
        _RacesDelegates[1].Add(SkillsIds[69].FromHex(), CryptoSkill2);
        _RacesDelegates[1].Add(SkillsIds[70].FromHex(), CryptoSkill2);
        _RacesDelegates[1].Add(SkillsIds[71].FromHex(), Skill45);
        _RacesDelegates[1].Add(SkillsIds[72].FromHex(), Skill11);
        _RacesDelegates[1].Add(SkillsIds[73].FromHex(), Skill8);
        _RacesDelegates[1].Add(SkillsIds[74].FromHex(), Skill55);
        _RacesDelegates[1].Add(SkillsIds[75].FromHex(), Skill56);
        _RacesDelegates[1].Add(SkillsIds[76].FromHex(), Skill57);
        _RacesDelegates[1].Add(SkillsIds[77].FromHex(), Skill43);
        _RacesDelegates[1].Add(SkillsIds[78].FromHex(), Skill58);
        _RacesDelegates[1].Add(SkillsIds[79].FromHex(), Skill59);
        _RacesDelegates[1].Add(SkillsIds[80].FromHex(), Skill60);
        _RacesDelegates[1].Add(SkillsIds[81].FromHex(), Skill61);
        _RacesDelegates[1].Add(SkillsIds[82].FromHex(), Skill62);
        _RacesDelegates[1].Add(SkillsIds[83].FromHex(), Skill63);
        _RacesDelegates[1].Add(SkillsIds[84].FromHex(), Skill10);
        _RacesDelegates[1].Add(SkillsIds[85].FromHex(), Skill64);
        _RacesDelegates[1].Add(SkillsIds[86].FromHex(), Skill38);
        _RacesDelegates[1].Add(SkillsIds[87].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[88].FromHex(), Skill65);
        _RacesDelegates[1].Add(SkillsIds[89].FromHex(), Skill30);
        _RacesDelegates[1].Add(SkillsIds[90].FromHex(), Skill8);
        _RacesDelegates[1].Add(SkillsIds[91].FromHex(), Skill66);
        _RacesDelegates[1].Add(SkillsIds[92].FromHex(), Skill67);
        _RacesDelegates[1].Add(SkillsIds[93].FromHex(), Skill68);
        _RacesDelegates[1].Add(SkillsIds[94].FromHex(), Skill69);
        _RacesDelegates[1].Add(SkillsIds[95].FromHex(), Skill70);
        _RacesDelegates[1].Add(SkillsIds[96].FromHex(), Skill71);
        _RacesDelegates[1].Add(SkillsIds[97].FromHex(), Skill55);
        _RacesDelegates[1].Add(SkillsIds[98].FromHex(), Skill72);
        _RacesDelegates[1].Add(SkillsIds[99].FromHex(), Skill73);
        _RacesDelegates[1].Add(SkillsIds[100].FromHex(), Skill74);
        _RacesDelegates[1].Add(SkillsIds[101].FromHex(), Skill75);
        _RacesDelegates[1].Add(SkillsIds[102].FromHex(), Skill8);
        _RacesDelegates[1].Add(SkillsIds[103].FromHex(), Skill7);
        _RacesDelegates[1].Add(SkillsIds[104].FromHex(), Skill76);
        _RacesDelegates[1].Add(SkillsIds[105].FromHex(), Skill77);
        _RacesDelegates[1].Add(SkillsIds[106].FromHex(), Skill78);

        // Slot 2 is the table GetSkillDelegates returns for Race.Borguzands.
        _RacesDelegates[2].Add(SkillsIds[0].FromHex(), BorgSkill1);
        _RacesDelegates[2].Add(SkillsIds[1].FromHex(), BorgSkill2);
        _RacesDelegates[2].Add(SkillsIds[2].FromHex(), BorgSkill5);
        _RacesDelegates[2].Add(SkillsIds[3].FromHex(), Skill6);
        _RacesDelegates[2].Add(SkillsIds[4].FromHex(), Skill7);
        _RacesDelegates[2].Add(SkillsIds[5].FromHex(), Skill8);
        _RacesDelegates[2].Add(SkillsIds[6].FromHex(), Skill9);
        _RacesDelegates[2].Add(SkillsIds[7].FromHex(), Skill10);

        _RacesDelegates[2].Add(SkillsIds[8].FromHex(), BorgSkill1);
        _RacesDelegates[2].Add(SkillsIds[9].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[10].FromHex(), Skill12);
        _RacesDelegates[2].Add(SkillsIds[11].FromHex(), BorgSkill6);
        _RacesDelegates[2].Add(SkillsIds[12].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[13].FromHex(), Skill14);
        _RacesDelegates[2].Add(SkillsIds[14].FromHex(), Skill15);
        _RacesDelegates[2].Add(SkillsIds[15].FromHex(), Skill18);
        _RacesDelegates[2].Add(SkillsIds[16].FromHex(), Skill19);
        _RacesDelegates[2].Add(SkillsIds[17].FromHex(), Skill20);
        _RacesDelegates[2].Add(SkillsIds[18].FromHex(), Skill21);
        _RacesDelegates[2].Add(SkillsIds[19].FromHex(), Skill22);
        _RacesDelegates[2].Add(SkillsIds[20].FromHex(), Skill23);
        _RacesDelegates[2].Add(SkillsIds[21].FromHex(), Skill10);
        _RacesDelegates[2].Add(SkillsIds[22].FromHex(), Skill24);
        _RacesDelegates[2].Add(SkillsIds[23].FromHex(), Skill25);
        _RacesDelegates[2].Add(SkillsIds[24].FromHex(), Skill27);
        _RacesDelegates[2].Add(SkillsIds[25].FromHex(), Skill19);
        _RacesDelegates[2].Add(SkillsIds[26].FromHex(), Skill8);
        _RacesDelegates[2].Add(SkillsIds[27].FromHex(), Skill29);
        _RacesDelegates[2].Add(SkillsIds[28].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[29].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[30].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[31].FromHex(), Skill31);
        _RacesDelegates[2].Add(SkillsIds[32].FromHex(), Skill32);
        _RacesDelegates[2].Add(SkillsIds[33].FromHex(), Skill33);
        _RacesDelegates[2].Add(SkillsIds[34].FromHex(), Skill34);
        _RacesDelegates[2].Add(SkillsIds[35].FromHex(), Skill35);
        _RacesDelegates[2].Add(SkillsIds[36].FromHex(), Skill36);
        _RacesDelegates[2].Add(SkillsIds[37].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[38].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[39].FromHex(), Skill18);
        _RacesDelegates[2].Add(SkillsIds[40].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[41].FromHex(), Skill37);
        _RacesDelegates[2].Add(SkillsIds[42].FromHex(), Skill38);
        _RacesDelegates[2].Add(SkillsIds[43].FromHex(), Skill45);
        _RacesDelegates[2].Add(SkillsIds[44].FromHex(), Skill39);
        _RacesDelegates[2].Add(SkillsIds[45].FromHex(), Skill40);
        _RacesDelegates[2].Add(SkillsIds[46].FromHex(), Skill41);
        _RacesDelegates[2].Add(SkillsIds[47].FromHex(), Skill42);
        _RacesDelegates[2].Add(SkillsIds[48].FromHex(), Skill43);
        _RacesDelegates[2].Add(SkillsIds[49].FromHex(), Skill44);
        _RacesDelegates[2].Add(SkillsIds[50].FromHex(), Skill19);
        _RacesDelegates[2].Add(SkillsIds[51].FromHex(), Skill46);
        _RacesDelegates[2].Add(SkillsIds[52].FromHex(), BorgSkill2);
        _RacesDelegates[2].Add(SkillsIds[53].FromHex(), Skill38);
        _RacesDelegates[2].Add(SkillsIds[54].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[55].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[56].FromHex(), Skill47);
        _RacesDelegates[2].Add(SkillsIds[57].FromHex(), Skill47);
        _RacesDelegates[2].Add(SkillsIds[58].FromHex(), Skill48);
        _RacesDelegates[2].Add(SkillsIds[59].FromHex(), Skill49);
        _RacesDelegates[2].Add(SkillsIds[60].FromHex(), Skill50);
        _RacesDelegates[2].Add(SkillsIds[61].FromHex(), Skill51);
        _RacesDelegates[2].Add(SkillsIds[62].FromHex(), Skill43);
        _RacesDelegates[2].Add(SkillsIds[63].FromHex(), Skill47);
        _RacesDelegates[2].Add(SkillsIds[64].FromHex(), Skill52);
        _RacesDelegates[2].Add(SkillsIds[65].FromHex(), Skill53);
        _RacesDelegates[2].Add(SkillsIds[66].FromHex(), Skill54);
        _RacesDelegates[2].Add(SkillsIds[67].FromHex(), BorgSkill2);
        _RacesDelegates[2].Add(SkillsIds[68].FromHex(), Skill38);
        _RacesDelegates[2].Add(SkillsIds[69].FromHex(), BorgSkill2);
        _RacesDelegates[2].Add(SkillsIds[70].FromHex(), BorgSkill2);
        _RacesDelegates[2].Add(SkillsIds[71].FromHex(), Skill45);
        _RacesDelegates[2].Add(SkillsIds[72].FromHex(), Skill11);
        _RacesDelegates[2].Add(SkillsIds[73].FromHex(), Skill8);
        _RacesDelegates[2].Add(SkillsIds[74].FromHex(), Skill55);
        _RacesDelegates[2].Add(SkillsIds[75].FromHex(), Skill56);
        _RacesDelegates[2].Add(SkillsIds[76].FromHex(), Skill57);
        _RacesDelegates[2].Add(SkillsIds[77].FromHex(), Skill43);
        _RacesDelegates[2].Add(SkillsIds[78].FromHex(), Skill58);
        _RacesDelegates[2].Add(SkillsIds[79].FromHex(), Skill59);
        _RacesDelegates[2].Add(SkillsIds[80].FromHex(), Skill60);
        _RacesDelegates[2].Add(SkillsIds[81].FromHex(), Skill61);
        _RacesDelegates[2].Add(SkillsIds[82].FromHex(), Skill62);
        _RacesDelegates[2].Add(SkillsIds[83].FromHex(), Skill63);
        _RacesDelegates[2].Add(SkillsIds[84].FromHex(), Skill10);
        _RacesDelegates[2].Add(SkillsIds[85].FromHex(), Skill64);
        _RacesDelegates[2].Add(SkillsIds[86].FromHex(), Skill38);
        _RacesDelegates[2].Add(SkillsIds[87].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[88].FromHex(), Skill65);
        _RacesDelegates[2].Add(SkillsIds[89].FromHex(), Skill30);
        _RacesDelegates[2].Add(SkillsIds[90].FromHex(), Skill8);
        _RacesDelegates[2].Add(SkillsIds[91].FromHex(), Skill66);
        _RacesDelegates[2].Add(SkillsIds[92].FromHex(), Skill67);
        _RacesDelegates[2].Add(SkillsIds[93].FromHex(), Skill68);
        _RacesDelegates[2].Add(SkillsIds[94].FromHex(), Skill69);
        _RacesDelegates[2].Add(SkillsIds[95].FromHex(), Skill70);
        _RacesDelegates[2].Add(SkillsIds[96].FromHex(), Skill71);
        _RacesDelegates[2].Add(SkillsIds[97].FromHex(), Skill55);
        _RacesDelegates[2].Add(SkillsIds[98].FromHex(), Skill72);
        _RacesDelegates[2].Add(SkillsIds[99].FromHex(), Skill73);
        _RacesDelegates[2].Add(SkillsIds[100].FromHex(), Skill74);
        _RacesDelegates[2].Add(SkillsIds[101].FromHex(), Skill75);
        _RacesDelegates[2].Add(SkillsIds[102].FromHex(), Skill8);
        _RacesDelegates[2].Add(SkillsIds[103].FromHex(), Skill7);
        _RacesDelegates[2].Add(SkillsIds[104].FromHex(), Skill76);
        _RacesDelegates[2].Add(SkillsIds[105].FromHex(), Skill77);
        _RacesDelegates[2].Add(SkillsIds[106].FromHex(), Skill78);
    }

    /// <summary>
    /// Entry point for a skill event. The id is _skillId when that is not -1. Otherwise it is
    /// data.id of a SkillUseEventInfo, skillID of a FireShotEventInfo, or, for any other object,
    /// skillID after a cast to HealShotEventInfo, which throws InvalidCastException for other
    /// types. The handler is looked up in the caster's race table and run immediately, and its
    /// return value is dropped.
    /// </summary>
    public static void UseSkill(object skillProperties, Item item, int _skillId = -1)
    {
        int skillId;
        if (_skillId != -1) skillId = _skillId;
        else if (skillProperties is SkillUseEventInfo) skillId = ((SkillUseEventInfo)skillProperties).data.id;
        else if (skillProperties is FireShotEventInfo) skillId = ((FireShotEventInfo)skillProperties).skillID;
        else skillId = ((HealShotEventInfo)skillProperties).skillID;

        _delegate d = GetSkillDelegate(item.Race, skillId);
        Debug.LogFormat("Skill used = {0}", skillId.ToString("X8"));
        // An id with no handler is replaced by the "FFFFFFFF" entry, which every race maps to its
        // basic single shot. The event is passed on unchanged, so the fallback handler still casts
        // it to FireShotEventInfo.
        if (d == null)
        {
            d = GetSkillDelegate(item.Race, "FFFFFFFF".FromHex());
            Debug.LogFormat("Skill not found  {0}", skillId.ToString("X8"));

        }
        d(item, skillProperties);
    }

}
