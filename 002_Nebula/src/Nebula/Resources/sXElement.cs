using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Nebula.Resources
{
    /// <summary>
    /// One element of an sXDocument: its attributes as strings and its child elements. A wrapped
    /// null element (a missing element) has no attributes and no children.
    /// </summary>
    public class sXElement
    {
        private readonly XElement mElement;

        public sXElement(XElement element)
        {
            mElement = element;
        }

        /// <summary>
        /// The child elements of the name, in document order.
        /// </summary>
        public List<sXElement> GetElements(string name)
        {
            if (mElement == null)
            {
                return new List<sXElement>();
            }
            return mElement.Elements(name).Select(e => new sXElement(e)).ToList();
        }

        /// <summary>
        /// The attribute's value; empty when the attribute is missing.
        /// </summary>
        public string GetString(string name)
        {
            var attribute = mElement == null ? null : mElement.Attribute(name);
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
