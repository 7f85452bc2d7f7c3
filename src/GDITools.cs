/*
 * Small geometry helpers for drawing and hit tests: PointF shifts along one axis, and tests of
 * whether a Point lies strictly inside a Rectangle or within a band along one of its four edges.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Obremex.LuckyDraw
{
	public static class GdiTools
	{
		public static PointF AddX(this PointF point, float offset)
		{
			return new PointF(point.X + offset, point.Y);
		}

		public static PointF AddY(this PointF point, float offset)
		{
			return new PointF(point.X, point.Y + offset);
		}

        /// <summary>
        /// Comparisons are strict on all four sides, so a point on an edge counts as outside: for a
        /// rectangle at X 10 with width 20, only X 11 through 29 pass.
        /// </summary>
        public static bool IsIn(this Point point, Rectangle rect)
        {
            if (point.X < rect.Right && point.X > rect.Left)
            {
                if (point.Y > rect.Top && point.Y < rect.Bottom)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsIn(this Point point, Rectangle rect, int offset)
        {
            // Each band starts one pixel before its edge and is 1 + 2 * offset wide. With the
            // strict test, offset 2 on a left edge at X 10 accepts X 10 through 13, with Y
            // strictly between Top and Bottom.
            Rectangle rArea = new Rectangle();
            //左边
            rArea = new Rectangle(rect.Left - 1, rect.Top, 1 + offset*2, rect.Height);
            if (point.IsIn(rArea))
            {
                return true;
            }
            //右边
            rArea = new Rectangle(rect.Right - 1, rect.Top, 1 + offset * 2, rect.Height);
            if (point.IsIn(rArea))
            {
                return true;
            }

            //顶边
            rArea = new Rectangle(rect.Left, rect.Top - 1, rect.Width, 1 + offset * 2);
            if (point.IsIn(rArea))
            {
                return true;
            }
            //底边
            rArea = new Rectangle(rect.Left, rect.Bottom - 1, rect.Width, 1 + offset * 2);
            if (point.IsIn(rArea))
            {
                return true;
            }

            return false;
        }
	}
}
