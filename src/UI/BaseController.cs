using System;
using System.Drawing;
using System.Windows.Forms;
using Obremex.CommonLib.Image;

namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// What the screen elements draw through (GdiController does the drawing), plus the shared
    /// pens, brushes, fonts and bitmaps, kept in ResourceCache.Manager.
    /// </summary>
    public abstract class BaseController
    {
        /// <summary>
        /// Half-transparent white, the background of the name cells when no colour is set.
        /// </summary>
        public static readonly Color HalfTransparent = Color.FromArgb(128, Color.White);

        /// <summary>
        /// Handle of the window that hosts the drawing; the draw loop sends it its messages
        /// (1025 for the next frame, UIProc.MessageType).
        /// </summary>
        public IntPtr Handler { get; set; }

        public abstract bool Init();
        public abstract bool Reset(Control control, Bitmap bmp);
        public abstract void BeginDraw();
        public abstract void EndDraw();

        public abstract IDisposable CreateBitmap(string filepath);
        public abstract IDisposable CreateBrush(Color color);
        public abstract IDisposable CreatePen(Color color);
        public abstract IDisposable CreateFont(LuckyFont lf);

        public abstract void DrawLine(Color color, Point pt1, Point pt2, bool isDrag, GdiScence scence = GdiScence.Cache);
        public abstract void DrawLines(Color color, Point[] pts, bool isDrag, GdiScence scence = GdiScence.Cache);
        public abstract void DrawRectangle(Color color, RectangleF rect, bool isDrag, GdiScence scence = GdiScence.Cache);
        public abstract void DrawText(string text, LuckyFont lf, float x, float y, GdiScence scence = GdiScence.Cache);
        public abstract void DrawText(string text, LuckyFont lf, RectangleF rect, GdiScence scence = GdiScence.Cache);
        public abstract void DrawImage(string filepath, RectangleF rect, GdiScence scence = GdiScence.Cache);
        public abstract void DrawImage(Image bmp, RectangleF rectSource, RectangleF rectDestination, GdiScence scence = GdiScence.Cache);
        public abstract void DrawImageByKey(string key, RectangleF rect, string filepath, GdiScence scence = GdiScence.Cache);
        public abstract void DrawLuckyItemImage(LuckyItem li, RectangleF rect, GdiScence scence = GdiScence.Cache);
        public abstract void FillRectangle(Color color, RectangleF rect, GdiScence scence = GdiScence.Cache);
        public abstract void Marquee(string usage, Rectangle rect, string text, int step, ref float offset, LuckyFont lf);
        public abstract Size MeasureString(LuckyFont lf, string text);

        /// <summary>
        /// The cached Pen or Brush of a Color, Font of a LuckyFont, or Bitmap of a file path,
        /// created on the first call. param is part of the key: a drag pen (true) is another
        /// pen than a plain one, and a Size zooms the bitmap to it (a 0 keeps the aspect ratio).
        /// Fonts are keyed by their values, as a LuckyFont may be edited in place.
        /// </summary>
        public T GetResourceValue<T>(object key, object param) where T : class
        {
            string cacheKey = ResourceCache.Manager.combine_key(typeof(T).Name, ResourceKey(key) + "." + ResourceKey(param));
            T value = ResourceCache.Manager.GetValue<T>(cacheKey);
            if (value != null) { return value; }

            IDisposable res = null;
            if (typeof(T) == typeof(Pen)) { res = CreatePen((Color)key); }
            else if (typeof(T) == typeof(Brush)) { res = CreateBrush((Color)key); }
            else if (typeof(T) == typeof(Font)) { res = CreateFont((LuckyFont)key); }
            else if (typeof(T) == typeof(Bitmap)) { res = LoadImageFromFile((string)key, param is Size ? (Size)param : Size.Empty); }
            if (res == null) { return null; }

            ResourceCache.Manager.SetValue(cacheKey, res);
            return res as T;
        }

        private static string ResourceKey(object o)
        {
            LuckyFont lf = o as LuckyFont;
            if (lf != null) { return string.Format("{0}.{1}.{2}.{3}", lf.Family, lf.Size, lf.Style, lf.Weight); }
            if (o is Color) { return ((Color)o).ToArgb().ToString(); }
            return Convert.ToString(o);
        }

        /// <summary>
        /// Never null: a missing or unreadable file gives a blank 1 x 1 bitmap.
        /// </summary>
        public Bitmap LoadImageFromFile(string filepath)
        {
            try
            {
                Bitmap bmp = CreateBitmap(filepath) as Bitmap;
                if (bmp != null) { return bmp; }
            }
            catch (Exception ex)
            {
                Obremex.CommonLib.App.Log.OutputException(ex);
            }
            return new Bitmap(1, 1);
        }

        /// <summary>
        /// As LoadImageFromFile, zoomed to size when it has a width or a height.
        /// </summary>
        private Bitmap LoadImageFromFile(string filepath, Size size)
        {
            Bitmap bmp = LoadImageFromFile(filepath);
            if (size.Width < 0 || size.Height < 0 || (size.Width == 0 && size.Height == 0) || size == bmp.Size) { return bmp; }

            Bitmap zoomed;
            using (Image img = ImageHelper.Zoom(bmp, size.Width, size.Height)) { zoomed = new Bitmap(img); }
            bmp.Dispose();
            return zoomed;
        }
    }
}
