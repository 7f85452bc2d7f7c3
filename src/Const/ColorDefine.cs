/*
 * Holds one mutable static color named Rectangle, LightGray by default.
 */
using System.Drawing;

namespace Obremex.LuckyDraw.Const
{
    public class ColorDefine
    {
        public static Color Rectangle = Color.LightGray;
    }
}
