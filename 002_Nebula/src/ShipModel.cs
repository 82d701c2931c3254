using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// A ship built from one module prefab per slot; the modules are its ShipModule children.
/// </summary>
public class ShipModel : MonoBehaviour
{
    /// <summary>
    /// Builds a ship: one child per slot from the slot's prefab path (an object with a blank
    /// renderer, which the effects tint, when the prefab is missing). With fireModules each module
    /// gets a ShipModule; with markSlots each gets a PlayerModuleType naming its slot.
    /// </summary>
    public static GameObject Init(Dictionary<ShipModelSlotType, string> slots, bool fireModules, bool markSlots)
    {
        var ship = new GameObject("ShipModel");
        ship.AddComponent<ShipModel>();
        foreach (var slot in slots)
        {
            GameObject prefab = NRes.Get != null ? NRes.Get.prefabs.Get(slot.Value) : null;
            GameObject module = prefab != null ? (GameObject)Instantiate(prefab) : new GameObject(slot.Value, typeof(MeshRenderer));
            module.transform.SetParent(ship.transform, false);
            if (fireModules && module.GetComponent<ShipModule>() == null)
            {
                module.AddComponent<ShipModule>();
            }
            if (markSlots)
            {
                var type = module.GetComponent<PlayerModuleType>() ?? module.AddComponent<PlayerModuleType>();
                type.SetSlotType(slot.Key);
            }
        }
        return ship;
    }

    /// <summary>The modules of the ship, in child order.</summary>
    public ArrayList GetModules()
    {
        return new ArrayList(GetComponentsInChildren<ShipModule>());
    }

    public ShipModule GetModule(int index)
    {
        ArrayList modules = GetModules();
        return index >= 0 && index < modules.Count ? (ShipModule)modules[index] : null;
    }

    /// <summary>The modules that have at least one fire slot.</summary>
    public ArrayList GetModulesFireSlot()
    {
        var modules = new ArrayList();
        foreach (ShipModule module in GetModules())
        {
            if (module.GetFireSlots().Count > 0)
            {
                modules.Add(module);
            }
        }
        return modules;
    }

    public ShipModule GetModuleFireSlot(int index)
    {
        ArrayList modules = GetModulesFireSlot();
        return index >= 0 && index < modules.Count ? (ShipModule)modules[index] : null;
    }
}
