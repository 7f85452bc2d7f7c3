using System;
using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// The start/stop/next button: its images are Launch, Start, Stop, Next and Result (.png, and
    /// -hover.png) in Schema\Images\Button\FolderName.
    /// </summary>
    public class LuckyButton
    {
        public LuckyButton()
        {
            FolderName = "系统默认";
            Layout = new LuckyLayout();
        }

        public String FolderName { get; set; }

        public LuckyLayout Layout { get; set; }

        /// <summary>
        /// An empty or missing folder name falls back to "系统默认".
        /// </summary>
        public static LuckyButton LoadFromXml(XmlNode parentNode, String name)
        {
            LuckyButton button = new LuckyButton();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node == null) { return button; }

            button.Layout = LuckyLayout.LoadFromXml(node, "Layout");
            button.FolderName = Xml.ReadStringAttributeValue(node, "FolderName", "");
            if (String.IsNullOrEmpty(button.FolderName)) { button.FolderName = "系统默认"; }
            return button;
        }

        public XmlNode SaveToXml(XmlDocument document, String name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteStringAttributeValue(document, node, "FolderName", this.FolderName);
            node.AppendChild(this.Layout.SaveToXml(document, "Layout"));
            return node;
        }
    }
}
