/*
 * Holds a ship slot type set through SetSlotType and read through SlotType; Start and Update do
 * nothing.
 */
using UnityEngine;
using Common;

public class PlayerModuleType : MonoBehaviour
{
	private ShipModelSlotType slotType;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public ShipModelSlotType SlotType
	{
		get { return this.slotType; }
	}

	public void SetSlotType(ShipModelSlotType sType)
	{
		this.slotType = sType;
	}
}
