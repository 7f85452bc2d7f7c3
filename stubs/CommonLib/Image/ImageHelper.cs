// Replacement for the maker's Obremex.CommonLib.Image.ImageHelper: image size and zoom through
// System.Drawing. Files are opened through System.IO, so the program's backslash paths work.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Obremex.CommonLib.Image
{
    public static class ImageHelper
    {
        public static Size getImageSize(string path)
        {
            using (var fs = System.IO.File.OpenRead(path))
            using (var img = System.Drawing.Image.FromStream(fs, false, false))
                return img.Size;
        }

        /// <summary>
        /// A copy of image at width x height; a 0 in either keeps the aspect ratio from the other.
        /// </summary>
        public static System.Drawing.Image Zoom(System.Drawing.Image image, int width, int height)
        {
            if (width == 0) width = image.Width * height / image.Height;
            if (height == 0) height = image.Height * width / image.Width;
            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return bmp;
        }

        /// <summary>Writes source zoomed as in Zoom(image, width, height) to target, in the source's format.</summary>
        public static void Zoom(string source, string target, int width, int height)
        {
            using (var fs = System.IO.File.OpenRead(source))
            using (var img = System.Drawing.Image.FromStream(fs))
            using (var zoomed = Zoom(img, width, height))
            using (var outStream = new FileStream(target, FileMode.Create))
                zoomed.Save(outStream, img.RawFormat);
        }
    }
}
