/*
 * Base class that holds one loaded XmlDocument and looks up elements by tag name and position, or
 * by child name. Lookups return trimmed, HTML-decoded inner XML. Load must be called before any
 * lookup, because _doc is null until then and again after Dispose.
 */
using System;
using System.Net;
using System.Xml;

namespace Core.Xml
{
    public abstract class XmlFactory
    {
        private XmlDocument _doc;

        protected XmlFactory()
        {
        }

        public void Load(string file)
        {
            _doc = new XmlDocument();
            _doc.Load(file);
        }

        public XmlDocument GetDoc()
        {
            return _doc;
        }

        public XmlNode GetNode(string name, int index)
        {
            var items = _doc.GetElementsByTagName(name);

            // A negative index is not caught by this check and goes to Item.
            if (items.Count > index)
            {
                return items.Item(index);
            }

            return null;
        }

        public string GetNodeValue(string name, int index = 0)
        {
            var node = GetNode(name, index);

            if (node != null)
            {
                // Entities are decoded after trimming, so "&amp;" becomes "&"; a missing node
                // gives "".
                return WebUtility.HtmlDecode(node.InnerXml.Trim());
            }

            return "";
        }

        public XmlNode GetChildNode(string name, XmlNode node)
        {
            if (node == null) return null;

            foreach (XmlNode child in node.ChildNodes)
            {
                // The compare ignores case and trims the requested name, and the first matching
                // direct child wins.
                if (child.Name.ToLower() == name.Trim().ToLower())
                {
                    return child;
                }
            }

            return null;
        }

        public string GetChildNodeValue(string name, XmlNode node)
        {
            XmlNode child = GetChildNode(name, node);
            if (child != null)
            {
                return WebUtility.HtmlDecode(child.InnerXml.Trim());
            }

            return "";
        }

        public void Dispose()
        {
            // Only drops the reference; later lookups throw NullReferenceException until Load is
            // called again.
            _doc = null;
        }
    }
}
