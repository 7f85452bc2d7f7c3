/*
 * Edits the current schema's ten extend columns and its header settings (row height, row and
 * column spacing, header visibility) in a grid dialog. On load, any null slot is filled with a
 * placeholder column, a default source and alignment are written into each schema column, and one
 * grid row is built per slot with that column as the row's Tag. Cell clicks open sub-dialogs for
 * the source format and the privacy rule, and keep at most one key box ticked. A change handler
 * puts the picked alignment entry's Value into the combo cell. Save copies the ten rows back into
 * the same schema objects, derives Setting.DBKey from the ticked row's source, and then saves the
 * schema and resets its result. The font and background buttons change the schema on their own,
 * without Save.
 */
namespace Obremex.LuckyDraw
{
    using Obremex.CommonLib.Model;
    using Obremex.CommonLib.Util;
    using Obremex.LuckyDraw;
    using Obremex.LuckyDraw.BLL;
    using Obremex.LuckyDraw.Model;
    using Setting = Obremex.LuckyDraw.BLL.Setting;
    using Obremex.LuckyDraw.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class NameTableDesignForm : Form
    {
        /// <summary>
        /// These are cell indexes in grid column order.
        /// </summary>
        private const int Index_Alignment = 3;
        private const int Index_DataFrom = 2;
        private const int Index_IsKey = 6;
        private const int Index_IsShow = 5;
        private const int Index_Name = 0;
        private const int Index_Privacy = 4;
        private const int Index_Width = 1;
        private IContainer components;
        private Button btnApply;
        private Button btnBGEffect;
        private Button btnCellFont;
        private Button btnClose;
        private Button btnFont;
        private CheckBox cbxIsShowHeader;
        private ContextMenuStrip cmsGrid;
        /// <summary>
        /// Column2, Column3, Column4, Column1 and Column5 sit at grid positions 2 to 6 (source,
        /// alignment, privacy, show, key). This is the order AddRange gives them, and the Index
        /// constants depend on it.
        /// </summary>
        private DataGridViewLinkColumn Column2;
        private DataGridViewComboBoxColumn Column3;
        private DataGridViewLinkColumn Column4;
        private DataGridViewCheckBoxColumn Column1;
        private DataGridViewCheckBoxColumn Column5;
        private DataGridView dgvColumn;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnWidth;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox tbxColSpace;
        private TextBox tbxRowHeight;
        private TextBox tbxRowSpace;
        private ToolStripMenuItem tsmiSetKey;

        public NameTableDesignForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each row's cells are written into the schema column in the same slot before the key
        /// check. So when no key row is ticked, the columns stay changed in memory but nothing is
        /// saved and the dialog stays open.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Must match the ten rows built at load. A missing row throws inside the try and is
            // skipped silently.
            string key = "";
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    int width = 0;
                    if (this.dgvColumn.Rows[i].Cells[Index_Width].Value != null)
                    {
                        // Unparsable or empty width text leaves 0.
                        int.TryParse(this.dgvColumn.Rows[i].Cells[Index_Width].Value.ToString(), out width);
                    }
                    string name = "";
                    if (this.dgvColumn.Rows[i].Cells[Index_Name].Value != null)
                    {
                        name = this.dgvColumn.Rows[i].Cells[Index_Name].Value.ToString();
                    }
                    string dataFrom = "";
                    if (this.dgvColumn.Rows[i].Cells[Index_DataFrom].Value != null)
                    {
                        dataFrom = this.dgvColumn.Rows[i].Cells[Index_DataFrom].Value.ToString();
                    }
                    string alignment = "";
                    if (this.dgvColumn.Rows[i].Cells[Index_Alignment].Value != null)
                    {
                        alignment = this.dgvColumn.Rows[i].Cells[Index_Alignment].Value.ToString();
                    }
                    // The privacy rule is read from the cell's Tag, because the cell's Value only
                    // holds the label text.
                    LuckyNameShow privacy = null;
                    if (this.dgvColumn.Rows[i].Cells[Index_Privacy].Tag != null)
                    {
                        privacy = this.dgvColumn.Rows[i].Cells[Index_Privacy].Tag as LuckyNameShow;
                    }
                    // A null value reads as false, as in the key cell below.
                    bool show = (this.dgvColumn.Rows[i].Cells[Index_IsShow].Value as bool?) ?? false;
                    // The key cell is null when no key was set at load, so null reads as false.
                    bool isKey = (this.dgvColumn.Rows[i].Cells[Index_IsKey].Value as bool?) ?? false;
                    // A slot that was null at load holds the placeholder built there.
                    ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                    // The loop writes into the object held by the schema slot, which is the same
                    // object load stored as the row's Tag.
                    column.Name = name;
                    column.Width = width;
                    column.DataFrom = dataFrom;
                    column.IsShow = show;
                    column.Alignment = alignment;
                    column.Privacy = privacy;
                    if (isKey)
                    {
                        // Takes the text after "{Name:" that is "Col" plus digits and is followed
                        // by a colon, so "{Name:Col3:x}" yields "Col3". If several rows were
                        // ticked, the last one wins.
                        key = RegexHelper.MatchOnceMultiLine(dataFrom, @"(?<={Name:)Col\d+(?=:)");
                    }
                }
                catch (Exception)
                {
                }
            }
            // Only a ticked row gives the key; a key stored earlier does not pass this check.
            if (string.IsNullOrEmpty(key))
            {
                MessageBox.Show("必须指定一个列作为唯一标识列");
            }
            else
            {
                // The key is stored before the text fields are parsed. Parsing cannot fail here,
                // since bad text falls back to the stored value.
                Setting.DBKey = key;
                // Non-numeric text keeps the previous value.
                int rowHeight;
                if (!int.TryParse(this.tbxRowHeight.Text, out rowHeight)) rowHeight = Global.CurSchema.ColumnHeaders.RowHeight;
                Global.CurSchema.ColumnHeaders.RowHeight = rowHeight;
                Global.CurSchema.ColumnHeaders.IsShowHeader = this.cbxIsShowHeader.Checked;
                // Same as above for the spacings.
                int rowSpace;
                if (!int.TryParse(this.tbxRowSpace.Text, out rowSpace)) rowSpace = Global.CurSchema.ColumnHeaders.RowSpace;
                int colSpace;
                if (!int.TryParse(this.tbxColSpace.Text, out colSpace)) colSpace = Global.CurSchema.ColumnHeaders.ColSpace;
                Global.CurSchema.ColumnHeaders.RowSpace = rowSpace;
                Global.CurSchema.ColumnHeaders.ColSpace = colSpace;
                // The schema is saved before ResetResult is called, so the saved state includes
                // every value set above.
                Global.CurSchema.Save();
                Global.CurSchema.ResetResult(true);
                // Yes tells the caller the schema was saved. Leaving through the Close button does
                // not set it.
                base.DialogResult = DialogResult.Yes;
                base.Close();
            }
        }

        private void btnBGEffect_Click(object sender, EventArgs e)
        {
            NameBGEffectForm form = new NameBGEffectForm();
            if (form.ShowDialog() == DialogResult.Yes)
            {
                // Saves the whole schema at once. Font changes already made in this dialog are
                // written too, even if Save is never pressed.
                Global.CurSchema.Save();
            }
            form.Dispose();
        }

        private void btnCellFont_Click(object sender, EventArgs e)
        {
            FontForm form = new FontForm(Global.CurSchema.ScrollArea.Font);
            if (form.ShowDialog() == DialogResult.Yes)
            {
                // Applied to the schema in memory at once. Closing the dialog does not undo it.
                Global.CurSchema.ScrollArea.Font = form.luckyFont;
            }
            form.Dispose();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The header font is applied to the schema in memory as soon as the font dialog returns
        /// Yes. It is written at the next schema save from Save or from the background button.
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            FontForm form = new FontForm(Global.CurSchema.ColumnHeaders.Font);
            if (form.ShowDialog() == DialogResult.Yes)
            {
                Global.CurSchema.ColumnHeaders.Font = form.luckyFont;
            }
            form.Dispose();
        }

        private void cbxColumnCount_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbxTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void dgvColumn_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Only the source, privacy and key columns react to a content click. Clicks on other
        /// columns, and clicks with a column index that has no case, fall through.
        /// </summary>
        private void dgvColumn_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, which has no action.
            if (e.RowIndex >= 0)
            {
                switch (e.ColumnIndex)
                {
                    case Index_DataFrom:
                    {
                        // The source format is edited in its own dialog. The cell changes only on
                        // Yes, and save later reads it back from the cell.
                        ColumnEditForm form = new ColumnEditForm();
                        // The source cell always holds a non-empty string after load, so ToString
                        // does not meet null here.
                        form.Format = this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                        if (form.ShowDialog() == DialogResult.Yes)
                        {
                            this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = form.Format;
                        }
                        form.Dispose();
                        return;
                    }
                    case Index_Privacy:
                    {
                        NameEffectForm effectForm = new NameEffectForm();
                        // The row's Tag is the schema's own column, so the rule set here also
                        // takes effect in memory before Save.
                        ExtendColumn column = this.dgvColumn.Rows[e.RowIndex].Tag as ExtendColumn;
                        if (column == null)
                        {
                            column = new ExtendColumn();
                        }
                        // row.Tag is always set at load, so the fallback column is used only for
                        // rows added some other way.
                        // A column without a rule gets a new one for the dialog to fill.
                        effectForm.lns = column.Privacy ?? new LuckyNameShow();
                        if (effectForm.ShowDialog() == DialogResult.Yes)
                        {
                            // The dialog's rule goes to the row's column and to the cell the save
                            // reads; the label follows it.
                            this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = column.Privacy = effectForm.lns;
                            // These are the same two labels load uses, chosen by IsSetPrivacy on
                            // the new rule.
                            this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = column.IsSetPrivacy() ? "修改" : "设置";
                        }
                        effectForm.Dispose();
                        return;
                    }
                    case Index_IsKey:
                        // Keeps at most one key column by clearing every other row's box. The grid
                        // toggles the clicked box itself.
                        foreach (DataGridViewRow row in (IEnumerable) this.dgvColumn.Rows)
                        {
                            if (e.RowIndex != row.Index)
                            {
                                // Each false written here raises CellValueChanged, which does
                                // nothing outside the alignment column.
                                row.Cells[e.ColumnIndex].Value = false;
                            }
                        }
                        return;
                }
            }
        }

        /// <summary>
        /// This handler runs for every cell change but acts only in the alignment column, and only
        /// while a ComboBox is the active editing control.
        /// </summary>
        private void dgvColumn_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's combo cell keeps the combo's text (the entry's Name, or after a first edit the
            // entry's type name) rather than its ValueMember, so the picked entry's Value is put in.
            Dictionary picked = e.ColumnIndex == Index_Alignment && this.dgvColumn.EditingControl is ComboBox combo ? combo.SelectedItem as Dictionary : null;
            // Writing the Value raises this event again. On that second pass the Equals check
            // finds the same value and stops the loop.
            if (picked != null && !picked.Value.Equals(this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
            {
                this.dgvColumn.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = picked.Value;
            }
        }

        /// <summary>
        /// Labels each row in the row header after the grid paints it, so the header text never
        /// holds a value.
        /// </summary>
        private void dgvColumn_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws in the row-header strip, leaving 4 px on the right as a margin.
            Rectangle bounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.dgvColumn.RowHeadersWidth - 4, e.RowBounds.Height);
            // Row 0 shows "第1列".
            string text = string.Format("第{0}列", e.RowIndex + 1);
            // Right and VerticalCenter place the label against the 4 px margin, level with the
            // row's middle.
            TextRenderer.DrawText(e.Graphics, text, this.dgvColumn.RowHeadersDefaultCellStyle.Font, bounds, this.dgvColumn.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void dgvColumn_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout, adds the grid columns in the order the Index constants use, wires the
        /// handlers, and connects the form's Load event to NameEffectForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.components = new Container();
            this.btnApply = new Button();
            this.btnClose = new Button();
            this.dgvColumn = new DataGridView();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnWidth = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewLinkColumn();
            this.Column3 = new DataGridViewComboBoxColumn();
            this.Column4 = new DataGridViewLinkColumn();
            this.Column1 = new DataGridViewCheckBoxColumn();
            this.Column5 = new DataGridViewCheckBoxColumn();
            this.cmsGrid = new ContextMenuStrip(this.components);
            this.tsmiSetKey = new ToolStripMenuItem();
            this.label1 = new Label();
            this.tbxRowHeight = new TextBox();
            this.label2 = new Label();
            this.btnFont = new Button();
            this.btnCellFont = new Button();
            this.cbxIsShowHeader = new CheckBox();
            this.btnBGEffect = new Button();
            this.label3 = new Label();
            this.label4 = new Label();
            this.tbxColSpace = new TextBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.tbxRowSpace = new TextBox();
            ((ISupportInitialize) this.dgvColumn).BeginInit();
            this.cmsGrid.SuspendLayout();
            base.SuspendLayout();
            this.btnApply.Location = new Point(570, 0x11c);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(0x4b, 0x17);
            this.btnApply.TabIndex = 0;
            this.btnApply.Text = "保存";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            this.btnClose.Location = new Point(0x28b, 0x11c);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x4b, 0x17);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.dgvColumn.AllowUserToAddRows = false;
            this.dgvColumn.AllowUserToDeleteRows = false;
            this.dgvColumn.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvColumn.Columns.AddRange(new DataGridViewColumn[] { this.ColumnName, this.ColumnWidth, this.Column2, this.Column3, this.Column4, this.Column1, this.Column5 });
            this.dgvColumn.ContextMenuStrip = this.cmsGrid;
            this.dgvColumn.Location = new Point(14, 0x25);
            this.dgvColumn.Name = "dgvColumn";
            this.dgvColumn.RowHeadersWidth = 60;
            this.dgvColumn.RowTemplate.Height = 0x17;
            this.dgvColumn.Size = new Size(0x2c8, 0xf1);
            this.dgvColumn.TabIndex = 11;
            this.dgvColumn.CellClick += new DataGridViewCellEventHandler(this.dgvColumn_CellClick);
            this.dgvColumn.CellContentClick += new DataGridViewCellEventHandler(this.dgvColumn_CellContentClick);
            this.dgvColumn.CellValueChanged += new DataGridViewCellEventHandler(this.dgvColumn_CellValueChanged);
            this.dgvColumn.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dgvColumn_RowPostPaint);
            this.dgvColumn.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgvColumn_RowsAdded);
            this.ColumnName.HeaderText = "列名";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.ColumnWidth.DefaultCellStyle = style;
            this.ColumnWidth.HeaderText = "列宽比例";
            this.ColumnWidth.Name = "ColumnWidth";
            this.ColumnWidth.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ColumnWidth.Width = 60;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = style2;
            this.Column2.HeaderText = "数据来源";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = DataGridViewTriState.True;
            this.Column2.Width = 160;
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = style3;
            this.Column3.FlatStyle = FlatStyle.Flat;
            this.Column3.HeaderText = "对齐方式";
            this.Column3.Name = "Column3";
            this.Column3.Resizable = DataGridViewTriState.True;
            style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column4.DefaultCellStyle = style4;
            this.Column4.HeaderText = "隐私";
            this.Column4.Name = "Column4";
            this.Column4.Resizable = DataGridViewTriState.True;
            this.Column4.Width = 60;
            this.Column1.HeaderText = "是否显示";
            this.Column1.Name = "Column1";
            this.Column1.Width = 70;
            this.Column5.HeaderText = "唯一标识";
            this.Column5.Name = "Column5";
            this.Column5.Resizable = DataGridViewTriState.True;
            this.Column5.Width = 80;
            this.cmsGrid.Items.AddRange(new ToolStripItem[] { this.tsmiSetKey });
            this.cmsGrid.Name = "cmsGrid";
            this.cmsGrid.Size = new Size(125, 0x1a);
            this.tsmiSetKey.Name = "tsmiSetKey";
            this.tsmiSetKey.Size = new Size(0x7c, 0x16);
            this.tsmiSetKey.Text = "设为标识";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(110, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x17, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "高:";
            this.tbxRowHeight.Location = new Point(0x86, 10);
            this.tbxRowHeight.Name = "tbxRowHeight";
            this.tbxRowHeight.Size = new Size(0x20, 0x15);
            this.tbxRowHeight.TabIndex = 13;
            this.tbxRowHeight.TextAlign = HorizontalAlignment.Center;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(170, 14);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1d, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "像素";
            this.btnFont.Location = new Point(0x20a, 8);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new Size(0x40, 0x17);
            this.btnFont.TabIndex = 14;
            this.btnFont.Text = "列头字体";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new EventHandler(this.btnFont_Click);
            this.btnCellFont.Location = new Point(0x250, 8);
            this.btnCellFont.Name = "btnCellFont";
            this.btnCellFont.Size = new Size(0x40, 0x17);
            this.btnCellFont.TabIndex = 14;
            this.btnCellFont.Text = "表格字体";
            this.btnCellFont.UseVisualStyleBackColor = true;
            this.btnCellFont.Click += new EventHandler(this.btnCellFont_Click);
            this.cbxIsShowHeader.AutoSize = true;
            this.cbxIsShowHeader.Location = new Point(14, 12);
            this.cbxIsShowHeader.Name = "cbxIsShowHeader";
            this.cbxIsShowHeader.Size = new Size(0x60, 0x10);
            this.cbxIsShowHeader.TabIndex = 15;
            this.cbxIsShowHeader.Text = "是否显示列头";
            this.cbxIsShowHeader.UseVisualStyleBackColor = true;
            this.btnBGEffect.Location = new Point(0x296, 8);
            this.btnBGEffect.Name = "btnBGEffect";
            this.btnBGEffect.Size = new Size(0x40, 0x17);
            this.btnBGEffect.TabIndex = 14;
            this.btnBGEffect.Text = "背景效果";
            this.btnBGEffect.UseVisualStyleBackColor = true;
            this.btnBGEffect.Click += new EventHandler(this.btnBGEffect_Click);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0xcd, 14);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x2f, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "列间距:";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x121, 14);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x1d, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "像素";
            this.tbxColSpace.Location = new Point(0xfd, 10);
            this.tbxColSpace.Name = "tbxColSpace";
            this.tbxColSpace.Size = new Size(0x20, 0x15);
            this.tbxColSpace.TabIndex = 13;
            this.tbxColSpace.TextAlign = HorizontalAlignment.Center;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(320, 14);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x2f, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "行间距:";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x195, 14);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x1d, 12);
            this.label6.TabIndex = 12;
            this.label6.Text = "像素";
            this.tbxRowSpace.Location = new Point(0x171, 10);
            this.tbxRowSpace.Name = "tbxRowSpace";
            this.tbxRowSpace.Size = new Size(0x20, 0x15);
            this.tbxRowSpace.TabIndex = 13;
            this.tbxRowSpace.TextAlign = HorizontalAlignment.Center;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2e7, 0x138);
            base.Controls.Add(this.cbxIsShowHeader);
            base.Controls.Add(this.tbxRowHeight);
            base.Controls.Add(this.tbxColSpace);
            base.Controls.Add(this.tbxRowSpace);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnBGEffect);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.btnCellFont);
            base.Controls.Add(this.btnFont);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.dgvColumn);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnApply);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.Name = "NameTableDesignForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "摇号表格设计";
            base.Load += new EventHandler(this.NameEffectForm_Load);
            ((ISupportInitialize) this.dgvColumn).EndInit();
            this.cmsGrid.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void label11_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the grid from the schema. Its rows and Tags are what the click handlers and the
        /// save rely on.
        /// </summary>
        private void NameEffectForm_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < 10; i++)
            {
                // ExtendColumns needs at least ten slots. A shorter list throws here, because this
                // loop has no try block as the save loop does.
                ExtendColumn column = Global.CurSchema.ColumnHeaders.ExtendColumns[i];
                if (column == null)
                {
                    // Placeholder names run from "列0" to "列9". The new column is put into the
                    // schema so that later reads of slot i find it.
                    column = new ExtendColumn { Name = "列" + i.ToString() };
                    Global.CurSchema.ColumnHeaders.ExtendColumns[i] = column;
                }
                // Defaults are written into the schema's own column object, so they persist on the
                // next save even without Save here.
                if (string.IsNullOrEmpty(column.DataFrom))
                {
                    // The source is 1-based while the default name above is 0-based. Row 0 gets
                    // "列0" and "{Name:Col1:Random}", the form getGoalText fills in and IsKey
                    // matches. The doubled braces emit literal braces.
                    column.DataFrom = string.Format("{{Name:Col{0}:Random}}", i + 1);
                }
                // "Center" is one of the two ValueMember values offered below.
                if (string.IsNullOrEmpty(column.Alignment))
                {
                    column.Alignment = "Center";
                }
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(this.dgvColumn);
                // The row's Tag gives the privacy handler the column to update.
                row.Tag = column;
                row.Cells[Index_Name].Value = column.Name;
                row.Cells[Index_Width].Value = column.Width;
                row.Cells[Index_DataFrom].Value = column.DataFrom;
                // Each row's combo cell gets its own list as DataSource, with Name shown and Value
                // stored.
                List<Dictionary> list = new List<Dictionary>();
                list.Add(new Dictionary { Name = "居中", Value = "Center" });
                list.Add(new Dictionary { Name = "左对齐", Value = "Left" });
                DataGridViewComboBoxCell cell = row.Cells[Index_Alignment] as DataGridViewComboBoxCell;
                cell.DataSource = list;
                cell.DisplayMember = "Name";
                cell.ValueMember = "Value";
                // The value must be "Center" or "Left" (the ValueMember). Any other text makes the
                // combo cell raise DataError.
                row.Cells[Index_Alignment].Value = column.Alignment;
                // The privacy rule is kept in the cell's Tag so that the save and the privacy
                // dialog can both reach it.
                row.Cells[Index_Privacy].Tag = column.Privacy;
                row.Cells[Index_Privacy].Value = column.IsSetPrivacy() ? "修改" : "设置";
                // IsShow is a bool, so the show cell always starts with true or false.
                row.Cells[Index_IsShow].Value = column.IsShow;
                if (!string.IsNullOrEmpty(Setting.DBKey))
                {
                    // The trailing colon keeps a key of "Col1" from matching "{Name:Col10:...}".
                    row.Cells[Index_IsKey].Value = column.DataFrom.Contains("Name:" + Setting.DBKey + ":");
                }
                this.dgvColumn.Rows.Add(row);
            }
            // The text fields are filled after the grid. Save falls back to these same schema
            // values when a field's text is not a number.
            this.tbxRowHeight.Text = Global.CurSchema.ColumnHeaders.RowHeight.ToString();
            this.cbxIsShowHeader.Checked = Global.CurSchema.ColumnHeaders.IsShowHeader;
            this.tbxRowSpace.Text = Global.CurSchema.ColumnHeaders.RowSpace.ToString();
            this.tbxColSpace.Text = Global.CurSchema.ColumnHeaders.ColSpace.ToString();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
