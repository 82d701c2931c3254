/*
 * Adds no members of its own; it is the component type that InventoryView looks up on each
 * instantiated row prefab.
 */
using UnityEngine;
using Nebula.UI.Base;

namespace Nebula.UI
{
    public class InventoryItemView : InventoryItemViewBase
    {
        
    } 
}
