/*
 * Extends the model component with one model name per race. The element carries the inherited
 * model attribute and sub_type RACEABLE_MODEL, then the short h, b and c attributes.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [AddComponentMenu("Server/Objects/Components/Raceable Model")]
    public class ServerRaceableModelComponent : ServerModelComponent
    {
        public string humanModel;
        public string borguzandModel;
        public string criptizidModel;

        public override ComponentSubType subType
        {
            get { return ComponentSubType.RACEABLE_MODEL; }
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            // A null name drops its attribute instead of writing an empty one.
            xml.SetAttributeValue("h", humanModel);
            xml.SetAttributeValue("b", borguzandModel);
            xml.SetAttributeValue("c", criptizidModel);
            return xml;
        }
    }
}
