/*
 * Keeps the font and layout of the clock area and moves them to and from XML under "Font" and
 * "Layout" children. A missing element loads as the constructor defaults.
 */
using System.Xml;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The clock (HH:mm:ss) in the lower right corner.
    /// </summary>
    public class LuckyTimeArea
    {
        public LuckyTimeArea()
        {
            Font = new LuckyFont();
            Layout = new LuckyLayout();
        }

        public LuckyFont Font { get; set; }

        public LuckyLayout Layout { get; set; }

        public static LuckyTimeArea LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyTimeArea area = new LuckyTimeArea();
            XmlNode node = parentNode.SelectSingleNode(name);
            // Returning the default instance lets schemas without a clock element load.
            if (node == null) { return area; }

            area.Font = LuckyFont.LoadFromXml(node, "Font");
            area.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            return area;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            node.AppendChild(this.Font.SaveToXml(document, "Font"));
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
