/*
 * Extension helpers for drawing code. They shift RectangleF and Rectangle values by fixed offsets,
 * convert between the float and integer rectangle types, test whether a point lies in a rectangle
 * with a tolerance, measure text, and turn text into a FontStyle. Each method returns a new value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Obremex.LuckyDraw.Model;
using LotteryLib;

using Obremex.LuckyDraw;
using Obremex.CommonLib.IO;
using Obremex.CommonLib.Net;
using Obremex.CommonLib.Util;
using Obremex.LuckyDraw.UI;
using Obremex.CommonLib.App;
using Obremex.Framework.Cloud;

namespace Obremex.LuckyDraw
{
    public static class D2DTools
    {
        #region RectangleF

        public static RectangleF AddY(this RectangleF rect, float offset)
        {
            // Gives a copy moved down by offset, or up when offset is negative. The size stays the
            // same.
            return new RectangleF()
            {
                X = rect.Left,
                Y = rect.Top + offset,
                Width = rect.Width,
                Height = rect.Height,
            };
        }

        public static RectangleF AddX(this RectangleF rect, float offset)
        {
            return new RectangleF()
            {
                X = rect.Left + offset,
                Y = rect.Top,
                Width = rect.Width,
                Height = rect.Height,
            };
        }

        public static RectangleF AddXY(this RectangleF rect, float offsetX, float offsetY)
        {
            return new RectangleF()
            {
                X = rect.Left + offsetX,
                Y = rect.Top + offsetY,
                Width = rect.Width,
                Height = rect.Height,
            };
        }

        public static Rectangle ToInt(this RectangleF rect)
        {
            // Each field is cast to int, which truncates toward zero: X 2.7 becomes 2, -2.7
            // becomes -2, and a width of 9.9 shrinks to 9.
            return new Rectangle((int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
        }

        #endregion

        #region Rectangle

        public static RectangleF ToF(this Rectangle rect)
        {
            return new RectangleF(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        public static Rectangle AddXY(this Rectangle rect, int offsetX, int offsetY)
        {
            return new Rectangle()
            {
                X = rect.Left + offsetX,
                Y = rect.Top + offsetY,
                Width = rect.Width,
                Height = rect.Height,
            };
        }

        public static bool IsInclude(this Rectangle rect, Point pt, int offset = 1)
        {
            // All comparisons are strict and widened by offset. With the default 1 and a rectangle
            // at X 10 with width 5 (Right 15), X values 10 through 15 pass, so both edges count as
            // inside. Offset 0 admits only 11 through 14.
            return pt.X < rect.Right + offset && pt.X > rect.Left - offset && pt.Y > rect.Top - offset && pt.Y < rect.Bottom + offset;
        }

        #endregion

        #region Font

        public static Size MeasureString(this LuckyFont lf, String text)
        {
            return Manager.Instance.Controller.MeasureString(lf, text);
        }

        public static SizeF MeasureString(this Font font, String text)
        {
            GraphicsPath gp = new GraphicsPath();
            // The style enum is passed as its int value. The path bounds enclose the glyph
            // outlines, so the result is the inked extent of the text.
            gp.AddString(text, font.FontFamily, (int)font.Style, font.Size, new PointF(0, 0), StringFormat.GenericTypographic);
            RectangleF rf = gp.GetBounds();
            gp.Dispose();

            // One is added to each side, then ToSize truncates: bounds of 40.6 by 12.2 give 41 by
            // 13.
            return new SizeF(rf.Width + 1, rf.Height + 1).ToSize();
        }

        public static FontStyle ToFontStyle(this String text)
        {
            // Matches each FontStyle name exactly and case-sensitively. "Bold" matches, but "bold"
            // or "Bold, Italic" falls back to Regular.
            foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
            {
                if (fs.ToString() == text)
                {
                    return fs;
                }
            }

            return FontStyle.Regular;
        }

        public static FontStyle ToFontWeight(this String text)
        {
            foreach (FontStyle fs in Enum.GetValues(typeof(FontStyle)))
            {
                if (fs.ToString() == text)
                {
                    return fs;
                }
            }

            return FontStyle.Regular;
        }

        #endregion
    }
}
