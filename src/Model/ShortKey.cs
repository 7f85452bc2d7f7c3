/*
 * Holds one keyboard shortcut bound to a business code, with its key and modifier flags. toString
 * renders it for display.
 */
using System.Windows.Forms;

namespace Obremex.LuckyDraw.Model
{
    public class ShortKey
    {
        public static string TableName = "ShortKey";

        public int Id;
        public string BizCode;
        /// <summary>
        /// Defaults to Keys.None, so an unset shortcut renders as None.
        /// </summary>
        public Keys KeyCode = Keys.None;
        public bool Control;
        public bool Alt;
        public bool Shift;

        /// <summary>
        /// Modifiers are always written in the order Ctrl, Alt, Shift, before the key name. For
        /// example, Control and Shift set with F5 give "Ctrl + Shift  + F5".
        /// </summary>
        public string toString()
        {
            string msg = "";
            if (Control) {
                msg += "Ctrl + ";
            }
            if (Alt) {
                msg += "Alt + ";
            }
            if (Shift) { 
                msg += "Shift  + ";
            }
            msg += this.KeyCode.ToString();
            return msg;
        }
    }
}
