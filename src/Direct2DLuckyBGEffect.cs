/*
 * Describes a background overlay (whether it is shown, and its colour including alpha) and maps it
 * to an XML element. The colour is stored as an HTML colour string plus a separate BGAlpha number,
 * and on load the alpha is reapplied to the parsed colour.
 */
using System.Drawing;
using System.Xml;
using Obremex.CommonLib.IO;
using XmlHelper = Obremex.CommonLib.IO.Xml;

namespace Obremex.LuckyDraw {

    /// <summary>
    /// 背景装饰
    /// </summary>
    public class LuckyBGEffect {
        /// <summary>
        /// An instance built directly is opaque white with IsShowBGAlpha false; LoadFromXml
        /// replaces both, defaulting to white at alpha 128.
        /// </summary>
        public LuckyBGEffect() {
            BGColor = Color.White;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShowBGAlpha {
            get;
            set;
        }

        /// <summary>
        /// 遮罩色
        /// </summary>
        public Color BGColor {
            get;
            set;
        }

        public static LuckyBGEffect LoadFromXml(XmlNode node, string name = "BGEffect") {
            LuckyBGEffect lbge = new LuckyBGEffect();
            XmlNode xn = node.SelectSingleNode(name);
            if (xn == null) {
                lbge.IsShowBGAlpha = true;
                lbge.BGColor = Color.FromArgb(128, Color.White);
                return lbge;
            }
            lbge.IsShowBGAlpha = XmlHelper.ReadBoolAttributeValue(xn, "IsShowBGAlpha", true);
            Color color = Color.FromArgb(128, Color.White);
            string sColor = XmlHelper.ReadStringAttributeValue(xn, "BGColor", "");
            if (!string.IsNullOrEmpty(sColor)) {
                color = ColorTranslator.FromHtml(sColor);
            }
            // Alpha comes only from BGAlpha and overrides any alpha in the parsed colour; for
            // example, BGColor "#FF0000" with BGAlpha "64" gives red at alpha 64. A value outside
            // 0 to 255 makes Color.FromArgb throw.
            int value = XmlHelper.ReadIntAttributeValue(xn, "BGAlpha", 128);
            lbge.BGColor = Color.FromArgb(value, color);
            return lbge;
        }

        public XmlNode SaveToXml(XmlDocument document, string name = "BGEffect") {
            XmlNode node = document.CreateElement(name);
            XmlHelper.WriteBoolAttributeValue(document, node, "IsShowBGAlpha", IsShowBGAlpha);
            XmlHelper.WriteStringAttributeValue(document, node, "BGColor", ColorTranslator.ToHtml(this.BGColor));
            XmlHelper.WriteStringAttributeValue(document, node, "BGAlpha", this.BGColor.A.ToString());
            return node;
        }
    }
}
