/*
 * Exports the ship-movement component for non-player ships. It reports the ship_movable id and
 * adds a sub_type of Ship to the base element.
 */
using Common;
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Ship Movable")]
    [DisallowMultipleComponent]
    public class ServerBotShipMovableComponent : ServerComponent
    {
        public override ComponentID componentID
        {
            get { return ComponentID.ship_movable; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            // PlayerShipMovableComponent shares this id but writes Player, so the sub_type value
            // tells the two apart.
            componentElement.SetAttributeValue("sub_type", ComponentSubType.Ship.ToString());
            return componentElement;
        }
    }
}
