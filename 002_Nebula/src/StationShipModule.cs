using Common;
using UnityEngine;

/// <summary>
/// Marks a module of the ship shown in the station hangar with the slot it fills.
/// </summary>
public class StationShipModule : MonoBehaviour
{
    public ShipModelSlotType slotType;
}
