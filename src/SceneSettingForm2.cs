/*
 * Edits the lucky-draw schema held in Global.CurSchema through three tabs: basic settings (schema
 * file, titles, pictures, result scroll speed), the rounds grid, and sound choices. It also has
 * handlers that record shortcut keys through BLL.ShortKey. Load runs Reset, which copies the
 * schema into the controls and attaches the combo handlers while it rebinds them. Those handlers
 * then write each choice back into the schema, followed by Schema.Reset for pictures or an
 * Mp3Manager preview for sounds. Rounds are kept as LuckyItem objects in the grid row Tags, and
 * Save2CurrentSchema rebuilds the schema's round list from those rows before SaveToXml writes the
 * file named by the LastSchema config value. Choosing another schema reloads it, clears
 * ResourceCache.Manager, refills the controls and calls ParentForm.Restart, so ParentForm must be
 * assigned before the list is used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Obremex.CommonLib;
using Obremex.CommonLib.App;
using Obremex.CommonLib.Image;
using Obremex.CommonLib.Model;
using Obremex.CommonLib.UI.WinForm;
using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.Schema;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Settings window that edits Global.CurSchema directly. Most choices change the in-memory
    /// schema at once; the Save button writes it to the LastSchema file.
    /// </summary>
    public class SceneSettingForm2 : Form
    {
        /// <summary>
        /// Set by the creator before use; SelectSchema and KeyEvent call through it directly.
        /// </summary>
        public MainForm ParentForm;
        /// <summary>
        /// Container created first in InitializeComponent. The context menu is built with it, so
        /// Dispose(bool) disposes the menu together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tpLuckyItem;
        private Button btnSave;
        private Button btnClose;
        /// <summary>
        /// Rows are filled only through UpdateDGVR, and the designer turns off user-added rows, so
        /// every row in the grid carries a LuckyItem in its Tag.
        /// </summary>
        private DataGridView dgvLuckyItem;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private Button btnAdd;
        private FontDialog fontDialog2;
        private FontDialog fontDialog3;
        /// <summary>
        /// Used only by the export button, which sets its start folder, filter and default
        /// extension each time before showing it.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private TabPage tabPage3;
        private Button btnImportBGMusic;
        private ComboBox cbxBackgroundMusic;
        private Label label4;
        private ComboBox cbxResultMusic;
        private Label label5;
        private ComboBox cbxScrollStartMusic;
        private Label label41;
        
        private ComboBox cbxGoalMusic;
        private Label label43;
        private TabPage tabPage4;
        private Button btnImportBGImageResult;
        private ComboBox cbxBackground;
        private TextBox tbxSubTitle;
        private TextBox tbxTitle;
        private Label label44;
        private Label label45;
        private Label label46;
        private Button btnSchemaExport;
        private CheckBox cbxSubTitleIsScroll;
        private Label label1;
        /// <summary>
        /// Lists the schema files. Its SelectedIndexChanged handler is attached only inside
        /// ReloadSchemaList, not in InitializeComponent.
        /// </summary>
        private ComboBox cbxSchema;
        private ContextMenuStrip cmsLuckyItem;
        private ToolStripMenuItem tsmiModifyLuckyItem;
        private ToolStripMenuItem tsmiDeleteLuckyItem;
        private ToolStripMenuItem tsmiMoveUpLuckyItem;
        private ToolStripMenuItem tsmiMoveDownLuckyItem;
        private Button btnImportResultMusic;
        private Button btnImportGoalMusic;
        private Button btnImportSrollMusic;
        private TextBox tbxLuckyItemUnit;
        private Label label38;
        /// <summary>
        /// Its Value is copied into ResultScrollSpeed on save, and Reset sets it from that field
        /// with values above Maximum clamped to 4.
        /// </summary>
        private TrackBar tbResultScrollSpeed;
        /// <summary>
        /// Hidden in the designer, yet Reset and tbResultScrollSpeed_Scroll still set its text.
        /// </summary>
        private Label lblResultScrollSpeed;
        private Label label22;
        private ComboBox cbxBackgroundResult;
        private Label label13;
        private Button btnImportBGImage;
        private Button btnImportLogoImage;
        /// <summary>
        /// Bound to the Logo folder only when the schema has a logo image. Otherwise
        /// ReloadLogoImages leaves it as it was.
        /// </summary>
        private ComboBox cbxLogo;
        private Label label14;
        private ComboBox cbxBanJiangMusic;
        private Label label2;
        private Button btnImportBanJiangMusic;
        private Button btnImportCustomImage;
        private ComboBox cbxCustomPicture;
        private Label label3;
        private Button btnBatchCopy;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn cName;
        private DataGridViewTextBoxColumn cCount;
        private DataGridViewTextBoxColumn cImageName;
        /// <summary>
        /// Button column at index 4. UpdateDGVR writes "编辑" into it, and clicking the button opens
        /// the editor for the selected row.
        /// </summary>
        private DataGridViewButtonColumn Column2;
        private Button btnQuota;
        private Label label6;
        /// <summary>
        /// One instance is shared by all shortcut boxes; each KeyDown overwrites BizCode and
        /// KeyCode before the matching KeyUp saves it.
        /// </summary>
        Model.ShortKey modelShortKey = new Model.ShortKey();

        /// <summary>
        /// Builds the controls. The only change handlers wired here are the ones for the subtitle
        /// scroll box and the unit box. The combo boxes get their handlers from the Reload methods
        /// that Reset calls.
        /// </summary>
        public SceneSettingForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows "保存成功" or "保存失败". A repeated round title produces two message boxes: first the
        /// duplicate warning from Save2CurrentSchema, then this failure message.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Runs before every save attempt, including one that later fails on a duplicate title.
            Global.CurSchema.ResetResult(true);
            if (Save2CurrentSchema())
            {
                MessageBox.Show("保存成功");
            }
            else
            {
                MessageBox.Show("保存失败");
            }
        }

        /// <summary>
        /// Rebuilds Global.CurSchema.LuckyItems from the grid rows in grid order, so the order of
        /// the grid is the round order that gets written. Moves, batch copies and deletions take
        /// effect in the schema list only through this method or their own handlers.
        /// </summary>
        private bool Save2CurrentSchema()
        {
            // The captions are copied before the duplicate check, so a refused save still leaves
            // the edited title and subtitle in the in-memory schema.
            Global.CurSchema.Title.Caption = tbxTitle.Text;
            Global.CurSchema.SubTitle.Caption = tbxSubTitle.Text;
            //轮次与背景image处理
            // Built apart, so a refused save leaves the schema's rounds as they were.
            var luckyItems = new List<LuckyItem>();

            // Each row is compared with every row already kept. With rows titled A, B, A, row 2
            // checks A, and row 3 matches A on its first comparison, which stops the save.
            foreach (DataGridViewRow dgvr in dgvLuckyItem.Rows)
            {
                //藏了一个实例变量
                var luckyItem4dgvr = dgvr.Tag as LuckyItem;
                foreach (var item in luckyItems)
                {
                    // Titles are compared with ordinal, case-sensitive ==, and only against rows
                    // earlier in the grid. The first repeat stops the save and returns false
                    // before anything is written to disk.
                    if (luckyItem4dgvr.Title.Caption == item.Title.Caption)
                    {
                        MessageBox.Show("标题不能重复");
                        return false;
                    }
                }

                // The list holds the Tag instances themselves, so after the save the schema and
                // the grid rows share the same LuckyItem objects.
                luckyItems.Add(luckyItem4dgvr);
            }

            // The schema's list is replaced only at this point. An empty grid gives an empty round
            // list.
            Global.CurSchema.LuckyItems = luckyItems;

            // The bar's range is 0–4 (Maximum 4).
            Global.CurSchema.ResultScrollSpeed = tbResultScrollSpeed.Value;

            //保存到当前方案中
            var schemaName = CommonLib.App.Global.config.getValue("LastSchema");
            // The target is StartupPath\Schema\ followed by LastSchema's value, so a LastSchema of
            // "demo.xml" writes StartupPath + "\Schema\demo.xml". SelectSchema updates that value
            // whenever another schema is chosen.
            var fileName = string.Format("{0}\\Schema\\{1}", Application.StartupPath, schemaName);
            // The method returns whatever SaveToXml returns. btnSave_Click picks its message from
            // this value, and btnSchemaExport_Click writes its copy only when it is true.
            return Global.CurSchema.SaveToXml(fileName);
        }

        /// <summary>
        /// PlayMusic runs on the schema first, then Close. SceneSettingForm_FormClosing turns that
        /// Close into a hide.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Global.CurSchema.PlayMusic();
            Close();
        }

        /// <summary>
        /// Fills the controls from Global.CurSchema through Reset. With no schema loaded, the
        /// controls keep their designer values.
        /// </summary>
        private void SceneSettingForm_Load(object sender, EventArgs e)
        {
            Reset();
        }

        private void ReloadLogoImages()
        {
            var folder = string.Format("{0}\\Schema\\Images\\Logo\\", Application.StartupPath);
            // Without a logo image the combo is left unbound, because the handler passed in writes
            // through Logo.Image without a null check.
            if (Global.CurSchema.Logo.Image == null)
            {
                return;
            }


            // The current logo file name is passed as the entry to select, together with
            // cbxLogo_SelectedIndexChanged as the handler.
            UIHelper.BindFolder4ComboBox(cbxLogo, folder, "",
                cbxLogo_SelectedIndexChanged, Global.CurSchema.Logo.Image.Name);
        }

        /// <summary>
        /// 装载背景图列表
        /// </summary>
        private void ReloadBGImages()
        {
            //背景图片
            var list = new List<Dictionary>();

            // A missing Background folder (the import handler creates it) gives an empty list.
            var di = new DirectoryInfo(string.Format("{0}\\Schema\\Images\\Background\\", Application.StartupPath));
            // Only files directly in the folder are listed. Subfolders are not searched.
            var fis = di.Exists ? di.GetFiles() : new FileInfo[0];
            foreach (FileInfo fi in fis)
            {
                var name = global::Obremex.CommonLib.IO.Path.getFullFileName(fi.Name);
                // Name and Value hold the same string, so the handler stores exactly the listed
                // text into BackgroundImage.Name.
                list.Add(new Dictionary
                {
                    Name = name,
                    Value = name
                });
            }

            // The handler is detached while DataSource and SelectedValue are set. Binding raises
            // SelectedIndexChanged, and the handler would otherwise write the first file name into
            // the schema and call Schema.Reset.
            cbxBackground.SelectedIndexChanged -= cbxBackground_SelectedIndexChanged;
            cbxBackground.DataSource = list;
            cbxBackground.ValueMember = "Value";
            cbxBackground.DisplayMember = "Name";
            // The selection is matched by value against the background name stored in the schema.
            cbxBackground.SelectedValue = Global.CurSchema.BackgroundImage.Name;
            cbxBackground.SelectedIndexChanged += cbxBackground_SelectedIndexChanged;

            var folder = string.Format("{0}\\Schema\\Images\\Background\\", Application.StartupPath);
            // The result background is bound to the same Background folder, so an image imported
            // through either button appears in both combos after a reload.
            UIHelper.BindFolder4ComboBox(cbxBackgroundResult, folder, "",
                cbxBackgroundResult_SelectedIndexChanged, Global.CurSchema.BackgroundResult.Name);
        }

        /// <summary>
        /// 装载音乐列表
        /// </summary>
        private void ReloadMusic()
        {
            var list4no = new List<Dictionary>();
            list4no.Add(new Dictionary
            {
                Name = "无",
                Value = ""
            });
            var di = new DirectoryInfo(string.Format("{0}\\Schema\\Music\\", Application.StartupPath));
            var fis = di.Exists ? di.GetFiles() : new FileInfo[0];
            foreach (FileInfo fi in fis)
            {
                var name = global::Obremex.CommonLib.IO.Path.getFullFileName(fi.Name);
                list4no.Add(new Dictionary
                {
                    Name = name,
                    Value = name
                });
            }

            //背景音乐
            var folder1 = string.Format("{0}\\Schema\\Music\\Background", Application.StartupPath);
            // Each sound kind has its own subfolder of Schema\Music. Each combo is bound to its
            // subfolder with the schema's stored name as the entry to select.
            UIHelper.BindFolder4ComboBox(cbxBackgroundMusic, folder1, "",
                cbxBackgroundMusic_SelectedIndexChanged, Global.CurSchema.BackgroundMusic.Name);

            //启动滚动音乐
            var folder2 = string.Format("{0}\\Schema\\Music\\ScrollStart", Application.StartupPath);
            UIHelper.BindFolder4ComboBox(cbxScrollStartMusic, folder2, "",
                cbxScrollStartMusic_SelectedIndexChanged, Global.CurSchema.ScrollStartMusic.Name);

            //滚动结果
            var folder3 = string.Format("{0}\\Schema\\Music\\Result", Application.StartupPath);
            UIHelper.BindFolder4ComboBox(cbxResultMusic, folder3, "",
                cbxResultMusic_SelectedIndexChanged, Global.CurSchema.ResultMusic.Name);

            //中签音乐
            var folder4 = string.Format("{0}\\Schema\\Music\\Goal", Application.StartupPath);
            UIHelper.BindFolder4ComboBox(cbxGoalMusic, folder4, "",
                cbxGoalMusic_SelectedIndexChanged, Global.CurSchema.GoalMusic.Name);

            //班奖音乐
            var folder5 = string.Format("{0}\\Schema\\Music\\BanJiang", Application.StartupPath);
            UIHelper.BindFolder4ComboBox(cbxBanJiangMusic, folder5, "",
                cbxBanJiangMusic_SelectedIndexChanged, Global.CurSchema.BanJiangMusic.Name);
        }

        /// <summary>
        /// A null SelectedValue leaves both the schema and the player untouched.
        /// </summary>
        private void cbxBackgroundMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            //只播一次，点击按钮播放。
            if (cbxBackgroundMusic.SelectedValue != null)
            {
                // The choice is stored in the in-memory schema at once and previewed; it reaches
                // the file only when the schema is saved.
                Global.CurSchema.BackgroundMusic.Name = cbxBackgroundMusic.SelectedValue.ToString();
                var fileName = string.Format("{0}\\Schema\\Music\\Background\\{1}",
                    Application.StartupPath, Global.CurSchema.BackgroundMusic.Name);

                // Previews from the Background subfolder, the same folder the combo was bound to,
                // with false as the second argument.
                Mp3Manager.Instance.AsynPlay(fileName, false);
            }
        }

        private void cbxPrizeShowMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbxScrollStartMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxScrollStartMusic.SelectedValue != null)
            {
                Global.CurSchema.ScrollStartMusic.Name = cbxScrollStartMusic.SelectedValue.ToString();
                var fileName = string.Format("{0}\\Schema\\Music\\ScrollStart\\{1}",
                    Application.StartupPath, Global.CurSchema.ScrollStartMusic.Name);
                // This preview passes true as the second argument to AsynPlay. The other sound
                // previews in this form pass false.
                Mp3Manager.Instance.AsynPlay(fileName, true);
            }
        }

        private void cbxScrollStopMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 结果播放的mp3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxResultMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Works like the background music handler, against the Result subfolder. The goal and
            // custom-music handlers follow the same pattern with their own folders.
            if (cbxResultMusic.SelectedValue != null)
            {
                Global.CurSchema.ResultMusic.Name = cbxResultMusic.SelectedValue.ToString();
                var fileName = string.Format("{0}\\Schema\\Music\\Result\\{1}",
                    Application.StartupPath, Global.CurSchema.ResultMusic.Name);
                Mp3Manager.Instance.AsynPlay(fileName, false);
            }
        }

        /// <summary>
        /// 中奖时播放的mp3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxGoalMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxGoalMusic.SelectedValue != null)
            {
                Global.CurSchema.GoalMusic.Name = cbxGoalMusic.SelectedValue.ToString();
                var fileName = string.Format("{0}\\Schema\\Music\\Goal\\{1}",
                    Application.StartupPath, Global.CurSchema.GoalMusic.Name);
                Mp3Manager.Instance.AsynPlay(fileName, false);
            }
        }

        private void btnImportBGMusic_Click(object sender, EventArgs e)
        {
            // The file picker starts in the Background music folder, and the same folder is used
            // to rebind the combo afterwards.
            var folder4select = string.Format("{0}\\Schema\\Music\\Background", Application.StartupPath);
            // Only the first returned file is selected and previewed.
            var list = UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
            string name;
            if (list.Count > 0)
            {
                // The first returned entry gives the name that is selected in the combo, and the
                // same entry, unchanged, is the path that is previewed.
                name = global::Obremex.CommonLib.IO.Path.getFullFileName(list[0]);
                // Rebinding runs before the schema field is set, and the name passed here becomes
                // the selected entry.
                UIHelper.BindFolder4ComboBox(cbxBackgroundMusic, folder4select, "",
                    cbxBackgroundMusic_SelectedIndexChanged, name);
                // The combo shows the imported file chosen, so the schema takes it too.
                Global.CurSchema.BackgroundMusic.Name = name;
                Mp3Manager.Instance.AsynPlay(list[0], false);
            }
        }

        private void btnImportPrizeShowMusic_Click(object sender, EventArgs e)
        {
            var folder4select = string.Format("{0}\\Schema\\Music\\PrizeShow", Application.StartupPath);
            UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
        }

        private void btnImportSrollMusic_Click(object sender, EventArgs e)
        {
            var folder4select = string.Format("{0}\\Schema\\Music\\ScrollStart", Application.StartupPath);
            // Same flow as the background import: pick a file, rebind with its name selected,
            // store the name, then preview it.
            var list = UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
            string name;
            if (list.Count > 0)
            {
                name = global::Obremex.CommonLib.IO.Path.getFullFileName(list[0]);
                UIHelper.BindFolder4ComboBox(cbxScrollStartMusic, folder4select, "",
                    cbxScrollStartMusic_SelectedIndexChanged, name);
                Global.CurSchema.ScrollStartMusic.Name = name;
                // This import preview passes false, while cbxScrollStartMusic_SelectedIndexChanged
                // passes true for the same kind of sound.
                Mp3Manager.Instance.AsynPlay(list[0], false);
            }
        }

        private void btnImportGoalMusic_Click(object sender, EventArgs e)
        {
            var folder4select = string.Format("{0}\\Schema\\Music\\Goal", Application.StartupPath);
            // Same pick, rebind, store and preview steps as the other music imports, against the
            // Goal folder.
            var list = UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
            string name;
            if (list.Count > 0)
            {
                name = global::Obremex.CommonLib.IO.Path.getFullFileName(list[0]);
                UIHelper.BindFolder4ComboBox(cbxGoalMusic, folder4select, "",
                    cbxGoalMusic_SelectedIndexChanged, name);
                Global.CurSchema.GoalMusic.Name = name;
                Mp3Manager.Instance.AsynPlay(list[0], false);
            }
        }

        private void btnImportResultMusic_Click(object sender, EventArgs e)
        {
            var folder4select = string.Format("{0}\\Schema\\Music\\Result", Application.StartupPath);
            // Same pick, rebind, store and preview steps as the other music imports, against the
            // Result folder.
            var list = UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
            string name;
            if (list.Count > 0)
            {
                name = global::Obremex.CommonLib.IO.Path.getFullFileName(list[0]);
                UIHelper.BindFolder4ComboBox(cbxResultMusic, folder4select, "",
                    cbxResultMusic_SelectedIndexChanged, name);
                Global.CurSchema.ResultMusic.Name = name;
                Mp3Manager.Instance.AsynPlay(list[0], false);
            }
        }

        private void cbxSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected file name goes to SelectSchema. That method may refuse the switch and
            // rebind the list back to LastSchema.
            SelectSchema(cbxSchema.SelectedValue.ToString());
        }

        private void ReloadSchemaList()
        {
            var list = new List<Dictionary>();
            // LastSchema names the entry to select once the list is bound.
            var schemaName = CommonLib.App.Global.config.getValue("LastSchema");
            var di = new DirectoryInfo(string.Format("{0}\\Schema\\", Application.StartupPath));
            // Every file directly in the Schema folder becomes an entry, whatever its extension.
            // The Images and Music subfolders are not listed.
            var fis = di.GetFiles();
            foreach (FileInfo fi in fis)
            {
                var name = global::Obremex.CommonLib.IO.Path.getFullFileName(fi.Name);
                list.Add(new Dictionary
                {
                    Name = name,
                    Value = name
                });
            }

            // Detached while the list is rebound, because the handler calls SelectSchema, which
            // reloads the schema and restarts the main form.
            cbxSchema.SelectedIndexChanged -= cbxSchema_SelectedIndexChanged;
            cbxSchema.DataSource = list;
            cbxSchema.ValueMember = "Value";
            cbxSchema.DisplayMember = "Name";
            cbxSchema.SelectedValue = schemaName;
            cbxSchema.SelectedIndexChanged += cbxSchema_SelectedIndexChanged;
        }

        private void ReloadButtonStyle()
        {
        }

        private void cbxButtonStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the current schema into the controls; it does nothing when no schema is loaded.
        /// Lists are rebound before the grid is refilled.
        /// </summary>
        private void Reset()
        {
            if (Global.CurSchema == null)
            {
                return;
            }

            // Assigning Checked raises CheckedChanged when the stored flag differs from the box.
            // That handler calls Schema.Save, so refreshing the controls can write the schema.
            tbxTitle.Text = Global.CurSchema.Title.Caption;
            tbxSubTitle.Text = Global.CurSchema.SubTitle.Caption;
            cbxSubTitleIsScroll.Checked = Global.CurSchema.SubTitle.IsScroll;
            var LuckyItemUnit = Global.CurSchema.LuckyItemUnit;
            // When the schema has no unit, the box shows "名". Setting Text raises TextChanged,
            // which writes "名" back into LuckyItemUnit.
            if (string.IsNullOrEmpty(LuckyItemUnit))
            {
                LuckyItemUnit = "名";
            }

            tbxLuckyItemUnit.Text = LuckyItemUnit;

            // The quota button is hidden when the serial is "Government"; btnQuota_Click also
            // checks the "Quota" licence.
            if (CommonLib.App.Global.Serial == "Government")
            {
                btnQuota.Visible = false;
            }

            // Each reload method reads the names to select from Global.CurSchema, so after
            // SelectSchema loads a new schema these lists show that schema's values.
            ReloadSchemaList();
            ReloadBGImages();
            // ReloadLogoImages returns early when the schema has no logo image, so the logo combo
            // can keep the entries bound for an earlier schema.
            ReloadLogoImages();
            ReloadCustomImages();
            ReloadMusic();

            // Rows are rebuilt from the schema, and each row is tagged with the schema's own
            // LuckyItem instance.
            dgvLuckyItem.Rows.Clear();
            // Grid rows follow the order of LuckyItems, with UpdateDGVR appending one row per
            // item.
            foreach (LuckyItem item in Global.CurSchema.LuckyItems)
            {
                UpdateDGVR(item);
            }

            var lblText = "很慢";
            // Maps stored speeds 0–4 to labels; any other value shows "很慢". For example, a stored
            // 9 reads "很慢" and the bar is clamped to 4.
            switch (Global.CurSchema.ResultScrollSpeed)
            {
                case 0:
                    lblText = "很慢";
                    break;
                case 1:
                    lblText = "慢";
                    break;
                case 2:
                    lblText = "中";
                    break;
                case 3:
                    lblText = "快";
                    break;
                case 4:
                    lblText = "很快";
                    break;
                default:
                    lblText = "很慢";
                    break;
            }

            lblResultScrollSpeed.Text = lblText;
            // Only the upper bound is clamped to Maximum (4). TrackBar.Value throws for values
            // below Minimum (0), so a stored negative speed is not accepted here.
            tbResultScrollSpeed.Value = Global.CurSchema.ResultScrollSpeed > tbResultScrollSpeed.Maximum
                ? tbResultScrollSpeed.Maximum
                : Global.CurSchema.ResultScrollSpeed;
        }

        /// <summary>
        /// Looks up a stored shortcut by bizcode and shows its toString text in the given box. When
        /// nothing is stored, the box keeps its current text.
        /// </summary>
        private void load_short_key(string bizcode, TextBox tbx)
        {
            var shortKey = BLL.ShortKey.query_by_bizcode(bizcode);

            if (shortKey != null)
            {
                tbx.Text = shortKey.toString();
            }
        }

        private void btnTitleFont_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 重置字体的样板，下次重新创建外资源
        /// </summary>
        private void ResetResource(string usage)
        {
            // FontForm receives this method as its cf callback, with its usage field naming the
            // cache entry to drop.
            ResourceCache.Manager.Remove(usage);
        }

        private void btnSubTitleFont_Click(object sender, EventArgs e)
        {
            // The dialog gets the cache-removal callback and the "SubTitle" key so it can drop the
            // cached resource itself.
            var fontForm = new FontForm(Global.CurSchema.SubTitle.Font);
            fontForm.cf = ResetResource;
            fontForm.usage = "SubTitle";
            if (fontForm.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.SubTitle.Font = fontForm.luckyFont;
                // Removed again after the new font is assigned, so the next lookup builds the
                // resource from the new font.
                ResourceCache.Manager.Remove("SubTitle");
            }
        }

        private void btnSubTitleColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the stored subtitle color, so Cancel leaves the color unchanged.
            colorDialog1.Color = Global.CurSchema.SubTitle.Font.Color;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.SubTitle.Font.Color = colorDialog1.Color;
                // The cache entry is dropped after the color is stored; removing it earlier could
                // rebuild it with the old color.
                ResourceCache.Manager.Remove("SubTitle");
            }
        }

        /// <summary>
        /// Writes the name into the existing Logo.Image object. This handler is handed to
        /// BindFolder4ComboBox only in ReloadLogoImages, after the check that Logo.Image exists.
        /// </summary>
        private void cbxLogo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Schema.Reset runs after the name is stored so it works with the new file.
            Global.CurSchema.Logo.Image.Name = cbxLogo.SelectedValue.ToString();
            Global.CurSchema.Reset();
        }

        /// <summary>
        /// Attached by ReloadBGImages only after binding, so it runs for later changes of selection
        /// and not for the initial bind.
        /// </summary>
        private void cbxBackground_SelectedIndexChanged(object sender, EventArgs e)
        {
            Global.CurSchema.BackgroundImage.Name = cbxBackground.SelectedValue.ToString();
            Global.CurSchema.Reset();
        }

        private void cbxBackgroundResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Created on demand so a schema without a result background can still take a
            // selection.
            if (Global.CurSchema.BackgroundResult == null)
            {
                Global.CurSchema.BackgroundResult = new LuckyImage();
            }

            // With a null value, only the empty LuckyImage created above is kept, and Schema.Reset
            // is not called.
            if (cbxBackgroundResult.SelectedValue != null)
            {
                Global.CurSchema.BackgroundResult.Name = cbxBackgroundResult.SelectedValue.ToString();
                Global.CurSchema.Reset();
            }
        }

        private void tpLuckyItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 更新或新增轮次所在的行
        /// </summary>
        /// <param name="item"></param>
        /// <param name="dgvr"></param>
        private void UpdateDGVR(LuckyItem item, DataGridViewRow dgvr = null)
        {
            // Round pictures are kept under Schema\Images\Items. A round whose Image.Name is empty
            // points at the folder itself, which File.Exists reports as absent.
            var imageFile = string.Format("{0}\\Schema\\Images\\Items\\{1}", Application.StartupPath, item.Image.Name);
            // A round without a picture (or with one that is gone) has no file to read.
            if (File.Exists(imageFile))
            {
                global::Obremex.CommonLib.IO.File.readEntireFileContent4Stream(imageFile).ToArray();
            }
            // With no row given, a new row is built with CreateCells so it gets one cell per grid
            // column; it is appended only after its cells are filled. A given row is updated in
            // place and keeps its position.
            var isNew = false;
            if (dgvr == null)
            {
                dgvr = new DataGridViewRow();
                dgvr.CreateCells(this.dgvLuckyItem);
                isNew = true;
            }

            // Cell indices follow the column order: 0 Column1 (title), 1 cName, 2 cCount, 3
            // cImageName, 4 Column2 (the edit button).
            dgvr.Cells[0].Value = item.Title.Caption;
            dgvr.Cells[1].Value = item.PrizeName;
            dgvr.Cells[2].Value = item.LuckyCount;
            dgvr.Cells[3].Value = item.Image.Name;
            dgvr.Cells[4].Value = "编辑";
            // The row keeps the LuckyItem itself rather than a copy, and Save2CurrentSchema reads
            // rounds back from here.
            dgvr.Tag = item;

            if (isNew)
            {
                // Appending puts new rounds and batch copies at the bottom of the grid.
                dgvLuckyItem.Rows.Add(dgvr);
            }
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Unlike edit(), no item is assigned before ShowDialog, and frm.item is read only
            // after OK.
            var frm = new LuckyItemEditForm();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The new round goes into both the grid and the schema list. Save later rebuilds
                // the list from the grid, so the grid order wins.
                UpdateDGVR(frm.item);
                Global.CurSchema.LuckyItems.Add(frm.item);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            edit();
        }

        /// <summary>
        /// Returns the index of the first selected row in row order. It returns 0 both for an empty
        /// grid and when nothing is selected, so callers check SelectedRows.Count before relying on
        /// it.
        /// </summary>
        private int GetSelectedRowIndex(DataGridView dgv)
        {
            if (dgv.Rows.Count == 0)
            {
                return 0;
            }

            // Rows are scanned top to bottom. With rows 1 and 3 selected, the result is 1,
            // whatever order they were selected in.
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                if (dgvr.Selected)
                {
                    return dgvr.Index;
                }
            }

            return 0;
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws the 1-based row number in the row header. Row index 0 shows "1", right-aligned in
        /// a box 4 px narrower than the header (26 px for the width of 30).
        /// </summary>
        private void dgvLuckyItem_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(
                e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgvLuckyItem.RowHeadersWidth - 4,
                e.RowBounds.Height);


            // RowIndex is 0-based, so adding 1 gives the numbers shown. The numbers follow
            // position and change after a move or a delete.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgvLuckyItem.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgvLuckyItem.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void btnLuckyItemFont_Click(object sender, EventArgs e)
        {
            var fontForm = new FontForm(Global.CurSchema.ScrollArea.Font);
            if (fontForm.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.LuckyItemFont = fontForm.luckyFont;
            }
        }

        private void btnLuckyItemColor_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The dialog starts on a new Font built from the stored family, size and style. On OK only
        /// those three values are read back, so Cancel keeps the schema font as it was.
        /// </summary>
        private void btnLuckyItemRateFont_Click(object sender, EventArgs e)
        {
            //在这里要改动的属性名与控件名。一方面自己设，一方面按规则定。
            fontDialog2.Font = new Font(Global.CurSchema.LuckyItemFont.Family, Global.CurSchema.LuckyItemFont.Size,
                Global.CurSchema.LuckyItemFont.Style);
            if (fontDialog2.ShowDialog() == DialogResult.OK)
            {
                // The schema font keeps family name, size and style as separate fields, so they
                // are copied one by one.
                Global.CurSchema.LuckyItemFont.Family = fontDialog2.Font.FontFamily.Name;
                Global.CurSchema.LuckyItemFont.Size = fontDialog2.Font.Size;
                Global.CurSchema.LuckyItemFont.Style = fontDialog2.Font.Style;
            }

            // Disposes whichever Font the dialog holds now, either the one created above or the
            // one the user picked.
            fontDialog2.Font.Dispose();
        }

        private void btnLuckyItemRateColor_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same flow as the rate font button, for the scrolling name font in ScrollArea. This one
        /// also drops the cached resource after OK.
        /// </summary>
        private void btnLuckNameFont_Click(object sender, EventArgs e)
        {
            //在这里要改动的属性名与控件名。一方面自己设，一方面按规则定。
            fontDialog2.Font = new Font(Global.CurSchema.ScrollArea.Font.Family,
                Global.CurSchema.ScrollArea.Font.Size,
                Global.CurSchema.ScrollArea.Font.Style);
            if (fontDialog2.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ScrollArea.Font.Family = fontDialog2.Font.FontFamily.Name;
                Global.CurSchema.ScrollArea.Font.Size = fontDialog2.Font.Size;
                Global.CurSchema.ScrollArea.Font.Style = fontDialog2.Font.Style;
                // "ScrollName" is the cache key for the scrolling name text; dropping it makes the
                // next use pick up the new font.
                ResourceCache.Manager.Remove("ScrollName");
            }

            fontDialog2.Font.Dispose();
        }

        private void btnLuckNameColor_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the scroll-name and result-scroll font buttons, no ResourceCache entry is removed
        /// after this change.
        /// </summary>
        private void btnResultTitleFont_Click(object sender, EventArgs e)
        {
            fontDialog2.Font = new Font(Global.CurSchema.ResultTitleFont.Family,
                Global.CurSchema.ResultTitleFont.Size,
                Global.CurSchema.ResultTitleFont.Style);
            if (fontDialog2.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ResultTitleFont.Family = fontDialog2.Font.FontFamily.Name;
                Global.CurSchema.ResultTitleFont.Size = fontDialog2.Font.Size;
                Global.CurSchema.ResultTitleFont.Style = fontDialog2.Font.Style;
            }

            fontDialog2.Font.Dispose();
        }

        private void btnResultTitleColor_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same flow as the result title font, for ResultNameFont, again with no cache entry
        /// removed.
        /// </summary>
        private void btnResultNameFont_Click(object sender, EventArgs e)
        {
            fontDialog2.Font = new Font(Global.CurSchema.ResultNameFont.Family,
                Global.CurSchema.ResultNameFont.Size,
                Global.CurSchema.ResultNameFont.Style);
            if (fontDialog2.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ResultNameFont.Family = fontDialog2.Font.FontFamily.Name;
                Global.CurSchema.ResultNameFont.Size = fontDialog2.Font.Size;
                Global.CurSchema.ResultNameFont.Style = fontDialog2.Font.Style;
            }

            fontDialog2.Font.Dispose();
        }

        private void btnResultNameColor_Click(object sender, EventArgs e)
        {
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }


        private void btnImport_Click(object sender, EventArgs e)
        {
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
        }

        private void tbxImageWidth_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbxImageHeight_TextChanged(object sender, EventArgs e)
        {
        }


        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rbWidth_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rbHeight_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void dgvLuckyItem_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Opens LuckyItemEditForm for the selected round and refreshes its row after OK. It is
        /// reached from the edit button, double clicks, the modify menu item and btnModify_Click.
        /// </summary>
        private void edit()
        {
            // Only the first entry of SelectedRows is edited, even when several rows are selected.
            if (dgvLuckyItem.SelectedRows.Count <= 0)
            {
                return;
            }

            // The editor gets the row's own LuckyItem, and the same row is then refreshed in
            // place.
            var item = dgvLuckyItem.SelectedRows[0].Tag as LuckyItem;
            var frm = new LuckyItemEditForm();
            // The row's own instance is handed to the editor, so any change made to that object is
            // already in the Tag when the row is refreshed.
            frm.item = item;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The row object is passed, so UpdateDGVR rewrites its cells in place and the row
                // keeps its position.
                UpdateDGVR(frm.item, dgvLuckyItem.SelectedRows[0]);
            }
        }


        /// <summary>
        /// edit() works from the current selection, not from the mouse position.
        /// </summary>
        private void dgvLuckyItem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            edit();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only three speeds are named here: 1 is "中", 2 is "快", and 0, 3 and 4 read "慢". Reset
        /// uses five labels, so a stored 4 shows "很快" after Reset and "慢" once the bar moves.
        /// </summary>
        private void tbResultScrollSpeed_Scroll(object sender, EventArgs e)
        {
            var lblText = "慢";
            switch (tbResultScrollSpeed.Value)
            {
                case 1:
                    lblText = "中";
                    break;
                case 2:
                    lblText = "快";
                    break;
                default:
                    lblText = "慢";
                    break;
            }

            lblResultScrollSpeed.Text = lblText;
        }

        /// <summary>
        /// The designer wires both the main and the result background import buttons to this
        /// handler, so both import into the same Background folder.
        /// </summary>
        private void btnImportBGImage_Click(object sender, EventArgs e)
        {
            // A new dialog is built for each click. Multiselect lets several images be imported in
            // one pass.
            var dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var fileNames = dlg.FileNames;

                var folder = string.Format("{0}\\Schema\\Images\\Background", Application.StartupPath);
                // createFolder runs before the loop, so the target folder exists both for the
                // copies and for ReloadBGImages afterwards.
                global::Obremex.CommonLib.IO.Path.createFolder(folder);

                //检查或复制logo图片
                foreach (var file in fileNames)
                {
                    // The lower-cased copy is used only for the extension test. The original path
                    // is kept for reading and copying.
                    var name = file.ToLower();
                    // The extension is checked again because a name typed into the dialog is not
                    // bound by its filter.
                    if (name.EndsWith(".jpg") || name.EndsWith(".jpeg") ||
                        name.EndsWith(".png") || name.EndsWith(".gif") ||
                        name.EndsWith(".bmp"))
                    {
                        // The target keeps the source's file name. Two sources with the same name
                        // from different folders collide, and only the first one in the dialog's
                        // list is stored.
                        var shortName = global::Obremex.CommonLib.IO.Path.getFullFileName(file);

                        var targetFileName = string.Format("{0}\\{1}", folder, shortName);
                        // A file whose name already exists in the target folder is skipped, so
                        // importing a changed picture under the same name keeps the old file.
                        if (!File.Exists(targetFileName))
                        {
                            //小于等于4096*2048的图片不压缩
                            var sz = CommonLib.Image.ImageHelper.getImageSize(file);
                            // Width above 4096 or height above 2048 sends the file through Zoom
                            // with 4096 as the first size. A 5000×1000 image is zoomed, while a
                            // 4096×2048 one is copied unchanged.
                            if (sz.Width > 4096 || sz.Height > 2048)
                            {
                                Obremex.CommonLib.Image.ImageHelper.Zoom(file, targetFileName,
                                    4096, 0);
                            }
                            else
                            {
                                // Overwrite is passed as true, although the existence check above
                                // means the target does not exist at this point.
                                File.Copy(file, targetFileName, true);
                            }
                        }
                    }
                }

                // Rebinding shows the new files in both background combos. The selections are set
                // from the schema's stored names, so they do not switch to an imported image.
                ReloadBGImages();

                MessageBox.Show("导入完毕");
            }
        }

        private void dgvLuckyItem_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 4 is the "编辑" button column; CellContentClick fires when its button is
            // pressed.
            if (e.ColumnIndex == 4)
            {
                edit();
            }
        }


        /// <summary>
        /// Calling Close() also arrives here as UserClosing, so the window is only hidden and the
        /// same instance is shown again later. Load therefore fires once, and controls are refilled
        /// from the schema only on that first show or through SelectSchema.
        /// </summary>
        private void SceneSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as ApplicationExitCall or WindowsShutDown, let the form
            // close normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The main form is activated before this one hides, so focus returns to it.
                Global.Instance.mainForm.Activate();
                this.Hide();
                // Cancelling keeps this instance alive. Without it, the close would go ahead and
                // dispose the form.
                e.Cancel = true;
            }
        }

        private void cbxIsShowSystemTime_CheckedChanged(object sender, EventArgs e)
        {
        }


        private void btnSetPassword_Click(object sender, EventArgs e)
        {
        }

        private void label29_Click(object sender, EventArgs e)
        {
        }

        private void btnResultScrollFont_Click(object sender, EventArgs e)
        {
            // Same seeding and copying of family, size and style as the other font buttons, for
            // ResultScrollFont.
            fontDialog2.Font = new System.Drawing.Font(Global.CurSchema.ResultScrollFont.Family,
                Global.CurSchema.ResultScrollFont.Size,
                Global.CurSchema.ResultScrollFont.Style);
            if (fontDialog2.ShowDialog() == DialogResult.OK)
            {
                Global.CurSchema.ResultScrollFont.Family = fontDialog2.Font.FontFamily.Name;
                Global.CurSchema.ResultScrollFont.Size = fontDialog2.Font.Size;
                Global.CurSchema.ResultScrollFont.Style = fontDialog2.Font.Style;

                // The main-screen result scroll entry is dropped only on OK.
                ResourceCache.Manager.Remove("ResultScrollInMain");
            }

            fontDialog2.Font.Dispose();
            // Runs whether or not the dialog was confirmed.
            Global.CurSchema.ResetScrollInMain();
        }

        private void btnResultScrollColor_Click(object sender, EventArgs e)
        {
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 选择信息
        /// </summary>
        /// <param name="SchemaName"></param>
        private void SelectSchema(string SchemaName)
        {
            // Switching is refused while a current round exists and the manager already holds
            // results, so loading a new schema cannot drop a draw in progress.
            if (Global.CurSchema != null && Global.CurSchema.CurrentLuckyItem != null
                                         && Global.schemaManager.Results.Count > 0)
            {
                MessageBox.Show("摇号结果已生成，不能导入。请执行完所有摇号或重新开始摇号。");
                // The list goes back to the schema still in use.
                ReloadSchemaList();
                return;
            }

            // rootFolder ends with a backslash, so fn is StartupPath + "\Schema\" + SchemaName.
            // Once LastSchema is updated below, Save2CurrentSchema writes to this same file.
            var rootFolder = string.Format("{0}\\Schema\\", Application.StartupPath);
            var fn = string.Format("{0}{1}", rootFolder, SchemaName);
            // The schema reaches its manager through SchemaManager.Instance, the same object as
            // Global.schemaManager, so it needs no reference back.
            Global.schemaManager.CurrentSchema = Schema.Schema.LoadFromXml(fn);
            // LastSchema must be stored before Reset runs, because Reset calls ReloadSchemaList,
            // which selects the entry named by LastSchema. Save2CurrentSchema also takes its
            // target file name from that value.
            CommonLib.App.Global.config.setValue("LastSchema", SchemaName, true);
            //Cache清空，重载。这样下次Find的时候会重新生成外资源了。
            ResourceCache.Manager.Clear();

            //按钮重新加载
            ResourceCache.Manager.Remove("Buton.Bitmp");
            //方案中数据重新加载进来
            Reset();
            //线路信息重载
            Global.schemaManager.ReLoad(SchemaName);

            // Runs last, after the cache is cleared and buttons, controls and line data are
            // reloaded, so the main form restarts with the new schema.
            ParentForm.Restart(false);
        }

        private void btnActivitySelect_Click(object sender, EventArgs e)
        {
        }

        private void btnNewActivity_Click(object sender, EventArgs e)
        {
        }

        private void cbxSubTitleIsScroll_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other fields on this tab, this flag is written out at once through
            // Schema.Save instead of waiting for the Save button.
            Global.CurSchema.SubTitle.IsScroll = cbxSubTitleIsScroll.Checked;
            Global.CurSchema.Save();
        }

        private void btnSchemaExport_Click(object sender, EventArgs e)
        {
            // The dialog opens in the Schema folder, so an export saved there shows up in the
            // schema list once ReloadSchemaList runs.
            saveFileDialog1.InitialDirectory = string.Format("{0}\\Schema\\", Application.StartupPath);
            saveFileDialog1.Filter = "Xml Files;|*.xml;";
            saveFileDialog1.DefaultExt = "xml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The current schema file is rewritten first, so exporting also saves the grid and
                // titles to the LastSchema file before writing the copy to the chosen path. A
                // refused save (a repeated title) exports nothing.
                var fileName = saveFileDialog1.FileName;
                if (Save2CurrentSchema() && Global.CurSchema.SaveToXml(fileName))
                {
                    MessageBox.Show("导出成功");
                    // The list is rebound after the export. LastSchema still names the schema in
                    // use, so that entry stays selected.
                    ReloadSchemaList();
                }
            }
        }

        private void btnTitlePosition_Click(object sender, EventArgs e)
        {
        }

        private void btnSubTitlePosition_Click(object sender, EventArgs e)
        {
            // The layout editor receives the subtitle's Layout object, and the dialog result is
            // not read afterwards.
            LayoutForm layoutForm = new LayoutForm(Global.CurSchema.SubTitle.Layout);
            layoutForm.ShowDialog();
        }

        private void btnToDefault_Click(object sender, EventArgs e)
        {
            MessageBox.Show("确认要恢复到系统的默认布局吗？", "", MessageBoxButtons.YesNo);
        }

        private void btnButtonLayout_Click(object sender, EventArgs e)
        {
            // Same as the subtitle layout, for the button's Layout object.
            LayoutForm layoutForm = new LayoutForm(Global.CurSchema.Button.Layout);
            layoutForm.ShowDialog();
        }

        private void btnLuckyItemTitleLayout_Click(object sender, EventArgs e)
        {
            // Same as the subtitle layout, for the round title's Layout object.
            LayoutForm layoutForm = new LayoutForm(Global.CurSchema.LuckyItemTitle.Layout);
            layoutForm.ShowDialog();
        }

        private void label21_Click(object sender, EventArgs e)
        {
        }

        private void btnLuckyItemImageLayout_Click(object sender, EventArgs e)
        {
        }

        private void btnSubTitleEffect_Click(object sender, EventArgs e)
        {
            // The effect form is shown modally, and no schema object is passed to it from here.
            SubTitleEffectForm frm = new SubTitleEffectForm();
            frm.ShowDialog();
        }

        private void btnLuckyItemEffect_Click(object sender, EventArgs e)
        {
        }

        private void dgvLuckyItem_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click does not change the DataGridView selection, so the menu's actions
                // apply to the rows that were already selected.
                cmsLuckyItem.Show(MousePosition);
            }
        }

        private void tsmiDeleteLuckyItem_Click(object sender, EventArgs e)
        {
            // The confirmation comes before the selection check, so an empty selection is reported
            // only after the user answers Yes.
            if (MessageBox.Show("确认要删除选择的轮次吗？", "", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            if (dgvLuckyItem.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请至少选择一个轮次");
                return;
            }

            // The foreach reads SelectedRows once, so it walks the rows that were selected when
            // the loop started, even though rows are removed and the selection is cleared inside
            // the loop.
            foreach (DataGridViewRow row in dgvLuckyItem.SelectedRows)
            {
                row.Selected = false;
                // Removing by row object rather than by index stays correct while earlier removals
                // shift the indices.
                dgvLuckyItem.Rows.Remove(row);
                dgvLuckyItem.ClearSelection();
                // Tag is still readable after the row leaves the grid, so the same LuckyItem
                // instance can be removed from the schema list.
                var luckyItem = row.Tag as LuckyItem;

                if (luckyItem != null)
                {
                    // Removes the first list entry equal to the Tag's item. An item that is no
                    // longer in the list leaves the list unchanged.
                    Global.CurSchema.LuckyItems.Remove(luckyItem);
                }
            }
        }

        private void tsmiMoveUp_Click(object sender, EventArgs e)
        {
            //必须有选择，非首位置
            if (dgvLuckyItem.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请先选择一条记录");
                return;
            }

            // idx is the top-most selected row. The SelectedRows check above ensures it is a real
            // selection and not the fallback 0.
            var idx = GetSelectedRowIndex(dgvLuckyItem);
            if (idx == 0)
            {
                MessageBox.Show("已至最上，无法再向上调整");
                return;
            }

            // The row object is removed and reinserted one place higher, then reselected. Rows A,
            // B, C with C selected (idx 2) become A, C, B with row 1 selected. Only the grid
            // changes; LuckyItems follows on Save. With several rows selected, the first of them
            // (the row at idx) moves.
            var row = dgvLuckyItem.Rows[idx];
            if (row != null)
            {
                row.Selected = false;
                // Remove followed by Insert reuses the same row object, so its Tag and cells move
                // with it.
                dgvLuckyItem.Rows.Remove(row);
                dgvLuckyItem.Rows.Insert(idx - 1, row);
                dgvLuckyItem.ClearSelection();
                // Clearing and then selecting leaves only the moved row selected, so repeated
                // clicks keep moving the same row.
                dgvLuckyItem.Rows[idx - 1].Selected = true;
            }
        }

        private void tsmiMoveDown_Click(object sender, EventArgs e)
        {
            //必须有选择
            if (dgvLuckyItem.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请先选择一条记录");
                return;
            }

            //非最下
            var idx = GetSelectedRowIndex(dgvLuckyItem);
            // The last row cannot move down. With idx one below Count - 1, the row is reinserted
            // at idx + 1.
            if (idx == dgvLuckyItem.Rows.Count - 1)
            {
                MessageBox.Show("已至最下，无法再向下调整");
                return;
            }

            // With rows A, B, C and A selected, idx is 0. A is removed, leaving B, C; it is
            // reinserted at 1, giving B, A, C, and row 1 is selected.
            var row = dgvLuckyItem.Rows[idx];
            if (row != null)
            {
                row.Selected = false;
                dgvLuckyItem.Rows.Remove(row);
                dgvLuckyItem.Rows.Insert(idx + 1, row);
                dgvLuckyItem.ClearSelection();
                // As with move up, only the moved row stays selected, so it can be moved again at
                // once.
                dgvLuckyItem.Rows[idx + 1].Selected = true;
            }
        }

        private void tsmiModifyLuckyItem_Click(object sender, EventArgs e)
        {
            edit();
        }

        private void tbxLuckyItemUnit_TextChanged(object sender, EventArgs e)
        {
            // Written to the schema on every keystroke, including an empty box.
            Global.CurSchema.LuckyItemUnit = tbxLuckyItemUnit.Text;
        }

        private void txtShortKeyBeginLucky_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyBeginLucky_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtShortKeyStartScroll_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyEndScroll_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyBeginScrollResult_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyEndScrollResult_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyCallController_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyRestart_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void txtShortKeyMuteSwitch_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Fills the shared modelShortKey for the bizcode and shows the combination in the focused
        /// box. Ctrl+Shift+D5 gives "Ctrl + Shift + 5".
        /// </summary>
        private string convert2Key(string bizcode, KeyEventArgs e)
        {
            // The shared model takes this box's bizcode first, so the KeyUp that follows stores
            // the key under it.
            modelShortKey.BizCode = bizcode;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Length = 0;
            sb.Append("");
            // Flags are set only for the modifiers held down, and their text always comes in the
            // order Ctrl, Alt, Shift. Ctrl and Shift held together give "Ctrl + Shift + " before
            // the key name.
            if (e.Modifiers != System.Windows.Forms.Keys.None)
            {
                if (e.Control)
                {
                    modelShortKey.Control = true;
                    sb.Append("Ctrl + ");
                }

                if (e.Alt)
                {
                    modelShortKey.Alt = true;
                    sb.Append("Alt + ");
                }

                if (e.Shift)
                {
                    modelShortKey.Shift = true;
                    sb.Append("Shift + ");
                }
            }

            // KeyCode excludes the modifier bits, so Ctrl+S stores S here, with Control recorded
            // separately above.
            modelShortKey.KeyCode = e.KeyCode;

            // Keys.PageUp through Keys.Down, Keys.A–Z and Keys.F1–F12 are shown by their enum name.
            if ((e.KeyValue >= (int)Keys.PageUp && e.KeyValue <= (int)Keys.Down) || (e.KeyValue >= (int)Keys.A && e.KeyValue <= (int)Keys.Z) ||
                (e.KeyValue >= (int)Keys.F1 && e.KeyValue <= (int)Keys.F12))
            {
                sb.Append(e.KeyCode);
            }
            else if (e.KeyValue >= Convert.ToInt32(System.Windows.Forms.Keys.D0) &&
                     e.KeyValue <= Convert.ToInt32(System.Windows.Forms.Keys.D9))
            {
                // Digit keys are named D0–D9, so the leading "D" is dropped: "D7" becomes "7".
                sb.Append(e.KeyCode.ToString().Substring(1));
            }
            else
            {
                // Keys outside the three ranges and the digits also get their enum name, so Space
                // appends "Space".
                sb.Append(e.KeyCode.ToString());
            }

            // Writes to whichever control has focus, which is taken to be the shortcut box that
            // raised the key event.
            this.ActiveControl.Text = "";
            // The string shown in the box is the same one returned to the caller.
            this.ActiveControl.Text = sb.ToString();
            
            return sb.ToString();
        }


        private void save_short_key()
        {
            // KeyUp stores the modelShortKey filled by the preceding KeyDown. Text ending in "+"
            // is cleared and nothing is stored.
            string text = this.ActiveControl.Text.TrimEnd();
            // TrimEnd runs first, so "Ctrl + " becomes "Ctrl +" and is caught by the trailing "+"
            // test. An empty box skips the test and goes on to be stored.
            if (text.Length >= 1 && text.Substring(text.Length - 1) == "+")
            {
                this.ActiveControl.Text = "";
                return;
            }

            // BLL.ShortKey.update receives the shared model as convert2Key last filled it.
            Obremex.LuckyDraw.BLL.ShortKey.update(modelShortKey);
        }

        /// <summary>
        /// Every shortcut box pairs KeyDown, which builds the key under its bizcode, with KeyUp,
        /// which stores it.
        /// </summary>
        private void txtShortKeyStartScroll_KeyDown(object sender, KeyEventArgs e)
        {
            // SwitchScroll is the bizcode for this box. Each KeyDown handler below passes its own
            // code.
            convert2Key("SwitchScroll", e);
        }

        private void txtShortKeyStartScroll_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyEndScroll_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("EndScroll", e);
        }

        private void txtShortKeyEndScroll_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyBeginScrollResult_KeyDown(object sender, KeyEventArgs e)
        {
            // The begin-result box is stored as SwitchAllResult and the end-result box as
            // SwitchFixResult.
            convert2Key("SwitchAllResult", e);
        }

        private void txtShortKeyBeginScrollResult_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyEndScrollResult_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchFixResult", e);
        }

        private void txtShortKeyEndScrollResult_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyCallController_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchController", e);
        }

        private void txtShortKeyCallController_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyRestart_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("Restart", e);
        }

        private void txtShortKeyRestart_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyMuteSwitch_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchMusicPlay", e);
        }

        private void txtShortKeyMuteSwitch_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyStartScroll2_KeyDown(object sender, KeyEventArgs e)
        {
            // SwitchScroll2 is a separate bizcode from SwitchScroll, so the two start-scroll boxes
            // store separate shortcuts.
            convert2Key("SwitchScroll2", e);
        }

        private void txtShortKeyStartScroll2_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void btnImportSrollStopMusic_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same import steps as the background images, into Schema\Images\Logo, with the same size
        /// rule and the same skipping of existing names.
        /// </summary>
        private void btnImportLogoImage_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var fileNames = dlg.FileNames;

                var folder = string.Format("{0}\\Schema\\Images\\Logo", Application.StartupPath);
                global::Obremex.CommonLib.IO.Path.createFolder(folder);

                //检查或复制logo图片
                foreach (var file in fileNames)
                {
                    var name = file.ToLower();
                    if (name.EndsWith(".jpg") || name.EndsWith(".jpeg") ||
                        name.EndsWith(".png") || name.EndsWith(".gif") ||
                        name.EndsWith(".bmp"))
                    {
                        var shortName = global::Obremex.CommonLib.IO.Path.getFullFileName(file);

                        var targetFileName = string.Format("{0}\\{1}", folder, shortName);
                        if (!File.Exists(targetFileName))
                        {
                            //小于等于4096*2048的图片不压缩
                            var sz = CommonLib.Image.ImageHelper.getImageSize(file);
                            // The same size rule as the background import: larger than 4096 wide
                            // or 2048 high is zoomed, otherwise copied.
                            if (sz.Width > 4096 || sz.Height > 2048)
                            {
                                Obremex.CommonLib.Image.ImageHelper.Zoom(file, targetFileName,
                                    4096, 0);
                            }
                            else
                            {
                                File.Copy(file, targetFileName, true);
                            }
                        }
                    }
                }

                // When the schema has no logo image, ReloadLogoImages returns at once, so newly
                // imported logos do not appear in the combo.
                ReloadLogoImages();

                MessageBox.Show("导入完毕");
            }
        }

        /// <summary>
        /// 派发总控界面的KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SceneSettingForm2_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is true, so this form sees keys before the focused control, and every key
            // is passed on to the main form.
            KeyEvent(e);
        }

        /// <summary>
        /// Forwards the key without setting e.Handled, so under KeyPreview the focused control
        /// still receives the same KeyDown afterwards.
        /// </summary>
        public void KeyEvent(KeyEventArgs e)
        {
            ParentForm.KeyEvent(e);
        }

        private void btnImportBanJiangMusic_Click(object sender, EventArgs e)
        {
            var folder4select = string.Format("{0}\\Schema\\Music\\BanJiang", Application.StartupPath);
            // Same pick, rebind, store and preview steps as the other music imports, against the
            // BanJiang folder.
            var list = UIHelper.OpenFileDialog4Foloder("", "声音文件", "*.mp3;*.wav;*.m4a", true, folder4select);
            string name;
            if (list.Count > 0)
            {
                name = global::Obremex.CommonLib.IO.Path.getFullFileName(list[0]);
                UIHelper.BindFolder4ComboBox(cbxBanJiangMusic, folder4select, "",
                    cbxBanJiangMusic_SelectedIndexChanged, name);
                Global.CurSchema.BanJiangMusic.Name = name;
                Mp3Manager.Instance.AsynPlay(list[0], false);
            }
        }

        private void cbxBanJiangMusic_SelectedIndexChanged(object sender, EventArgs e)
        {
            //只播一次，点击按钮播放。
            if (cbxBanJiangMusic.SelectedValue != null)
            {
                Global.CurSchema.BanJiangMusic.Name = cbxBanJiangMusic.SelectedValue.ToString();
                var fileName = string.Format("{0}\\Schema\\Music\\BanJiang\\{1}",
                    Application.StartupPath, Global.CurSchema.BanJiangMusic.Name);

                Mp3Manager.Instance.AsynPlay(fileName, false);
            }
        }


        #region 自定义图片

        /// <summary>
        /// 装载自定义图列表
        /// </summary>
        private void ReloadCustomImages()
        {
            //自定义图片
            var folder = string.Format("{0}\\Schema\\Images\\Custom\\", Application.StartupPath);
            string imageName = "";
            // An empty name is passed when the schema has no custom image.
            if (Global.CurSchema.CustomImage != null && Global.CurSchema.CustomImage.Image != null)
            {
                imageName = Global.CurSchema.CustomImage.Image.Name;
            }

            UIHelper.BindFolder4ComboBox(cbxCustomPicture, folder, "",
                cbxCustomPicture_SelectedIndexChanged, imageName);
        }

        private void cbxCustomPicture_SelectedIndexChanged(object sender, EventArgs e)
        {
            // CustomImage and its Image are created on demand so a schema without them can take a
            // selection.
            if (Global.CurSchema.CustomImage == null)
            {
                // The CustomImage wrapper is created even when SelectedValue is null, but its
                // inner Image is created only when a value is chosen.
                Global.CurSchema.CustomImage = new LuckyCustomImage();
            }

            if (cbxCustomPicture.SelectedValue != null)
            {
                if (Global.CurSchema.CustomImage.Image == null)
                {
                    Global.CurSchema.CustomImage.Image = new LuckyImage();
                }

                Global.CurSchema.CustomImage.Image.Name = cbxCustomPicture.SelectedValue.ToString();
                Global.CurSchema.Reset();
            }
        }

        private void btnImportCustomImage_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var fileNames = dlg.FileNames;

                var folder = string.Format("{0}\\Schema\\Images\\Custom", Application.StartupPath);
                global::Obremex.CommonLib.IO.Path.createFolder(folder);

                //检查或复制logo图片
                foreach (var file in fileNames)
                {
                    var name = file.ToLower();
                    if (name.EndsWith(".jpg") || name.EndsWith(".jpeg") ||
                        name.EndsWith(".png") || name.EndsWith(".gif") ||
                        name.EndsWith(".bmp"))
                    {
                        var shortName = global::Obremex.CommonLib.IO.Path.getFullFileName(file);

                        var targetFileName = string.Format("{0}\\{1}", folder, shortName);
                        // Existing names are skipped here too, so re-importing a changed picture
                        // under the same name keeps the old file.
                        if (!File.Exists(targetFileName))
                        {
                            //小于等于4096*2048的图片不压缩
                            var sz = CommonLib.Image.ImageHelper.getImageSize(file);
                            // The same size rule as the background import: larger than 4096 wide
                            // or 2048 high is zoomed, otherwise copied.
                            if (sz.Width > 4096 || sz.Height > 2048)
                            {
                                Obremex.CommonLib.Image.ImageHelper.Zoom(file, targetFileName,
                                    4096, 0);
                            }
                            else
                            {
                                File.Copy(file, targetFileName, true);
                            }
                        }
                    }
                }

                // The rebind selects the schema's custom image name, or an empty name when none is
                // set, rather than the imported file.
                ReloadCustomImages();

                MessageBox.Show("导入完毕");
            }
        }

        #endregion

        /// <summary>
        /// Needs exactly one selected round as the source. Copies are added to the grid only, and
        /// they reach LuckyItems when Save2CurrentSchema rebuilds it.
        /// </summary>
        private void btnBatchCopy_Click(object sender, EventArgs e)
        {
            // No selection and several selected rows both show the same prompt.
            if (dgvLuckyItem.SelectedRows.Count != 1)
            {
                MessageBox.Show("请选择一个轮次");
                return;
            }

            // A row with no LuckyItem in its Tag ends the copy without a message.
            var item = dgvLuckyItem.SelectedRows[0].Tag as LuckyItem;
            if (item == null)
            {
                return;
            }

            var frm = new BatchCopyForm();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A non-empty caption list takes precedence, and each caption becomes one clone.
                // Otherwise count clones are made from the format string.
                if (frm.listCaption.Count > 0)
                {
                    foreach (var s in frm.listCaption)
                    {
                        // Each copy is a clone, so renaming it leaves the source round's title
                        // untouched.
                        var copy = item.Clone();
                        copy.Title.Caption = s;
                        // Copies are appended at the bottom of the grid, not after the source row.
                        // A repeated caption in the list makes the next save refuse with the
                        // duplicate-title message.
                        UpdateDGVR(copy);
                    }
                }
                else
                {
                    // count and format are read once before the loop, and idx runs from 1 up to
                    // count inclusive.
                    var cnt = frm.count;
                    var format = frm.format;
                    var idx = 1;
                    var srcLuckyItemName = item.Title.Caption;
                    while (idx <= cnt)
                    {
                        var copy = item.Clone();
                        // "{序号}" becomes the 1-based index and "{原标题}" the source caption. Format
                        // "{原标题}-{序号}" on "一等奖" with count 3 gives "一等奖-1", "一等奖-2" and "一等奖-3". A
                        // count of 0 or less adds nothing.
                        var itemLuckyItemName = format.Replace("{序号}", idx.ToString());
                        // The index is replaced before the source title, so a source caption that
                        // itself contains "{序号}" keeps that text literally in every copy.
                        itemLuckyItemName = itemLuckyItemName.Replace("{原标题}", srcLuckyItemName);
                        copy.Title.Caption = itemLuckyItemName;
                        UpdateDGVR(copy);
                        idx++;
                    }
                }
            }
        }

        private void btnBatchAdd_Click(object sender, EventArgs e)
        {
        }

        private void btnQuota_Click(object sender, EventArgs e)
        {
            // Opens the quota form only when the "Quota" licence check passes.
            if (!Global.Instance.verify_lic("Quota"))
            {
                return;
            }

            // The quota form is shown modally, and nothing from it is read back here.
            QuotaForm f = new QuotaForm();
            f.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran. Disposing it also disposes
            // the context menu, which was created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 

        /// <summary>
        /// Builds three tabs in this order: 基本设置, 轮次设置 and 音效设置. Both background import buttons are
        /// wired to btnImportBGImage_Click, and the form gets KeyPreview so
        /// SceneSettingForm2_KeyDown sees keys first. The grid is read-only, selects whole rows,
        /// allows no user-added or user-deleted rows, and hides the cName and cImageName columns.
        /// The track bar is given Maximum 4. No SelectedIndexChanged handler is wired here for any
        /// combo box.
        /// </summary>
        private void InitializeComponent()
{
this.components = new System.ComponentModel.Container();
this.tabControl1 = new System.Windows.Forms.TabControl();
this.tabPage4 = new System.Windows.Forms.TabPage();
this.tbResultScrollSpeed = new System.Windows.Forms.TrackBar();
this.lblResultScrollSpeed = new System.Windows.Forms.Label();
this.label6 = new System.Windows.Forms.Label();
this.label22 = new System.Windows.Forms.Label();
this.cbxSubTitleIsScroll = new System.Windows.Forms.CheckBox();
this.btnSchemaExport = new System.Windows.Forms.Button();
this.btnImportLogoImage = new System.Windows.Forms.Button();
this.btnImportCustomImage = new System.Windows.Forms.Button();
this.btnImportBGImage = new System.Windows.Forms.Button();
this.btnImportBGImageResult = new System.Windows.Forms.Button();
this.cbxSchema = new System.Windows.Forms.ComboBox();
this.cbxLogo = new System.Windows.Forms.ComboBox();
this.cbxCustomPicture = new System.Windows.Forms.ComboBox();
this.cbxBackgroundResult = new System.Windows.Forms.ComboBox();
this.cbxBackground = new System.Windows.Forms.ComboBox();
this.tbxSubTitle = new System.Windows.Forms.TextBox();
this.tbxTitle = new System.Windows.Forms.TextBox();
this.label13 = new System.Windows.Forms.Label();
this.label14 = new System.Windows.Forms.Label();
this.label3 = new System.Windows.Forms.Label();
this.label1 = new System.Windows.Forms.Label();
this.label44 = new System.Windows.Forms.Label();
this.label45 = new System.Windows.Forms.Label();
this.label46 = new System.Windows.Forms.Label();
this.tpLuckyItem = new System.Windows.Forms.TabPage();
this.tbxLuckyItemUnit = new System.Windows.Forms.TextBox();
this.label38 = new System.Windows.Forms.Label();
this.btnQuota = new System.Windows.Forms.Button();
this.btnBatchCopy = new System.Windows.Forms.Button();
this.btnAdd = new System.Windows.Forms.Button();
this.dgvLuckyItem = new System.Windows.Forms.DataGridView();
this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
this.cCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
this.cImageName = new System.Windows.Forms.DataGridViewTextBoxColumn();
this.Column2 = new System.Windows.Forms.DataGridViewButtonColumn();
this.tabPage3 = new System.Windows.Forms.TabPage();
this.cbxBanJiangMusic = new System.Windows.Forms.ComboBox();
this.cbxResultMusic = new System.Windows.Forms.ComboBox();
this.label2 = new System.Windows.Forms.Label();
this.label5 = new System.Windows.Forms.Label();
this.btnImportBanJiangMusic = new System.Windows.Forms.Button();
this.btnImportResultMusic = new System.Windows.Forms.Button();
this.btnImportGoalMusic = new System.Windows.Forms.Button();
this.btnImportSrollMusic = new System.Windows.Forms.Button();
this.btnImportBGMusic = new System.Windows.Forms.Button();
this.cbxGoalMusic = new System.Windows.Forms.ComboBox();
this.label43 = new System.Windows.Forms.Label();
this.cbxScrollStartMusic = new System.Windows.Forms.ComboBox();
this.label41 = new System.Windows.Forms.Label();
this.cbxBackgroundMusic = new System.Windows.Forms.ComboBox();
this.label4 = new System.Windows.Forms.Label();
this.btnSave = new System.Windows.Forms.Button();
this.btnClose = new System.Windows.Forms.Button();
this.fontDialog1 = new System.Windows.Forms.FontDialog();
this.colorDialog1 = new System.Windows.Forms.ColorDialog();
this.fontDialog2 = new System.Windows.Forms.FontDialog();
this.fontDialog3 = new System.Windows.Forms.FontDialog();
this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
this.cmsLuckyItem = new System.Windows.Forms.ContextMenuStrip(this.components);
this.tsmiModifyLuckyItem = new System.Windows.Forms.ToolStripMenuItem();
this.tsmiDeleteLuckyItem = new System.Windows.Forms.ToolStripMenuItem();
this.tsmiMoveUpLuckyItem = new System.Windows.Forms.ToolStripMenuItem();
this.tsmiMoveDownLuckyItem = new System.Windows.Forms.ToolStripMenuItem();
this.tabControl1.SuspendLayout();
this.tabPage4.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.tbResultScrollSpeed)).BeginInit();
this.tpLuckyItem.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.dgvLuckyItem)).BeginInit();
this.tabPage3.SuspendLayout();
this.cmsLuckyItem.SuspendLayout();
this.SuspendLayout();
// 
// tabControl1
// 
this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));

this.tabControl1.Controls.Add(this.tabPage4);
this.tabControl1.Controls.Add(this.tpLuckyItem);
this.tabControl1.Controls.Add(this.tabPage3);
this.tabControl1.Location = new System.Drawing.Point(13, 13);
this.tabControl1.Name = "tabControl1";
this.tabControl1.SelectedIndex = 0;
this.tabControl1.Size = new System.Drawing.Size(551, 212);
this.tabControl1.TabIndex = 0;
// 
// tabPage4
// 
this.tabPage4.Controls.Add(this.tbResultScrollSpeed);
this.tabPage4.Controls.Add(this.lblResultScrollSpeed);
this.tabPage4.Controls.Add(this.label6);
this.tabPage4.Controls.Add(this.label22);
this.tabPage4.Controls.Add(this.cbxSubTitleIsScroll);
this.tabPage4.Controls.Add(this.btnSchemaExport);
this.tabPage4.Controls.Add(this.btnImportLogoImage);
this.tabPage4.Controls.Add(this.btnImportCustomImage);
this.tabPage4.Controls.Add(this.btnImportBGImage);
this.tabPage4.Controls.Add(this.btnImportBGImageResult);
this.tabPage4.Controls.Add(this.cbxSchema);
this.tabPage4.Controls.Add(this.cbxLogo);
this.tabPage4.Controls.Add(this.cbxCustomPicture);
this.tabPage4.Controls.Add(this.cbxBackgroundResult);
this.tabPage4.Controls.Add(this.cbxBackground);
this.tabPage4.Controls.Add(this.tbxSubTitle);
this.tabPage4.Controls.Add(this.tbxTitle);
this.tabPage4.Controls.Add(this.label13);
this.tabPage4.Controls.Add(this.label14);
this.tabPage4.Controls.Add(this.label3);
this.tabPage4.Controls.Add(this.label1);
this.tabPage4.Controls.Add(this.label44);
this.tabPage4.Controls.Add(this.label45);
this.tabPage4.Controls.Add(this.label46);
this.tabPage4.Location = new System.Drawing.Point(4, 22);
this.tabPage4.Name = "tabPage4";
this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
this.tabPage4.Size = new System.Drawing.Size(543, 186);
this.tabPage4.TabIndex = 5;
this.tabPage4.Text = "基本设置";
this.tabPage4.UseVisualStyleBackColor = true;
// 
// tbResultScrollSpeed
// 
this.tbResultScrollSpeed.Location = new System.Drawing.Point(349, 133);
this.tbResultScrollSpeed.Maximum = 4;
this.tbResultScrollSpeed.Name = "tbResultScrollSpeed";
this.tbResultScrollSpeed.Size = new System.Drawing.Size(124, 45);
this.tbResultScrollSpeed.TabIndex = 49;
// 
// lblResultScrollSpeed
// 
this.lblResultScrollSpeed.AutoSize = true;
this.lblResultScrollSpeed.Location = new System.Drawing.Point(479, 139);
this.lblResultScrollSpeed.Name = "lblResultScrollSpeed";
this.lblResultScrollSpeed.Size = new System.Drawing.Size(17, 12);
this.lblResultScrollSpeed.TabIndex = 48;
this.lblResultScrollSpeed.Text = "慢";
this.lblResultScrollSpeed.Visible = false;
// 
// label6
// 
this.label6.Location = new System.Drawing.Point(265, 154);
this.label6.Name = "label6";
this.label6.Size = new System.Drawing.Size(77, 23);
this.label6.TabIndex = 47;
this.label6.Text = "结果滚动速度";
// 
// label22
// 
this.label22.Location = new System.Drawing.Point(265, 136);
this.label22.Name = "label22";
this.label22.Size = new System.Drawing.Size(77, 18);
this.label22.TabIndex = 47;
this.label22.Text = "副标题及摇号";
// 
// cbxSubTitleIsScroll
// 
this.cbxSubTitleIsScroll.AutoSize = true;
this.cbxSubTitleIsScroll.Location = new System.Drawing.Point(479, 76);
this.cbxSubTitleIsScroll.Name = "cbxSubTitleIsScroll";
this.cbxSubTitleIsScroll.Size = new System.Drawing.Size(48, 16);
this.cbxSubTitleIsScroll.TabIndex = 20;
this.cbxSubTitleIsScroll.Text = "滚动";
this.cbxSubTitleIsScroll.UseVisualStyleBackColor = true;
this.cbxSubTitleIsScroll.CheckedChanged += new System.EventHandler(this.cbxSubTitleIsScroll_CheckedChanged);
// 
// btnSchemaExport
// 
this.btnSchemaExport.Location = new System.Drawing.Point(478, 14);
this.btnSchemaExport.Name = "btnSchemaExport";
this.btnSchemaExport.Size = new System.Drawing.Size(46, 23);
this.btnSchemaExport.TabIndex = 0;
this.btnSchemaExport.Text = "导出";
this.btnSchemaExport.UseVisualStyleBackColor = true;
this.btnSchemaExport.Click += new System.EventHandler(this.btnSchemaExport_Click);
// 
// btnImportLogoImage
// 
this.btnImportLogoImage.Location = new System.Drawing.Point(202, 128);
this.btnImportLogoImage.Name = "btnImportLogoImage";
this.btnImportLogoImage.Size = new System.Drawing.Size(46, 23);
this.btnImportLogoImage.TabIndex = 14;
this.btnImportLogoImage.Text = "导入";
this.btnImportLogoImage.UseVisualStyleBackColor = true;
this.btnImportLogoImage.Click += new System.EventHandler(this.btnImportLogoImage_Click);
// 
// btnImportCustomImage
// 
this.btnImportCustomImage.Location = new System.Drawing.Point(202, 157);
this.btnImportCustomImage.Name = "btnImportCustomImage";
this.btnImportCustomImage.Size = new System.Drawing.Size(46, 23);
this.btnImportCustomImage.TabIndex = 14;
this.btnImportCustomImage.Text = "导入";
this.btnImportCustomImage.UseVisualStyleBackColor = true;
this.btnImportCustomImage.Click += new System.EventHandler(this.btnImportCustomImage_Click);
// 
// btnImportBGImage
// 
this.btnImportBGImage.Location = new System.Drawing.Point(202, 100);
this.btnImportBGImage.Name = "btnImportBGImage";
this.btnImportBGImage.Size = new System.Drawing.Size(46, 23);
this.btnImportBGImage.TabIndex = 14;
this.btnImportBGImage.Text = "导入";
this.btnImportBGImage.UseVisualStyleBackColor = true;
this.btnImportBGImage.Click += new System.EventHandler(this.btnImportBGImage_Click);
// 
// btnImportBGImageResult
// 
this.btnImportBGImageResult.Location = new System.Drawing.Point(478, 101);
this.btnImportBGImageResult.Name = "btnImportBGImageResult";
this.btnImportBGImageResult.Size = new System.Drawing.Size(46, 23);
this.btnImportBGImageResult.TabIndex = 14;
this.btnImportBGImageResult.Text = "导入";
this.btnImportBGImageResult.UseVisualStyleBackColor = true;
this.btnImportBGImageResult.Click += new System.EventHandler(this.btnImportBGImage_Click);
// 
// cbxSchema
// 
this.cbxSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxSchema.FormattingEnabled = true;
this.cbxSchema.Location = new System.Drawing.Point(74, 16);
this.cbxSchema.Name = "cbxSchema";
this.cbxSchema.Size = new System.Drawing.Size(399, 20);
this.cbxSchema.TabIndex = 13;
// 
// cbxLogo
// 
this.cbxLogo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxLogo.FormattingEnabled = true;
this.cbxLogo.Location = new System.Drawing.Point(74, 129);
this.cbxLogo.Name = "cbxLogo";
this.cbxLogo.Size = new System.Drawing.Size(124, 20);
this.cbxLogo.TabIndex = 13;
// 
// cbxCustomPicture
// 
this.cbxCustomPicture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxCustomPicture.FormattingEnabled = true;
this.cbxCustomPicture.Location = new System.Drawing.Point(74, 158);
this.cbxCustomPicture.Name = "cbxCustomPicture";
this.cbxCustomPicture.Size = new System.Drawing.Size(124, 20);
this.cbxCustomPicture.TabIndex = 13;
// 
// cbxBackgroundResult
// 
this.cbxBackgroundResult.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxBackgroundResult.FormattingEnabled = true;
this.cbxBackgroundResult.Location = new System.Drawing.Point(348, 102);
this.cbxBackgroundResult.Name = "cbxBackgroundResult";
this.cbxBackgroundResult.Size = new System.Drawing.Size(124, 20);
this.cbxBackgroundResult.TabIndex = 13;
// 
// cbxBackground
// 
this.cbxBackground.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxBackground.FormattingEnabled = true;
this.cbxBackground.Location = new System.Drawing.Point(74, 101);
this.cbxBackground.Name = "cbxBackground";
this.cbxBackground.Size = new System.Drawing.Size(124, 20);
this.cbxBackground.TabIndex = 13;
// 
// tbxSubTitle
// 
this.tbxSubTitle.Location = new System.Drawing.Point(74, 72);
this.tbxSubTitle.Name = "tbxSubTitle";
this.tbxSubTitle.Size = new System.Drawing.Size(399, 21);
this.tbxSubTitle.TabIndex = 11;
// 
// tbxTitle
// 
this.tbxTitle.Location = new System.Drawing.Point(74, 44);
this.tbxTitle.Name = "tbxTitle";
this.tbxTitle.Size = new System.Drawing.Size(450, 21);
this.tbxTitle.TabIndex = 12;
// 
// label13
// 
this.label13.AutoSize = true;
this.label13.Location = new System.Drawing.Point(265, 106);
this.label13.Name = "label13";
this.label13.Size = new System.Drawing.Size(77, 12);
this.label13.TabIndex = 9;
this.label13.Text = "开闭场背景：";
// 
// label14
// 
this.label14.AutoSize = true;
this.label14.Location = new System.Drawing.Point(27, 132);
this.label14.Name = "label14";
this.label14.Size = new System.Drawing.Size(41, 12);
this.label14.TabIndex = 9;
this.label14.Text = "Logo：";
// 
// label3
// 
this.label3.AutoSize = true;
this.label3.Location = new System.Drawing.Point(5, 162);
this.label3.Name = "label3";
this.label3.Size = new System.Drawing.Size(65, 12);
this.label3.TabIndex = 9;
this.label3.Text = "自定图片：";
// 
// label1
// 
this.label1.AutoSize = true;
this.label1.Location = new System.Drawing.Point(5, 19);
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size(65, 12);
this.label1.TabIndex = 9;
this.label1.Text = "选择样板：";
// 
// label44
// 
this.label44.AutoSize = true;
this.label44.Location = new System.Drawing.Point(5, 105);
this.label44.Name = "label44";
this.label44.Size = new System.Drawing.Size(65, 12);
this.label44.TabIndex = 9;
this.label44.Text = "摇号背景：";
// 
// label45
// 
this.label45.AutoSize = true;
this.label45.Location = new System.Drawing.Point(5, 49);
this.label45.Name = "label45";
this.label45.Size = new System.Drawing.Size(65, 12);
this.label45.TabIndex = 10;
this.label45.Text = "主 标 题：";
// 
// label46
// 
this.label46.AutoSize = true;
this.label46.Location = new System.Drawing.Point(5, 76);
this.label46.Name = "label46";
this.label46.Size = new System.Drawing.Size(65, 12);
this.label46.TabIndex = 8;
this.label46.Text = "副 标 题：";
// 
// tpLuckyItem
// 
this.tpLuckyItem.Controls.Add(this.tbxLuckyItemUnit);
this.tpLuckyItem.Controls.Add(this.label38);
this.tpLuckyItem.Controls.Add(this.btnQuota);
this.tpLuckyItem.Controls.Add(this.btnBatchCopy);
this.tpLuckyItem.Controls.Add(this.btnAdd);
this.tpLuckyItem.Controls.Add(this.dgvLuckyItem);
this.tpLuckyItem.Location = new System.Drawing.Point(4, 22);
this.tpLuckyItem.Name = "tpLuckyItem";
this.tpLuckyItem.Padding = new System.Windows.Forms.Padding(3);
this.tpLuckyItem.Size = new System.Drawing.Size(543, 186);
this.tpLuckyItem.TabIndex = 1;
this.tpLuckyItem.Text = "轮次设置";
this.tpLuckyItem.UseVisualStyleBackColor = true;
this.tpLuckyItem.Click += new System.EventHandler(this.tpLuckyItem_Click);
// 
// tbxLuckyItemUnit
// 
this.tbxLuckyItemUnit.Location = new System.Drawing.Point(475, 11);
this.tbxLuckyItemUnit.Name = "tbxLuckyItemUnit";
this.tbxLuckyItemUnit.Size = new System.Drawing.Size(50, 21);
this.tbxLuckyItemUnit.TabIndex = 55;
this.tbxLuckyItemUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
this.tbxLuckyItemUnit.TextChanged += new System.EventHandler(this.tbxLuckyItemUnit_TextChanged);
// 
// label38
// 
this.label38.AutoSize = true;
this.label38.Location = new System.Drawing.Point(414, 15);
this.label38.Name = "label38";
this.label38.Size = new System.Drawing.Size(65, 12);
this.label38.TabIndex = 54;
this.label38.Text = "摇号单位：";
// 
// btnQuota
// 
this.btnQuota.Location = new System.Drawing.Point(145, 8);
this.btnQuota.Name = "btnQuota";
this.btnQuota.Size = new System.Drawing.Size(98, 23);
this.btnQuota.TabIndex = 1;
this.btnQuota.Text = "分配数量(配额)";
this.btnQuota.UseVisualStyleBackColor = true;
this.btnQuota.Click += new System.EventHandler(this.btnQuota_Click);
// 
// btnBatchCopy
// 
this.btnBatchCopy.Location = new System.Drawing.Point(62, 8);
this.btnBatchCopy.Name = "btnBatchCopy";
this.btnBatchCopy.Size = new System.Drawing.Size(76, 23);
this.btnBatchCopy.TabIndex = 1;
this.btnBatchCopy.Text = "批量复制";
this.btnBatchCopy.UseVisualStyleBackColor = true;
this.btnBatchCopy.Click += new System.EventHandler(this.btnBatchCopy_Click);
// 
// btnAdd
// 
this.btnAdd.Location = new System.Drawing.Point(6, 8);
this.btnAdd.Name = "btnAdd";
this.btnAdd.Size = new System.Drawing.Size(50, 23);
this.btnAdd.TabIndex = 1;
this.btnAdd.Text = "增加";
this.btnAdd.UseVisualStyleBackColor = true;
this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
// 
// dgvLuckyItem
// 
this.dgvLuckyItem.AllowUserToAddRows = false;
this.dgvLuckyItem.AllowUserToDeleteRows = false;
this.dgvLuckyItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.dgvLuckyItem.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
this.dgvLuckyItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
this.dgvLuckyItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.cName,
            this.cCount,
            this.cImageName,
            this.Column2});
this.dgvLuckyItem.Location = new System.Drawing.Point(6, 38);
this.dgvLuckyItem.Name = "dgvLuckyItem";
this.dgvLuckyItem.ReadOnly = true;
this.dgvLuckyItem.RowHeadersWidth = 30;
this.dgvLuckyItem.RowTemplate.Height = 23;
this.dgvLuckyItem.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
this.dgvLuckyItem.Size = new System.Drawing.Size(519, 142);
this.dgvLuckyItem.TabIndex = 0;
this.dgvLuckyItem.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLuckyItem_CellContentClick);
this.dgvLuckyItem.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLuckyItem_CellContentDoubleClick);
this.dgvLuckyItem.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvLuckyItem_CellMouseClick);
this.dgvLuckyItem.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvLuckyItem_RowPostPaint);
this.dgvLuckyItem.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvLuckyItem_MouseDoubleClick);
// 
// Column1
// 
this.Column1.HeaderText = "标题";
this.Column1.Name = "Column1";
this.Column1.ReadOnly = true;
this.Column1.Width = 300;
// 
// cName
// 
this.cName.HeaderText = "说明";
this.cName.Name = "cName";
this.cName.ReadOnly = true;
this.cName.Visible = false;
this.cName.Width = 120;
// 
// cCount
// 
this.cCount.HeaderText = "名额";
this.cCount.Name = "cCount";
this.cCount.ReadOnly = true;
this.cCount.Width = 80;
// 
// cImageName
// 
this.cImageName.HeaderText = "说明图片";
this.cImageName.Name = "cImageName";
this.cImageName.ReadOnly = true;
this.cImageName.Visible = false;
// 
// Column2
// 
this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
this.Column2.HeaderText = "编辑";
this.Column2.Name = "Column2";
this.Column2.ReadOnly = true;
this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
// 
// tabPage3
// 
this.tabPage3.Controls.Add(this.cbxBanJiangMusic);
this.tabPage3.Controls.Add(this.cbxResultMusic);
this.tabPage3.Controls.Add(this.label2);
this.tabPage3.Controls.Add(this.label5);
this.tabPage3.Controls.Add(this.btnImportBanJiangMusic);
this.tabPage3.Controls.Add(this.btnImportResultMusic);
this.tabPage3.Controls.Add(this.btnImportGoalMusic);
this.tabPage3.Controls.Add(this.btnImportSrollMusic);
this.tabPage3.Controls.Add(this.btnImportBGMusic);
this.tabPage3.Controls.Add(this.cbxGoalMusic);
this.tabPage3.Controls.Add(this.label43);
this.tabPage3.Controls.Add(this.cbxScrollStartMusic);
this.tabPage3.Controls.Add(this.label41);
this.tabPage3.Controls.Add(this.cbxBackgroundMusic);
this.tabPage3.Controls.Add(this.label4);
this.tabPage3.Location = new System.Drawing.Point(4, 22);
this.tabPage3.Name = "tabPage3";
this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
this.tabPage3.Size = new System.Drawing.Size(543, 186);
this.tabPage3.TabIndex = 4;
this.tabPage3.Text = "音效设置";
this.tabPage3.UseVisualStyleBackColor = true;
// 
// cbxBanJiangMusic
// 
this.cbxBanJiangMusic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxBanJiangMusic.FormattingEnabled = true;
this.cbxBanJiangMusic.Location = new System.Drawing.Point(85, 142);
this.cbxBanJiangMusic.Name = "cbxBanJiangMusic";
this.cbxBanJiangMusic.Size = new System.Drawing.Size(181, 20);
this.cbxBanJiangMusic.TabIndex = 17;
// 
// cbxResultMusic
// 
this.cbxResultMusic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxResultMusic.FormattingEnabled = true;
this.cbxResultMusic.Location = new System.Drawing.Point(85, 112);
this.cbxResultMusic.Name = "cbxResultMusic";
this.cbxResultMusic.Size = new System.Drawing.Size(181, 20);
this.cbxResultMusic.TabIndex = 17;
// 
// label2
// 
this.label2.AutoSize = true;
this.label2.Location = new System.Drawing.Point(4, 146);
this.label2.Name = "label2";
this.label2.Size = new System.Drawing.Size(77, 12);
this.label2.TabIndex = 16;
this.label2.Text = "自定义音乐：";
// 
// label5
// 
this.label5.AutoSize = true;
this.label5.Location = new System.Drawing.Point(16, 116);
this.label5.Name = "label5";
this.label5.Size = new System.Drawing.Size(65, 12);
this.label5.TabIndex = 16;
this.label5.Text = "滚动结果：";
// 
// btnImportBanJiangMusic
// 
this.btnImportBanJiangMusic.Location = new System.Drawing.Point(268, 141);
this.btnImportBanJiangMusic.Name = "btnImportBanJiangMusic";
this.btnImportBanJiangMusic.Size = new System.Drawing.Size(46, 23);
this.btnImportBanJiangMusic.TabIndex = 10;
this.btnImportBanJiangMusic.Text = "导入";
this.btnImportBanJiangMusic.UseVisualStyleBackColor = true;
this.btnImportBanJiangMusic.Click += new System.EventHandler(this.btnImportBanJiangMusic_Click);
// 
// btnImportResultMusic
// 
this.btnImportResultMusic.Location = new System.Drawing.Point(268, 111);
this.btnImportResultMusic.Name = "btnImportResultMusic";
this.btnImportResultMusic.Size = new System.Drawing.Size(46, 23);
this.btnImportResultMusic.TabIndex = 10;
this.btnImportResultMusic.Text = "导入";
this.btnImportResultMusic.UseVisualStyleBackColor = true;
this.btnImportResultMusic.Click += new System.EventHandler(this.btnImportResultMusic_Click);
// 
// btnImportGoalMusic
// 
this.btnImportGoalMusic.Location = new System.Drawing.Point(268, 81);
this.btnImportGoalMusic.Name = "btnImportGoalMusic";
this.btnImportGoalMusic.Size = new System.Drawing.Size(46, 23);
this.btnImportGoalMusic.TabIndex = 10;
this.btnImportGoalMusic.Text = "导入";
this.btnImportGoalMusic.UseVisualStyleBackColor = true;
this.btnImportGoalMusic.Click += new System.EventHandler(this.btnImportGoalMusic_Click);
// 
// btnImportSrollMusic
// 
this.btnImportSrollMusic.Location = new System.Drawing.Point(268, 50);
this.btnImportSrollMusic.Name = "btnImportSrollMusic";
this.btnImportSrollMusic.Size = new System.Drawing.Size(46, 23);
this.btnImportSrollMusic.TabIndex = 10;
this.btnImportSrollMusic.Text = "导入";
this.btnImportSrollMusic.UseVisualStyleBackColor = true;
this.btnImportSrollMusic.Click += new System.EventHandler(this.btnImportSrollMusic_Click);
// 
// btnImportBGMusic
// 
this.btnImportBGMusic.Location = new System.Drawing.Point(268, 20);
this.btnImportBGMusic.Name = "btnImportBGMusic";
this.btnImportBGMusic.Size = new System.Drawing.Size(46, 23);
this.btnImportBGMusic.TabIndex = 10;
this.btnImportBGMusic.Text = "导入";
this.btnImportBGMusic.UseVisualStyleBackColor = true;
this.btnImportBGMusic.Click += new System.EventHandler(this.btnImportBGMusic_Click);
// 
// cbxGoalMusic
// 
this.cbxGoalMusic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxGoalMusic.FormattingEnabled = true;
this.cbxGoalMusic.Location = new System.Drawing.Point(85, 82);
this.cbxGoalMusic.Name = "cbxGoalMusic";
this.cbxGoalMusic.Size = new System.Drawing.Size(181, 20);
this.cbxGoalMusic.TabIndex = 9;
// 
// label43
// 
this.label43.AutoSize = true;
this.label43.Location = new System.Drawing.Point(16, 87);
this.label43.Name = "label43";
this.label43.Size = new System.Drawing.Size(65, 12);
this.label43.TabIndex = 8;
this.label43.Text = "中签音乐：";
// 
// cbxScrollStartMusic
// 
this.cbxScrollStartMusic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxScrollStartMusic.FormattingEnabled = true;
this.cbxScrollStartMusic.Location = new System.Drawing.Point(85, 52);
this.cbxScrollStartMusic.Name = "cbxScrollStartMusic";
this.cbxScrollStartMusic.Size = new System.Drawing.Size(181, 20);
this.cbxScrollStartMusic.TabIndex = 9;
// 
// label41
// 
this.label41.AutoSize = true;
this.label41.Location = new System.Drawing.Point(16, 56);
this.label41.Name = "label41";
this.label41.Size = new System.Drawing.Size(65, 12);
this.label41.TabIndex = 8;
this.label41.Text = "滚动音乐：";
// 
// cbxBackgroundMusic
// 
this.cbxBackgroundMusic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.cbxBackgroundMusic.FormattingEnabled = true;
this.cbxBackgroundMusic.Location = new System.Drawing.Point(85, 22);
this.cbxBackgroundMusic.Name = "cbxBackgroundMusic";
this.cbxBackgroundMusic.Size = new System.Drawing.Size(181, 20);
this.cbxBackgroundMusic.TabIndex = 9;
// 
// label4
// 
this.label4.AutoSize = true;
this.label4.Location = new System.Drawing.Point(16, 26);
this.label4.Name = "label4";
this.label4.Size = new System.Drawing.Size(65, 12);
this.label4.TabIndex = 8;
this.label4.Text = "入场音乐：";
// 
// btnSave
// 
this.btnSave.Location = new System.Drawing.Point(408, 231);
this.btnSave.Name = "btnSave";
this.btnSave.Size = new System.Drawing.Size(75, 23);
this.btnSave.TabIndex = 1;
this.btnSave.Text = "保存";
this.btnSave.UseVisualStyleBackColor = true;
this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
// 
// btnClose
// 
this.btnClose.Location = new System.Drawing.Point(489, 231);
this.btnClose.Name = "btnClose";
this.btnClose.Size = new System.Drawing.Size(75, 23);
this.btnClose.TabIndex = 1;
this.btnClose.Text = "关闭";
this.btnClose.UseVisualStyleBackColor = true;
this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
// 
// openFileDialog1
// 
this.openFileDialog1.FileName = "openFileDialog1";
// 
// cmsLuckyItem
// 
this.cmsLuckyItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiModifyLuckyItem,
            this.tsmiDeleteLuckyItem,
            this.tsmiMoveUpLuckyItem,
            this.tsmiMoveDownLuckyItem});
this.cmsLuckyItem.Name = "cmsLuckyItem";
this.cmsLuckyItem.Size = new System.Drawing.Size(101, 92);
// 
// tsmiModifyLuckyItem
// 
this.tsmiModifyLuckyItem.Name = "tsmiModifyLuckyItem";
this.tsmiModifyLuckyItem.Size = new System.Drawing.Size(100, 22);
this.tsmiModifyLuckyItem.Text = "修改";
this.tsmiModifyLuckyItem.Click += new System.EventHandler(this.tsmiModifyLuckyItem_Click);
// 
// tsmiDeleteLuckyItem
// 
this.tsmiDeleteLuckyItem.Name = "tsmiDeleteLuckyItem";
this.tsmiDeleteLuckyItem.Size = new System.Drawing.Size(100, 22);
this.tsmiDeleteLuckyItem.Text = "删除";
this.tsmiDeleteLuckyItem.Click += new System.EventHandler(this.tsmiDeleteLuckyItem_Click);
// 
// tsmiMoveUpLuckyItem
// 
this.tsmiMoveUpLuckyItem.Name = "tsmiMoveUpLuckyItem";
this.tsmiMoveUpLuckyItem.Size = new System.Drawing.Size(100, 22);
this.tsmiMoveUpLuckyItem.Text = "上移";
this.tsmiMoveUpLuckyItem.Click += new System.EventHandler(this.tsmiMoveUp_Click);
// 
// tsmiMoveDownLuckyItem
// 
this.tsmiMoveDownLuckyItem.Name = "tsmiMoveDownLuckyItem";
this.tsmiMoveDownLuckyItem.Size = new System.Drawing.Size(100, 22);
this.tsmiMoveDownLuckyItem.Text = "下移";
this.tsmiMoveDownLuckyItem.Click += new System.EventHandler(this.tsmiMoveDown_Click);
// 
// SceneSettingForm2
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(576, 261);
this.Controls.Add(this.btnClose);
this.Controls.Add(this.btnSave);
this.Controls.Add(this.tabControl1);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
this.KeyPreview = true;
this.MaximizeBox = false;
this.Name = "SceneSettingForm2";
this.ShowInTaskbar = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
this.Text = "编排摇号方案";
this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SceneSettingForm_FormClosing);
this.Load += new System.EventHandler(this.SceneSettingForm_Load);
this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SceneSettingForm2_KeyDown);
this.tabControl1.ResumeLayout(false);
this.tabPage4.ResumeLayout(false);
this.tabPage4.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.tbResultScrollSpeed)).EndInit();
this.tpLuckyItem.ResumeLayout(false);
this.tpLuckyItem.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.dgvLuckyItem)).EndInit();
this.tabPage3.ResumeLayout(false);
this.tabPage3.PerformLayout();
this.cmsLuckyItem.ResumeLayout(false);
this.ResumeLayout(false);

        }
#endregion
    }
}
