/*
 * Spawns visual effect prefabs for skill buffs and debuffs on a game item's scene view. Every
 * static method here returns null for a null item. Otherwise it instantiates a prefab from the
 * NRes effects registry at the view's world position and rotation and parents it to the view so it
 * follows the ship. Some methods then turn or offset the effect by race, or initialise an effect
 * component found in the new hierarchy. The result is an effectContainer holding the instance and
 * that component (or null), returned as a plain object. The methods share no state; BuffShield
 * also registers its component on the view's BaseSpaceObject.
 */
using System;
using UnityEngine;
using Nebula.Mmo.Items;
using Game.Space;
using Common;
using Nebula.Mmo;
using Nebula.Mmo.Actions;

/// <summary>
/// 玩家技能BUFF列表
/// </summary>
public class PlayerSkillBuff
{
    /// <summary>
    /// Every member is static, so an instance carries no state and nothing needs to be constructed
    /// before the buff methods are called.
    /// </summary>
    public PlayerSkillBuff()
    {

    }

    /// <summary>
    /// Initialises the SpeedEffect found anywhere in the spawned hierarchy with the view as its
    /// target, then parents that component's transform, which may be a child rather than the root.
    /// </summary>
    public static System.Object BuffSpeedI(Item item)
    {
        // Only the item is checked; a non-null item is expected to have a View, which each method
        // dereferences directly.
        if (item == null)
            return null;

        // Spawning at the view's own position and rotation means that, once parented (world pose
        // kept), the effect sits at local position zero with identity local rotation unless a
        // later line changes it.
        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillSpeed"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        var com = obj.GetComponentInChildren<global::Nebula.Effects.SpeedEffect>();
        com.Init(1.0f, item.View, true);
        com.transform.parent = item.View.gameObject.transform;
        // Rotate uses local space by default, so 180 degrees about X reverses the effect's forward
        // and up axes relative to the ship.
        com.transform.Rotate(new Vector3(1f, 0, 0), 180);
        // Keeping the component alongside the root instance lets the caller reach the initialised
        // effect, not just the GameObject.
        return new effectContainer(obj, com);
    }

    public static System.Object BuffSpeedD(Item target)
    {
        if (target == null)
            return null;

        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDecreaseSpeed");
        GameObject x = GameObject.Instantiate(obj, target.View.transform.position, target.View.transform.rotation) as GameObject;
        x.transform.parent = target.View.transform;
        x.transform.Rotate(new Vector3(1f, 0, 0), 180);
        // All three listed races get the same local offset (0, 0, 5), i.e. five units along the
        // view's forward axis; any other race keeps the zero offset from spawning at the view's
        // pose.
        if (target.Race == Race.person)
        {
            x.transform.localPosition = new Vector3(0, 0, 5);
        }
        else if (target.Race == Race.merc)
        {
            x.transform.localPosition = new Vector3(0, 0, 5);
        }
        else if (target.Race == Race.thron)
        {
            x.transform.localPosition = new Vector3(0, 0, 5);
        }

        // The effect needs no component initialisation, so the container's second slot is null.
        return new effectContainer(x, null);
    }

    public static System.Object BuffResistD(Item target)
    {
        if (target == null)
            return null;

        var x = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillResistD"), target.View.transform.position, target.View.transform.rotation) as GameObject;
        x.transform.parent = target.View.transform;
        // Race holds one value, so at most one of these independent checks applies; for example
        // person gives (-0.5, 0, -1), half a unit left and one back in view space, merc goes two
        // units back, and other races stay at the view's origin.
        if (target.Race == Race.person)
        {
            x.transform.localPosition = new Vector3(-0.5f, 0, -1f);
        }
        if (target.Race == Race.merc)
        {
            x.transform.localPosition = new Vector3(-0.5f, 0, -2f);
        }

        return new effectContainer(x, null);
    }

    public static System.Object BuffResistBlock(Item target)
    {
        if (target == null)
            return null;

        // Plain spawn-and-attach with no offset or rotation, so the effect stays centred on the
        // view.
        var x = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillResistBlock"), target.View.transform.position, target.View.transform.rotation) as GameObject;
        x.transform.parent = target.View.transform;

        return new effectContainer(x, null);
    }

