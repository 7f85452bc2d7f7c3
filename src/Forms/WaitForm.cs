using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// What a WaitForm's work reports while it runs: a message and, once Max is above zero, how
    /// far it has got (Cur of Max). The work sets IsOver when it is done.
    /// </summary>
    public class ProgressInfo
    {
        public string Message = "";
        public int Max;
        public int Cur;
        public bool IsOver;
    }

    /// <summary>
    /// A small modal window for work that takes a while: Begin names the work, ShowDialog runs it
    /// once the window shows, and the window closes when the work returns. The work runs on the
    /// window's own thread: the work shows message boxes, and Mono's X11 driver breaks when a
    /// second thread runs their loop while this one runs the window's. The work's return value
    /// is left in OutputParam.
    /// </summary>
    public class WaitForm : Form
    {
        public delegate object CallbackFunction(WaitForm form);

        public object InputParam1;
        public object InputParam2;
        public object OutputParam;
        public ProgressInfo progress = new ProgressInfo();

        CallbackFunction callback;
        Label lblMessage = new Label();
        ProgressBar bar = new ProgressBar();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public WaitForm()
        {
            Text = "请稍候";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 76);
            lblMessage.SetBounds(12, 12, 336, 20);
            bar.SetBounds(12, 40, 336, 20);
            bar.Style = ProgressBarStyle.Marquee;
            Controls.Add(lblMessage);
            Controls.Add(bar);
            timer.Interval = 100;
            timer.Tick += (s, e) => ShowProgress();
        }

        public void Begin(CallbackFunction callback)
        {
            this.callback = callback;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            timer.Start();
            BeginInvoke(new MethodInvoker(Run));
        }

        void Run()
        {
            Refresh();
            try
            {
                OutputParam = callback(this);
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
            }
            Close();
        }

        void ShowProgress()
        {
            lblMessage.Text = progress.Message;
            if (progress.Max > 0)
            {
                bar.Style = ProgressBarStyle.Blocks;
                bar.Maximum = progress.Max;
                bar.Value = Math.Max(0, Math.Min(progress.Cur, progress.Max));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
