/*
 * Tags an object as an asteroid in the exported XML by adding its data id. In the editor it can
 * also draw a blue wire sphere around the object.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Nebula.Server.Components
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Server/Objects/Components/Asteroid Component")]
    public class ServerAsteroidComponent : ServerComponent
    {
        public string dataId;
        public bool showCollectRadius = true;

        public override Common.ComponentID componentID
        {
            get { return Common.ComponentID.asteroid; }
        }

        public override XElement ToXElement()
        {
            var componentElement = base.ToXElement();
            // XElement.SetAttributeValue removes the attribute when given null, so an unset dataId
            // leaves data_id out of the element.
            componentElement.SetAttributeValue("data_id", dataId);
            return componentElement;
        }

        void OnDrawGizmos()
        {
            if (showCollectRadius)
            {
                Gizmos.color = Color.blue;
                // The sphere size is a fixed 70 units and is not read from any field.
                Gizmos.DrawWireSphere(this.transform.position, 70.0f);
            }
        }
    }
}
