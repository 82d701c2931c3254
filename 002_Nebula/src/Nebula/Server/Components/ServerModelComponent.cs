/*
 * Holds a model name on a scene object and appends it to the XML element built by
 * ServerMultiComponent, which already carries the MODEL sub type.
 */
using UnityEngine;
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Model")]
    public class ServerModelComponent:ServerMultiComponent
    {
        public string model;

        public override Common.ComponentID componentID
        {
            get
            {
                return Common.ComponentID.MODEL;
            }
        }

        public override ComponentSubType subType
        {
            get
            {
                return ComponentSubType.MODEL;
            }
        }

        /// <summary>
        /// A null model leaves the model attribute out, because SetAttributeValue removes an
        /// attribute when it is given null.
        /// </summary>
        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("model", model);
            return xml;
        }
    }
}
