using System.Collections;
using UnityEngine;

/// <summary>
/// One module of a ship model: its model object and the fire slots (children whose name starts
/// with "fireslot", in any case) that shots leave from.
/// </summary>
public class ShipModule : MonoBehaviour
{
    /// <summary>The child named "model", or the module itself.</summary>
    public GameObject GetModel()
    {
        Transform model = transform.Find("model");
        return model != null ? model.gameObject : gameObject;
    }

    public ArrayList GetFireSlots()
    {
        var slots = new ArrayList();
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child.name.ToLowerInvariant().StartsWith("fireslot"))
            {
                slots.Add(child.gameObject);
            }
        }
        return slots;
    }

    /// <summary>The fire slot nearest to the target, or null when the module has none.</summary>
    public GameObject GetFireSlot(Vector3 target)
    {
        GameObject nearest = null;
        float best = float.MaxValue;
        foreach (GameObject slot in GetFireSlots())
        {
            float distance = Vector3.Distance(slot.transform.position, target);
            if (distance < best)
            {
                best = distance;
                nearest = slot;
            }
        }
        return nearest;
    }
}
