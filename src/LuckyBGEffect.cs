/*
 * Holds the window background setting, made up of a transparency switch and a background colour
 * with alpha, and reads or writes it as one XML node. The alpha is stored in its own BGAlpha
 * attribute and recombined with the BGColor colour on load.
 */
using System;
using System.Xml;
using System.Drawing;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public class LuckyBGEffect
    {
        /// <summary>
        /// Opaque white for instances built in code; LoadFromXml always overwrites it.
        /// </summary>
        public LuckyBGEffect()
        {
            this.BGColor = Color.White;
        }

        /// <summary>
        /// 是否显示窗口透明
        /// </summary>
        public Boolean IsShowBGAlpha { get; set; }

        /// <summary>
        /// 窗口背景色
        /// </summary> 
        public Color BGColor { get; set; }

        /// <summary>
        /// 从配置文件中读取对象
        /// </summary>
        /// <param name="node">要读取的XML的节点</param>
        /// <param name="name">节点的名，可传空</param>
        /// <returns></returns>
        public static LuckyBGEffect LoadFromXml(XmlNode node, String name = "BGEffect")
        {
            /// 保存要返回的对象
            LuckyBGEffect rtnValue = new LuckyBGEffect();

            XmlNode childNode = node.SelectSingleNode(name);

            // With a missing node, transparency is on and the colour is half-transparent white
            // (alpha 128).
            if (childNode == null)
            {
                rtnValue.IsShowBGAlpha = true;
                rtnValue.BGColor = Color.FromArgb(128, Color.White);
                return rtnValue;
            }

            rtnValue.IsShowBGAlpha = Xml.ReadBoolAttributeValue(childNode, "IsShowBGAlpha", true);

            Color color = Color.FromArgb(128, Color.White);

            // An empty or missing BGColor attribute keeps white as the base colour.
            String sColor = Xml.ReadStringAttributeValue(childNode, "BGColor", "");

            // ColorTranslator.FromHtml accepts "#RRGGBB" and named colours; only the RGB part
            // counts, because the alpha is replaced below.
            if (!String.IsNullOrEmpty(sColor))
                color = ColorTranslator.FromHtml(sColor);

            int alpha = Xml.ReadIntAttributeValue(childNode, "BGAlpha", 128);

            // Color.FromArgb throws ArgumentException when BGAlpha is outside 0 to 255.
            rtnValue.BGColor = Color.FromArgb(alpha, color);

            /// 返回构造好的对象
            return rtnValue;
        }

        /// <summary>
        /// 将对象序列化为xml节点
        /// </summary>
        /// <param name="document">xml对象的实例</param>
        /// <param name="name">节点的名，可传空</param>
        /// <returns></returns>
        public XmlNode SaveToXml(XmlDocument document, String name = "BGEffect")
        {
            /// 创建要返回的节点
            XmlNode rtnValue = document.CreateElement(name);

            Xml.WriteBoolAttributeValue(document, rtnValue, "IsShowBGAlpha", this.IsShowBGAlpha);
            // ColorTranslator.ToHtml drops the alpha channel, so the alpha is saved separately;
            // e.g. white at alpha 128 writes BGColor "#FFFFFF" and BGAlpha "128".
            Xml.WriteStringAttributeValue(document, rtnValue, "BGColor", ColorTranslator.ToHtml(this.BGColor));
            // Written as text; LoadFromXml reads it back as an int.
            Xml.WriteStringAttributeValue(document, rtnValue, "BGAlpha", this.BGColor.A.ToString());

            /// 返回构造好的节点
            return rtnValue;
        }

    }
}
