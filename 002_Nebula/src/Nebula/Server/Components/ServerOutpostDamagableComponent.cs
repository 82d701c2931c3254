/*
 * Extends the fixed-input-damage damagable component with an extra HP amount and the
 * OUTPOST_DAMAGABLE sub type, and appends the amount after the attributes the base element already
 * holds.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Outpost Damagable")]
    public class ServerOutpostDamagableComponent : ServerFixedInputDamageDamagableComponent
    {
        public override ComponentSubType subType
        {
            get { return ComponentSubType.OUTPOST_DAMAGABLE; }
        }

        public float additionalHP;

        public override System.Xml.Linq.XElement ToXElement()
        {
            XElement xml = base.ToXElement();

            // Written with two decimals and a dot separator whatever the machine's locale, so
            // 150.5 becomes "150.50".
            xml.SetAttributeValue("additional_hp", additionalHP.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return xml;
        }
    }
}
