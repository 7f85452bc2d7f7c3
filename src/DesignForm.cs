/*
 * A borderless, semi-transparent toolbar form that passes each button and menu click to its owning
 * MainForm as a DoCmd call, with a command string and a null argument. Its only own state is the
 * ParentForm reference, which must be set before the buttons do anything. On Load it leaves the
 * taskbar and calls update_ui, which picks the license tip and whether the buy button shows, then
 * puts the tip next to that button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib;
using Obremex.CommonLib.App;
using Obremex.Framework.Cloud;

namespace Obremex.LuckyDraw
{
    public partial class DesignForm : Form
    {
        /// <summary>
        /// The owning main form that receives every command; handlers that check for null simply
        /// return while it is unset.
        /// </summary>
        public MainForm ParentForm = null;

        public DesignForm()
        {
            InitializeComponent();
        }

        private void btnExitDesignMode_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Three outcomes: an OEM trial hides the buy button and shows a contact message, any other
        /// trial shows the buy button and the trial-limit message, and a licensed copy hides the
        /// button and shows an empty tip only when Global.Serial is "VIP".
        /// </summary>
        public void update_ui()
        {


            var tip = "";
            if (Global.IsTrial)
            {
                if(OEMManager.Instance.isOEM)
                {
                    tip = "未获取授权，请联系软件供应商";
                    btnBuyForm.Visible = false;
                }
                else
                {
                    tip = "试用版：最多30个人，解除限制需购买注册，点界面右上方可购买、了解";
                    btnBuyForm.Visible = true;
                }
                lblTrialTip.Text = tip;
                // AutoSize makes the label's Width fit the text, so the repositioning below uses
                // the real text width.
                lblTrialTip.AutoSize = true;
            }
            else
            {
                var serial = "";
                if (Global.Serial == "VIP")
                {
                    serial = "";
                }
                else
                {
                    serial = "未能识别，请到官网下载最新版本";
                }
                tip = string.Format("{0}", serial);
                btnBuyForm.Visible = false;
            }
            lblTrialTip.Text = tip;
            // Right-aligns the tip 10 pixels left of the buy button; with the button at Left 884
            // and a label Width of 375, Left becomes 499.
            lblTrialTip.Left = btnBuyForm.Left - lblTrialTip.Width - 10;
        }
        
        
        private void btnBaseSetting_Click(object sender, EventArgs e)
        {

        }

        private void btnLISetting_Click(object sender, EventArgs e)
        {
            if (ParentForm == null)
                return;
            ParentForm.DoCmd("Setting", null);
        }

        private void DesignForm_Load(object sender, EventArgs e)
        {
            this.ShowInTaskbar = false;
            update_ui();
        }


        private void btnNameManage_Click(object sender, EventArgs e)
        {
            if (ParentForm == null)
                return;
            ParentForm.DoCmd("NameManage", null);
        }

        private void btnControl_Click(object sender, EventArgs e)
        {
            if (ParentForm == null)
                return;
            ParentForm.DoCmd("Controll", null);
        }

        private void cbxIsVisual_CheckedChanged(object sender, EventArgs e)
        {
            // Sends DesignMode on both checking and unchecking; the checked state itself is not
            // passed on.
            ParentForm.DoCmd("DesignMode", null);
        }

        private void cbxHideBar_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            // The point is relative to btnMore, and a y of minus the menu height opens the menu
            // above the button; with btnMore.Left at 12, x becomes 0.
            cmsMore.Show(btnMore,new Point(btnMore.Left-12,-cmsMore.Height));
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("Exit", null);
        }

        private void btnHideTaskBar_Click(object sender, EventArgs e)
        {
            // Only a Yes answer goes on to hide the toolbar.
            if (MessageBox.Show("任务栏便于摇号活动的设计，如为设计阶段建议不要关闭。\n\n关闭前请牢记重新显示任务栏的方法：鼠标右键->勾选“显示任务栏”", "确定要关闭任务栏吗？",MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                return;

            Global.config.setBoolValue("IsHideTaskBar", true, false);
            this.Hide();
            if (ParentForm != null) 
                this.ParentForm.Activate();
        }

        private void btnAutoLayout_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("AutoLayout", null);
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("Restart", null);
        }

        private void btnBuyForm_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("Login", null);
        }

        private void tsmiSystemSetting_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("SystemSetting", null);
        }

        private void btnTableDesign_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("TableDesign", null);
        }

        private void tsmiOrderManager_Click(object sender, EventArgs e)
        {
            ParentForm.DoCmd("OrderManager", null);
        }
    }
}