    public static System.Object BuffResistE(Item target)
    {
        if (target == null)
            return null;

        var x = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillResistE"), target.View.transform.position, target.View.transform.rotation) as GameObject;
        x.transform.parent = target.View.transform;

        // Uses the same per-race offsets as BuffResistD; races other than person and merc keep the
        // zero local offset.
        if (target.Race == Race.person)
        {
            x.transform.localPosition = new Vector3(-0.5f, 0, -1f);
        }
        if (target.Race == Race.merc)
        {
            x.transform.localPosition = new Vector3(-0.5f, 0, -2f);
        }


        return new effectContainer(x, null);
    }

    public static System.Object BuffDamageD(Item item)
    {
        if (item == null)
            return null;

        // The prefab is fetched first and then instantiated; the behaviour matches the
        // single-expression form used elsewhere.
        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDamageD");
        GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
        x.transform.parent = item.View.transform;

        return new effectContainer(x, null);
    }

    public static System.Object BuffDamageI(Item item)
    {
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillRage"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        // Shares the SkillRage prefab with BuffHealEncrease; the two differ only in the arguments
        // passed to RageEffect.Init, here red with false and 0.
        var com = obj.GetComponentInChildren<global::RageEffect>();
        com.Init(new Color(1.0f, 0.0f, 0.0f, 0.0f), "Effects/SkillRage", false, 0);
        com.transform.parent = item.View.gameObject.transform;

        return new effectContainer(obj, com);
    }

    /// <summary>
    /// After parenting, a +90 degree local turn about X points the effect's forward axis along the
    /// view's down axis.
    /// </summary>
    public static System.Object BuffRangeI(Item item)
    {
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillRangeE"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        obj.transform.parent = item.View.gameObject.transform;
        obj.transform.Rotate(new Vector3(1f, 0, 0), 90);

        return new effectContainer(obj, null);
    }

    // 暴击
    public static System.Object BuffCritI(Item item)
    {
        // Attaches the crit effect at the view's origin with no extra turn or offset.
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillCritI"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        obj.transform.parent = item.View.gameObject.transform;

        return new effectContainer(obj, null);
    }

    public static System.Object BuffCritChanceI(Item item)
    {
        // Same attach pattern as BuffCritI, using the crit-chance-increase prefab.
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillCritIChance"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        obj.transform.parent = item.View.gameObject.transform;

        return new effectContainer(obj, null);
    }

    public static System.Object BuffCritChanceD(Item item)
    {
        // Same attach pattern, using the crit-chance-decrease prefab.
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillCritDChance"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        obj.transform.parent = item.View.gameObject.transform;

        return new effectContainer(obj, null);
    }

    public static System.Object BuffShield(Item item)
    {
        if (item == null)
            return null
            ;
        GameObject viewItem = item.View;
        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillShield"), viewItem.transform.position, viewItem.transform.rotation) as GameObject;
        var com = obj.GetComponentInChildren<global::Nebula.Effects.ShieldEffect>();
        // Every race gets 10.0 as the first Init argument; person and thron share a bluish colour,
        // and every other race falls through to an orange tint.
        if (item.Race == Race.person)
            com.Init(10.0f, new Color(0.3f, 0.5f, 1.0f, 0.0f));
        else if (item.Race == Race.thron)
            com.Init(10.0f, new Color(0.3f, 0.5f, 1.0f, 0.0f));
        else
            com.Init(10.0f, new Color(1.0f, 0.5f, 0.3f, 0.0f));

        obj.transform.parent = viewItem.gameObject.transform;

        // The view must carry a BaseSpaceObject; the component is registered there under the key
        // "Shield", and the instance is given the same name.
        BaseSpaceObject baseItem = viewItem.GetComponent<BaseSpaceObject>();
        obj.name = "Shield";
        baseItem.AddSkillToList("Shield", com);

        // The container's component slot is left null; the ShieldEffect is reached through the
        // BaseSpaceObject skill list instead.
        return new effectContainer(obj, null);
    }

    public static System.Object BuffReloadD(Item item)
    {
        if (item == null)
            return null;

        // Parented at the view's origin like the other simple buffs.
        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillReloadD2");
        GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
        x.transform.parent = item.View.transform;

        return new effectContainer(x, null);
    }

