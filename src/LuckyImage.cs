/*
 * Describes an image by name and pixel size, and converts it to and from an XML element that
 * stores all three values as attributes. The class derives from DragObject, but only Name, Width
 * and Height take part in the XML conversion here. LoadFromXml returns null when the element is
 * missing, so callers must handle the case of no image.
 */
using System.Linq;
using System.Xml;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 渲染图片的类，在灯光等控件上附带的图片属性
    /// </summary>
    public class LuckyImage : DragObject
    {
        /// <summary>
        /// 这个图片的名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图片的宽度
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 图片的高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 从XML 格式化为LuckyImage格式
        /// </summary>
        /// <param name="node">XML节点</param>
        /// <param name="name">节点名称</param>
        /// <returns>LuckyImage格式</returns>
        public static LuckyImage LoadFromXml(XmlNode node, string name)
        {
            LuckyImage li = new LuckyImage();
            // name is evaluated as an XPath expression against node, and only the first match is
            // used.
            XmlNode nodeInner = node.SelectSingleNode(name);
            // Returns null rather than a default, unlike LuckyFont.LoadFromXml, which substitutes
            // a default font when its element is missing.
            if (nodeInner == null)
                return null;
            // Each attribute is optional. A missing Name leaves null, and a missing or unparsable
            // Width or Height leaves 0; for example, Width="abc" gives 0.
            XmlAttribute attri = nodeInner.Attributes["Name"];
            if (attri != null)
                li.Name = attri.Value;
            attri = nodeInner.Attributes["Width"];
            if (attri != null)
            {
                int v = 0;
                if (int.TryParse(attri.Value, out v))
                    li.Width = v;
            }
            attri = nodeInner.Attributes["Height"];
            if (attri != null)
            {
                int v = 0;
                if (int.TryParse(attri.Value, out v))
                    li.Height = v;
            }

            return li;
        }

        /// <summary>
        /// 把LuckyImage格式化为XML格式
        /// </summary>
        /// <param name="document">XML文档</param>
        /// <param name="name">节点名称</param>
        /// <returns>XML节点</returns>
        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            // Creates the element without attaching it. Width and Height are written with
            // int.ToString, which int.TryParse in LoadFromXml reads back.
            XmlElement iNode = document.CreateElement(name);

            XmlAttribute attrb = document.CreateAttribute("Name");
            attrb.Value = this.Name;
            iNode.Attributes.Append(attrb);

            attrb = document.CreateAttribute("Width");
            attrb.Value = this.Width.ToString();
            iNode.Attributes.Append(attrb);

            attrb = document.CreateAttribute("Height");
            attrb.Value = this.Height.ToString();
            iNode.Attributes.Append(attrb);

            return iNode;

        }
    }
}
