/*
 * Stores points as X and Y attributes on a named child element through Vixen's Xml helpers, reads
 * them back, and parses integer element text. The serialize methods take the parent and a child
 * name, while DeserializePoint and DeserializePointF take the child element itself, so a caller
 * must find that child before reading.
 */
using System;
using System.Drawing;
using System.Xml;
using Vixen;

namespace BlitzenPreview.Common
{
    /// <summary>
    /// Common methods for reading and writing XML files.
    /// </summary>
    public static class BXml
    {
        /// <summary>
        /// serialize a point to xml
        /// </summary>
        /// <param name="node">the node to add the point to as a child</param>
        /// <param name="name">the name of the child node</param>
        /// <param name="p">the point to convert</param>
        public static void SerializePoint(XmlNode node, string name, Point p)
        {
            XmlNode childNode = Xml.GetEmptyNodeAlways(node, name);
            Xml.SetAttribute(childNode, "X", p.X.ToString());
            Xml.SetAttribute(childNode, "Y", p.Y.ToString());
        }

        /// <summary>
        /// serialize a point to xml
        /// </summary>
        /// <param name="node">the node to add the point to as a child</param>
        /// <param name="name">the name of the child node</param>
        /// <param name="p">the point to convert</param>
        public static void SerializePointF(this XmlNode node, string name, PointF p)
        {
            // X and Y are written with the current culture's number format, so a decimal separator
            // may be a comma or a point; DeserializePointF reads with that same culture.
            XmlNode childNode = Xml.GetEmptyNodeAlways(node, name);
            Xml.SetAttribute(childNode, "X", p.X.ToString());
            Xml.SetAttribute(childNode, "Y", p.Y.ToString());
        }

        /// <summary>
        /// Deserialize a node into a point
        /// </summary>
        /// <param name="node">The node containing X and Y</param>
        /// <returns>a point</returns>
        public static Point DeserializePoint(XmlNode node)
        {
            // A missing X or Y attribute makes the indexer return null, so Value throws
            // NullReferenceException; non-integer text throws FormatException.
            return new Point()
            {
                X = Convert.ToInt32(node.Attributes["X"].Value),
                Y = Convert.ToInt32(node.Attributes["Y"].Value)
            };
        }

        public static PointF DeserializePointF(this XmlNode node)
        {
            // Accepts decimal text such as 12.5 in the current culture's format, the same format
            // SerializePointF writes.
            return new PointF()
            {
                X = Convert.ToSingle(node.Attributes["X"].Value),
                Y = Convert.ToSingle(node.Attributes["Y"].Value)
            };
        }

        /// <summary>
        /// Handle a custom defined value not found in the xml
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetIntValueAlways(XmlNode node, string nodeName, int defaultValue)
        {
            // The default goes to GetNodeAlways as text, and the node's resulting text is parsed,
            // so non-numeric content still throws FormatException even when a default is given.
            return Convert.ToInt32(Vixen.Xml.GetNodeAlways(node, nodeName, defaultValue.ToString()).InnerText);
        }

        /// <summary>
        /// Get a node which must have a value
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static int GetIntValue(XmlNode node, string nodeName)
        {
            // Non-integer text in the required node throws FormatException, and values beyond the
            // Int32 range throw OverflowException.
            return Convert.ToInt32(Vixen.Xml.GetRequiredNode(node, nodeName).InnerText);
        }

        /// <summary>
        /// Get the inner text of a current node which must have a value
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static int GetIntValue(this XmlNode node)
        {
            // InnerText joins the text of all descendants, so the node must hold nothing but the
            // number.
            return Convert.ToInt32(node.InnerText);
        }
    }
}
