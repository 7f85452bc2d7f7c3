/*
 * Keeps only the layout of the prize picture area and moves it to and from XML. A missing element
 * loads as a default layout.
 */
using System.Xml;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Where the current round's prize image (LuckyItem.Image) is drawn before the round starts.
    /// </summary>
    public class LuckyPrizeImage
    {
        public LuckyPrizeImage()
        {
            Layout = new LuckyLayout();
        }

        public LuckyLayout Layout { get; set; }

        public static LuckyPrizeImage LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyPrizeImage image = new LuckyPrizeImage();
            XmlNode node = parentNode.SelectSingleNode(name);
            // Without the element, the layout the constructor created is kept.
            if (node != null) { image.Layout = LuckyLayout.LoadFromXml(node, "Layout"); }
            return image;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
