/*
 * Defines the column layout of the winners' table and turns each column's DataFrom template into
 * the text shown on screen or printed. ExtendColumn holds one column's template, width, alignment,
 * visibility and masking rule, and expands placeholder tokens against a Number or Goal record,
 * masking the result through Privacy unless it is exported. ColumnHeader keeps the ordered column
 * list together with row and font settings. Both round-trip through XML nodes, with the columns
 * stored as children col1 to col10, and when the configuration node is missing ColumnHeader builds
 * a fixed set of ten columns. Several members read shared global state: Global.CurSchema,
 * Setting.DBKey and the Order lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obremex.CommonLib.IO;
using System.Xml;
using System.Drawing;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.BLL;
using Goal = Obremex.LuckyDraw.Model.Goal;
using Setting = Obremex.LuckyDraw.BLL.Setting;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// 扩展列
    /// </summary>
    public class ExtendColumn
    {

        /// <summary>
        /// A new column is centred and carries an empty LuckyNameShow; LoadFromXml replaces both
        /// when its node exists, so these values apply to columns built in code or loaded from a
        /// missing node.
        /// </summary>
        public ExtendColumn()
        {
            Privacy = new LuckyNameShow();
            Alignment = "Center";
        }

        /// <summary>
        /// 列名
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 列宽
        /// </summary>
        public Int32 Width { get; set; }
        /// <summary>
        /// 数据来源
        /// </summary>
        public String DataFrom { get; set; }

        /// <summary>
        /// False in a new instance, but LoadFromXml reads true when the node exists and the
        /// attribute is absent; the default layout hides its last four columns through this flag.
        /// </summary>
        public Boolean IsShow { get; set; }

        /// <summary>
        /// 对齐方式 
        /// </summary>
        public String Alignment { get; set; }

        /// <summary>
        /// 隐藏字符串规则
        /// </summary>
        public LuckyNameShow Privacy { get; set; }


        /// <summary>
        /// 在DataFrom里取引用
        /// 返回引用值
        /// 返回非组号值，返回0
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public int getFromNameCol(int col)
        {
            // Returns the column number written after "{Name:Col" in the DataFrom of column col of
            // the current global schema, so the result depends only on col and that list, not on
            // this instance; e.g. "{Name:Col3:Random}" gives 3. Any other DataFrom gives 0, and a
            // col outside the list throws from the List indexer.
            int rtnValue = 0;
            var column = LuckyDraw.Global.CurSchema.ColumnHeaders.ExtendColumns[col];
            if (!column.DataFrom.StartsWith("{Name:Col"))
            {
                return rtnValue;
            }

            // Whatever the helper returns when nothing matches, a failed TryParse sets rtnValue to
            // 0, so unparsable digits also give 0.
            int.TryParse(RegexHelper.MatchOnceMultiLine(column.DataFrom, @"(?<={Name:Col)\d+"), out rtnValue);
            return rtnValue;
        }

        /// <summary>
        /// Expands the template against one Number record. A template starting with "{NameGroup"
        /// uses only the first group id found in it and fills the "{NameGroupN:ColK}" tokens for
        /// that N; tokens for other groups stay literal, and a null number leaves the template
        /// unchanged. Any other template shows "{Index}" as "*" and fills plain "{ColK}" tokens,
        /// which needs a non-null number. E.g. "{NameGroup2:Col1}/{NameGroup2:Col3}" with Col1 "A"
        /// and Col3 "42" gives "A/42".
        /// </summary>
        public String getNameText(Number number, int curGroupId)
        {
            String dataFrom = DataFrom;
            if (dataFrom.StartsWith("{NameGroup"))
            {
                String sGroupId = RegexHelper.MatchOnceMultiLine(dataFrom, @"(?<={NameGroup)\d+");
                if (!String.IsNullOrEmpty(sGroupId))
                {
                    int groupId = int.Parse(sGroupId);
                    if (number != null)
                    {
                        // Each pattern includes the closing brace, so the Col1 token cannot match
                        // the start of a Col10 token.
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col1}}", groupId), number.Col1);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col2}}", groupId), number.Col2);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col3}}", groupId), number.Col3);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col4}}", groupId), number.Col4);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col5}}", groupId), number.Col5);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col6}}", groupId), number.Col6);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col7}}", groupId), number.Col7);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col8}}", groupId), number.Col8);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col9}}", groupId), number.Col9);
                        dataFrom = dataFrom.Replace(String.Format("{{NameGroup{0}:Col10}}", groupId), number.Col10);
                    }
                }
            }
            else
            {
                dataFrom = dataFrom.Replace("{Index}", "*");
                // With its braces, "{Col1}" likewise leaves "{Col10}" intact for its own line.
                dataFrom = dataFrom.Replace("{Col1}", number.Col1);
                dataFrom = dataFrom.Replace("{Col2}", number.Col2);
                dataFrom = dataFrom.Replace("{Col3}", number.Col3);
                dataFrom = dataFrom.Replace("{Col4}", number.Col4);
                dataFrom = dataFrom.Replace("{Col5}", number.Col5);
                dataFrom = dataFrom.Replace("{Col6}", number.Col6);
                dataFrom = dataFrom.Replace("{Col7}", number.Col7);
                dataFrom = dataFrom.Replace("{Col8}", number.Col8);
                dataFrom = dataFrom.Replace("{Col9}", number.Col9);
                dataFrom = dataFrom.Replace("{Col10}", number.Col10);
            }
            return dataFrom;
        }

        /// <summary>
        /// Expands the template against a winning Goal. "{Number}" and "{Index}" are filled first,
        /// wherever they appear. A template that then starts with "{Name" or "{Order" has its
        /// column tokens filled according to the qualifier after the first "ColN:". Unless isExport
        /// is true, the result is masked through Privacy, so on-screen text can differ from printed
        /// text for the same goal.
        /// </summary>
        public String getGoalText(Goal goal, bool isExport)
        {
            String rtnValue = DataFrom;

            // Done before the prefix checks, so a template that begins with "{Index}" no longer
            // starts with "{Name" or "{Order" once the index is filled in.
            rtnValue = rtnValue.Replace("{Number}", goal.ShowNumber);
            rtnValue = rtnValue.Replace("{Index}", goal.Index.ToString());
            if (rtnValue.StartsWith("{Name"))
            {
                // Takes the text between the first "ColN:" and the next "}", e.g. "Random" from
                // "{Name:Col2:Random}". Only this first qualifier is checked, and it is used for
                // every Name token replaced below.
                String nameWho = RegexHelper.MatchOnceMultiLine(rtnValue, @"(?<=Col\d+:).*?(?=})");
                // Only the "Random" qualifier is filled from the goal's own columns; with any
                // other qualifier the Name tokens stay as written. E.g. "{Name:Col2:Random}" with
                // goal.Col2 "7788" becomes "7788".
                if (nameWho == "Random")
                {
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col1:{0}}}", nameWho), goal.Col1);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col2:{0}}}", nameWho), goal.Col2);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col3:{0}}}", nameWho), goal.Col3);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col4:{0}}}", nameWho), goal.Col4);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col5:{0}}}", nameWho), goal.Col5);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col6:{0}}}", nameWho), goal.Col6);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col7:{0}}}", nameWho), goal.Col7);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col8:{0}}}", nameWho), goal.Col8);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col9:{0}}}", nameWho), goal.Col9);
                    rtnValue = rtnValue.Replace(String.Format("{{Name:Col10:{0}}}", nameWho), goal.Col10);
                }
            }
            else if (rtnValue.StartsWith("{Order"))
            {
                String nameWho = RegexHelper.MatchOnceMultiLine(rtnValue, @"(?<=Col\d+:).*?(?=})");
                // Order tokens are filled from the order record keyed by goal.Index. Only Col1 to
                // Col5 exist for it, so higher column tokens stay literal.
                if (nameWho == "Order")
                {
                    Model.Order info = BLL.Order.queryModel(goal.Index);
                    // With no order for this index, the Order tokens are left unreplaced.
                    if (info != null)
                    {
                        rtnValue = rtnValue.Replace(String.Format("{{Order:Col1:{0}}}", nameWho), info.Col1);
                        rtnValue = rtnValue.Replace(String.Format("{{Order:Col2:{0}}}", nameWho), info.Col2);
                        rtnValue = rtnValue.Replace(String.Format("{{Order:Col3:{0}}}", nameWho), info.Col3);
                        rtnValue = rtnValue.Replace(String.Format("{{Order:Col4:{0}}}", nameWho), info.Col4);
                        rtnValue = rtnValue.Replace(String.Format("{{Order:Col5:{0}}}", nameWho), info.Col5);
                    }
                }
            }

            // Masking is skipped when Privacy is null or when exporting; PrintManager passes true,
            // so printed lists show the unmasked text.
            if (Privacy != null && !isExport)
            {
                rtnValue = Privacy.HideString(rtnValue);
            }

            return rtnValue;
        }

        /// <summary>
        /// 从配置文件中读取对象
        /// </summary>
        /// <param name="parentNode">要读取的XML的父节点</param>
        /// <param name="name">节点的名</param>
        /// <returns></returns>
        public static ExtendColumn LoadFromXml(XmlNode parentNode, String name)
        {
            /// 保存要返回的对象
            ExtendColumn rtnValue = new ExtendColumn();

            // A missing node gives a column with constructor defaults (centred, hidden, null Name
            // and DataFrom) rather than null, so callers always receive an object.
            XmlNode node = parentNode.SelectSingleNode(name);

            if (node != null)
            {
                rtnValue.Name = Xml.ReadStringAttributeValue(node, "Name", "");
                rtnValue.Width = Xml.ReadIntAttributeValue(node, "Width", 0);
                rtnValue.DataFrom = Xml.ReadStringAttributeValue(node, "DataFrom", "");
                // An existing node without an Alignment attribute yields an empty string here,
                // replacing the constructor's "Center".
                rtnValue.Alignment = Xml.ReadStringAttributeValue(node, "Alignment", "");
                // Privacy is read from a child element, matching the child that SaveToXml appends.
                rtnValue.Privacy = LuckyNameShow.LoadFromXml(node, "Privacy");
                rtnValue.IsShow = Xml.ReadBoolAttributeValue(node, "IsShow", true);
            }

            /// 返回构造好的对象
            return rtnValue;
        }

        /// <summary>
        /// 将对象序列化为xml节点
        /// </summary>
        /// <param name="document">xml对象的实例</param>
        /// <param name="name">节点的名</param>
        /// <returns></returns>
        public XmlNode SaveToXml(XmlDocument document, String name)
        {
            /// 创建要返回的节点
            XmlNode rtnValue = document.CreateElement(name);

            // The attribute names mirror those LoadFromXml reads, so a saved column reads back
            // with the same values; Privacy is written as a child node, not as an attribute.
            Xml.WriteStringAttributeValue(document, rtnValue, "Name", this.Name);
            Xml.WriteIntAttributeValue(document, rtnValue, "Width", this.Width);
            Xml.WriteStringAttributeValue(document, rtnValue, "DataFrom", this.DataFrom);
            Xml.WriteStringAttributeValue(document, rtnValue, "Alignment", this.Alignment);

            // A null Privacy writes no child, so on reload LuckyNameShow.LoadFromXml decides what
            // Privacy becomes.
            if (Privacy != null)
            {
                XmlNode pNode = Privacy.SaveToXml(document, "Privacy");
                rtnValue.AppendChild(pNode);
            }
            Xml.WriteBoolAttributeValue(document, rtnValue, "IsShow", this.IsShow);
            /// 返回构造好的节点
            return rtnValue;
        }


        /// <summary>
        /// True only when Privacy exists, hides a non-zero number of characters and names a
        /// direction; if any one of these is missing, no masking is configured.
        /// </summary>
        public Boolean IsSetPrivacy()
        {
            if (Privacy == null)
                return false;
            if (Privacy.HideCount == 0)
                return false;
            if (String.IsNullOrEmpty(Privacy.HideDirection))
                return false;
            return true;
        }

        /// <summary>
        /// 是否为关键列
        /// </summary>
        public bool IsKey
        {
            get
            {
                // A column is the key column when its template names the configured key column
                // followed by a qualifier; e.g. with DBKey "Col2", the template
                // "{Name:Col2:Random}" matches. DataFrom must be non-null here.
                return (this.DataFrom.Contains("Name:" + Setting.DBKey + ":"));
            }
        }
    }

    /// <summary>
    /// 中签结果列表
    /// </summary>
    public class ColumnHeader
    {
        public ColumnHeader()
        {
            // Starts empty; LoadFromXml fills the list with ten entries on either of its paths.
            this.ExtendColumns = new List<ExtendColumn>();
        }

        /// <summary>
        /// 中签结果表格的列定义
        /// </summary>
        public List<ExtendColumn> ExtendColumns { get; set; }

        /// <summary>
        /// Row height of the results grid; 100 when the node is missing or lacks the attribute.
        /// </summary>
        public int RowHeight { get; set; }

        public LuckyFont Font { get; set; }

        public Boolean IsShowHeader { get; set; }

        /// <summary>
        /// The spacings default to 1 when read from an existing node but stay 0 in the built-in
        /// default layout.
        /// </summary>
        public Int32 ColSpace { get; set; }
        public Int32 RowSpace { get; set; }

        /// <summary>
        /// 获取关键列列名
        /// </summary>
        /// <returns>如果没有找到则返回空串</returns>
        public String GetKeyColumnName()
        {
            // Returns the Name of the first key column in list order, or an empty string when no
            // column matches; see ExtendColumn.IsKey for the matching rule.
            foreach (ExtendColumn exCol in this.ExtendColumns)
            {
                if (exCol.IsKey)
                    return exCol.Name;
            }

            return "";
        }

        /// <summary>
        /// 从配置文件中读取对象
        /// </summary>
        /// <param name="parentNode">要读取的XML的节点</param>
        /// <param name="name">节点的名</param>
        /// <returns></returns>
        public static ColumnHeader LoadFromXml(XmlNode parentNode, String name)
        {
            /// 保存要返回的对象
            ColumnHeader rtnValue = new ColumnHeader();

            /// 获取扩展列的节点
            XmlNode extendColumnsNode = parentNode.SelectSingleNode(name);

            // With no configuration node, builds the default table of ten columns: an index column
            // and five named, shown columns for Col1 to Col5, each of width 1, then four hidden,
            // unnamed columns for Col6 to Col9, with a yellow 24-point font.
            if (extendColumnsNode == null)
            {
                ExtendColumn col = new ExtendColumn();
                col.Name = "序号";
                col.Width = 1 ;
                col.IsShow = true;
                col.DataFrom = "{System:Index}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "姓名";
                col.Width = 1;
                col.IsShow = true;
                col.DataFrom = "{Default:Col1}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "号码";
                col.Width = 1;
                col.IsShow = true;
                col.DataFrom = "{Default:Col2}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "手机";
                col.Width = 1;
                col.IsShow = true;
                col.DataFrom = "{Default:Col3}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "身份证";
                col.Width = 1;
                col.IsShow = true;
                col.DataFrom = "{Default:Col4}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "证书编号";
                col.Width = 1;
                col.IsShow = true;
                col.DataFrom = "{Default:Col5}";
                rtnValue.ExtendColumns.Add(col);

                // The hidden entries still keep the list at ten columns, which PrintManager
                // indexes from 0 to 9.
                col = new ExtendColumn();
                col.Name = "";
                col.Width = 0;
                col.IsShow = false;
                col.DataFrom = "{Default:Col6}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "";
                col.Width = 0;
                col.IsShow = false;
                col.DataFrom = "{Default:Col7}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "";
                col.Width = 0;
                col.IsShow = false;
                col.DataFrom = "{Default:Col8}";
                rtnValue.ExtendColumns.Add(col);

                col = new ExtendColumn();
                col.Name = "";
                col.Width = 0;
                col.IsShow = false;
                col.DataFrom = "{Default:Col9}";
                rtnValue.ExtendColumns.Add(col);

                rtnValue.RowHeight = 100;

                rtnValue.Font = new LuckyFont();
                rtnValue.Font.Color = Color.Yellow;
                rtnValue.Font.Family = "宋体";
                rtnValue.Font.Size = 24.0f;
                rtnValue.Font.ClearType = true;
                rtnValue.Font.Style = FontStyle.Regular;
                rtnValue.Font.Weight = FontStyle.Regular;
                // This path returns early and leaves RowSpace and ColSpace at 0.
                rtnValue.IsShowHeader = true;
                return rtnValue;
            }
            else
            {
                // Reads col1 to col10 in order. ExtendColumn.LoadFromXml never returns null, so
                // each missing colN still adds a default hidden column and the list always holds
                // ten entries, keeping positions stable for code that indexes columns 0 to 9.
                for (int i = 1; i <= 10; i++)
                {
                    String col = "col" + i.ToString();
                    ExtendColumn exCol = ExtendColumn.LoadFromXml(extendColumnsNode, col);
                    if (exCol != null)
                        rtnValue.ExtendColumns.Add(exCol);
                }

                rtnValue.RowHeight = Xml.ReadIntAttributeValue(extendColumnsNode, "RowHeight", 100);

                // The font comes entirely from the child element; LuckyFont.LoadFromXml decides
                // the result when that child is absent.
                rtnValue.Font = LuckyFont.LoadFromXml(extendColumnsNode, "Font");

                rtnValue.IsShowHeader = Xml.ReadBoolAttributeValue(extendColumnsNode, "IsShowHeader", true);

                rtnValue.RowSpace = Xml.ReadIntAttributeValue(extendColumnsNode, "RowSpace", 1);
                rtnValue.ColSpace = Xml.ReadIntAttributeValue(extendColumnsNode, "ColSpace", 1);
            }

            /// 返回构造好的对象
            return rtnValue;
        }

        /// <summary>
        /// 将对象序列化为xml节点
        /// </summary>
        /// <param name="document">xml对象的实例</param>
        /// <param name="name">节点的名</param>
        /// <returns></returns>
        public XmlNode SaveToXml(XmlDocument document, String name)
        {
            /// 创建要返回的节点
            XmlNode rtnValue = document.CreateElement(name);

            // Children are named col1, col2 and so on by list position, the order in which
            // LoadFromXml reads them back; LoadFromXml stops at col10, so entries past the tenth
            // are not restored.
            int j = 1;
            foreach (ExtendColumn extendColumn in this.ExtendColumns)
            {
                String col = "col" + j.ToString();
                XmlNode childNode = extendColumn.SaveToXml(document, col);
                if (childNode != null)
                    rtnValue.AppendChild(childNode);
                j++;
            }

            // These attributes match the ones LoadFromXml reads, so a save followed by a load
            // keeps RowHeight, IsShowHeader and both spacings.
            Xml.WriteIntAttributeValue(document, rtnValue, "RowHeight", RowHeight);

            /// 保存字体样式
            XmlNode fontNode = Font.SaveToXml(document, "Font");
            // Font must be non-null; both paths of LoadFromXml set it.
            if (fontNode != null)
                rtnValue.AppendChild(fontNode);

            Xml.WriteBoolAttributeValue(document, rtnValue, "IsShowHeader", IsShowHeader);

            Xml.WriteIntAttributeValue(document, rtnValue, "RowSpace", this.RowSpace);
            Xml.WriteIntAttributeValue(document, rtnValue, "ColSpace", this.ColSpace);
            /// 返回构造好的节点
            return rtnValue;
        }
    }
}
