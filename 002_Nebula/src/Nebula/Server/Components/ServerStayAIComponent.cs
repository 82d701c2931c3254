/*
 * Combat AI variant with the STAY_AI sub type that adds one setting, the attack moving type, to
 * the inherited element.
 */
using UnityEngine;

using System.Xml.Linq;
using Nebula.Server.Components;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Stay Combat AI")]
    public class ServerStayAIComponent : ServerCombatBaseAIComponent
    {
        public Nebula.Server.AttackMovingType battleMovingType;

        public override ComponentSubType subType
        {
            get { return ComponentSubType.STAY_AI; }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            // The field battleMovingType is stored under the name attack_moving_type, as its enum
            // member name.
            xml.SetAttributeValue("attack_moving_type", battleMovingType.ToString());
            return xml;
        }
    }
}
