// Replacement for the maker's Obremex.CommonLib.IO.Xml: typed reads and writes of XML attributes.
using System.Xml;

namespace Obremex.CommonLib.IO
{
    public static class Xml
    {
        /// <summary>defaultValue when the attribute is missing.</summary>
        public static string ReadStringAttributeValue(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attr = node.Attributes?[name];
            return attr == null ? defaultValue : attr.Value;
        }

        /// <summary>defaultValue when the attribute is missing or not a whole number.</summary>
        public static int ReadIntAttributeValue(XmlNode node, string name, int defaultValue)
        {
            return int.TryParse(ReadStringAttributeValue(node, name, null), out int v) ? v : defaultValue;
        }

        /// <summary>Reads "True"/"False" (any case) or "1"/"0"; defaultValue otherwise.</summary>
        public static bool ReadBoolAttributeValue(XmlNode node, string name, bool defaultValue)
        {
            string s = ReadStringAttributeValue(node, name, null);
            if (bool.TryParse(s, out bool v)) return v;
            return s == "1" ? true : s == "0" ? false : defaultValue;
        }

        /// <summary>Sets the attribute on node, adding it when missing.</summary>
        public static void WriteStringAttributeValue(XmlDocument document, XmlNode node, string name, string value)
        {
            XmlAttribute attr = node.Attributes[name];
            if (attr == null) attr = (XmlAttribute)node.Attributes.Append(document.CreateAttribute(name));
            attr.Value = value ?? "";
        }

        public static void WriteIntAttributeValue(XmlDocument document, XmlNode node, string name, int value)
            => WriteStringAttributeValue(document, node, name, value.ToString());

        public static void WriteBoolAttributeValue(XmlDocument document, XmlNode node, string name, bool value)
            => WriteStringAttributeValue(document, node, name, value.ToString());
    }
}
