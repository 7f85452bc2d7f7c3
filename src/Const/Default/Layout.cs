/*
 * Default layout settings as public static fields: LuckyLayout instances for Title, SubTitle and
 * Logo, plus a button height and a scroll scale. The fields are mutable shared instances, so a
 * change made through any reference is seen by every reader. ResourceCache.Manager.GetBitmap reads
 * ButtonHeight when it scales images.
 */
using System.Drawing;


namespace Obremex.LuckyDraw.Const.Default
{
    public class Layout
    {


        public static LuckyLayout Title = new LuckyLayout()
        {
            IsShow=true,
            XOffset=0,
            YOffset=10,
            SpaceTop=0,
            SpaceBottom=0,
            SpaceLeft=0,
            SpaceRight=0,
        };
        public static LuckyLayout SubTitle = new LuckyLayout()
        {
            IsShow = true,
            XOffset = 0,
            YOffset = 80,
            SpaceTop=0,
            SpaceBottom=0,
            SpaceLeft=0,
            SpaceRight=0,
        };


        /// <summary>
        /// Logo is the only default with RectAuto set: x 20, y 20, width 40, height 40.
        /// </summary>
        public static LuckyLayout Logo = new LuckyLayout()
        {
            IsShow = true,
            XOffset = 0,
            YOffset = 0,
            SpaceTop = 0,
            SpaceBottom = 0,
            SpaceLeft = 0,
            SpaceRight = 0,
            RectAuto = new Rectangle(20, 20, 40, 40)
           
        };



        /// <summary>
        /// Target height passed to ImageHelper.Zoom by GetBitmap; a change only affects bitmaps
        /// loaded after it, because cached ones are returned as they are.
        /// </summary>
        public static int ButtonHeight = 40;
        public static float ScrollAreaScale = 1.0F;
    }
}
