/*
 * Chooses an item's highlight color by checking, in order, the bomber-target type, the item's
 * sub-zone ID, and how the item character's fraction relates to the local player's fraction. A
 * missing character, player or player character falls back to white, as does any relation the
 * switch does not handle.
 */
using System;
using Nebula.Client;
using Nebula.Mmo.Items;
using Nebula.UI;
using UnityEngine;

namespace Nebula
{
    public static class ItemUtils
    {
        public static Color AgroColor(Item item)
        {
            if (item.Type == ItemTypes.BomberTarget)
            {
                return Utils.RGB(248, 223, 38);
            }

            var subZoneComponent = item.GetMmoComponent<Mmo.Items.Components.MmoSubZoneComponent>();
            if (subZoneComponent != null)
            {
                // Sub-zone IDs of 1000 and up take the custom RGB color and 999 takes yellow.
                // Other IDs go on to the fraction check.
                if (subZoneComponent.subZoneID >= 1000)
                {
                    return Utils.RGB(253, 150, 28);
                }

                if (subZoneComponent.subZoneID == 999)
                {
                    return Color.yellow;
                }
            }

            if (item.character == null)
            {
                return Color.white;
            }

            var player = G.PlayerItem;
            if (player == null)
            {
                return Color.white;
            }

            if (player.character == null)
            {
                return Color.white;
            }

            var relation = NRes.Get.raw.fractions.RelationFor(item.character.fraction).RelationTo(player.character.fraction);
            switch (relation)
            {
                case Common.FractionRelation.Enemy: return Color.red;
                case Common.FractionRelation.Ally: return Color.white;
                // For example, a target.targetID equal to player.Id gives red, while a null target
                // or any other ID gives yellow.
                case Common.FractionRelation.Any: return item.target != null && item.target.targetID == player.Id ? Color.red : Color.yellow; // draw yellow if its not our mob
            }

            return Color.white;
        }
    }
}
