using System.Xml;
using Obremex.CommonLib.IO;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// A music setting: the file name inside its Schema\Music\... folder; empty means none.
    /// </summary>
    public class LuckyMusic
    {
        public LuckyMusic()
        {
            Name = "";
        }

        public string Name { get; set; }

        /// <summary>
        /// A missing node gives a setting with no music, never null.
        /// </summary>
        public static LuckyMusic LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyMusic music = new LuckyMusic();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null) { music.Name = Xml.ReadStringAttributeValue(node, "Name", ""); }
            return music;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteStringAttributeValue(document, node, "Name", this.Name);
            return node;
        }
    }
}
