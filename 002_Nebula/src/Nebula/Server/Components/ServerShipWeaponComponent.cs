/*
 * Configures a ship weapon's cooldown and difficulty. As a multi component, its element gets
 * sub_type SHIP_WEAPON first, then difficulty, then cooldown.
 */
using UnityEngine;

using System.Xml.Linq;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Ship Weapon")]
    public class ServerShipWeaponComponent : ServerMultiComponent
    {
        /// <summary>
        /// The inspector default of 2.0 is exported as "2.00", and the default difficulty is
        /// exported as its enum member name, HIGHEST.
        /// </summary>
        public float cooldown = 2.0f;

        public Common.Difficulty difficulty = Common.Difficulty.HIGHEST;

        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.SHIP_WEAPON;
            }
        }

        public override ComponentSubType subType
        {
            get { return ComponentSubType.SHIP_WEAPON; }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("difficulty", difficulty.ToString());
            xml.SetAttributeValue("cooldown", cooldown.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return xml;
        }
    }
}
