using System.Windows.Forms;

namespace Obremex.LuckyDraw.Forms
{
    /// <summary>
    /// The editor InitScene puts into its template area: a borderless child form that fills its
    /// parent control.
    /// </summary>
    public class InitEditForm : Form
    {
        public InitEditForm()
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            Text = "初始化";
        }
    }
}
