/*
 * Configures a window filled by a custom image: a layout plus an optional image, read from and
 * written to one XML node.
 */
using System.Xml;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 自定义图片，填充窗口
    /// </summary>
    public class LuckyCustomImage
    {
        public LuckyCustomImage()
        {
            this.Layout = new LuckyLayout();
        }

        /// <summary>
        /// 窗口位置和样式
        /// </summary>
        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// 自定义图片
        /// </summary>
        public LuckyImage Image { get; set; }

        /// <summary>
        /// 读数据源
        /// </summary>
        public static LuckyCustomImage LoadFromXml(System.Xml.XmlNode parentNode,string name)
        {
            /// 保存要返回的对象
            LuckyCustomImage rtnValue = new LuckyCustomImage();

            // A missing node keeps the constructor's new layout and leaves Image null.
            XmlNode node = parentNode.SelectSingleNode(name);
            // Both parts are read from inside the found node; the image child carries the same
            // name as this node itself, as SaveToXml writes it.
            if (node != null)
            {
                /// 加载窗口样式
                rtnValue.Layout = LuckyLayout.LoadFromXml(node, "Layout");

                /// 自定义图片
                rtnValue.Image = LuckyImage.LoadFromXml(node, name);
            }

            return rtnValue;
        }

        /// <summary>
        /// 将本实例保存为Xml节点
        /// </summary>
        /// <param name="document">XMLDOM的实例</param>
        /// <param name="name">节点名</param>
        /// <returns>返回构建好的XML节点</returns>
        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            /// 创建节点
            XmlNode rtnValue = document.CreateElement(name);

            /// 窗口位置和样式
            XmlNode layoutNode = this.Layout.SaveToXml(document, "Layout");
            // Layout must be non-null; the constructor and LoadFromXml always set it.
            rtnValue.AppendChild(layoutNode);

            /// 保存自定义图片
            if (this.Image != null)
            {
                // A null Image writes no image child, so a later load hands LuckyImage.LoadFromXml
                // a node without that child.
                XmlNode imageNode = this.Image.SaveToXml(document, name);
                rtnValue.AppendChild(imageNode);
            }

            /// 返回创建好的节点
            return rtnValue;
        }
    }
}
