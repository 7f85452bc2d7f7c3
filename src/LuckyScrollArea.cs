/*
 * Holds the font and window layout of the scrolling area and reads or writes them as children of
 * one XML node.
 */
using System;
using System.Xml;
using Obremex.CommonLib.IO;
using System.Drawing;

namespace Obremex.LuckyDraw
{
    public class LuckyScrollArea : DragObject
    {
        public LuckyScrollArea()
        {
            this.Layout = new LuckyLayout();
        }

        /// <summary>
        /// 滚动字体样式
        /// </summary>
        public LuckyFont Font { get; set; }
        /// <summary>
        /// 滚动区域窗口位置
        /// </summary>
        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 从配置文件中读取滚动区域节点
        /// </summary>
        /// <param name="parentNode">要读取的xml的父节点</param>
        /// <param name="name">滚动区域的节点名</param>
        /// <returns></returns>
        public static LuckyScrollArea LoadFromXml(XmlNode parentNode,String name)
        {
            /// 保存要返回的对象
            LuckyScrollArea rtnValue = new LuckyScrollArea();

            XmlNode node = parentNode.SelectSingleNode(name);

            // A missing node gives a default yellow, 24-point, regular font and keeps the
            // constructor's layout.
            if (node == null)
            {
                /// 如果读不到节点，则创建缺省的字体样式
                rtnValue.Font = new LuckyFont();
                rtnValue.Font.Color = Color.Yellow;
                rtnValue.Font.Family = "宋体";
                rtnValue.Font.Size = 24.0f;
                rtnValue.Font.Style = FontStyle.Regular;
                rtnValue.Font.Weight = FontStyle.Regular;
            }
            else
            {
                /// 读取字体样式
                rtnValue.Font = LuckyFont.LoadFromXml(node, "Font");

                // The constructor's layout is replaced by the one read from the child element.
                rtnValue.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            }

            return rtnValue;
        }

        /// <summary>
        /// 将本实例保存为Xml节点
        /// </summary>
        /// <param name="document">XMLDOM的实例</param>
        /// <param name="name">节点名</param>
        /// <returns>返回构建好的XML节点</returns>
        public XmlNode SaveToXml(XmlDocument document, String name)
        {
            /// 创建节点
            XmlNode rtnValue = document.CreateElement(name);

            /// 创建字体样式节点
            XmlNode fontNode = this.Font.SaveToXml(document, "Font");
            // Font must be non-null here; the constructor does not set it, so an instance built in
            // code needs a Font before saving.
            rtnValue.AppendChild(fontNode);

            /// 创建窗口样式节点
            XmlNode layoutNode = this.Layout.SaveToXml(document,"Layout");
            rtnValue.AppendChild(layoutNode);

            /// 返回创建好的节点
            return rtnValue;
        }
    }
}
