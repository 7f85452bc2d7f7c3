/*
 * Draws with GDI+ onto a background bitmap and then shows it on a control. Reset binds the
 * controller to a control, creating the bitmap with its Graphics (gCache) and a Graphics on the
 * control itself (gScreen). Each frame, BeginDraw clears the bitmap to black, the Draw and Fill
 * calls paint on it, and EndDraw copies it to the control, so Reset must come before any drawing.
 * Several draw calls take a scene that sends them to the control directly or to a result Graphics
 * supplied through SetResultGraphics. Image bitmaps and rendered marquee strips are kept in the
 * keyed ResourceCache.Manager, so each is loaded or rendered once and reused.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Obremex.LuckyDraw.ResourceCache;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Obremex.LuckyDraw.UI
{
    public class GdiController : BaseController
    {
        private Graphics gScreen;//屏幕绘图对象
        private Graphics gCache;//背景绘图对象
        /// <summary>
        /// Not created here; the Result scene draws on whatever Graphics SetResultGraphics last
        /// supplied.
        /// </summary>
        private Graphics _gResult;//结果动画绘图对象
        private Bitmap _bmpBackground;
        Graphics gResult { get { return _gResult; } }

        public void SetResultGraphics(Graphics result) { this._gResult = result; }

        public const int SRCCOPY = 0xCC0020;//赋值常量

        [DllImport("gdi32.dll")]
        public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        [DllImport("gdi32.dll")]
        public static extern int DeleteObject(IntPtr obj);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        public override bool Init()
        {
           

            return true;

        }

        public override bool Reset(Control control, Bitmap bmp)
        {
            //create background bitmap
            Bitmap old = _bmpBackground;
            // With no bitmap given, a new one the size of the control becomes the drawing surface.
            if (bmp == null) { _bmpBackground = bmp = new Bitmap(control.Width, control.Height); }
            else
            {
                if (_bmpBackground != null) { _bmpBackground = null; }
                _bmpBackground = bmp;
            }

            // The old Graphics must be released before the bitmap under it is disposed, and a new
            // one built for the new bitmap.
            if (gCache != null) { gCache.Dispose(); gCache = null; }
            // The previous background bitmap goes once its Graphics has gone.
            if (old != null && old != _bmpBackground) { old.Dispose(); }
            gCache = Graphics.FromImage(_bmpBackground);

            // Text drawn on the background is anti-aliased and fitted to the pixel grid.
            gCache.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // The control's Graphics is replaced on each Reset, so gScreen always belongs to the
            // control passed last.
            if (gScreen != null) { gScreen.Dispose(); gScreen = null; }
            gScreen = control.CreateGraphics();

            return true;

        }

        public override void BeginDraw()
        {
            if (gCache == null) { return; }
            // Every frame starts from black, so anything that should stay on screen has to be
            // drawn again each frame.
            gCache.Clear(Color.Black);
        }

        /// <summary>
        /// Shows the finished frame: the background bitmap is copied onto the control.
        /// </summary>
        public override void EndDraw()
        {
            if (gScreen != null && _bmpBackground != null) { gScreen.DrawImageUnscaled(_bmpBackground, 0, 0); }
        }

        /// <summary>
        /// False until the first Reset has created gCache.
        /// </summary>
        public bool IsReady { get { return gCache != null; } }

        public bool Reset(Control control, int width, int height)
        {
            // A Bitmap cannot be zero pixels wide or high, so a 0×0 control still gets a 1×1
            // surface.
            return Reset(control, new Bitmap(Math.Max(1, width), Math.Max(1, height)));
        }

     

        public override IDisposable CreateBitmap(string filepath)
        {
            // A missing file yields null rather than an exception.
            if (!File.Exists(filepath)) { return null; }

            // Read through a stream, since System.IO maps the backslash paths under Mono and
            // Image.FromFile does not; copied into a new Bitmap, so the file is not kept open.
            using (FileStream fs = File.OpenRead(filepath))
            using (Image img = Image.FromStream(fs))
            {
                return new Bitmap(img);
            }
        }

        public override IDisposable CreateBrush(System.Drawing.Color color)
        {
            return new SolidBrush(color);
        }

        public override IDisposable CreatePen(System.Drawing.Color color)
        {
            return new Pen(color);
        }

        public override IDisposable CreateFont(LuckyFont lf)
        {
            if (lf == null)
            {
                return null;
            }
            else
            {
                // Style and Weight are FontStyle flags and are OR-ed together, so Italic with Bold
                // gives a bold italic font.
                FontStyle fs = lf.Style | lf.Weight;

                return new Font(lf.Family, lf.Size, fs);
            }
        }

        /// <summary>
        /// Whatever scene is passed, the line is drawn on the background cache; lines drawn while
        /// dragging are dash-dot.
        /// </summary>
        public override void DrawLine(System.Drawing.Color color, System.Drawing.Point pt1, System.Drawing.Point pt2, bool isDrag, GdiScence scence = GdiScence.Cache)
        {
            Pen pen = GetResourceValue<Pen>(color, isDrag);
            if (pen == null) { return; }
            if (isDrag) { pen.DashStyle = DashStyle.DashDot; }
            gCache.DrawLine(pen, pt1, pt2);
        }

        public override void DrawLines(System.Drawing.Color color, System.Drawing.Point[] pts, bool isDrag, GdiScence scence = GdiScence.Cache)
        {
            Pen pen = GetResourceValue<Pen>(color, isDrag);
            if (pen == null) { return; }
            // Dragged polylines are dashed rather than dash-dot.
            if (isDrag) { pen.DashStyle = DashStyle.Dash; }
            gCache.DrawLines(pen, pts);
        }

        public override void DrawRectangle(System.Drawing.Color color, System.Drawing.RectangleF rect, bool isDrag, GdiScence scence = GdiScence.Cache)
        {
            Pen pen = GetResourceValue<Pen>(color, isDrag);
            if (pen == null) { return; }
            if (isDrag) { pen.DashStyle = DashStyle.DashDot; }
            // The rectangle is converted to whole pixels before drawing.
            gCache.DrawRectangle(pen, D2DTools.ToInt(rect));
        }

        public override void DrawText(string text, LuckyFont lf, float x, float y, GdiScence scence = GdiScence.Cache)
        {
            // Both the font and the brush for the font's color must be available; if either is
            // missing, nothing is drawn.
            Font font = GetResourceValue<Font>(lf, null);
            if (font == null)
            {
                return;
            }

            Brush brush = GetResourceValue<Brush>(lf.Color, null);
            if (brush == null)
            {
                return;
            }

            // A scene outside the three cases draws nothing.
            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.DrawString(text, font, brush, x, y);
                    break;
                case GdiScence.Result:
                    gResult.DrawString(text, font, brush, x, y);
                    break;
                case GdiScence.Screen:
                    gScreen.DrawString(text, font, brush, x, y);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This overload draws the text within the rectangle instead of at a single point.
        /// </summary>
        public override void DrawText(string text, LuckyFont lf, RectangleF rect, GdiScence scence = GdiScence.Cache)
        {
            Font font = GetResourceValue<Font>(lf, null);
            if (font == null)
            {
                return;
            }

            Brush brush = GetResourceValue<Brush>(lf.Color, null);
            if (brush == null)
            {
                return;
            }

            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.DrawString(text, font, brush, rect);
                    break;
                case GdiScence.Result:
                    gResult.DrawString(text, font, brush, rect);
                    break;
                case GdiScence.Screen:
                    gScreen.DrawString(text, font, brush, rect);
                    break;
                default:
                    break;
            }
        }

        public override void DrawImage(string filepath, System.Drawing.RectangleF rect, GdiScence scence = GdiScence.Cache)
        {
            if (!File.Exists(filepath)) { return; }

            // The requested size is part of the lookup, truncated to whole pixels; a 100.7×50.2
            // rectangle asks for 100×50.
            Bitmap bmp = GetResourceValue<Bitmap>(filepath, new Size((int)rect.Width, (int)rect.Height));
            if (bmp == null)
            {
                return;
            }
            // The whole bitmap is the source, scaled to fill the target rectangle.
            System.Drawing.Rectangle source = new Rectangle(0, 0, bmp.Width, bmp.Height);
            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Result:
                    gResult.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Screen:
                    gScreen.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// rectSource is in the image's pixels, so this can draw a cut-out of the image scaled into
        /// rectDestination.
        /// </summary>
        public override void DrawImage(System.Drawing.Image bmp, System.Drawing.RectangleF rectSource, System.Drawing.RectangleF rectDestination, GdiScence scence = GdiScence.Cache)
        {
            if (bmp == null) { return; }
            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.DrawImage(bmp, rectDestination, rectSource, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Result:
                    gResult.DrawImage(bmp, rectDestination, rectSource, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Screen:
                    gScreen.DrawImage(bmp, rectDestination, rectSource, GraphicsUnit.Pixel);
                    break;
                default:
                    break;
            }
        }

        public override void DrawImageByKey(string key, System.Drawing.RectangleF rect, string filepath, GdiScence scence = GdiScence.Cache)
        {
            // On a cache miss the file is loaded once through the active controller and stored
            // under the key, so later frames reuse the same bitmap.
            Bitmap bmp = Obremex.LuckyDraw.ResourceCache.Manager.GetValue<Bitmap>(key);
            if (bmp == null)
            {
                if (!File.Exists(filepath)) { return; }

                bmp = (Bitmap)Manager.Instance.Controller.CreateBitmap(filepath);

                Obremex.LuckyDraw.ResourceCache.Manager.SetValue(key, bmp);
            }

            System.Drawing.Rectangle source = new Rectangle(0, 0, bmp.Width, bmp.Height);

            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Result:
                    gResult.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                case GdiScence.Screen:
                    gScreen.DrawImage(bmp, rect, source, GraphicsUnit.Pixel);
                    break;
                default:
                    break;
            }
        }

        public override void DrawLuckyItemImage(LuckyItem li, System.Drawing.RectangleF rect, GdiScence scence = GdiScence.Cache)
        {
            // Item images live in a fixed folder under the program root and are cached under their
            // file name, so items that share an image load it once.
            string filepath = string.Format(@"{0}\Schema\Images\Items\{1}", Global.Instance.RootPath, li.Image.Name);
            if (!File.Exists(filepath)) { return; }

            string key = string.Format("LuckyItem.Bitmp.{0}", li.Image.Name);

            DrawImageByKey(key, rect, filepath, scence);

        }

        public override void FillRectangle(System.Drawing.Color color, System.Drawing.RectangleF rect, GdiScence scence = GdiScence.Cache)
        {
            Brush brush = GetResourceValue<Brush>(color, null);
            if (brush == null)
            {
                return;
            }
            switch (scence)
            {
                case GdiScence.Cache:
                    gCache.FillRectangle(brush, rect);
                    break;
                case GdiScence.Result:
                    gResult.FillRectangle(brush, rect);
                    break;
                case GdiScence.Screen:
                    gScreen.FillRectangle(brush, rect);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Scrolls text across rect by sliding a rect-sized window over a pre-rendered strip,
        /// moving step pixels per call and keeping the position in offset for the caller.
        /// </summary>
        public override void Marquee(string usage, System.Drawing.Rectangle rect, string text, int step, ref float offset, LuckyFont lf)
        {
            Size size = MeasureString(lf, text);
            string key = UIControllerTools.get_marquee_key(usage, text, lf);
            Bitmap bitmap = Obremex.LuckyDraw.ResourceCache.Manager.GetValue<Bitmap>(key);
            if (bitmap == null)
            {
                // The text is drawn at x = rect.Width, leaving a blank margin one rect wide on
                // both sides. For text 300 wide in a 200-wide rect, the strip is 700 wide with the
                // text at 200 to 500. Each strip is cached by usage, text and font, and a newly
                // built strip restarts at offset 0.
                bitmap = new Bitmap(size.Width + 2 * rect.Width, rect.Height + 8);
                Graphics g = Graphics.FromImage(bitmap);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                Font font = new Font(lf.Family, lf.Size, lf.Style | lf.Weight);
                Brush brush = new SolidBrush(lf.Color);
                g.DrawString(text, font, brush, rect.Width, 0);
                font.Dispose();
                brush.Dispose();
                g.Dispose();
                Obremex.LuckyDraw.ResourceCache.Manager.SetValue(key, bitmap);
                offset = 0;
            }

            offset += step;
            // The window wraps once it has passed the text entirely. In the example, offset above
            // 500 returns to 0, so with a step of 10 one pass takes 51 calls.
            if (offset > (size.Width + rect.Width)) { offset = 0; }
            RectangleF rectf = new RectangleF(offset, 0, rect.Width, rect.Height);
            System.Drawing.Rectangle r = D2DTools.ToInt(rectf);
            gCache.DrawImage(bitmap, rect, r, GraphicsUnit.Pixel);
        }

        public override Size MeasureString(LuckyFont lf, string text)
        {
            // With no font, the size is 0×0.
            if (lf == null) { return new Size(); }

            // The draw loop lays out on its worker thread, and under Mono GDI+ text is not safe from
            // two threads at once, so a measure off the UI thread is handed to the window's.
            if (!(System.Threading.SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                // When the handle does not belong to a control, the text is measured on the
                // calling thread instead.
                Control window = Control.FromHandle(Handler);
                if (window != null)
                {
                    // BeginInvoke followed by EndInvoke blocks until the UI thread has run the
                    // nested call. That call finds the Windows Forms context and measures
                    // directly.
                    return (Size)window.EndInvoke(window.BeginInvoke(new Func<Size>(() => MeasureString(lf, text))));
                }
            }
            using (Font font = new Font(lf.Family, lf.Size, lf.Style | lf.Weight))
            {
                // The width is measured with TextRenderer, and Marquee sizes its strip from it.
                return TextRenderer.MeasureText(text, font);
            }

        }
    }
}
