/*
 * Base for components that are told apart by a sub type as well as a component ID. Subclasses call
 * this ToXElement first, so each of their elements gets a sub_type attribute holding the enum
 * member name.
 */
using System.Xml.Linq;

namespace Nebula.Server.Components
{
    public abstract class ServerMultiComponent : ServerComponent
    {
        public abstract ComponentSubType subType { get; }

        protected ServerMultiComponent() : base()
        {
        }

        public override XElement ToXElement()
        {
            var xml = base.ToXElement();
            xml.SetAttributeValue("sub_type", subType.ToString());
            return xml;
        }
    }
}
