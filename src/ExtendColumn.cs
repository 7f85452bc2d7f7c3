/*
 * Describes one extra display column: a header name, width, visibility, optional header font, a
 * privacy setting and a DataFrom template whose brace placeholders are replaced with values when a
 * cell is shown. getNameText fills the template from a Number, and getGoalText fills it from a
 * Goal, or from an Order looked up by the goal's index, then masks the result through Privacy
 * unless the text is for export. LoadFromXml and SaveToXml store the settings as attributes and
 * child elements of one node. getFromNameCol and IsKey read the template text to find which source
 * column a column draws from.
 */
using System.Windows.Forms;
using Obremex.CommonLib.App;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Util;
using BaseLib;
using System;
using Obremex.LuckyDraw.Model;
using System.Xml;
using XmlHelper = Obremex.CommonLib.IO.Xml;

namespace Obremex.LuckyDraw {
    /// <summary>
    /// 扩展列对象
    /// </summary>
    public class ExtendColumn {

        /// <summary>
        /// Privacy starts as an object so getGoalText and IsSetPrivacy have one before any XML is
        /// loaded, while OwnerFont stays null until a font is loaded or assigned.
        /// </summary>
        public ExtendColumn() {
            this.Privacy = new LuckyNameShow();
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 内容来源
        /// </summary>
        public string DataFrom { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 列头字体
        /// </summary>
        public LuckyFont OwnerFont { get; set; }

        /// <summary>
        /// getGoalText uses this to mask shown text, and SaveToXml writes it as a "Privacy" child
        /// element when it is not null.
        /// </summary>
        public LuckyNameShow Privacy { get; set; }

        /// <summary>
        /// 从名字来源的那个列 Name:Col3，返回3
        /// </summary>
        /// <returns></returns>
        public int getFromNameCol(int col) {
            int index = 0;
            // The column is taken from the current schema's ExtendColumns by the col index, not
            // from this instance, so the method answers for any column in that list.
            ExtendColumn ec = Global.CurSchema.ColumnHeaders.ExtendColumns[col];
            // Templates of any other form give 0, so 0 means "no name column" to the caller.
            if (!ec.DataFrom.StartsWith("{Name:Col")) {
                return index;
            }
            // The pattern takes the digits right after "{Name:Col", so "{Name:Col3:Random}" gives
            // 3; if nothing parses, TryParse leaves index at 0.
            int.TryParse(RegexHelper.MatchOnceMultiLine(ec.DataFrom, @"(?<={Name:Col)\d+"), out index);
            return index;
        }

        /// <summary>
        /// 获取当前列应该显示的内容
        /// </summary>
        /// <param name="number"></param>
        /// <param name="curGroupId"></param>
        /// <returns></returns>
        public string getNameText(Number number, int curGroupId) {
            // The template is copied and DataFrom itself is never changed, so each call starts
            // from the stored text.
            string value = DataFrom;
            if (value.StartsWith("{NameGroup")) {
                // The group number is the digit run after "{NameGroup", e.g.
                // "{NameGroup2:Col1}-{NameGroup2:Col3}" gives 2 and becomes "<Col1>-<Col3>" of the
                // number.
                string groupText = RegexHelper.MatchOnceMultiLine(value, @"(?<={NameGroup)\d+");
                if (!string.IsNullOrEmpty(groupText)) {
                    int groupNumber = int.Parse(groupText);
                    // With no number, or no digits after "{NameGroup", the template is returned
                    // with its placeholders left in place.
                    if (number != null) {
                        // Each placeholder ends with "}", so "{NameGroup2:Col1}" never matches
                        // inside "{NameGroup2:Col10}" and the order of these replacements does not
                        // matter.
                        value = value.Replace(string.Format("{{NameGroup{0}:Col1}}", groupNumber), number.Col1);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col2}}", groupNumber), number.Col2);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col3}}", groupNumber), number.Col3);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col4}}", groupNumber), number.Col4);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col5}}", groupNumber), number.Col5);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col6}}", groupNumber), number.Col6);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col7}}", groupNumber), number.Col7);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col8}}", groupNumber), number.Col8);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col9}}", groupNumber), number.Col9);
                        value = value.Replace(string.Format("{{NameGroup{0}:Col10}}", groupNumber), number.Col10);
                    }
                }
            } else {
                // In this plain form the index is always shown as "*", and {Col1} to {Col10} take
                // the number's matching fields.
                value = value.Replace("{Index}", "*");
                value = value.Replace("{Col1}", number.Col1);
                value = value.Replace("{Col2}", number.Col2);
                value = value.Replace("{Col3}", number.Col3);
                value = value.Replace("{Col4}", number.Col4);
                value = value.Replace("{Col5}", number.Col5);
                value = value.Replace("{Col6}", number.Col6);
                value = value.Replace("{Col7}", number.Col7);
                value = value.Replace("{Col8}", number.Col8);
                value = value.Replace("{Col9}", number.Col9);
                value = value.Replace("{Col10}", number.Col10);
            }
            return value;
        }

        /// <summary>
        /// 获取当前列应该显示的内容
        /// </summary>
        /// <param name="goal"></param>
        /// <param name="inner_index"></param>
        /// <param name="isExport"></param>
        /// <returns></returns>
        public string getGoalText(Goal goal, int inner_index, bool isExport) {
            string value = DataFrom;
            // These three placeholders are replaced before the prefix checks below, so they may
            // appear anywhere in the template, including around the name or order placeholders.
            value = value.Replace("{Number}", goal.ShowNumber);
            value = value.Replace("{Index}", goal.Index.ToString());
            value = value.Replace("{InnerIndex}", inner_index.ToString());
            if (value.StartsWith("{Name")) {
                // Captures the text between "ColN:" and "}". For example, "{Name:Col2:Random}"
                // gives "Random".
                string mode = RegexHelper.MatchOnceMultiLine(value, @"(?<=Col\d+:).*?(?=})");
                // Only the "Random" mode is filled from the goal's own fields; a placeholder with
                // any other mode stays in the text as written.
                if (mode == "Random") {
                    value = value.Replace(string.Format("{{Name:Col1:{0}}}", mode), goal.Col1);
                    value = value.Replace(string.Format("{{Name:Col2:{0}}}", mode), goal.Col2);
                    value = value.Replace(string.Format("{{Name:Col3:{0}}}", mode), goal.Col3);
                    value = value.Replace(string.Format("{{Name:Col4:{0}}}", mode), goal.Col4);
                    value = value.Replace(string.Format("{{Name:Col5:{0}}}", mode), goal.Col5);
                    value = value.Replace(string.Format("{{Name:Col6:{0}}}", mode), goal.Col6);
                    value = value.Replace(string.Format("{{Name:Col7:{0}}}", mode), goal.Col7);
                    value = value.Replace(string.Format("{{Name:Col8:{0}}}", mode), goal.Col8);
                    value = value.Replace(string.Format("{{Name:Col9:{0}}}", mode), goal.Col9);
                    value = value.Replace(string.Format("{{Name:Col10:{0}}}", mode), goal.Col10);
                }
            } else if (value.StartsWith("{Order")) {
                // The same capture is used here, and only the mode "Order" is filled in.
                string mode = RegexHelper.MatchOnceMultiLine(value, @"(?<=Col\d+:).*?(?=})");
                if (mode == "Order") {
                    //取指定序号的值
                    Order order = BLL.Order.queryModel(goal.Index);
                    // When no order exists for the goal's index, the "{Order:ColK:Order}"
                    // placeholders are left in the text; only Col1 to Col5 can be filled from an
                    // order.
                    if (order != null) {
                        value = value.Replace(string.Format("{{Order:Col1:{0}}}", mode), order.Col1);
                        value = value.Replace(string.Format("{{Order:Col2:{0}}}", mode), order.Col2);
                        value = value.Replace(string.Format("{{Order:Col3:{0}}}", mode), order.Col3);
                        value = value.Replace(string.Format("{{Order:Col4:{0}}}", mode), order.Col4);
                        value = value.Replace(string.Format("{{Order:Col5:{0}}}", mode), order.Col5);
                    }
                }
            }
            // Export output keeps the full text; only text for display goes through HideString.
            if (Privacy != null && !isExport) {
                value = Privacy.HideString(value);
            }
            return value;
        }

        /// <summary>
        /// A missing node gives a column with empty DataFrom, zero width, IsShow false and a new
        /// Privacy object. A missing IsShow attribute defaults to true.
        /// </summary>
        public static ExtendColumn LoadFromXml(XmlNode parentNode, string name) {
            ExtendColumn column = new ExtendColumn();
            XmlNode node = parentNode.SelectSingleNode(name);
            // OwnerFont is read only when its child element exists, so a saved column without a
            // font comes back with OwnerFont null, as SaveToXml left it.
            if (node != null) {
                column.Name = XmlHelper.ReadStringAttributeValue(node, "Name", "");
                column.Width = XmlHelper.ReadIntAttributeValue(node, "Width", 0);
                column.DataFrom = XmlHelper.ReadStringAttributeValue(node, "DataFrom", "");
                if (node.SelectSingleNode("OwnerFont") != null) {
                    column.OwnerFont = LuckyFont.LoadFromXml(node, "OwnerFont");
                }
                // The Privacy read here replaces the one made by the constructor.
                column.Privacy = LuckyNameShow.LoadFromXml(node, "Privacy");
                column.IsShow = XmlHelper.ReadBoolAttributeValue(node, "IsShow", true);
            }
            return column;
        }

        /// <summary>
        /// The element is created from the document but not attached; the caller must append the
        /// returned node where it belongs.
        /// </summary>
        public XmlNode SaveToXml(XmlDocument document, string name) {
            XmlNode node = document.CreateElement(name);
            XmlHelper.WriteStringAttributeValue(document, node, "Name", this.Name);
            XmlHelper.WriteIntAttributeValue(document, node, "Width", this.Width);
            XmlHelper.WriteStringAttributeValue(document, node, "DataFrom", this.DataFrom);
            // A null OwnerFont or Privacy writes no child element, which LoadFromXml reads back as
            // no font.
            if (OwnerFont != null) {
                XmlNode xmlFont = OwnerFont.SaveToXml(document, "OwnerFont");
                node.AppendChild(xmlFont);
            }
            if (Privacy != null) {
                XmlNode xmlPrivacy = Privacy.SaveToXml(document, "Privacy");
                node.AppendChild(xmlPrivacy);
            }
            XmlHelper.WriteBoolAttributeValue(document, node, "IsShow", this.IsShow);
            return node;
        }

        /// <summary>
        /// Privacy is treated as set only when there is a hide count other than zero and a hide
        /// direction.
        /// </summary>
        public bool IsSetPrivacy() {
            // Each of the three checks must pass; for example a hide count of 2 with an empty
            // direction still gives false.
            if (Privacy == null) {
                return false;
            }
            if (Privacy.HideCount == 0) {
                return false;
            }
            if (string.IsNullOrEmpty(Privacy.HideDirection)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断是否为主键
        /// </summary>
        public bool IsKey {
            // For example, if the key setting is "Col2", a DataFrom of "{Name:Col2:Random}"
            // contains "Name:Col2:" and the column counts as the key.
            get {
                // DataFrom must not be null here.
                return DataFrom.Contains("Name:" + LuckyDraw.BLL.Setting.DBKey + ":");
            }
        }
    }
}
