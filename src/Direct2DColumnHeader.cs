/*
 * Holds the column list and layout settings of a header grid and converts them to and from XML.
 * LoadFromXml looks up a named child of the given node. When that child is absent, it builds a
 * fixed set of ten columns (six visible and four hidden) plus a yellow 24-point font; otherwise it
 * reads elements col1 to col10 and the layout attributes. SaveToXml writes the columns back as
 * col1, col2 and so on in list order, then the attributes and a Font child, so a column's position
 * in the list decides its element name.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using BaseLib;
using Obremex.CommonLib.IO;
using System.Xml;
using XmlHelper = Obremex.CommonLib.IO.Xml;

namespace Obremex.LuckyDraw {

    public class ColumnHeader {
        /// <summary>
        /// The list is created here so LoadFromXml can add columns straight away; the numeric
        /// settings start at 0 and Font at null until a loader sets them.
        /// </summary>
        public ColumnHeader() {
            this.ExtendColumns = new List<ExtendColumn>();
        }

        /// <summary>
        /// 扩展列头
        /// </summary>
        public List<ExtendColumn> ExtendColumns { get; set; }

        /// <summary>
        /// 行高度
        /// </summary>
        public int RowHeight { get; set; }

        /// <summary>
        /// 列头字体
        /// </summary>
        public LuckyFont Font { get; set; }

        /// <summary>
        /// 是否显示列头
        /// </summary>
        public bool IsShowHeader { get; set; }

        /// <summary>
        /// 列间距
        /// </summary>
        public int ColSpace { get; set; }

        /// <summary>
        /// 行间距
        /// </summary>
        public int RowSpace { get; set; }

        /// <summary>
        /// 网格线与窗口的距离
        /// </summary>
        public int GridSpace { get; set; }

        /// <summary>
        /// 获取主键的列名
        /// </summary>
        /// <returns></returns>
        public string GetKeyColumnName() {
            // If several columns have IsKey set, the first one in the list wins; with no key
            // column the result is the empty string.
            foreach (ExtendColumn ec in ExtendColumns) {
                if (ec.IsKey) {
                    return ec.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// name is used as an XPath relative to parentNode, and only the first match is read.
        /// </summary>
        public static ColumnHeader LoadFromXml(XmlNode parentNode, string name) {
            ColumnHeader ch = new ColumnHeader();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node == null) {

                // This fallback runs when no saved header exists. It sets RowHeight, Font and
                // IsShowHeader but leaves RowSpace, ColSpace and GridSpace at 0, whereas the XML
                // branch defaults them to 1, 1 and 2.
                ExtendColumn column;
                //默认的预设值
                column = new ExtendColumn();
                column.Name = "序号";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{System:Index}";
                ch.ExtendColumns.Add(column);

                column = new ExtendColumn();
                column.Name = "姓名";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{Default:Col1}";
                ch.ExtendColumns.Add(column);

                column = new ExtendColumn();
                column.Name = "号码";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{Default:Col2}";
                ch.ExtendColumns.Add(column);

                column = new ExtendColumn();
                column.Name = "手机";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{Default:Col3}";
                ch.ExtendColumns.Add(column);

                column = new ExtendColumn();
                column.Name = "身份证";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{Default:Col4}";
                ch.ExtendColumns.Add(column);

                column = new ExtendColumn();
                column.Name = "证书编号";
                column.Width = 1;
                column.IsShow = true;
                column.DataFrom = "{Default:Col5}";
                ch.ExtendColumns.Add(column);

                // The last four columns are hidden, with zero width and no caption, yet still map
                // to Col6 to Col9, so the fallback list has ten entries.
                column = new ExtendColumn();
                column.Name = "";
                column.Width = 0;
                column.IsShow = false;
                column.DataFrom = "{Default:Col6}";
                ch.ExtendColumns.Add(column);
                column = new ExtendColumn();
                column.Name = "";
                column.Width = 0;
                column.IsShow = false;
                column.DataFrom = "{Default:Col7}";
                ch.ExtendColumns.Add(column);
                column = new ExtendColumn();
                column.Name = "";
                column.Width = 0;
                column.IsShow = false;
                column.DataFrom = "{Default:Col8}";
                ch.ExtendColumns.Add(column);
                column = new ExtendColumn();
                column.Name = "";
                column.Width = 0;
                column.IsShow = false;
                column.DataFrom = "{Default:Col9}";
                ch.ExtendColumns.Add(column);

                ch.RowHeight = 100;
                ch.Font = new LuckyFont() {
                    Color = Color.Yellow,
                    Family = "宋体",
                    Size = 24,
                    ClearType = true,
                    Style = FontStyle.Regular,
                    Weight = FontStyle.Regular,
                };
                ch.IsShowHeader = true;
                return ch;
            }
            // Only col1 to col10 are read. A column whose loader returns null is skipped and the
            // later columns move up: for example, if col3 is missing, col4 becomes the third entry
            // and SaveToXml writes it back as col3.
            for (int i = 1; i <= 10; i++) {
                string col = "col" + i;
                ExtendColumn cm = ExtendColumn.LoadFromXml(node, col);
                if (cm != null) {
                    ch.ExtendColumns.Add(cm);
                }
            }
            // Each attribute falls back to its own default when absent: RowHeight 100,
            // IsShowHeader true, RowSpace 1, ColSpace 1, GridSpace 2.
            ch.RowHeight = XmlHelper.ReadIntAttributeValue(node, "RowHeight", 100);
            ch.Font = LuckyFont.LoadFromXml(node, "Font");
            ch.IsShowHeader = XmlHelper.ReadBoolAttributeValue(node, "IsShowHeader", true);
            ch.RowSpace = XmlHelper.ReadIntAttributeValue(node, "RowSpace", 1);
            ch.ColSpace = XmlHelper.ReadIntAttributeValue(node, "ColSpace", 1);
            ch.GridSpace = XmlHelper.ReadIntAttributeValue(node, "GridSpace", 2);
            return ch;
        }

        public XmlNode SaveToXml(XmlDocument document, string name) {
            XmlNode node = document.CreateElement(name);
            // The counter for the element names starts at 1 to match the col1 to col10 names that
            // the loader looks for.
            int i = 1;

            foreach (ExtendColumn cm in ExtendColumns) {
                string col = "col" + i;
                XmlNode nodeColumn = cm.SaveToXml(document, col);
                if (nodeColumn != null) {
                    node.AppendChild(nodeColumn);
                }
                // The counter advances even when a column produces no node, so each column keeps
                // the name of its list position.
                i++;
            }
            XmlHelper.WriteIntAttributeValue(document, node, "RowHeight", RowHeight);
            XmlNode fontNode = Font.SaveToXml(document, "Font");
            if (fontNode != null) {
                node.AppendChild(fontNode);
            }
            XmlHelper.WriteBoolAttributeValue(document, node, "IsShowHeader", IsShowHeader);
            XmlHelper.WriteIntAttributeValue(document, node, "RowSpace", RowSpace);
            XmlHelper.WriteIntAttributeValue(document, node, "ColSpace", ColSpace);
            XmlHelper.WriteIntAttributeValue(document, node, "GridSpace", GridSpace);
            return node;
        }
    }
}
