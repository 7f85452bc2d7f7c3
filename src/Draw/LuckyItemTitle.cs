/*
 * Holds the display settings for the round title line (font, layout and three visibility flags)
 * and moves them to and from XML. LoadFromXml starts from the constructor's defaults. When the
 * named child element exists, it replaces the font and layout with ones built from the "Font" and
 * "Layout" sub-elements and reads the flags from attributes. SaveToXml writes the same attribute
 * and sub-element names, so its output is what LoadFromXml expects.
 */
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The line above the scrolling names that shows the current round and what it shows
    /// besides the round's caption.
    /// </summary>
    public class LuckyItemTitle
    {
        /// <summary>
        /// These defaults match the fallbacks LoadFromXml passes for absent attributes: current and
        /// total count shown, group name hidden.
        /// </summary>
        public LuckyItemTitle()
        {
            Font = new LuckyFont();
            Layout = new LuckyLayout();
            IsShowCurCount = true;
            IsShowTotalCount = true;
        }

        public LuckyFont Font { get; set; }

        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 是否显示本轮抽取数量
        /// </summary>
        public bool IsShowCurCount { get; set; }

        /// <summary>
        /// 是否显示轮次
        /// </summary>
        public bool IsShowGroupName { get; set; }

        /// <summary>
        /// 是否显示总数量
        /// </summary>
        public bool IsShowTotalCount { get; set; }

        public static LuckyItemTitle LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyItemTitle title = new LuckyItemTitle();
            XmlNode node = parentNode.SelectSingleNode(name);
            // A missing element yields the constructor defaults rather than an error, so a schema
            // without this part still loads.
            if (node == null) { return title; }

            title.Font = LuckyFont.LoadFromXml(node, "Font");
            title.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            // The last argument is used only when the attribute is absent, and it matches the
            // constructor default for each flag.
            title.IsShowCurCount = Xml.ReadBoolAttributeValue(node, "IsShowCurCount", true);
            title.IsShowGroupName = Xml.ReadBoolAttributeValue(node, "IsShowGroupName", false);
            title.IsShowTotalCount = Xml.ReadBoolAttributeValue(node, "IsShowTotalCount", true);
            return title;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            // Flags are written as attributes and font and layout as child elements, under the
            // names LoadFromXml reads back.
            Xml.WriteBoolAttributeValue(document, node, "IsShowCurCount", this.IsShowCurCount);
            Xml.WriteBoolAttributeValue(document, node, "IsShowGroupName", this.IsShowGroupName);
            Xml.WriteBoolAttributeValue(document, node, "IsShowTotalCount", this.IsShowTotalCount);
            node.AppendChild(this.Font.SaveToXml(document, "Font"));
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
