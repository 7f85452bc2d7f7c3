/*
 * Stores which names a prize called LuckyItemName may be drawn from, plus three drawing flags, and
 * round-trips that through XML. Booleans are written as "1" or "0", and each name becomes a Name
 * child with a Value attribute; Clone gives an independent copy.
 */
using System.Collections.Generic;
using Obremex.CommonLib.IO;
using System.Xml;
using Obremex.LuckyDraw.Model;
using XmlHelper = Obremex.CommonLib.IO.Xml;

namespace Obremex.LuckyDraw {

    /// <summary>
    /// 奖品的指定范围
    /// </summary>
    public class LuckyAssignRange {

        public LuckyAssignRange() {
            LuckyNames = new List<string>();
        }

        public string LuckyItemName {
            get;
            set;
        }

        /// <summary>
        /// 抽奖范围分配方式
        /// </summary>
        public bool IsByOrder { get; set; }

        /// <summary>
        /// 只在选区中抽奖
        /// </summary>
        public bool IsOnlyRollInSelection { get; set; }

        /// <summary>
        /// 中奖移除
        /// </summary>
        public bool IsGoalAfterRemove { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<string> LuckyNames { get; set; }

        /// <summary>
        /// 深度拷贝
        /// </summary>
        /// <returns></returns>
        public LuckyAssignRange Clone() {
            // The names are copied into the new instance's own list, so adding or removing names
            // on the copy leaves the original unchanged.
            LuckyAssignRange Range = new LuckyAssignRange() {
                IsByOrder = this.IsByOrder,
            };
            Range.LuckyNames.AddRange(this.LuckyNames);
            Range.IsGoalAfterRemove = this.IsGoalAfterRemove;
            Range.IsOnlyRollInSelection = this.IsOnlyRollInSelection;
            Range.LuckyItemName = LuckyItemName;
            return Range;
        }

        /// <summary>
        /// Takes the range element itself, not its parent. A missing attribute leaves the matching
        /// property at its default, and any value other than "1" reads as false.
        /// </summary>
        public static LuckyAssignRange LoadFromXml(XmlNode node) {
            LuckyAssignRange range = new LuckyAssignRange();
            XmlAttribute attr = node.Attributes["LuckyItemName"];
            if (attr != null) {
                range.LuckyItemName = attr.Value;
            }
            attr = node.Attributes["IsOnlyRollInSelection"];
            if (attr != null) {
                range.IsOnlyRollInSelection = attr.Value == "1" ? true : false;
            }
            attr = node.Attributes["IsGoalAfterRemove"];
            if (attr != null) {
                range.IsGoalAfterRemove = attr.Value == "1" ? true : false;
            }
            range.IsByOrder = XmlHelper.ReadIntAttributeValue(node, "IsByOrder", 0) == 1;
            // Name children are read in document order, and those without a Value attribute are
            // skipped, so the list order matches what SaveToXml wrote.
            foreach (XmlNode vnode in node.SelectNodes("Name")) {
                attr = vnode.Attributes["Value"];
                if (attr != null) {
                    range.LuckyNames.Add(attr.Value);
                }
            }
            return range;
        }

        /// <summary>
        /// Creates a new element called name; LoadFromXml expects to be handed that element back.
        /// </summary>
        public XmlNode SaveToXml(XmlDocument document, string name) {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attr = document.CreateAttribute("LuckyItemName");
            attr.Value = LuckyItemName;
            node.Attributes.Append(attr);
            attr = document.CreateAttribute("IsOnlyRollInSelection");
            attr.Value = IsOnlyRollInSelection == true ? "1" : "0";
            node.Attributes.Append(attr);
            attr = document.CreateAttribute("IsGoalAfterRemove");
            attr.Value = IsGoalAfterRemove == true ? "1" : "0";
            node.Attributes.Append(attr);
            // IsByOrder goes through the int helper as 1 or 0, which the loader compares with 1.
            XmlHelper.WriteIntAttributeValue(document, node, "IsByOrder", IsByOrder == true ? 1 : 0);

            // LuckyNames has a public setter and may be null; in that case no Name children are
            // written.
            if (LuckyNames != null) {
                foreach (string value in LuckyNames) {
                    XmlNode vnode = document.CreateElement("Name");
                    attr = document.CreateAttribute("Value");
                    attr.Value = value;
                    vnode.Attributes.Append(attr);
                    node.AppendChild(vnode);
                }
            }
            return node;
        }
    }
}
