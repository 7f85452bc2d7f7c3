/*
 * Lets the user edit ten extended result-table columns and the table spacing, working directly on
 * the shared Global.CurSchema and Setting.DBKey. Load puts one grid row per ExtendColumns slot,
 * with the schema's ExtendColumn object in the row Tag and the font and privacy objects in cell
 * Tags. Clicks on link cells open the source, font and privacy sub-dialogs, and the key check
 * boxes are kept to a single tick. Apply copies the cell values and Tags back into the same ten
 * schema objects by index, requires a key, parses the spacing boxes, saves and resets the result.
 * Apply depends on Load having built exactly ten rows in schema order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.BLL;
using Obremex.CommonLib.Model;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Dialog that edits the ten extended result-table columns and the table spacing of
    /// Global.CurSchema.
    /// </summary>
    public class NameTableDesignForm : Form
    {
        /// <summary>
        /// These indexes must follow the order of the grid columns added in InitializeComponent:
        /// name, width, source, font, privacy, show, key.
        /// </summary>
        private const int Index_Name = 0;
        private const int Index_Width = 1;
        /// <summary>
        /// Index_DataFrom, Index_Font and Index_Privacy point at the link columns Column2, Column3
        /// and Column4. Index_IsShow and Index_IsKey point at the check-box columns Column1 and
        /// Column5.
        /// </summary>
        private const int Index_DataFrom = 2;
        private const int Index_Font = 3;
        private const int Index_Privacy = 4;
        private const int Index_IsShow = 5;
        private const int Index_IsKey = 6;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.DataGridView dgvColumn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxRowHeight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Button btnCellFont;
        private System.Windows.Forms.CheckBox cbxIsShowHeader;
        private System.Windows.Forms.Button btnBGEffect;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxColSpace;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbxRowSpace;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWidth;
        private System.Windows.Forms.DataGridViewLinkColumn Column2;
        private System.Windows.Forms.DataGridViewLinkColumn Column3;
        private System.Windows.Forms.DataGridViewLinkColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbxGridSpace;

        public NameTableDesignForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills exactly ten rows from ExtendColumns[0..9]; each row's Tag holds its ExtendColumn,
        /// so font edits on that object reach the schema before saving.
        /// </summary>
        private void NameEffectForm_Load(object sender, EventArgs e)
        {
            // ExtendColumns must have at least ten slots; a shorter array makes Load throw at
            // index access.
            for (int i = 0; i < 10; i++)
            {
                ExtendColumn col = Global.CurSchema.ColumnHeaders.ExtendColumns[i];

                // An empty slot gets a new column named from the 0-based index, e.g. i = 0 gives
                // "列0". It is stored into the schema in memory at once, so later code can rely on
                // every slot 0..9 being non-null.
                if (col == null)
                {
                    col = new ExtendColumn();
                    col.Name = "列" + i.ToString();
                    Global.CurSchema.ColumnHeaders.ExtendColumns[i] = col;
                }
                if (string.IsNullOrEmpty(col.DataFrom))
                {
                    // Gives an empty source a default built from the 1-based index, e.g. i = 2
                    // gives "{Name:Col3}".
                    col.DataFrom = string.Format("{{Name:Col{0}}}", i + 1);
                }

                DataGridViewRow row = new DataGridViewRow();
                // CreateCells sizes the row to the grid's seven columns, so the Index_ constants
                // address the right cells.
                row.CreateCells(dgvColumn);
                row.Tag = col;
                row.Cells[Index_Name].Value = col.Name;
                row.Cells[Index_Width].Value = col.Width;
                row.Cells[Index_DataFrom].Value = col.DataFrom;
                // CellContentClick compares the cell text against exactly "设置/清空" to decide
                // whether to offer clearing the font. Both texts must stay in step between the two
                // methods.
                row.Cells[Index_Font].Value = col.OwnerFont == null ? "设置" : "设置/清空";
                row.Cells[Index_Font].Tag = col.OwnerFont;
                // Apply copies this Tag back into col.Privacy, so the privacy object saved is the
                // one held here at load time.
                row.Cells[Index_Privacy].Tag = col.Privacy;
                row.Cells[Index_Privacy].Value = col.IsSetPrivacy() ? "修改" : "设置";
                // Apply unboxes this cell directly to bool, so it must always hold a bool, which
                // col.IsShow supplies.
                row.Cells[Index_IsShow].Value = col.IsShow;
                // A row counts as the key only when its source holds "Name:" + key + ":", e.g. key
                // "Col3" matches "{Name:Col3:...}" but not "{Name:Col3}". With no key set, the
                // cell stays null.
                if (!string.IsNullOrEmpty(Setting.DBKey))
                {
                    row.Cells[Index_IsKey].Value = col.DataFrom.Contains("Name:" + Setting.DBKey + ":");
                }
                dgvColumn.Rows.Add(row);
            }

            // The spacing boxes show the schema values as plain integers, and Apply parses them
            // back with its own fallbacks.
            tbxRowHeight.Text = Global.CurSchema.ColumnHeaders.RowHeight.ToString();
            cbxIsShowHeader.Checked = Global.CurSchema.ColumnHeaders.IsShowHeader;

            tbxRowSpace.Text = Global.CurSchema.ColumnHeaders.RowSpace.ToString();
            tbxColSpace.Text = Global.CurSchema.ColumnHeaders.ColSpace.ToString();
            tbxGridSpace.Text = Global.CurSchema.ColumnHeaders.GridSpace.ToString();
        }

        /// <summary>
        /// Copies each grid row back into the schema, then requires a key column before saving.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // The key comes from the ticked row alone, so unticking every row leaves no key.
            string dbKey = "";
            // Row i is written back to ExtendColumns[i], which only holds because Load added the
            // rows in index order and the grid allows no adding or deleting of rows.
            for (int i = 0; i < 10; i++)
            {
                // An exception inside one row skips the rest of that row's assignments, and the
                // loop moves on to the next row.
                try
                {
                    int width = 0;
                    if (dgvColumn.Rows[i].Cells[Index_Width].Value != null)
                    {
                        // A failed parse leaves width at 0, e.g. "abc" or "1.5" stores 0.
                        int.TryParse(dgvColumn.Rows[i].Cells[Index_Width].Value.ToString(), out width);
                    }
                    string name = "";
                    if (dgvColumn.Rows[i].Cells[Index_Name].Value != null)
                    {
                        name = dgvColumn.Rows[i].Cells[Index_Name].Value.ToString();
                    }
                    string dataFrom = "";
                    if (dgvColumn.Rows[i].Cells[Index_DataFrom].Value != null)
                    {
                        dataFrom = dgvColumn.Rows[i].Cells[Index_DataFrom].Value.ToString();
                    }
                    BaseLib.LuckyFont font = null;
                    if (dgvColumn.Rows[i].Cells[Index_Font].Tag != null)
                    {
                        // A Tag of any other type gives null through "as", so the column's custom
                        // font is cleared.
                        font = (dgvColumn.Rows[i].Cells[Index_Font].Tag as BaseLib.LuckyFont);
                    }
                    LuckyNameShow privacy = null;
                    if (dgvColumn.Rows[i].Cells[Index_Privacy].Tag != null)
                    {
                        privacy = (dgvColumn.Rows[i].Cells[Index_Privacy].Tag as LuckyNameShow);
                    }

                    // An IsShow cell that does not hold a bool throws here. The catch below
                    // absorbs it, and that schema column is left as it was.
                    bool isShow = (bool)dgvColumn.Rows[i].Cells[Index_IsShow].Value;
                    // The key cell is null when no key existed at load, so null counts as
                    // unticked.
                    bool isKey = (dgvColumn.Rows[i].Cells[Index_IsKey].Value as bool?) ?? false;

                    ExtendColumn col = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                    col.Name = name;
                    col.Width = width;
                    col.DataFrom = dataFrom;
                    col.IsShow = isShow;
                    col.OwnerFont = font;
                    col.Privacy = privacy;
                    // If several rows were ticked, each later row overwrites dbKey, so the last
                    // ticked row wins. CellContentClick normally keeps at most one row ticked.
                    if (isKey)
                    {
                        // Takes the "ColN" between "{Name:" and the next colon, e.g.
                        // "{Name:Col3:x}" gives "Col3".
                        dbKey = RegexHelper.MatchOnceMultiLine(dataFrom, @"(?<={Name:)Col\d+(?=:)");
                    }
                }
                catch (Exception)
                {
                }

            }
            // The columns are already written to the schema in memory at this point; returning
            // here skips only the save and refresh.
            if (string.IsNullOrEmpty(dbKey))
            {
                MessageBox.Show("必须指定一个列作为唯一标识列");
                return;
            }
            // Load reads this value the next time the dialog opens to decide which row gets its
            // key tick.
            Setting.DBKey = dbKey;

            int height;
            // Text that does not parse falls back to 100 for height, 1 for row and column spacing
            // and 2 for grid spacing.
            if (!int.TryParse(tbxRowHeight.Text, out height)) height = 100;
            // No range check is applied, so 0 or negative values parse and are stored as typed.
            Global.CurSchema.ColumnHeaders.RowHeight = height;

            Global.CurSchema.ColumnHeaders.IsShowHeader = cbxIsShowHeader.Checked;
            int rowSpace;
            if (!int.TryParse(tbxRowSpace.Text, out rowSpace)) rowSpace = 1;
            int colSpace;
            if (!int.TryParse(tbxColSpace.Text, out colSpace)) colSpace = 1;
            int gridSpace;
            if (!int.TryParse(tbxGridSpace.Text, out gridSpace)) gridSpace = 2;
            Global.CurSchema.ColumnHeaders.RowSpace = rowSpace;
            Global.CurSchema.ColumnHeaders.ColSpace = colSpace;
            Global.CurSchema.ColumnHeaders.GridSpace = gridSpace;

            // Saves first, then rebuilds the displayed result from the saved schema.
            Global.CurSchema.Save();
            Global.CurSchema.ResetResult(true);

            // Callers detect a successful save by Yes; closing any other way leaves Cancel.
            this.DialogResult = DialogResult.Yes;
            // DialogResult is set before Close so the value is in place when the modal loop ends.
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing discards grid text edits. Font changes made through the font cells, the
            // header-font button or the cell-font button have already been written to the schema
            // objects in memory and stay there.
            this.Close();
        }

        private void label11_Click(object sender, EventArgs e)
        {
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void cbxColumnCount_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void dgvColumn_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }


        private void dgvColumn_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvColumn_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Row header area less 4 pixels, so the right-aligned text keeps a small gap from the
            // grid.
            Rectangle rectForn = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgvColumn.RowHeadersWidth - 4,
                e.RowBounds.Height);

            // 序号文本
            string rowIndex = string.Format("第{0}列", e.RowIndex + 1);

            // The label is drawn over the row header after each row paints, e.g. RowIndex 0 shows
            // "第1列".
            TextRenderer.DrawText(e.Graphics,
                rowIndex,
                dgvColumn.RowHeadersDefaultCellStyle.Font,
                rectForn,
                dgvColumn.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // The chosen font goes into the schema at once but is written out only when Save runs.
            BaseLib.FontForm form = new BaseLib.FontForm(Global.CurSchema.ColumnHeaders.Font);
            // On Yes, the schema font is replaced by the dialog's luckyFont; on any other result
            // it is left untouched.
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                Global.CurSchema.ColumnHeaders.Font = form.luckyFont;
            }
            form.Dispose();
        }

        private void btnCellFont_Click(object sender, EventArgs e)
        {
            // This button edits ScrollArea.Font, not the column-header font.
            BaseLib.FontForm form = new BaseLib.FontForm(Global.CurSchema.ScrollArea.Font);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                Global.CurSchema.ScrollArea.Font = form.luckyFont;
            }
            form.Dispose();
        }


        private void btnBGEffect_Click(object sender, EventArgs e)
        {
            // Saving here also writes any header or cell font already changed in memory. Grid
            // edits reach the schema only through Apply, so they are not part of this save.
            NameBGEffectForm form = new NameBGEffectForm();
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                Global.CurSchema.Save();
            }
            form.Dispose();
        }


        private void cbxTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tsmiReset_Click(object sender, EventArgs e)
        {
        }

        private void dgvColumn_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header row gives RowIndex -1.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The case labels are the Index_ constants, so the switch follows the grid column
            // order set in InitializeComponent.
            switch (e.ColumnIndex)
            {
                case Index_DataFrom:
                    ColumnEditForm form2 = new ColumnEditForm();
                    // Load always fills this cell with a non-empty source, so Value is not null
                    // here.
                    form2.Format = dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    if (form2.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Only the cell changes here. The schema column's DataFrom and the key
                        // tick are updated only when Apply reads the cell.
                        dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = form2.Format;
                    }
                    form2.Dispose();
                    break;
                case Index_Font:
                    // For rows built by Load this is the schema's own ExtendColumn, so font
                    // changes below take effect on the schema immediately.
                    ExtendColumn col = dgvColumn.Rows[e.RowIndex].Tag as ExtendColumn;
                    if (col == null)
                    {
                        // A stand-alone object for a row without a Tag; changes to it stay out of
                        // the schema.
                        col = new ExtendColumn();
                    }
                    if (dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null
                        && dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "设置/清空")
                    {
                        // Yes keeps editing the current font, No clears it, Cancel leaves
                        // everything as it was.
                        DialogResult result2 = MessageBox.Show("继续修改请按<是>，清空字体请按<否>，按<取消>返回", "已经为该列设置了自定义字体", MessageBoxButtons.YesNoCancel);
                        if (result2 == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (result2 == DialogResult.No)
                        {
                            dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "设置";
                            // The clear hits the schema object at once, so it stays in memory even
                            // if the dialog is then closed without Apply.
                            col.OwnerFont = null;
                            dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = null;

                            break;
                        }
                    }
                    BaseLib.LuckyFont font;
                    if (col.OwnerFont == null)
                    {
                        // A column with no custom font starts the font dialog from a new default
                        // LuckyFont.
                        font = new BaseLib.LuckyFont();
                    }
                    else
                    {
                        font = col.OwnerFont;
                    }
                    BaseLib.FontForm form3 = new BaseLib.FontForm(font);
                    // On Yes, stores the instance that was handed to the dialog both on the column
                    // and in the cell Tag that Apply reads.
                    if (form3.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "设置/清空";
                        // The chained assignment gives the cell Tag and col.OwnerFont the same
                        // instance, so Apply writes back that same font.
                        dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = col.OwnerFont = font;
                    }
                    form3.Dispose();
                    break;
                case Index_Privacy:
                    {
                        NameEffectForm form5 = new NameEffectForm();
                        ExtendColumn col2 = dgvColumn.Rows[e.RowIndex].Tag as ExtendColumn;
                        if (col2 == null)
                        {
                            col2 = new ExtendColumn();
                        }
                        // The dialog receives the column's current privacy object, which may be
                        // null for a column that has none set.
                        form5.lns = col2.Privacy;
                        if (form5.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The link text is worked out again from col2 after the dialog returns
                            // Yes.
                            dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (col2.IsSetPrivacy() ? "修改" : "设置");
                        }
                        form5.Dispose();
                        break;
                    }
                case Index_IsKey:
                    // Clears every other row's key tick so that at most one column is the key. The
                    // grid toggles the clicked cell itself, so clicking a ticked box can leave no
                    // key at all.
                    foreach (DataGridViewRow row in dgvColumn.Rows)
                    {
                        if (e.RowIndex != row.Index)
                        {
                            // Each assignment raises CellValueChanged for that row. The ticked row
                            // itself is left for the grid to toggle.
                            row.Cells[e.ColumnIndex].Value = false;
                        }
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it has been created;
            // base.Dispose then releases the form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The AddRange order of the grid columns below fixes the cell indexes used by the Index_
        /// constants. Load, Apply and the link handlers are wired to events here, so renaming a
        /// handler needs the matching change in this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.dgvColumn = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxRowHeight = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnCellFont = new System.Windows.Forms.Button();
            this.cbxIsShowHeader = new System.Windows.Forms.CheckBox();
            this.btnBGEffect = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxColSpace = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxRowSpace = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxGridSpace = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(649, 284);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "保存";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(730, 284);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dgvColumn
            // 
            this.dgvColumn.AllowUserToAddRows = false;
            this.dgvColumn.AllowUserToDeleteRows = false;
            this.dgvColumn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColumn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnWidth,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column1,
            this.Column5});
            this.dgvColumn.Location = new System.Drawing.Point(14, 37);
            this.dgvColumn.Name = "dgvColumn";
            this.dgvColumn.RowHeadersWidth = 60;
            this.dgvColumn.RowTemplate.Height = 23;
            this.dgvColumn.Size = new System.Drawing.Size(791, 241);
            this.dgvColumn.TabIndex = 11;
            this.dgvColumn.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumn_CellValueChanged);
            this.dgvColumn.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumn_CellContentClick);
            this.dgvColumn.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumn_CellValueChanged);
            this.dgvColumn.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvColumn_RowPostPaint);
            this.dgvColumn.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvColumn_RowsAdded);
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "列名";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnWidth
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnWidth.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnWidth.HeaderText = "列宽比例";
            this.ColumnWidth.Name = "ColumnWidth";
            this.ColumnWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnWidth.Width = 60;
            // 
            // Column2
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.HeaderText = "数据来源";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column2.Width = 160;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.HeaderText = "自定义字体";
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column4
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column4.HeaderText = "隐私";
            this.Column4.Name = "Column4";
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column4.Width = 60;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "是否显示";
            this.Column1.Name = "Column1";
            this.Column1.Width = 70;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "唯一标识";
            this.Column5.Name = "Column5";
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.Width = 80;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(110, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "高:";
            // 
            // tbxRowHeight
            // 
            this.tbxRowHeight.Location = new System.Drawing.Point(134, 10);
            this.tbxRowHeight.Name = "tbxRowHeight";
            this.tbxRowHeight.Size = new System.Drawing.Size(32, 21);
            this.tbxRowHeight.TabIndex = 13;
            this.tbxRowHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "像素";
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(601, 9);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(64, 23);
            this.btnFont.TabIndex = 14;
            this.btnFont.Text = "列头字体";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnCellFont
            // 
            this.btnCellFont.Location = new System.Drawing.Point(671, 9);
            this.btnCellFont.Name = "btnCellFont";
            this.btnCellFont.Size = new System.Drawing.Size(64, 23);
            this.btnCellFont.TabIndex = 14;
            this.btnCellFont.Text = "表格字体";
            this.btnCellFont.UseVisualStyleBackColor = true;
            this.btnCellFont.Click += new System.EventHandler(this.btnCellFont_Click);
            // 
            // cbxIsShowHeader
            // 
            this.cbxIsShowHeader.AutoSize = true;
            this.cbxIsShowHeader.Location = new System.Drawing.Point(14, 13);
            this.cbxIsShowHeader.Name = "cbxIsShowHeader";
            this.cbxIsShowHeader.Size = new System.Drawing.Size(96, 16);
            this.cbxIsShowHeader.TabIndex = 15;
            this.cbxIsShowHeader.Text = "是否显示列头";
            this.cbxIsShowHeader.UseVisualStyleBackColor = true;
            // 
            // btnBGEffect
            // 
            this.btnBGEffect.Location = new System.Drawing.Point(741, 9);
            this.btnBGEffect.Name = "btnBGEffect";
            this.btnBGEffect.Size = new System.Drawing.Size(64, 23);
            this.btnBGEffect.TabIndex = 14;
            this.btnBGEffect.Text = "背景效果";
            this.btnBGEffect.UseVisualStyleBackColor = true;
            this.btnBGEffect.Click += new System.EventHandler(this.btnBGEffect_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(205, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "列间距:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(289, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "像素";
            // 
            // tbxColSpace
            // 
            this.tbxColSpace.Location = new System.Drawing.Point(253, 10);
            this.tbxColSpace.Name = "tbxColSpace";
            this.tbxColSpace.Size = new System.Drawing.Size(32, 21);
            this.tbxColSpace.TabIndex = 13;
            this.tbxColSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(327, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "行间距:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(412, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "像素";
            // 
            // tbxRowSpace
            // 
            this.tbxRowSpace.Location = new System.Drawing.Point(376, 10);
            this.tbxRowSpace.Name = "tbxRowSpace";
            this.tbxRowSpace.Size = new System.Drawing.Size(32, 21);
            this.tbxRowSpace.TabIndex = 13;
            this.tbxRowSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(453, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "表间距:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(537, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = "像素";
            // 
            // tbxGridSpace
            // 
            this.tbxGridSpace.Location = new System.Drawing.Point(501, 10);
            this.tbxGridSpace.Name = "tbxGridSpace";
            this.tbxGridSpace.Size = new System.Drawing.Size(32, 21);
            this.tbxGridSpace.TabIndex = 13;
            this.tbxGridSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NameTableDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(817, 312);
            this.Controls.Add(this.cbxIsShowHeader);
            this.Controls.Add(this.tbxRowHeight);
            this.Controls.Add(this.tbxGridSpace);
            this.Controls.Add(this.tbxColSpace);
            this.Controls.Add(this.tbxRowSpace);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBGEffect);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCellFont);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.dgvColumn);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "NameTableDesignForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "摇号表格设计";
            this.Load += new System.EventHandler(this.NameEffectForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
