/*
 * Shows the player's ship in the hangar, built from its slot prefabs, and turns it around its
 * vertical axis as the left mouse button drags. Each frame it rebuilds the model when the ship's
 * slot set changes, until Stop is called.
 */
using UnityEngine;
using Game.Space;
using System.Collections.Generic;
using Nebula;
using Common;

public class HangarShip : Singleton<HangarShip> {

	private Dictionary<ShipModelSlotType, string> slots;
    private Vector3 oldPos;

    private float speed = 20;

	/// <summary>
	/// Stop clears this flag, which ends both drag rotation and the rebuild checks.
	/// </summary>
	private bool started = true;

	void Start () 
	{
        slots = GameData.instance.ship.ShipModel.SlotPrefabs();

        RebuildModel();
	}

    private void RebuildModel()
    {
        // All current children are removed before the new model is attached; Unity destroys them
        // at the end of the frame.
        for (int i = 0; i < transform.childCount; ++i)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        var model = ShipModel.Init(slots, false, true);

        model.transform.parent        = transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale    = Vector3.one;
        model.transform.localRotation = Quaternion.identity;

        var modules = model.GetComponentsInChildren<PlayerModuleType>();
		foreach (PlayerModuleType module in modules)
		{
			// Each module gets a StationShipModule carrying its slot type.
			module.gameObject.AddComponent<StationShipModule>().slotType = module.SlotType;	
		}
    }

	
	void Update () 
	{
		if (started)
		{
	        if (Input.GetMouseButtonDown(0))
	        {
	            oldPos = Input.mousePosition;
	        }
	        else if (Input.GetMouseButton(0))
	        {
	            Vector3 drag = Input.mousePosition - oldPos;
	            // The yaw changes by horizontal drag pixels times deltaTime times speed: 10 px,
	            // 0.02 s and 20 give 4 degrees.
	            transform.eulerAngles -= new Vector3(0, drag.x * Time.deltaTime * speed, 0);
	            oldPos = Input.mousePosition;
	        }
	
	        // A rebuild happens only when the new slot set is non-empty and differs from the
	        // cached one.
	        if (GameData.instance.ship.ShipModel.SlotPrefabs().Count >0 && !CompareSlots(GameData.instance.ship.ShipModel.SlotPrefabs()))
	        {
				
	            slots = GameData.instance.ship.ShipModel.SlotPrefabs();
	
	            RebuildModel();
	        }

		}
	}

    private bool CompareSlots(Dictionary<ShipModelSlotType, string> newSlots)
    {
        // Sets are equal only when both have exactly five entries and every new key exists with
        // the same value; any other size counts as a change.
        if (slots.Count != 5)
            return false; 
        if (newSlots.Count!=5)
            return false;

        foreach (KeyValuePair<ShipModelSlotType, string> pair in newSlots)
        {
            if (!slots.ContainsKey(pair.Key))
                return false;

            if (slots[pair.Key] != pair.Value)
                return false;
        }
        return true;
    }

	public void Stop()
	{
		started = false;
	}
}
