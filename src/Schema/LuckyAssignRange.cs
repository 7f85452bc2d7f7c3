/*
 * LuckyAssignRange holds the settings for one assigned-range draw: an item name, three flags and a
 * list of names. It can be deep-copied with Clone and round-tripped through XML. LoadFromXml
 * builds a new instance from an element, and SaveToXml writes one back in the same attribute and
 * child layout. Flags are stored as "1"/"0" text, except IsByOrder, which goes through the integer
 * attribute helpers.
 */
using System.Collections.Generic;
using System.Xml;
using Obremex.CommonLib.IO;
namespace Obremex.LuckyDraw.Schema
{
    /// <summary>
    /// 定向摇号的范围
    /// </summary>
    public class LuckyAssignRange 
    {
        public LuckyAssignRange()
        {
            // The list starts empty so Clone and LoadFromXml can add to it directly; the public
            // setter can still replace it, including with null.
            LuckyNames = new List<string>();
        }
        public string LuckyItemName { set; get; }
        public bool IsByOrder { set; get; }
        public bool IsOnlyRollInSelection { set; get; }
        public bool IsGoalAfterRemove { set; get; }

        public List<string> LuckyNames { set; get; }


        /// <summary>
        /// LuckyNames is copied into a new list, so editing the clone leaves the original
        /// unchanged.
        /// </summary>
        public LuckyAssignRange Clone()
        {
            LuckyAssignRange newone = new LuckyAssignRange();
            newone.IsByOrder = this.IsByOrder;
            // The names go into newone's own list, so adding or removing names on either object
            // does not affect the other.
            newone.LuckyNames.AddRange(this.LuckyNames);
            newone.IsGoalAfterRemove = IsGoalAfterRemove;
            newone.IsOnlyRollInSelection = this.IsOnlyRollInSelection;
            newone.LuckyItemName = this.LuckyItemName;
            return newone;
        }

        /// <summary>
        /// Missing attributes keep their defaults: false flags and a null item name. Only "1" reads
        /// as true, so "true" gives false. Name children without a Value attribute are skipped.
        /// </summary>
        public static LuckyAssignRange LoadFromXml(XmlNode node)
        {
            LuckyAssignRange range = new LuckyAssignRange();

            XmlAttribute nameAttr = node.Attributes["LuckyItemName"];
            if (nameAttr != null) { range.LuckyItemName = nameAttr.Value; }

            XmlAttribute attrOnlyRollInSelection = node.Attributes["IsOnlyRollInSelection"];
            if (attrOnlyRollInSelection != null)
            {
                // The comparison is exact, so values such as " 1" or "01" also give false.
                range.IsOnlyRollInSelection = attrOnlyRollInSelection.Value == "1" ? true : false;
            }

            XmlAttribute attrIsGoalAfterRemove = node.Attributes["IsGoalAfterRemove"];
            if (attrIsGoalAfterRemove != null)
            {
                range.IsGoalAfterRemove = attrIsGoalAfterRemove.Value == "1" ? true : false;
            }
            

            // A missing IsByOrder reads as 0, i.e. false.
            range.IsByOrder = Obremex.CommonLib.IO.Xml.ReadIntAttributeValue(node, "IsByOrder", 0) == 1 ? true : false;
            // This relative path selects only direct children named Name, in document order; with
            // none, LuckyNames stays empty.
            XmlNodeList list = node.SelectNodes("Name");
            
            foreach (XmlNode realNode in list)
            {
                XmlAttribute attrName = realNode.Attributes["Value"];
         
                // Duplicate values are kept, so the same name can appear more than once.
                if (attrName != null) { range.LuckyNames.Add(attrName.Value); }
            }

            return range;
        }

        /// <summary>
        /// Flags are written as "1" or "0", so they read back unchanged through LoadFromXml. Name
        /// elements keep list order.
        /// </summary>
        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            // The element is created by the document but not attached; the caller must append the
            // returned node, and chooses its tag through name.
            XmlNode node = document.CreateElement(name);

            XmlAttribute attrName = document.CreateAttribute("LuckyItemName");
            attrName.Value = this.LuckyItemName;
            node.Attributes.Append(attrName);

            XmlAttribute attrOnlyRollInSelection = document.CreateAttribute("IsOnlyRollInSelection");
            attrOnlyRollInSelection.Value = this.IsOnlyRollInSelection ? "1" : "0";
            node.Attributes.Append(attrOnlyRollInSelection);

            XmlAttribute attrIsGoalAfterRemove = document.CreateAttribute("IsGoalAfterRemove");
            attrIsGoalAfterRemove.Value = this.IsGoalAfterRemove ? "1" : "0";
            node.Attributes.Append(attrIsGoalAfterRemove);

            // This is written as 1 or 0, and the load side treats only 1 as true.
            Obremex.CommonLib.IO.Xml.WriteIntAttributeValue(document, node, "IsByOrder", this.IsByOrder?1:0);
            if (LuckyNames != null)
            {
                foreach (string nickName in LuckyNames)
                {
                    XmlNode nickNameNode = document.CreateElement("Name");
                    XmlAttribute nickNameAttr = document.CreateAttribute("Value");
                    nickNameAttr.Value = nickName;
                    nickNameNode.Attributes.Append(nickNameAttr);
                    // For example, LuckyNames ["A","B"] gives two Name children with Value "A"
                    // then "B", which load back in that order.
                    node.AppendChild(nickNameNode);
                }
            }
            return node;
        }
    }
}
