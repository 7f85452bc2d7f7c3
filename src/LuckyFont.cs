/*
 * Holds a font description as plain values (family, size, italic style, bold weight, color and a
 * ClearType flag) and converts it to and from an XML element that has one child element per
 * property. LoadFromXml starts from the constructor defaults and then overrides only the children
 * it finds. SaveToXml writes Family, Size, Style, Weight and Color. Clone and CopyFrom give
 * independent copies, so a caller can edit one font without changing another.
 */
using System.Xml;
using System.Drawing;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 抽奖程序字体属性类，对System.Drawing.Font进行了重写，实现类似ICloneable接口的功能。
    /// </summary>
    public class LuckyFont
    {

        #region 字体属性相关

        /// <summary>
        /// 字体字族名称
        /// </summary>
        public string Family { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public float Size { get; set; }
        /// <summary>
        /// 字体样式
        /// </summary>
        public FontStyle Style { get; set; }
        /// <summary>
        /// 字体粗细
        /// </summary>
        public FontStyle Weight { get; set; }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// 清晰的显示字体
        /// </summary>
        public bool ClearType { get; set; }

        #endregion

        /// <summary>
        /// 克隆一个LuckyFont
        /// </summary>
        /// <returns>符合条件的LuckyFont</returns>
        public LuckyFont Clone()
        {
            // Builds a fresh instance and copies every property onto it. Color is a struct and
            // Family is an immutable string, so later edits to the clone leave this font
            // unchanged.
            LuckyFont lf = new LuckyFont();

            lf.CopyFrom(this);

            return lf;
        }

        /// <summary>
        /// 把传入的LuckyFont的属性值全部复制到调用此方法的LuckyFont中
        /// </summary>
        /// <param name="lf">源LuckyFont</param>
        public void CopyFrom(LuckyFont lf)
        {
            // Copies all six properties one by one. lf must not be null, because the first read
            // from it would throw a NullReferenceException.
            this.Size = lf.Size;
            this.Family = lf.Family;
            this.Style = lf.Style;
            this.Weight = lf.Weight;
            this.Color = lf.Color;
            this.ClearType = lf.ClearType;
        }

        /// <summary>
        /// These defaults apply to every new font and are the starting point in LoadFromXml: 14
        /// point, regular style and weight, white, with ClearType left false.
        /// </summary>
        public LuckyFont()
        {
            this.Family = "宋体";
            this.Size = 14;
            this.Style = FontStyle.Regular;
            this.Weight = FontStyle.Regular;
            this.Color = Color.White;
        }

        /// <summary>
        /// 从XmlNode格式化为LuckyFont格式
        /// </summary>
        /// <param name="node">源XmlNode</param>
        /// <param name="name">节点名称 默认为Font</param>
        /// <returns>符合条件的LuckyFone</returns>
        public static LuckyFont LoadFromXml(XmlNode node, string name = "Font")
        {
            LuckyFont lf = new LuckyFont();
            // SelectSingleNode treats name as an XPath expression relative to node, so the default
            // value finds a direct child element named Font.
            XmlNode nodeInner = node.SelectSingleNode(name);
            if (nodeInner == null)
            {
                // When the element is absent, the result differs from the constructor defaults: 48
                // point, yellow and a different family, with ClearType still false.
                lf.Size = 48;
                lf.Family = "黑体";
                lf.Style = FontStyle.Regular;
                lf.Weight = FontStyle.Regular;
                lf.Color = Color.Yellow;
                return lf;
            }


            if (nodeInner != null)
            {
                // Each child element overrides one property. Unknown children are ignored, and a
                // property with no child keeps its constructor default, so an empty Font element
                // gives the 14 point white font.
                foreach (XmlNode xmlNode in nodeInner.ChildNodes)
                {
                    switch (xmlNode.Name)
                    {
                        case "Family":
                            lf.Family = xmlNode.InnerText;
                            break;
                        case "Size":
                            float v = 0;
                            if (float.TryParse(xmlNode.InnerText, out v))
                            {
                                // A parsed size of zero or less falls back to 14, while text that
                                // does not parse falls back to 48. For example, "0" gives 14 and
                                // "abc" gives 48.
                                if (v <= 0)
                                    v = 14;

                                lf.Size = v;
                            }
                            else
                                lf.Size = 48;
                            break;
                        case "Style":
                            // Only the exact text Italic gives italic; any other text, including a
                            // different letter case, becomes Regular. This matches the enum name
                            // that SaveToXml writes.
                            if (xmlNode.InnerText == "Italic")
                                lf.Style = FontStyle.Italic;
                            else
                                lf.Style = FontStyle.Regular;
                            break;
                        case "Weight":
                            // Likewise, only the exact text Bold sets the weight, so Style and
                            // Weight are stored as two separate single-flag values.
                            if (xmlNode.InnerText == "Bold")
                                lf.Weight = FontStyle.Bold;
                            else
                                lf.Weight = FontStyle.Regular;
                            break;
                        case "Color":
                            // ColorTranslator.FromHtml reads the same forms that ToHtml writes on
                            // save, such as a color name or #RRGGBB.
                            lf.Color = ColorTranslator.FromHtml(xmlNode.InnerText);
                            break;
                    }
                }
            }
            return lf;
        }

        /// <summary>
        /// 从LuckyFont格式化为XmlNode
        /// </summary>
        /// <param name="document">XmlDocument</param>
        /// <param name="name">格式化后XmlNode的名称 默认为Font</param>
        /// <returns>XmlNode</returns>
        public XmlNode SaveToXml(XmlDocument document, string name = "Font")
        {
            // Creates the element without attaching it to the document; the caller appends it
            // where the font belongs. LoadFromXml reads the children in any order.
            XmlElement iNode = document.CreateElement(name);

            XmlNode inner = document.CreateElement("Family");
            inner.InnerText = this.Family;
            iNode.AppendChild(inner);

            inner = document.CreateElement("Size");
            inner.InnerText = this.Size.ToString();
            iNode.AppendChild(inner);

            inner = document.CreateElement("Style");
            // FontStyle.ToString writes enum names such as Regular, Italic or Bold, which are the
            // exact strings LoadFromXml compares against.
            inner.InnerText = this.Style.ToString();
            iNode.AppendChild(inner);

            inner = document.CreateElement("Weight");
            inner.InnerText = this.Weight.ToString();
            iNode.AppendChild(inner);

            inner = document.CreateElement("Color");
            // ToHtml writes a named color by its name, so the default White is saved as "White",
            // and other colors as #RRGGBB. Both forms load back through FromHtml.
            inner.InnerText = ColorTranslator.ToHtml(this.Color);
            iNode.AppendChild(inner);

            return iNode;


        }


    }
}
