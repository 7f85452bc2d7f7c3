/*
 * Stores where the icons are shown and which icon folder they come from, and reads or writes both
 * as one XML node. The folder falls back to "系统默认" whenever no name is configured.
 */
using System;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    public class LuckyIcons : DragObject
    {
        public String FolderName { get; set; }

        /// <summary>
        /// 图标位置
        /// </summary>
        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 读配置
        /// </summary>
        /// <param name="nodeParent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static LuckyIcons LoadFromXml(XmlNode nodeParent, String name)
        {
            LuckyIcons item = new LuckyIcons();

            /// 读取节点
            XmlNode node = nodeParent.SelectSingleNode(name);

            // A missing node gives a fresh default layout and the default folder name.
            if (node == null)
            {
                /// 使用缺省的窗口位置和图标目录
                item.Layout = new LuckyLayout();
                item.FolderName = "系统默认";
            }
            else
            {
                item.Layout = LuckyLayout.LoadFromXml(node, "Layout");

                item.FolderName = Xml.ReadStringAttributeValue(node, "FolderName", "");

                // An existing node with an empty or absent FolderName also gets the default, so a
                // loaded FolderName is never empty.
                if (String.IsNullOrEmpty(item.FolderName))
                    item.FolderName = "系统默认";
            }

            return item;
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

            /// 保存图标目录
            Xml.WriteStringAttributeValue(document, rtnValue, "FolderName", this.FolderName);
            // No constructor sets Layout, so an instance built in code without one saves no Layout
            // child.
            if (this.Layout != null)
            {
                XmlNode layoutNode = this.Layout.SaveToXml(document, "Layout");
                rtnValue.AppendChild(layoutNode);
            }

            return rtnValue;
        }

    }
}
