using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// A line of text on the screen: the main and sub title, a round's title, the description
    /// title.
    /// </summary>
    public class LuckyTitle
    {
        public LuckyTitle()
        {
            Caption = "";
            Font = new LuckyFont();
            Layout = new LuckyLayout();
        }

        public string Caption { get; set; }

        public LuckyFont Font { get; set; }

        /// <summary>
        /// 是否滚动显示
        /// </summary>
        public bool IsScroll { get; set; }

        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// Font and Layout are copied too, so editing the clone leaves the original unchanged.
        /// </summary>
        public LuckyTitle Clone()
        {
            LuckyTitle title = new LuckyTitle() { Caption = this.Caption, IsScroll = this.IsScroll, Font = this.Font.Clone() };
            title.Layout.CopyFrom(this.Layout);
            return title;
        }

        /// <summary>
        /// A missing node gives a new title with an empty caption.
        /// </summary>
        public static LuckyTitle LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyTitle title = new LuckyTitle();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node == null) { return title; }

            title.Caption = Xml.ReadStringAttributeValue(node, "Caption", "");
            title.IsScroll = Xml.ReadBoolAttributeValue(node, "IsScroll", false);
            title.Font = LuckyFont.LoadFromXml(node, "Font");
            title.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            return title;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteStringAttributeValue(document, node, "Caption", this.Caption);
            Xml.WriteBoolAttributeValue(document, node, "IsScroll", this.IsScroll);
            node.AppendChild(this.Font.SaveToXml(document, "Font"));
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
