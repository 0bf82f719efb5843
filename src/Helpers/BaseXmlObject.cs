using System.Linq;
using System.Xml.Linq;

namespace ELREBEX.Framework.Helpers
{
    /// <summary>
    /// Base object for XML parsing. Use it as mixin for your classes
    /// </summary>
    public class BaseXmlObject
    {
        protected XElement _xml;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseXmlObject"/> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public BaseXmlObject(XElement xml)
        {
            _xml = xml;
        }

        /// <summary>
        /// Gets the node value.
        /// </summary>
        /// <param name="nodeLocalName">Name of the node local.</param>
        /// <returns>Value of this node</returns>
        protected string GetNodeValue(string nodeLocalName)
        {
            // A null element makes every lookup return null instead of throwing.
            if (_xml == null)
            {
                return null;
            }

            // Searches all descendants depth-first, not just direct children, and matches on local
            // name only, so any namespace matches and the first hit in document order wins.
            var selectedNode = _xml.Descendants().FirstOrDefault(x => x.Name.LocalName == nodeLocalName);
            
            if (selectedNode == null)
            {
                return null;
            }

            // Value concatenates the text of the node and all its descendants, so a node with
            // child elements returns their combined text.
            return selectedNode.Value;
        }

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        protected string GetAttributeValue(string attributeLocalName)
        {
            if (_xml == null)
            {
                return null;
            }

            // Only attributes of this element itself are checked, not of descendants; namespace
            // prefixes are ignored.
            var selectedNode = _xml.Attributes().FirstOrDefault(x => x.Name.LocalName == attributeLocalName);

            if (selectedNode != null)
            {
                return selectedNode.Value;
            }

            return null;
        }
    }
 
}
