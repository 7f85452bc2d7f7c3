/*
 * A Panel subclass that turns on ResizeRedraw, AllPaintingInWmPaint and OptimizedDoubleBuffer, so
 * the whole surface repaints on every resize and painting is buffered off-screen.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Obremex.LuckyDraw.Draw
{
    public class IPanel : Panel
    {
        private System.ComponentModel.IContainer components = null;

        public IPanel()
            : base()
        {
            //下二个选项激活才缩放
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            
        }

        /// <summary>
        /// Releases the components container when one exists, then lets Panel release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
