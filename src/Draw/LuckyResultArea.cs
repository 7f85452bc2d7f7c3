/*
 * Holds the winners list settings: layout, name and caption fonts, spacings, display flags,
 * caption format and background colour. LoadFromXml fills an instance from one named element's
 * attributes and "Layout", "NameFont" and "CaptionFont" children. SaveToXml writes the same names
 * back. Clone gives a separate copy whose layout and fonts can be changed without touching the
 * source. IsShowAllResults takes part only in Clone, never in the XML round trip.
 */
using System.Drawing;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The area that lists the winners (NewResultScene draws it into Layout.RectOccupy).
    /// </summary>
    public class LuckyResultArea
    {
        /// <summary>
        /// Fonts and layout are never null after construction, which Clone relies on when it copies
        /// into area.Layout. The background starts black.
        /// </summary>
        public LuckyResultArea()
        {
            Layout = new LuckyLayout();
            NameFont = new LuckyFont();
            CaptionFont = new LuckyFont();
            IsShowCaption = true;
            CaptionFormat = "";
            BackgroundColor = Color.Black;
        }

        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 中奖名单字体
        /// </summary>
        public LuckyFont NameFont { get; set; }

        /// <summary>
        /// 轮次标题字体
        /// </summary>
        public LuckyFont CaptionFont { get; set; }

        /// <summary>
        /// Extra height of each name line, and gap after each round.
        /// </summary>
        public int SpaceName { get; set; }

        /// <summary>
        /// Gap above and below a round's caption.
        /// </summary>
        public int SpaceCaptionName { get; set; }

        /// <summary>
        /// Along with IsShowGroup, IsShowPage and CaptionFormat, this is stored as an attribute;
        /// only IsShowCaption defaults to true on load.
        /// </summary>
        public bool IsShowCaption { get; set; }
        public bool IsShowGroup { get; set; }
        public bool IsShowPage { get; set; }
        public string CaptionFormat { get; set; }

        /// <summary>
        /// 上下边距
        /// </summary>
        public int VSpace { get; set; }

        /// <summary>
        /// Saved as an HTML colour string, so only red, green and blue survive a round trip; alpha
        /// is lost.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Per window (ResultScrollForm); not saved with the schema.
        /// </summary>
        public bool IsShowAllResults { get; set; }

        /// <summary>
        /// Layout and fonts are copied too, so editing the clone leaves the original unchanged.
        /// </summary>
        public LuckyResultArea Clone()
        {
            // Fonts are cloned and the remaining values are value types or strings, so nothing
            // mutable is shared with the source.
            LuckyResultArea area = new LuckyResultArea()
            {
                NameFont = this.NameFont.Clone(),
                CaptionFont = this.CaptionFont.Clone(),
                SpaceName = this.SpaceName,
                SpaceCaptionName = this.SpaceCaptionName,
                IsShowCaption = this.IsShowCaption,
                IsShowGroup = this.IsShowGroup,
                IsShowPage = this.IsShowPage,
                CaptionFormat = this.CaptionFormat,
                VSpace = this.VSpace,
                BackgroundColor = this.BackgroundColor,
                IsShowAllResults = this.IsShowAllResults,
            };
            // The layout is copied into the new instance's own LuckyLayout rather than assigned,
            // so both objects hold separate layouts.
            area.Layout.CopyFrom(this.Layout);
            return area;
        }

        public static LuckyResultArea LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyResultArea area = new LuckyResultArea();
            XmlNode node = parentNode.SelectSingleNode(name);
            // Without the element every value stays at its constructor default, and
            // IsShowAllResults always stays false here because no attribute holds it.
            if (node == null) { return area; }

            area.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            area.NameFont = LuckyFont.LoadFromXml(node, "NameFont");
            area.CaptionFont = LuckyFont.LoadFromXml(node, "CaptionFont");
            area.SpaceName = Xml.ReadIntAttributeValue(node, "SpaceName", 0);
            area.SpaceCaptionName = Xml.ReadIntAttributeValue(node, "SpaceCaptionName", 0);
            area.IsShowCaption = Xml.ReadBoolAttributeValue(node, "IsShowCaption", true);
            area.IsShowGroup = Xml.ReadBoolAttributeValue(node, "IsShowGroup", false);
            area.IsShowPage = Xml.ReadBoolAttributeValue(node, "IsShowPage", false);
            area.CaptionFormat = Xml.ReadStringAttributeValue(node, "CaptionFormat", "");
            area.VSpace = Xml.ReadIntAttributeValue(node, "VSpace", 0);
            // An absent or empty attribute keeps the black default.
            string color = Xml.ReadStringAttributeValue(node, "BackgroundColor", "");
            // An invalid colour string makes ColorTranslator throw, as in LuckyBGEffect.
            if (!string.IsNullOrEmpty(color)) { area.BackgroundColor = ColorTranslator.FromHtml(color); }
            return area;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteIntAttributeValue(document, node, "SpaceName", this.SpaceName);
            Xml.WriteIntAttributeValue(document, node, "SpaceCaptionName", this.SpaceCaptionName);
            Xml.WriteBoolAttributeValue(document, node, "IsShowCaption", this.IsShowCaption);
            Xml.WriteBoolAttributeValue(document, node, "IsShowGroup", this.IsShowGroup);
            Xml.WriteBoolAttributeValue(document, node, "IsShowPage", this.IsShowPage);
            Xml.WriteStringAttributeValue(document, node, "CaptionFormat", this.CaptionFormat);
            Xml.WriteIntAttributeValue(document, node, "VSpace", this.VSpace);
            // ColorTranslator.ToHtml writes known colours by name (Color.Black becomes "Black")
            // and others as "#RRGGBB"; FromHtml accepts both.
            Xml.WriteStringAttributeValue(document, node, "BackgroundColor", ColorTranslator.ToHtml(this.BackgroundColor));
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            node.AppendChild(this.NameFont.SaveToXml(document, "NameFont"));
            node.AppendChild(this.CaptionFont.SaveToXml(document, "CaptionFont"));
            // IsShowAllResults is deliberately not written here.
            return node;
        }
    }
}
