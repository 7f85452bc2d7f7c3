/*
 * Lets the user set keyboard shortcuts for draw actions on one tab, and print and scroll-delay
 * options on the other, reading and writing them through the static Setting and BLL.ShortKey
 * calls. Load starts the printer-status timer and then runs Reset, which fills every control from
 * storage. Capturing a shortcut takes a KeyDown/KeyUp pair that share the modelShortKey field.
 * convert2Key fills the model and writes its text into the focused box, and save_short_key reads
 * that text back before passing the model to BLL.ShortKey.update. Meanwhile the timer polls
 * PrintManager every two seconds to refresh the status label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;


using Obremex.LuckyDraw.BLL;
using Obremex.LuckyDraw.Model;
using Setting = Obremex.LuckyDraw.BLL.Setting;


namespace Obremex.LuckyDraw
{
    /// <summary>
    /// All persistence uses string keys. Setting takes "Print.Mode", "Print.IsTitle",
    /// "Print.IsTime", "Print.Copies", "Print.FontSize" and "NextDelay", and BLL.ShortKey takes one
    /// bizcode per shortcut box.
    /// </summary>
    public class SystemSettingForm : Form
    {
        /// <summary>
        /// Created first in InitializeComponent because timer1 is constructed with this container
        /// as its owner.
        /// </summary>
        private IContainer components;

        private TabControl tabControl1;
        private Button btnSave;
        private Button btnClose;
        private TabPage tabPage1;
        private Label label2;
        private TextBox txtShortKeyStartScroll;
        private TextBox txtShortKeyEndScroll;
        private Label label3;
        private TextBox txtShortKeyRestart;
        private Label label10;
        private TextBox txtShortKeyCallController;
        private Label label9;
        private TextBox txtShortKeyEndScrollResult;
        private Label label8;
        private TextBox txtShortKeyBeginScrollResult;
        private Label label7;
        private TextBox txtShortKeyMuteSwitch;
        private Label label11;
        private TextBox txtShortKeyStartScroll2;
        private TabPage tabPage2;

        private Label label1;
        /// <summary>
        /// This is a DropDownList of Name/Value pairs. Its SelectedIndexChanged handler is attached
        /// in Reset, not in InitializeComponent.
        /// </summary>
        private ComboBox cbxPrintMode;

        /// <summary>
        /// One model serves every shortcut box. Each KeyDown overwrites all of its fields, BizCode
        /// included, and the next KeyUp saves it. Between those two events the model describes only
        /// the box that last received a key.
        /// </summary>
        private Model.ShortKey modelShortKey = new Model.ShortKey();
        private TextBox txtShortKeyCallSetting;
        private Label label4;
        private TextBox txtShortKeyBanJiang;
        private Label label5;
        private CheckBox cbxPrintTime;
        private CheckBox cbxPrintTitle;
        private GroupBox groupBox1;
        /// <summary>
        /// Starts with its designer text. Each timer1 tick overwrites it with PrintManager's
        /// status.
        /// </summary>
        private Label lblPrintStatus;
        private Label label13;
        private ComboBox cbxPrintCopies;
        private Timer timer1;
        private ComboBox cbxPrintFontSize;
        private Label label6;
        private TextBox txtShortKeyMiniBox;
        private Label label12;
        private GroupBox groupBox2;
        private Label label15;
        private Label label14;
        private ComboBox cbxScrollDelay;
        private TextBox txtShortKeyCallName;
        private Label label16;

        /// <summary>
        /// Only builds the controls. Stored values are loaded later, when the Load handler calls
        /// Reset.
        /// </summary>
        public SystemSettingForm()
        {
            this.InitializeComponent();			
        }

        /// <summary>
        /// Only copies, font size and delay are written here. Print mode, title and time are saved
        /// as soon as they change, so closing without saving still keeps those.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            // The Text of an editable box is stored, so a typed value that is not in the list is
            // saved as it is.
            Setting.set_setting("Print.Copies", this.cbxPrintCopies.Text);
            Setting.set_setting("Print.FontSize", this.cbxPrintFontSize.Text);
            // NextDelay is the same key Reset reads into cbxScrollDelay. The value is whatever
            // text the box holds, for example "7" if typed.
            Setting.set_setting("NextDelay", this.cbxScrollDelay.Text);
            // Close goes through FormClosing, so a modeless window is only hidden. It keeps
            // showing the saved values next time without a reload.
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Unsaved edits to copies, font size or delay stay in the hidden instance's boxes,
            // because Reset does not run again. They still show on the next display even though
            // storage holds the old values.
            this.Close();
        }

        /// <summary>
        /// The status timer starts before Reset so printer polling begins as soon as the form is
        /// first shown.
        /// </summary>
        private void SceneSettingForm_Load(object sender, EventArgs e)
        {
            // Until the first tick, about 2000 ms later, the status label keeps its designer text.
            timer1.Start();
            Reset();
        }


        /// <summary>
        /// Loads every stored value into the controls. Shortcut boxes without a stored key keep
        /// their current text.
        /// </summary>
        private void Reset()
        {

            // Each bizcode here must match the one that the same box's KeyDown handler passes to
            // convert2Key. Otherwise a box would show one action's shortcut and save another's.
            load_short_key("SwitchScroll", txtShortKeyStartScroll);


            load_short_key("SwitchScroll2", txtShortKeyStartScroll2);
            

            load_short_key("EndScroll" , txtShortKeyEndScroll);
            

            // This box loads and saves under "SwitchAllResult". The bizcode, not the control's
            // name, links it to stored data.
            load_short_key("SwitchAllResult", this.txtShortKeyBeginScrollResult);

            load_short_key("SwitchFixResult", txtShortKeyEndScrollResult);
            

            load_short_key("SwitchController", txtShortKeyCallController);

            load_short_key("Restart", txtShortKeyRestart);
            

            load_short_key("SwitchMusicPlay", txtShortKeyMuteSwitch);

            load_short_key("SwitchSetting", txtShortKeyCallSetting);

            load_short_key("PlayBanJiang", txtShortKeyBanJiang);

            load_short_key("MiniBox", txtShortKeyMiniBox);

            load_short_key("SwitchName", txtShortKeyCallName);


            
            // A missing print mode falls back to "None", which matches the "不打印" entry's Value.
            string printmode = Setting.get_setting_value("Print.Mode");
            if(string.IsNullOrEmpty(printmode))
            {
                printmode = "None";
            }

            // Anything other than "0" counts as on, including a missing value, so title printing
            // defaults to on. Setting Checked here raises CheckedChanged, which writes "1" or "0"
            // back to the settings.
            string istitle = Setting.get_setting_value("Print.IsTitle");
            if (istitle != "0")
            {
                cbxPrintTitle.Checked = true;
            }
            else
            {
                // The box starts unchecked, so with a stored "0" this assignment changes nothing
                // and no CheckedChanged write happens.
                cbxPrintTitle.Checked = false;
            }
            

            // Same rule as the title flag: only "0" turns time printing off, and loading writes
            // the value back through CheckedChanged.
            string istime = Setting.get_setting_value("Print.IsTime");
            if (istime != "0")
            {
                cbxPrintTime.Checked = true;
            }
            else
            {
                cbxPrintTime.Checked = false;
            }

           

            // There is no fallback for copies. The stored text is put into the box as it is.
            string printcopies = Setting.get_setting_value("Print.Copies");
           
            // The copies offered are 1 to 5 and 10. The box is editable, so other counts can still
            // be typed and saved.
            List<CommonLib.Model.Dictionary> datasourceprint_copies = new List<CommonLib.Model.Dictionary>();

            CommonLib.Model.Dictionary vdictionary11 = new CommonLib.Model.Dictionary();
            vdictionary11.Name = "1";
            vdictionary11.Value = "1";
            datasourceprint_copies.Add(vdictionary11);

            CommonLib.Model.Dictionary vdictionary22 = new CommonLib.Model.Dictionary();
            vdictionary22.Name = "2";
            vdictionary22.Value = "2";
            datasourceprint_copies.Add(vdictionary22);

            CommonLib.Model.Dictionary vdictionary33 = new CommonLib.Model.Dictionary();
            vdictionary33.Name = "3";
            vdictionary33.Value = "3";
            datasourceprint_copies.Add(vdictionary33);

			CommonLib.Model.Dictionary vdictionary44 = new CommonLib.Model.Dictionary();
            vdictionary44.Name = "4";
            vdictionary44.Value = "4";
            datasourceprint_copies.Add(vdictionary44);

			CommonLib.Model.Dictionary vdictionary55 = new CommonLib.Model.Dictionary();
            vdictionary55.Name = "5";
            vdictionary55.Value = "5";
            datasourceprint_copies.Add(vdictionary55);


            CommonLib.Model.Dictionary vdictionary1010 = new CommonLib.Model.Dictionary();
            vdictionary1010.Name = "10";
            vdictionary1010.Value = "10";
            datasourceprint_copies.Add(vdictionary1010);


            // Name and Value are kept equal in these lists, so the box's Text is the number that
            // btnSave stores.
            this.cbxPrintCopies.DataSource = datasourceprint_copies;
            this.cbxPrintCopies.ValueMember = "Value";
            this.cbxPrintCopies.DisplayMember = "Name";
            // Text is set after DataSource because binding can select the first item and set Text
            // to "1". This assignment then replaces that with the stored value.
            this.cbxPrintCopies.Text = printcopies;

			// Font size falls back to 12 when nothing is stored.
			string printfontsize = Setting.get_setting_value("Print.FontSize");
            if (string.IsNullOrEmpty(printfontsize))
            {
                printfontsize = "12";
            }
            // The font sizes offered are 9, 10, 12, 14 and 16. The default 12 is among them, so an
            // empty store still shows a listed size.
            List<CommonLib.Model.Dictionary> datasourceprint_fontsize = new List<CommonLib.Model.Dictionary>();

            CommonLib.Model.Dictionary vdictionary9 = new CommonLib.Model.Dictionary();
            vdictionary9.Name = "9";
            vdictionary9.Value = "9";
            datasourceprint_fontsize.Add(vdictionary9);

            CommonLib.Model.Dictionary vdictionary10 = new CommonLib.Model.Dictionary();
            vdictionary10.Name = "10";
            vdictionary10.Value = "10";
            datasourceprint_fontsize.Add(vdictionary10);

            CommonLib.Model.Dictionary vdictionary12 = new CommonLib.Model.Dictionary();
            vdictionary12.Name = "12";
            vdictionary12.Value = "12";
            datasourceprint_fontsize.Add(vdictionary12);

            CommonLib.Model.Dictionary vdictionary14 = new CommonLib.Model.Dictionary();
            vdictionary14.Name = "14";
            vdictionary14.Value = "14";
            datasourceprint_fontsize.Add(vdictionary14);

            CommonLib.Model.Dictionary vdictionary16 = new CommonLib.Model.Dictionary();
            vdictionary16.Name = "16";
            vdictionary16.Value = "16";
            datasourceprint_fontsize.Add(vdictionary16);


            this.cbxPrintFontSize.DataSource = datasourceprint_fontsize;
            this.cbxPrintFontSize.ValueMember = "Value";
            this.cbxPrintFontSize.DisplayMember = "Name";
            // As with copies, DataSource comes first and Text second, so the stored or default
            // size wins over the first item "9".
            this.cbxPrintFontSize.Text = printfontsize;

			// There are two modes. "None" and "Everyone" are the Values that reach Print.Mode, and
			// the Names are only shown.
			List<CommonLib.Model.Dictionary> datasourceprint = new List<CommonLib.Model.Dictionary>();
            CommonLib.Model.Dictionary vdictionaryNone = new CommonLib.Model.Dictionary();
            vdictionaryNone.Name = "不打印";
            vdictionaryNone.Value = "None";
            datasourceprint.Add(vdictionaryNone);

            CommonLib.Model.Dictionary vdictionaryEveryone = new CommonLib.Model.Dictionary();
            vdictionaryEveryone.Name = "每轮结束都打印";
            vdictionaryEveryone.Value = "Everyone";
            datasourceprint.Add(vdictionaryEveryone);
            
            // The handler is detached while binding. Setting DataSource and SelectedValue raises
            // SelectedIndexChanged, which would otherwise write Print.Mode back during loading,
            // briefly with the first item's value before the stored one is selected.
            cbxPrintMode.SelectedIndexChanged -= cbxPrintMode_SelectedIndexChanged;
            this.cbxPrintMode.DataSource = datasourceprint;
            this.cbxPrintMode.ValueMember = "Value";
            this.cbxPrintMode.DisplayMember = "Name";
            // Selection is by Value ("None" or "Everyone"), not by the shown Chinese name.
            this.cbxPrintMode.SelectedValue = printmode;
            // The handler is reattached only after SelectedValue is set, so from here on only the
            // user's choice writes Print.Mode. The designer never attaches this handler, so on the
            // first run the -= above removes nothing and this line is the only subscription.
            cbxPrintMode.SelectedIndexChanged += cbxPrintMode_SelectedIndexChanged;


            // The delay is in seconds, as the label beside the box shows, and falls back to 3.
            string nextdelay = Setting.get_setting_value("NextDelay");
            if(string.IsNullOrEmpty(nextdelay))
            {
                nextdelay = "3";
            }
            // The delays offered are 1, 2, 3, 4, 5, 8, 10, 15 and 20 seconds. The default 3 is in
            // the list.
            List<CommonLib.Model.Dictionary> datasourcedelay = new List<CommonLib.Model.Dictionary>();
            CommonLib.Model.Dictionary vdictionaryd1 = new CommonLib.Model.Dictionary();
            vdictionaryd1.Name = "1";
            vdictionaryd1.Value = "1";
            datasourcedelay.Add(vdictionaryd1);

            CommonLib.Model.Dictionary vdictionaryd2 = new CommonLib.Model.Dictionary();
            vdictionaryd2.Name = "2";
            vdictionaryd2.Value = "2";
            datasourcedelay.Add(vdictionaryd2);

            CommonLib.Model.Dictionary vdictionaryd3 = new CommonLib.Model.Dictionary();
            vdictionaryd3.Name = "3";
            vdictionaryd3.Value = "3";
            datasourcedelay.Add(vdictionaryd3);

            CommonLib.Model.Dictionary vdictionaryd4 = new CommonLib.Model.Dictionary();
            vdictionaryd4.Name = "4";
            vdictionaryd4.Value = "4";
            datasourcedelay.Add(vdictionaryd4);

            CommonLib.Model.Dictionary vdictionaryd5 = new CommonLib.Model.Dictionary();
            vdictionaryd5.Name = "5";
            vdictionaryd5.Value = "5";
            datasourcedelay.Add(vdictionaryd5);

            CommonLib.Model.Dictionary vdictionaryd8 = new CommonLib.Model.Dictionary();
            vdictionaryd8.Name = "8";
            vdictionaryd8.Value = "8";
            datasourcedelay.Add(vdictionaryd8);

            CommonLib.Model.Dictionary vdictionaryd10 = new CommonLib.Model.Dictionary();
            vdictionaryd10.Name = "10";
            vdictionaryd10.Value = "10";
            datasourcedelay.Add(vdictionaryd10);

            CommonLib.Model.Dictionary vdictionaryd15 = new CommonLib.Model.Dictionary();
            vdictionaryd15.Name = "15";
            vdictionaryd15.Value = "15";
            datasourcedelay.Add(vdictionaryd15);

            CommonLib.Model.Dictionary vdictionaryd20 = new CommonLib.Model.Dictionary();
            vdictionaryd20.Name = "20";
            vdictionaryd20.Value = "20";
            datasourcedelay.Add(vdictionaryd20);

            this.cbxScrollDelay.DataSource = datasourcedelay;
            this.cbxScrollDelay.ValueMember = "Value";
            this.cbxScrollDelay.DisplayMember = "Name";
            // Text is set instead of SelectedValue because the box is editable. A stored value not
            // in the list, such as "7", still shows.
            this.cbxScrollDelay.Text = nextdelay;
        }

        /// <summary>
        /// Writes Print.Mode at once on every selection change. Reset detaches this handler while
        /// it binds the list.
        /// </summary>
        private void cbxPrintMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is the bound Value member, so with this list the stored text is "None"
            // or "Everyone", never the shown name.
            Setting.set_setting("Print.Mode", this.cbxPrintMode.SelectedValue.ToString());
        }

        /// <summary>
        /// Looks up the stored shortcut for bizcode and shows it in tbx. When no shortcut is found,
        /// the box is left unchanged.
        /// </summary>
        private void load_short_key(string bizcode, TextBox tbx)
        {
            Model.ShortKey shortkey = BLL.ShortKey.query_by_bizcode(bizcode);
            if (shortkey != null)
            {
                // Assigning Text raises neither KeyDown nor KeyUp, so loading a shortcut never
                // triggers a save.
                tbx.Text = shortkey.toString();
            }
        }

        


        private void btnTitleFont_Click(object sender, EventArgs e)
        {
          
        }

		/// <summary>
		/// Closing by the user only hides a modeless form and hands focus back to the main window,
		/// so the same instance is shown again later. Load, and with it Reset, therefore runs only
		/// on the first show. Closes for other reasons, such as shutdown, are let through, and so is
		/// the close of a dialog (ShowDialog), which ends it and enables its owner again.
		/// </summary>
		private void SceneSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only UserClosing is intercepted. Cancelling other reasons would block application
            // exit.
            if (e.CloseReason == CloseReason.UserClosing && !this.Modal)
            {
                Global.Instance.mainForm.Activate();
                this.Hide();
                // Cancelling keeps the form object alive. Without it, the close would dispose the
                // instance that hiding is meant to keep for the next show.
                e.Cancel = true;
                
            }
 
        }








        /// <summary>
        /// Fills the shared modelShortKey on KeyDown and shows the text in the focused box. The
        /// matching KeyUp handler then saves that same object, so each KeyDown must come before its
        /// KeyUp in the same box. The modifiers are reset first so a released key does not carry
        /// over.
        /// </summary>
        private string convert2Key(string bizcode, KeyEventArgs e)
        {
            // The calling handler supplies the bizcode each time, so the model needs no reset when
            // focus moves between boxes.
            modelShortKey.BizCode = bizcode;
            modelShortKey.Control = false;
            modelShortKey.Alt = false;
            modelShortKey.Shift = false;

            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            sb.Append("");

            // Flags are tested in a fixed order: Ctrl, then Alt, then Shift. Pressing Shift, then
            // Ctrl, then S shows "Ctrl + Shift + S" whatever the press order.
            if (e.Modifiers != 0)
            {
                if (e.Control)
                {
                    modelShortKey.Control = true;
                    sb.Append("Ctrl" + " + ");
                }
                if (e.Alt)
                {
                    modelShortKey.Alt = true;
                    sb.Append("Alt" + " + ");
                }
                if (e.Shift)
                {
                    modelShortKey.Shift = true;
                    sb.Append("Shift" + " + ");
                }
            }

            // KeyCode is stored even for a lone modifier. Pressing Ctrl alone leaves KeyCode as
            // ControlKey, Control true and the text "Ctrl + ", which save_short_key then refuses.
            modelShortKey.KeyCode = e.KeyCode;

            // PageUp through Down, A–Z and F1–F12 have readable enum names, so they are appended
            // as they are. A modifier key alone adds no name, so the text ends in "+" and
            // save_short_key stores nothing.
            if ((e.KeyValue >= (int)Keys.PageUp && e.KeyValue <= (int)Keys.Down) ||
                (e.KeyValue >= (int)Keys.A && e.KeyValue <= (int)Keys.Z) ||
                (e.KeyValue >= (int)Keys.F1 && e.KeyValue <= (int)Keys.F12))
            {
                // Appending a Keys value writes its enum name, so Keys.F5 gives "F5" and Keys.A
                // gives "A". These ranges cover key codes 33–40, 65–90 and 112–123.
                sb.Append(e.KeyCode);
            }
            else if (e.KeyValue >= (int)Keys.D0 && e.KeyValue <= (int)Keys.D9)
            {
                // Digit keys are named "D0" to "D9", so Substring(1) drops the D. For example,
                // Ctrl with Keys.D7 shows "Ctrl + 7".
                sb.Append(e.KeyCode.ToString().Substring(1));
            }
            else if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu && e.KeyCode != Keys.ShiftKey)
            {
                // Remaining keys keep their full enum name, such as "Space" or "NumPad1". Menu is
                // the Alt key's code, so all three modifier keys are left out here.
                sb.Append(e.KeyCode.ToString());
            }

            // The text is written into ActiveControl rather than into the sender, so the focused
            // box has to be the one that raised the event.
            this.ActiveControl.Text = "";

            this.ActiveControl.Text = sb.ToString();


            return sb.ToString();

        }

        /// <summary>
        /// Called on KeyUp. While only modifiers are held, the text ends in "+", for example "Ctrl
        /// + " trims to "Ctrl +", or is empty when the modifier key came without its flag. That
        /// half-made combination is cleared and nothing is saved, so a stored shortcut always has a
        /// main key.
        /// </summary>
        private void save_short_key()
        {
            string str = this.ActiveControl.Text.TrimEnd();
            // For "Ctrl + A" the last character is "A", so the check passes and the model is
            // saved.
            if (str.Length == 0 || str.Substring(str.Length - 1) == "+")
            {
                this.ActiveControl.Text = "";
                return;
            }
            // The model is the one the last KeyDown filled. Releasing A and then Ctrl after Ctrl+A
            // raises two KeyUp events while the text is still "Ctrl + A", so update runs twice
            // with the same data. Holding a key repeats KeyDown, which only refills the model.
            BLL.ShortKey.update(modelShortKey);
        }

        /// <summary>
        /// KeyDown only builds the combination. Saving waits for KeyUp, so modifiers pressed first
        /// are shown before the main key arrives.
        /// </summary>
        private void txtShortKeyStartScroll_KeyDown(object sender, KeyEventArgs e)
        {
            // Every shortcut box follows this pair. Its KeyDown passes the box's own bizcode, and
            // its KeyUp calls the shared save.
            convert2Key(  "SwitchScroll", e);
 
        }

        private void txtShortKeyStartScroll_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyEndScroll_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key( "EndScroll", e);
        }

        private void txtShortKeyEndScroll_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyBeginScrollResult_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchAllResult", e);
        }

        private void txtShortKeyBeginScrollResult_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyEndScrollResult_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key( "SwitchFixResult", e);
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
            convert2Key("SwitchScroll2", e);
        }

        private void txtShortKeyStartScroll2_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyCallSetting_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchSetting", e);
        }

        private void txtShortKeyCallSetting_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void txtShortKeyBanJiang_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("PlayBanJiang", e);
        }

        private void txtShortKeyBanJiang_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        private void cbxPrintOrder_CheckedChanged(object sender, EventArgs e)
        {
            
        }

		private void cbxPrintCount_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Stored as "1" or "0". Reset treats any value other than "0" as checked.
        /// </summary>
        private void cbxPrintTitle_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged is raised both by user clicks and by Reset's assignments when the
            // value actually changes, so both paths store the flag.
            if (cbxPrintTitle.Checked)
            {
                Setting.set_setting("Print.IsTitle", "1");
            }
            else
            {
                Setting.set_setting("Print.IsTitle", "0");
            }
        }

        /// <summary>
        /// Mirrors the title flag, using the key "Print.IsTime".
        /// </summary>
        private void cbxPrintTime_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxPrintTime.Checked)
            {
                Setting.set_setting("Print.IsTime", "1");
            }
            else
            {
                Setting.set_setting("Print.IsTime", "0");
            }
        }

        /// <summary>
        /// Runs every 2000 ms while the timer is started. It refreshes the printer status, then
        /// shows it in the label.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The check runs before the read, so the label shows the status refreshed on this
            // tick.
            PrintManager.Instance.CheckPrintStatus();
            lblPrintStatus.Text = PrintManager.Instance.getStatus();
        }

        private void txtShortKeyMiniBox_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("MiniBox", e);
        }

        private void txtShortKeyMiniBox_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        /// <summary>
        /// Uses the bizcode "SwitchName". Its box is wired for capture the same way as the other
        /// shortcut boxes.
        /// </summary>
        private void txtShortKeyCallName_KeyDown(object sender, KeyEventArgs e)
        {
            convert2Key("SwitchName", e);
        }

        private void txtShortKeyCallName_KeyUp(object sender, KeyEventArgs e)
        {
            save_short_key();
        }

        /// <summary>
        /// components holds timer1, so disposing it also stops and releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs and wires each shortcut box's KeyDown and KeyUp. The shortcut boxes are
        /// ReadOnly, so keystrokes raise the key events without typing characters into them.
        /// cbxPrintMode is a DropDownList, while the copies, font size and delay boxes are
        /// editable, which is why Reset sets their Text. FormClosing and Load are wired to the
        /// SceneSettingForm handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.txtShortKeyMiniBox = new TextBox();
            this.label12 = new Label();
            this.txtShortKeyEndScroll = new TextBox();
            this.label3 = new Label();
            this.txtShortKeyCallSetting = new TextBox();
            this.txtShortKeyRestart = new TextBox();
            this.label4 = new Label();
            this.label10 = new Label();
            this.txtShortKeyBanJiang = new TextBox();
            this.label5 = new Label();
            this.txtShortKeyMuteSwitch = new TextBox();
            this.label11 = new Label();
            this.txtShortKeyCallController = new TextBox();
            this.label9 = new Label();
            this.txtShortKeyEndScrollResult = new TextBox();
            this.label8 = new Label();
            this.txtShortKeyBeginScrollResult = new TextBox();
            this.label7 = new Label();
            this.txtShortKeyStartScroll2 = new TextBox();
            this.txtShortKeyStartScroll = new TextBox();
            this.label2 = new Label();
            this.tabPage2 = new TabPage();
            this.groupBox2 = new GroupBox();
            this.label15 = new Label();
            this.label14 = new Label();
            this.cbxScrollDelay = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.cbxPrintFontSize = new ComboBox();
            this.cbxPrintCopies = new ComboBox();
            this.cbxPrintMode = new ComboBox();
            this.cbxPrintTime = new CheckBox();
            this.lblPrintStatus = new Label();
            this.label6 = new Label();
            this.label13 = new Label();
            this.label1 = new Label();
            this.cbxPrintTitle = new CheckBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.timer1 = new Timer(this.components);
            this.label16 = new Label();
            this.txtShortKeyCallName = new TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(13, 13);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(551, 242);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtShortKeyMiniBox);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.txtShortKeyEndScroll);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtShortKeyCallName);
            this.tabPage1.Controls.Add(this.txtShortKeyCallSetting);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.txtShortKeyRestart);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.txtShortKeyBanJiang);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtShortKeyMuteSwitch);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.txtShortKeyCallController);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.txtShortKeyEndScrollResult);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtShortKeyBeginScrollResult);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.txtShortKeyStartScroll2);
            this.tabPage1.Controls.Add(this.txtShortKeyStartScroll);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(543, 216);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "快捷键设置";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtShortKeyMiniBox
            // 
            this.txtShortKeyMiniBox.Location = new Point(409, 42);
            this.txtShortKeyMiniBox.Name = "txtShortKeyMiniBox";
            this.txtShortKeyMiniBox.ReadOnly = true;
            this.txtShortKeyMiniBox.Size = new Size(119, 21);
            this.txtShortKeyMiniBox.TabIndex = 5;
            this.txtShortKeyMiniBox.KeyDown += new KeyEventHandler(this.txtShortKeyMiniBox_KeyDown);
            this.txtShortKeyMiniBox.KeyUp += new KeyEventHandler(this.txtShortKeyMiniBox_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(355, 45);
            this.label12.Name = "label12";
            this.label12.Size = new Size(53, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "最小化: ";
            // 
            // txtShortKeyEndScroll
            // 
            this.txtShortKeyEndScroll.Location = new Point(409, 15);
            this.txtShortKeyEndScroll.Name = "txtShortKeyEndScroll";
            this.txtShortKeyEndScroll.ReadOnly = true;
            this.txtShortKeyEndScroll.Size = new Size(119, 21);
            this.txtShortKeyEndScroll.TabIndex = 1;
            this.txtShortKeyEndScroll.KeyDown += new KeyEventHandler(this.txtShortKeyEndScroll_KeyDown);
            this.txtShortKeyEndScroll.KeyUp += new KeyEventHandler(this.txtShortKeyEndScroll_KeyUp);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(271, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(137, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "仅停止滚动(嘉宾专用): ";
            // 
            // txtShortKeyCallSetting
            // 
            this.txtShortKeyCallSetting.Location = new Point(135, 153);
            this.txtShortKeyCallSetting.Name = "txtShortKeyCallSetting";
            this.txtShortKeyCallSetting.ReadOnly = true;
            this.txtShortKeyCallSetting.Size = new Size(119, 21);
            this.txtShortKeyCallSetting.TabIndex = 1;
            this.txtShortKeyCallSetting.KeyDown += new KeyEventHandler(this.txtShortKeyCallSetting_KeyDown);
            this.txtShortKeyCallSetting.KeyUp += new KeyEventHandler(this.txtShortKeyCallSetting_KeyUp);
            // 
            // txtShortKeyRestart
            // 
            this.txtShortKeyRestart.Location = new Point(409, 120);
            this.txtShortKeyRestart.Name = "txtShortKeyRestart";
            this.txtShortKeyRestart.ReadOnly = true;
            this.txtShortKeyRestart.Size = new Size(119, 21);
            this.txtShortKeyRestart.TabIndex = 1;
            this.txtShortKeyRestart.KeyDown += new KeyEventHandler(this.txtShortKeyRestart_KeyDown);
            this.txtShortKeyRestart.KeyUp += new KeyEventHandler(this.txtShortKeyRestart_KeyUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 156);
            this.label4.Name = "label4";
            this.label4.Size = new Size(119, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "显示/隐藏摇号方案: ";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(343, 124);
            this.label10.Name = "label10";
            this.label10.Size = new Size(65, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "重置摇号: ";
            // 
            // txtShortKeyBanJiang
            // 
            this.txtShortKeyBanJiang.Location = new Point(409, 183);
            this.txtShortKeyBanJiang.Name = "txtShortKeyBanJiang";
            this.txtShortKeyBanJiang.ReadOnly = true;
            this.txtShortKeyBanJiang.Size = new Size(119, 21);
            this.txtShortKeyBanJiang.TabIndex = 1;
            this.txtShortKeyBanJiang.KeyDown += new KeyEventHandler(this.txtShortKeyBanJiang_KeyDown);
            this.txtShortKeyBanJiang.KeyUp += new KeyEventHandler(this.txtShortKeyBanJiang_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(308, 186);
            this.label5.Name = "label5";
            this.label5.Size = new Size(95, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "播放自定义音乐:";
            // 
            // txtShortKeyMuteSwitch
            // 
            this.txtShortKeyMuteSwitch.Location = new Point(135, 183);
            this.txtShortKeyMuteSwitch.Name = "txtShortKeyMuteSwitch";
            this.txtShortKeyMuteSwitch.ReadOnly = true;
            this.txtShortKeyMuteSwitch.Size = new Size(119, 21);
            this.txtShortKeyMuteSwitch.TabIndex = 1;
            this.txtShortKeyMuteSwitch.KeyDown += new KeyEventHandler(this.txtShortKeyMuteSwitch_KeyDown);
            this.txtShortKeyMuteSwitch.KeyUp += new KeyEventHandler(this.txtShortKeyMuteSwitch_KeyUp);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(34, 186);
            this.label11.Name = "label11";
            this.label11.Size = new Size(89, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "播放/暂停声音:";
            // 
            // txtShortKeyCallController
            // 
            this.txtShortKeyCallController.Location = new Point(135, 120);
            this.txtShortKeyCallController.Name = "txtShortKeyCallController";
            this.txtShortKeyCallController.ReadOnly = true;
            this.txtShortKeyCallController.Size = new Size(119, 21);
            this.txtShortKeyCallController.TabIndex = 1;
            this.txtShortKeyCallController.KeyDown += new KeyEventHandler(this.txtShortKeyCallController_KeyDown);
            this.txtShortKeyCallController.KeyUp += new KeyEventHandler(this.txtShortKeyCallController_KeyUp);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(22, 124);
            this.label9.Name = "label9";
            this.label9.Size = new Size(107, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "显示/隐藏控制台: ";
            // 
            // txtShortKeyEndScrollResult
            // 
            this.txtShortKeyEndScrollResult.Location = new Point(409, 88);
            this.txtShortKeyEndScrollResult.Name = "txtShortKeyEndScrollResult";
            this.txtShortKeyEndScrollResult.ReadOnly = true;
            this.txtShortKeyEndScrollResult.Size = new Size(119, 21);
            this.txtShortKeyEndScrollResult.TabIndex = 1;
            this.txtShortKeyEndScrollResult.KeyDown += new KeyEventHandler(this.txtShortKeyEndScrollResult_KeyDown);
            this.txtShortKeyEndScrollResult.KeyUp += new KeyEventHandler(this.txtShortKeyEndScrollResult_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(289, 93);
            this.label8.Name = "label8";
            this.label8.Size = new Size(119, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "显示/隐藏指定结果: ";
            // 
            // txtShortKeyBeginScrollResult
            // 
            this.txtShortKeyBeginScrollResult.Location = new Point(135, 88);
            this.txtShortKeyBeginScrollResult.Name = "txtShortKeyBeginScrollResult";
            this.txtShortKeyBeginScrollResult.ReadOnly = true;
            this.txtShortKeyBeginScrollResult.Size = new Size(119, 21);
            this.txtShortKeyBeginScrollResult.TabIndex = 1;
            this.txtShortKeyBeginScrollResult.KeyDown += new KeyEventHandler(this.txtShortKeyBeginScrollResult_KeyDown);
            this.txtShortKeyBeginScrollResult.KeyUp += new KeyEventHandler(this.txtShortKeyBeginScrollResult_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(10, 93);
            this.label7.Name = "label7";
            this.label7.Size = new Size(119, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "显示/隐藏全部结果: ";
            // 
            // txtShortKeyStartScroll2
            // 
            this.txtShortKeyStartScroll2.Location = new Point(135, 42);
            this.txtShortKeyStartScroll2.Name = "txtShortKeyStartScroll2";
            this.txtShortKeyStartScroll2.ReadOnly = true;
            this.txtShortKeyStartScroll2.Size = new Size(119, 21);
            this.txtShortKeyStartScroll2.TabIndex = 1;
            this.txtShortKeyStartScroll2.KeyDown += new KeyEventHandler(this.txtShortKeyStartScroll2_KeyDown);
            this.txtShortKeyStartScroll2.KeyUp += new KeyEventHandler(this.txtShortKeyStartScroll2_KeyUp);
            // 
            // txtShortKeyStartScroll
            // 
            this.txtShortKeyStartScroll.Location = new Point(135, 15);
            this.txtShortKeyStartScroll.Name = "txtShortKeyStartScroll";
            this.txtShortKeyStartScroll.ReadOnly = true;
            this.txtShortKeyStartScroll.Size = new Size(119, 21);
            this.txtShortKeyStartScroll.TabIndex = 1;
            this.txtShortKeyStartScroll.KeyDown += new KeyEventHandler(this.txtShortKeyStartScroll_KeyDown);
            this.txtShortKeyStartScroll.KeyUp += new KeyEventHandler(this.txtShortKeyStartScroll_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(34, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "开始/停止滚动: ";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(543, 216);
            this.tabPage2.TabIndex = 3;
            this.tabPage2.Text = "其他设置";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.cbxScrollDelay);
            this.groupBox2.Location = new Point(11, 142);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(524, 68);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "防误拍保护";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(243, 36);
            this.label15.Name = "label15";
            this.label15.Size = new Size(17, 12);
            this.label15.TabIndex = 2;
            this.label15.Text = "秒";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(11, 35);
            this.label14.Name = "label14";
            this.label14.Size = new Size(149, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "两次摇号间隔时间需大于：";
            // 
            // cbxScrollDelay
            // 
            this.cbxScrollDelay.FormattingEnabled = true;
            this.cbxScrollDelay.Location = new Point(160, 31);
            this.cbxScrollDelay.Name = "cbxScrollDelay";
            this.cbxScrollDelay.Size = new Size(79, 20);
            this.cbxScrollDelay.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxPrintFontSize);
            this.groupBox1.Controls.Add(this.cbxPrintCopies);
            this.groupBox1.Controls.Add(this.cbxPrintMode);
            this.groupBox1.Controls.Add(this.cbxPrintTime);
            this.groupBox1.Controls.Add(this.lblPrintStatus);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbxPrintTitle);
            this.groupBox1.Location = new Point(11, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(524, 123);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "打印设置";
            // 
            // cbxPrintFontSize
            // 
            this.cbxPrintFontSize.FormattingEnabled = true;
            this.cbxPrintFontSize.Location = new Point(368, 49);
            this.cbxPrintFontSize.Name = "cbxPrintFontSize";
            this.cbxPrintFontSize.Size = new Size(148, 20);
            this.cbxPrintFontSize.TabIndex = 1;
            // 
            // cbxPrintCopies
            // 
            this.cbxPrintCopies.FormattingEnabled = true;
            this.cbxPrintCopies.Location = new Point(368, 20);
            this.cbxPrintCopies.Name = "cbxPrintCopies";
            this.cbxPrintCopies.Size = new Size(148, 20);
            this.cbxPrintCopies.TabIndex = 1;
            // 
            // cbxPrintMode
            // 
            this.cbxPrintMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxPrintMode.FormattingEnabled = true;
            this.cbxPrintMode.Location = new Point(76, 20);
            this.cbxPrintMode.Name = "cbxPrintMode";
            this.cbxPrintMode.Size = new Size(148, 20);
            this.cbxPrintMode.TabIndex = 1;
            // 
            // cbxPrintTime
            // 
            this.cbxPrintTime.AutoSize = true;
            this.cbxPrintTime.Location = new Point(137, 51);
            this.cbxPrintTime.Name = "cbxPrintTime";
            this.cbxPrintTime.Size = new Size(96, 16);
            this.cbxPrintTime.TabIndex = 3;
            this.cbxPrintTime.Text = "是否打印时间";
            this.cbxPrintTime.UseVisualStyleBackColor = true;
            this.cbxPrintTime.CheckedChanged += new EventHandler(this.cbxPrintTime_CheckedChanged);
            // 
            // lblPrintStatus
            // 
            this.lblPrintStatus.Location = new Point(11, 79);
            this.lblPrintStatus.Name = "lblPrintStatus";
            this.lblPrintStatus.Size = new Size(505, 32);
            this.lblPrintStatus.TabIndex = 2;
            this.lblPrintStatus.Text = "检测中...";
            this.lblPrintStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(301, 52);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "字体大小：";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(301, 23);
            this.label13.Name = "label13";
            this.label13.Size = new Size(65, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "打印份数：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "自动打印：";
            // 
            // cbxPrintTitle
            // 
            this.cbxPrintTitle.AutoSize = true;
            this.cbxPrintTitle.Location = new Point(11, 51);
            this.cbxPrintTitle.Name = "cbxPrintTitle";
            this.cbxPrintTitle.Size = new Size(120, 16);
            this.cbxPrintTitle.TabIndex = 3;
            this.cbxPrintTitle.Text = "是否打印轮次标题";
            this.cbxPrintTitle.UseVisualStyleBackColor = true;
            this.cbxPrintTitle.CheckedChanged += new EventHandler(this.cbxPrintTitle_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(396, 261);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(477, 261);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(284, 156);
            this.label16.Name = "label16";
            this.label16.Size = new Size(119, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "显示/隐藏名单管理: ";
            // 
            // txtShortKeyCallName
            // 
            this.txtShortKeyCallName.Location = new Point(409, 153);
            this.txtShortKeyCallName.Name = "txtShortKeyCallName";
            this.txtShortKeyCallName.ReadOnly = true;
            this.txtShortKeyCallName.Size = new Size(119, 21);
            this.txtShortKeyCallName.TabIndex = 1;
            this.txtShortKeyCallName.KeyDown += new KeyEventHandler(this.txtShortKeyCallName_KeyDown);
            this.txtShortKeyCallName.KeyUp += new KeyEventHandler(this.txtShortKeyCallName_KeyUp);
            // 
            // SystemSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(576, 293);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SystemSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统设置";
            this.FormClosing += new FormClosingEventHandler(this.SceneSettingForm_FormClosing);
            this.Load += new EventHandler(this.SceneSettingForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
