/*
 * Stand-in for the sequencer host's XML helpers (Vixen.Xml and Vixen.SetupData): child nodes
 * found or created by name, attributes, and bytes kept as base64 text.
 */
using System;
using System.Xml;

namespace Vixen
{
    public static class Xml
    {
        public static XmlNode GetNodeAlways(XmlNode node, string name)
        {
            return node.SelectSingleNode(name) ?? node.AppendChild(node.OwnerDocument.CreateElement(name));
        }

        public static XmlNode GetNodeAlways(XmlNode node, string name, string value)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child ?? SetNewValue(node, name, value);
        }

        public static XmlNode GetRequiredNode(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            if (child == null)
                throw new XmlException($"Required node \"{name}\" is missing from \"{node.Name}\".");
            return child;
        }

        public static XmlNode GetEmptyNodeAlways(XmlNode node, string name)
        {
            XmlNode child = GetNodeAlways(node, name);
            child.RemoveAll();
            return child;
        }

        public static XmlNode SetNewValue(XmlNode node, string name, string value)
        {
            XmlNode child = node.AppendChild(node.OwnerDocument.CreateElement(name));
            child.InnerText = value;
            return child;
        }

        public static void SetAttribute(XmlNode node, string name, string value)
        {
            ((XmlElement)node).SetAttribute(name, value);
        }
    }

    public class SetupData
    {
        public byte[] GetBytes(XmlNode node, string name, byte[] defaultValue)
        {
            XmlNode child = Xml.GetNodeAlways(node, name, Convert.ToBase64String(defaultValue));
            return Convert.FromBase64String(child.InnerText);
        }
    }
}
