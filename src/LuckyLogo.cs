/*
 * Describes the logo window as a layout plus an optional logo image, read from and written to one
 * XML node whose image child is always named "Logo".
 */
using System.Xml;

namespace Obremex.LuckyDraw
{
    public class LuckyLogo
    {
        public LuckyLogo()
        {
            this.Layout = new LuckyLayout();
        }

        /// <summary>
        /// 窗口位置
        /// </summary>
        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// Logo的图片
        /// </summary>
        public LuckyImage Image { get; set; }

        /// <summary>
        /// 读数据源
        /// </summary>
        public static LuckyLogo LoadFromXml(System.Xml.XmlNode parentNode, string name)
        {
            /// 保存要返回的对象
            LuckyLogo rtnValue = new LuckyLogo();

            // A missing node keeps the constructor's default layout and no image.
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null)
            {
                /// 加载窗口样式
                rtnValue.Layout = LuckyLayout.LoadFromXml(node, "Layout");

                /// Logo图片
                rtnValue.Image = LuckyImage.LoadFromXml(node, "Logo");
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
            XmlNode layoutNode = this.Layout.SaveToXml(document,"Layout");
            // Layout is always set, either by the constructor or by LoadFromXml, so it is saved
            // unconditionally.
            rtnValue.AppendChild(layoutNode);

            /// 保存Logo
            if (this.Image != null)
            {
                // The child name is fixed to "Logo" whatever this node's name is, matching
                // LoadFromXml.
                XmlNode logoNode =this.Image.SaveToXml(document,"Logo");
                rtnValue.AppendChild(logoNode);
            }

            /// 返回创建好的节点
            return rtnValue;
        }
    }
}
