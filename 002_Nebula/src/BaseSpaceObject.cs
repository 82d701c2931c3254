using System.Collections.Generic;
using Common;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Unity;
using UnityEngine;

/// <summary>
/// The behaviour on the view of a world object: it binds the view to its item, keeps the skill
/// effects running on the object by name, and takes what happens to the object (damage numbers,
/// jumps, death, resurrection).
/// </summary>
public class BaseSpaceObject : MonoBehaviour
{
    private static ItemTypeNameResolver sTypeNames;

    private readonly Dictionary<string, object> mSkills = new Dictionary<string, object>();

    public Item ThisItem { get; private set; }

    public NetworkGame Game { get; private set; }

    public virtual void Initialize(NetworkGame game, Item item)
    {
        Game = game;
        ThisItem = item;
    }

    /// <summary>Keeps a running skill effect under its name; a second one of the name replaces the first.</summary>
    public void AddSkillToList(string name, object skill)
    {
        mSkills[name] = skill;
    }

    /// <summary>The running skill effect of the name, or null.</summary>
    public object GetSkillFromList(string name)
    {
        object skill;
        return mSkills.TryGetValue(name, out skill) ? skill : null;
    }

    public void RemoveSkillFromList(string name)
    {
        mSkills.Remove(name);
    }

    /// <summary>The workshop of the pilot; the first workshop for an object without a character.</summary>
    public Workshop GetWorkshop()
    {
        return ThisItem != null && ThisItem.character != null ? ThisItem.character.workshop : default(Workshop);
    }

    /// <summary>The type name key of the object (e.g. "asteroid", "turret").</summary>
    public string GetItemTypeName()
    {
        if (sTypeNames == null)
        {
            sTypeNames = new ItemTypeNameResolver();
        }
        return sTypeNames.Resolve(ThisItem);
    }

    /// <summary>Shows the damage (or heal) number over the object.</summary>
    public void AddDamageMassage(float damage, bool isHitted, bool isHeal, bool isCrit)
    {
        MyTools.AddDamageMassage(this, damage, isHitted, isHeal, isCrit);
    }

    /// <summary>The object was destroyed: its item is marked so and the view is hidden.</summary>
    public virtual void OnWasKilled()
    {
        if (ThisItem != null)
        {
            ThisItem.ShipDestroyed = true;
        }
        gameObject.SetActive(false);
    }

    /// <summary>The object lives again: the mark is taken off and the view shown.</summary>
    public virtual void OnResurrect()
    {
        if (ThisItem != null)
        {
            ThisItem.ShipDestroyed = false;
        }
        gameObject.SetActive(true);
    }

    /// <summary>A skill moved the object to the position.</summary>
    public virtual void JumpFromSkill(Vector3 position, int jumpId)
    {
        transform.position = position;
    }
}
