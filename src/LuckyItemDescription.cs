/*
 * Holds the prize-description display, an image and a title, and reads or writes both as children
 * of one XML node.
 */
using System;
using System.Xml;

namespace Obremex.LuckyDraw
{
    public class LuckyItemDescription
    {
        /// <summary>
        /// 抽奖说明
        /// </summary>
        public LuckyItemDescription()
        {
        }

        /// <summary>
        /// 奖项说明图片
        /// </summary>
        public LuckyPrizeImage Image { get; set; }

        /// <summary>
        /// 抽奖说明标题
        /// </summary>
        public LuckyTitle Title { get; set; }

        /// <summary>
        /// 从配置文件中读取对象
        /// </summary>
        /// <param name="parentNode">要读取的XML的节点</param>
        /// <param name="name">节点的名</param>
        /// <returns></returns>
        public static LuckyItemDescription LoadFromXml(XmlNode parentNode,String name)
        {
            /// 保存要返回的对象
            LuckyItemDescription rtnValue = new LuckyItemDescription();

            XmlNode node = parentNode.SelectSingleNode(name);
            // A missing node gives a default image sized 300 by 300 and a default title.
            if (node == null)
            {
                /// 如果读不到节点，则创建缺省的图片信息提示
                rtnValue.Image = new LuckyPrizeImage();
                // These lines need LuckyPrizeImage's constructor to have created Layout and its
                // RectAuto.
                rtnValue.Image.Layout.RectAuto.Width = 300;
                rtnValue.Image.Layout.RectAuto.Height = 300;
                rtnValue.Title = new LuckyTitle();
            }
            else
            {
                // With the node present, each part is read from its own child, Image or Title, the
                // names that SaveToXml writes.
                rtnValue.Image = LuckyPrizeImage.LoadFromXml(node, "Image");

                /// 读取抽奖说明标题
                rtnValue.Title = LuckyTitle.LoadFromXml(node, "Title");
            }

            /// 返回构造好的对象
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

            /// 奖项说明图片节点
            XmlNode imageNode = this.Image.SaveToXml(document, "Image");
            // Saving needs both Image and Title to be set. The constructor leaves them null, so
            // use an instance from LoadFromXml or fill them in first.
            rtnValue.AppendChild(imageNode);

            /// 保存抽奖说明标题
            XmlNode titleNode = this.Title.SaveToXml(document, "Title");
            rtnValue.AppendChild(titleNode);

            /// 返回创建好的节点
            return rtnValue;
        }
    }
}
