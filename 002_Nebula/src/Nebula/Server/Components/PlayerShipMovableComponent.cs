/*
 * Exports the ship-movement component for player ships. It reports the ship_movable id and adds a
 * sub_type attribute of Player to the base element.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Player Ship Movable")]
    [DisallowMultipleComponent]
    public class PlayerShipMovableComponent : ServerComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.ship_movable; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            // ServerBotShipMovableComponent uses the same id with sub_type Ship, so this attribute
            // alone separates the two in the output.
            componentElement.SetAttributeValue("sub_type", ComponentSubType.Player.ToString());
            return componentElement;
        }
    }
}
