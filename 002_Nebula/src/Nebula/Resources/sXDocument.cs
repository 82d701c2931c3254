/*
 * Wraps an XDocument parsed from a Resources text asset or from an XML string, and hands out its
 * elements as sXElement wrappers. A new instance holds an empty document, so element queries
 * return nothing until a Parse call replaces it.
 */
using UnityEngine;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
namespace Nebula.Resources
{

    public class sXDocument
    {
        XDocument xDocument = null;
        public sXDocument()
        {
            xDocument = new XDocument();
        }

        public void Parse(string resourcePath)
        {
            TextAsset asset = UnityEngine.Resources.Load<TextAsset>(resourcePath);
            xDocument = XDocument.Parse(asset.text);
        }

        public void ParseXml(string xml)
        {
            xDocument = XDocument.Parse(xml);
        }

        public List<sXElement> GetElements(string name)
        {
            var elements = new List<sXElement>();
            // A document has at most one root element, so this list holds either nothing or the
            // root when its name matches.
            elements = xDocument.Elements(name).Select(e => new sXElement(e)).ToList();
            return elements;
        }

        public sXElement GetElement(string name)
        {
            sXElement element = null;
            // A missing element is still wrapped, with null inside, rather than giving null back.
            element = new sXElement(xDocument.Element(name));
            return element;
        }

        public List<sXElement> GetElements()
        {
            var elements = new List<sXElement>();
            elements = xDocument.Elements().Select(e => new sXElement(e)).ToList();

            return elements;
        }
    }

    public class sXAttribute
    {
        XAttribute xAttribute;
        public sXAttribute(XAttribute attr)
        {
            xAttribute = attr;
        }

        public string Name { get { return xAttribute.Name.ToString(); } }
        public string Value { get { return xAttribute.Value; } }
    }
}
