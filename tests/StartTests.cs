using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Xunit;
using static Obremex.LuckyDraw.Tests.TestHome;

namespace Obremex.LuckyDraw.Tests
{
    public class StartTests
    {
        /// <summary>Yellow pixels (the sample title's colour) in a rectangle of the screen.</summary>
        static int YellowOnScreen(Rectangle rect)
        {
            using (var bmp = new Bitmap(rect.Width, rect.Height))
            {
                OnUI(() => { using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(rect.Location, Point.Empty, rect.Size); });
                int n = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color c = bmp.GetPixel(x, y);
                        if (c.R > 200 && c.G > 200 && c.B < 80) n++;
                    }
                return n;
            }
        }

        [Fact]
        public void MainStartsInTrialAndPaintsTheSchemaTitle()
        {
            FreshNames(10);
            // a licence type that goes through the licence check, and registration data left over
            File.WriteAllText(Path.Combine(Root, "config.ini"), "LicenseType=SoftDog.YT\n");
            BLL.Setting.set_setting("reg.Serial", "VIP", "reg");

            RunMain(form =>
            {
                Assert.True(Global.IsTrial);
                Assert.False(Global.Instance.IsReg("All"));
                Assert.Null(BLL.Setting.get_setting("reg.Serial"));
                Assert.True(OnUI(() => Screen.PrimaryScreen.Bounds == form.Bounds));

                // the default schema is the shipped Sample.xml
                Assert.Equal("年会抽奖", Global.CurSchema.Title.Caption);
                Assert.Equal(new[] { "三等奖", "二等奖", "一等奖" }, Global.CurSchema.LuckyItems.ConvertAll(li => li.Title.Caption));

                // the draw loop paints the title that the schema holds
                Rectangle title = Global.CurSchema.Title.Layout.RectOwn;
                WaitFor(() => YellowOnScreen(title) > 100);
                OnUI(() => Global.CurSchema.Title.Caption = "");
                WaitFor(() => YellowOnScreen(title) == 0);
            });
        }
    }
}
