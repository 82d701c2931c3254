using System.Collections.Generic;
using Common;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.UI;
using Nebula.Unity;
using UnityEngine;

/// <summary>
/// The behaviour on the view of a world object: it binds the view to its item and its marker on
/// the screen, keeps the skill effects running on the object by name, and takes what happens to
/// the object (damage numbers, jumps, death, resurrection).
/// </summary>
public class BaseSpaceObject : MonoBehaviour
{
    private static ItemTypeNameResolver sTypeNames;

    private readonly Dictionary<string, object> mSkills = new Dictionary<string, object>();

    public Item ThisItem { get; private set; }

    public NetworkGame Game { get; private set; }

    /// <summary>The marker that follows the object on the screen panel.</summary>
    public ScreenObjectView ScreenView { get; private set; }

    /// <summary>The model shown under the view, or null before the object's model is known.</summary>
    public GameObject Model { get; private set; }

    public virtual void Initialize(NetworkGame game, Item item)
    {
        Game = game;
        ThisItem = item;
    }

    /// <summary>Puts the object's marker on the screen panel (the player's own ship gets the local marker).</summary>
    protected virtual void Start()
    {
        if (MainCanvas.ObjectIconsEnabled())
        {
            var marker = (GameObject)Instantiate(MainCanvas.Get.GetMiscPrefab(ThisItem.IsMine ? "LocalScreen_Object_View" : "Screen_Object_View"));
            ScreenView = marker.GetComponent<ScreenObjectView>();
            ScreenView.Setup(this);
        }
    }

    /// <summary>An object that aims at the player's ship shows the agro mark on its marker.</summary>
    void Update()
    {
        var foreign = ThisItem as ForeignItem;
        if (ScreenView && foreign != null && foreign.TargetInfo.HasTarget && NetworkGame.IsPlayer(foreign.TargetInfo.TargetId))
        {
            ScreenView.SetAgroPlayerIcon();
        }
    }

    /// <summary>The marker lives on the screen panel, so it shows, hides and goes with the view.</summary>
    protected virtual void OnEnable()
    {
        if (ScreenView)
        {
            ScreenView.gameObject.SetActive(true);
        }
    }

    protected virtual void OnDisable()
    {
        if (ScreenView)
        {
            ScreenView.gameObject.SetActive(false);
        }
    }

    protected virtual void OnDestroy()
    {
        if (ScreenView)
        {
            Destroy(ScreenView.gameObject);
        }
    }

    /// <summary>Shows the model prefab of the path under the view in place of the model shown before (an empty object when the prefab is missing).</summary>
    public void SetModel(string path)
    {
        if (Model)
        {
            Model.SetActive(false);
            Destroy(Model);
        }
        GameObject prefab = NRes.Get.prefabs.Get(path);
        Model = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(path);
        Model.transform.SetParent(transform, false);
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

    /// <summary>The object was destroyed: it explodes by its kind, its item is marked so and the view is hidden.</summary>
    public virtual void OnWasKilled()
    {
        if (ThisItem != null)
        {
            ExplosionManager.Get.Explode(ThisItem);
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

    /// <summary>A skill moved the object to the position through a jump gate that opens at both ends.</summary>
    public virtual void JumpFromSkill(Vector3 position, int jumpId)
    {
        JumpGate.Init(transform.position, position);
        transform.position = position;
    }
}
