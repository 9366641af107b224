/*
 * Holds the four integer layout values of a language's BigButton element, read from attributes by
 * ReadXml and emitted by WriteXml, with one getter per value; it is the last button
 * Language.ReadXml deserializes.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace EscapeEngine
{
    [System.Serializable]
    [XmlRootAttribute("BigButton")]
    public class BigButtonConfig : IXmlSerializable
    {
        int fontSize;
        int backgroundWidth;
        int backgroundHeight;
        int shiftDistance;

        public BigButtonConfig()
        { 
            
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reads only when the reader, after skipping whitespace and comments, is on a
            // BigButton element; otherwise the fields keep their default of 0.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "BigButton")
                {
                    // Every attribute is required: a missing or non-integer value makes int.Parse
                    // throw.
                    fontSize = int.Parse(reader.GetAttribute("fontSize"));
                    backgroundWidth = int.Parse(reader.GetAttribute("width"));
                    backgroundHeight = int.Parse(reader.GetAttribute("height"));
                    shiftDistance = int.Parse(reader.GetAttribute("shiftDistance"));
                    // Leaves the reader just after the start tag; with a self-closing element what
                    // follows is the closing Language tag that Language.ReadXml then consumes.
                    reader.Read();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("fontSize", fontSize.ToString());
            writer.WriteAttributeString("width", backgroundWidth.ToString());
            writer.WriteAttributeString("height", backgroundHeight.ToString());
            writer.WriteAttributeString("shiftDistance", shiftDistance.ToString());
        }

        public int GetFontSize()
        {
            return fontSize;
        }

        public int GetBackgroundWidth()
        {
            return backgroundWidth;
        }

        public int GetBackgroundHeight()
        {
            return backgroundHeight;
        }

        public int GetShiftDistance()
        {
            return shiftDistance;
        }
    }
}
