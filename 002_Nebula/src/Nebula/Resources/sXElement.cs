using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Nebula.Resources
{
    /// <summary>
    /// An element of an sXDocument: its child elements and its attributes as strings.
    /// </summary>
    public class sXElement
    {
        XElement xElement;
        public sXElement(XElement element)
        {
            xElement = element;
        }

        public List<sXElement> GetElements(string name)
        {
            return xElement.Elements(name).Select(e => new sXElement(e)).ToList();
        }

        /// <summary>
        /// The attribute's value; null when the element has no such attribute.
        /// </summary>
        public string GetString(string name)
        {
            return (string)xElement.Attribute(name);
        }
    }
}