    // 充能
    public static System.Object BuffReloadI(Item item)
    {
        if (item == null)
            return null;

        // Same attach pattern as BuffReloadD, with the reload-increase prefab.
        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillReloadI2");
        GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
        x.transform.parent = item.View.transform;

        return new effectContainer(x, null);
    }

    public static System.Object BuffDamageBlock(Item item)
    {
        if (item == null)
            return null;

        // Attaches at the view's origin with no rotation.
        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDamageBlock");
        GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
        x.transform.parent = item.View.transform;

        return new effectContainer(x, null);
    }

    public static System.Object BuffHealBlock(Item item)
    {
        if (item == null)
            return null;

        // Same attach pattern as BuffDamageBlock, with the heal-block prefab.
        var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealBlock");
        GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
        x.transform.parent = item.View.transform;

        return new effectContainer(x, null);
    }

	public static System.Object BuffDecreaseMaxHp(Item item)
	{
		if (item == null)
			return null;

        // Writes a fixed message at error level on every call, before any prefab is spawned.
        Debug.LogError("max hp dec");
		var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHpDecrease");
		GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
		x.transform.parent = item.View.transform;

		return new effectContainer(x, null);
	}

	public static System.Object BuffEncreaseMaxHp(Item item)
	{
		if (item == null)
			return null;

		// Same attach pattern as BuffDecreaseMaxHp, without the log line.
		var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHpEncrease");
		GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
		x.transform.parent = item.View.transform;

		return new effectContainer(x, null);
	}

	public static System.Object BuffDecreaseMaxMp(Item item)
	{
		if (item == null)
			return null;

		// Attaches the MP-decrease prefab at the view's origin.
		var obj = Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillMpDec");
		GameObject x = GameObject.Instantiate(obj, item.View.transform.position, item.View.transform.rotation) as GameObject;
		x.transform.parent = item.View.transform;

		return new effectContainer(x, null);
	}

    public static System.Object BuffHealEncrease(Item item)
    {
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillRage"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        var com = obj.GetComponentInChildren<global::RageEffect>();
        // Same prefab and component as BuffDamageI, but initialised green with true and 1.
        com.Init(new Color(0.0f, 1.0f, 0.0f, 0.0f), "Effects/SkillRage", true, 1);
        com.transform.parent = item.View.gameObject.transform;

        return new effectContainer(obj, com);
    }

    public static System.Object BuffHealMaxEncrease(Item item)
    {
        if (item == null)
            return null;

        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillHealI"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        // SetParent keeps the world pose by default, so this matches assigning transform.parent in
        // the other methods.
        obj.transform.SetParent(item.View.transform);

        return new effectContainer(obj, null);
    }

	public static System.Object BuffSpeedImun(Item item)
	{
		if (item == null)
			return null;

		// Attaches at the view's origin through SetParent, keeping the world pose.
		var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/Skill405"), item.View.transform.position, item.View.transform.rotation) as GameObject;
		obj.transform.SetParent(item.View.transform);

		return new effectContainer(obj, null);
	}

    public static System.Object BuffDroneHeal(Item item)
    {
        if (item == null)
            return null;

        // Same SetParent attach pattern, with the drone-heal prefab.
        var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillDroneHeal"), item.View.transform.position, item.View.transform.rotation) as GameObject;
        obj.transform.SetParent(item.View.transform);

        return new effectContainer(obj, null);
    }

	public static System.Object BuffCostI(Item item)
	{
		if (item == null)
			return null;

		var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillCostI"), item.View.transform.position, item.View.transform.rotation) as GameObject;
		obj.transform.parent = item.View.gameObject.transform;
		// A -90 degree local turn about X points the effect's forward axis along the view's up
		// axis, the opposite of BuffRangeI.
		obj.transform.Rotate(new Vector3(1f, 0, 0), -90);

		return new effectContainer(obj, null);
	}
	public static System.Object BuffCostD(Item item)
	{
		if (item == null)
			return null;

		var obj = GameObject.Instantiate(Singleton<NRes>.Get.prefabsEffects.Get("Effects/SkillCostD"), item.View.transform.position, item.View.transform.rotation) as GameObject;
		obj.transform.parent = item.View.gameObject.transform;
		// Uses the same -90 degree turn as BuffCostI, so both cost effects face the same way.
		obj.transform.Rotate(new Vector3(1f, 0, 0), -90);

		return new effectContainer(obj, null);
	}
}
