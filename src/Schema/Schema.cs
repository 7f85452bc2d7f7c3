/*
 * Holds one lucky-draw setup: its titles, pictures, music, fonts, screen areas and ordered list of
 * draw items. It repaints the draw screen from these on every frame. Draw runs a fixed series of
 * painters through Manager.Instance.Controller and switches between the live draw view and the
 * winners list using SchemaManager.Instance.IsShowResult and the current item's status. The IsIn*
 * tests and GetDragLayout map a screen point onto those parts for design-mode dragging. The Auto*
 * methods place each part relative to parts placed before them, so their order matters.
 * LoadFromXml and SaveToXml move the whole setup to and from one XML file, and BeginLucky checks
 * the name pool and resumes progress saved in a cache.
 */
using Obremex.CommonLib.Image;
using Obremex.LuckyDraw.Const;
using Default = Obremex.LuckyDraw.Const.Default;
using Obremex.LuckyDraw.Model;
using Obremex.LuckyDraw.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw.Schema
{
    /// <summary>
    /// 抽奖Schema类
    /// </summary>
    public class Schema
    {
        object _lock = new object();

        /// <summary>
        /// Only the item list, both background pictures, the two unit words and the column headers
        /// are created here. Title, Button, every layout area, the fonts and the music stay null
        /// until LoadFromXml fills them. The drawing, hit-test and Auto* methods therefore need a
        /// loaded schema rather than a bare new instance.
        /// </summary>
        public Schema()
        {
            LuckyItems = new List<LuckyItem>();
            BackgroundResult = new LuckyImage();
            BackgroundImage = new LuckyImage();
            // These are the starting unit words. LoadFromXml falls back to 名 for items when the
            // file leaves the unit empty, but to 组, not 轮, for rounds.
            LuckyItemUnit = "名";
            GroupUnit = "轮";
            ColumnHeaders = new ColumnHeader();
        }

        #region 属性

        //Schema中包含的摇号项设置集合
        public List<LuckyItem> LuckyItems { get; set; }

        //当前正在摇号项目
        public LuckyItem CurrentLuckyItem { get; set; }

        /// <summary>
        /// 检查是否显示不同的鼠标光标，用于自由拉伸界面
        /// </summary>
        /// <param name="ptMouse"></param>
        /// <returns></returns>
        public Cursor CheckCursor(Point ptMouse)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                // Screen.FromPoint picks the monitor under the point, and only X is made relative
                // to that monitor's left edge. For example, X 2000 on a monitor starting at 1920
                // becomes 80, while Y is used as given.
                Screen screen = Screen.FromPoint(ptMouse);

                ptMouse.X = ptMouse.X - screen.Bounds.X;
            }
            else
            {
                // In a window, both axes are made relative to the window's top-left corner. A
                // window at (100, 50) and a mouse at (300, 200) give (200, 150).
                ptMouse.X = ptMouse.X - (int)(SchemaManager.Instance.Bounds.Left);
                ptMouse.Y = ptMouse.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            //检查主标题
            if (GdiTools.IsIn(ptMouse, Title.Layout.RectOccupy, 1))
            {
                // Only the main title is tested. Its RectOccupy, grown by a one-pixel tolerance,
                // decides whether an edge cursor is looked up, and every other position gets the
                // plain arrow.
                return GetCursor(ptMouse, Title.Layout.RectOccupy, 1);
            }

            return Cursors.Arrow;
        }
        /// <summary>
        /// Maps a point near an edge of rect to a resize cursor. Each edge gets a strip 1 +
        /// 2·offset pixels thick that starts one pixel before the edge. Left and right are tested
        /// before top and bottom, so a corner gives SizeWE. With rect (100, 50, 200, 40) and offset
        /// 1, the left strip starts at X 99 and the right strip at X 299, each three pixels wide
        /// and as tall as rect.
        /// </summary>
        public Cursor GetCursor(Point point, Rectangle rect, int offset)
        {
            Rectangle rectL = new Rectangle(rect.Left - 1, rect.Top, 1 + offset * 2, rect.Height);
            if (GdiTools.IsIn(point, rectL))
            {
                return Cursors.SizeWE;
            }

            Rectangle rectR = new Rectangle(rect.Right - 1, rect.Top, 1 + offset * 2, rect.Height);
            if (GdiTools.IsIn(point, rectR))
            {
                return Cursors.SizeWE;
            }

            // The top and bottom strips start at rect.Left and are 1 + 2·offset pixels high. They
            // begin one pixel above the top edge and one pixel above the bottom edge.
            Rectangle rectU = new Rectangle(rect.Left, rect.Top - 1, rect.Right, 1 + offset * 2);
            if (GdiTools.IsIn(point, rectU))
            {
                return Cursors.SizeNS;
            }

            Rectangle rectB = new Rectangle(rect.Left, rect.Bottom - 1, rect.Right, 1 + offset * 2);
            if (GdiTools.IsIn(point, rectB))
            {
                return Cursors.SizeNS;
            }

            return Cursors.Arrow;
        }
        public bool IsOnBorder(Point ptMouse)
        {
            return false;
        }

        /// <summary>
        /// 可视化编辑: the layout of the part under the mouse (screen coordinates) that a drag
        /// moves, or null. Parts drawn over others are tested first.
        /// </summary>
        public LuckyLayout GetDragLayout(Point ptMouse)
        {
            // Each IsIn* test converts the raw screen point to window coordinates itself, so
            // ptMouse goes unchanged into every test.
            Rectangle rect = Rectangle.Empty;
            // The clock is tested first, so where it overlaps another part, a drag moves the
            // clock.
            if (IsInTimeArea(ptMouse, rect)) { return TimeArea.Layout; }
            // In result mode, only the winners list joins the shared parts. Otherwise the button,
            // the round title and the two description parts are tried, in that order.
            if (SchemaManager.Instance.IsShowResult)
            {
                if (IsInResultInOverArea(ptMouse, rect)) { return ResultInOverArea.Layout; }
            }
            else
            {
                if (IsInButton(ptMouse, rect)) { return Button.Layout; }
                if (IsInLuckyItemTitle(ptMouse, rect)) { return LuckyItemTitle.Layout; }
                // The description shows only while a round waits to start.
                if (CurrentLuckyItem != null && Description.Image != null && IsInLuckyItemImage(ptMouse, rect)) { return Description.Image.Layout; }
                if (CurrentLuckyItem != null && Description.Title != null && IsInLuckyItemDescriptionTitle(ptMouse, rect)) { return Description.Title.Layout; }
            }
            // Title and subtitle come after the mode-specific parts, so a button or winners list
            // lying over them takes the drag.
            if (IsInTitle(ptMouse, rect)) { return Title.Layout; }
            if (IsInSubTitle(ptMouse, rect)) { return SubTitle.Layout; }
            // The logo and the custom picture are parts only when they have a picture.
            if (Logo != null && Logo.Image != null && !string.IsNullOrEmpty(Logo.Image.Name) && IsInLogo(ptMouse, rect)) { return Logo.Layout; }
            // The scroll area is tested late because the Auto* layout places the description title
            // and picture inside it. Testing it earlier would return the scroll area for points on
            // them.
            if (!SchemaManager.Instance.IsShowResult && IsInScrollArea(ptMouse, rect)) { return ScrollArea.Layout; }
            if (CustomImage != null && CustomImage.Image != null && !string.IsNullOrEmpty(CustomImage.Image.Name) && IsInCustomImage(ptMouse, rect)) { return CustomImage.Layout; }
            // A point over no part gives null, which means nothing is dragged.
            return null;
        }

        //方案编号
        public string Number { get; set; }

        //方案名称（一样的做个索引，方便使用）
        public string Name { get; set; }

        //方案分类编号
        public string CategoryNumber { get; set; }

        //主标题设置
        public LuckyTitle Title { get; set; }

        //副标题设置
        public LuckyTitle SubTitle { get; set; }

        //按钮设置
        public LuckyButton Button { get; set; }

        //摇号项目字体设置（滚动方式）
        public LuckyFont LuckyItemFont { get; set; }

        //摇号标题
        public LuckyItemTitle LuckyItemTitle { get; set; }

        //滚动名单区域设置（滚动方式）
        public LuckyScrollArea ScrollArea { get; set; }

        //结果区域设置（排列方式）
        public LuckyResultArea ResultArea { get; set; }

        //中奖结果区域设置（滚动显示区域）
        public LuckyResultArea ResultInOverArea { get; set; }

        //时间区域设置
        public LuckyTimeArea TimeArea { get; set; }

        //摇号项目说明（描述）部分
        public LuckyItemDescription Description { get; set; }

        //背景闪烁效果
        public LuckyBGEffect BGEffect { get; set; }

        //背景图片
        public LuckyImage BackgroundImage { get; set; }

        //背景图片（摇号完成后显示的设置）
        public LuckyImage BackgroundResult { get; set; }
        //Logo设置
        public LuckyLogo Logo { get; set; }
        //自定义图片
        public LuckyCustomImage CustomImage { get; set; }
        //播放普通背景音乐
        public LuckyMusic BackgroundMusic { get; set; }

        //播放滚动过程背景音乐设置
        public LuckyMusic ScrollStartMusic { get; set; }

        //播放得奖背景音乐设置
        public LuckyMusic GoalMusic { get; set; }

        //得奖结果页面中的标题字体设置
        public LuckyFont ResultTitleFont { get; set; }

        //得奖结果页面中的名字字体设置
        public LuckyFont ResultNameFont { get; set; }

        //得奖结果页面中的滚动字体设置
        public LuckyFont ResultScrollFont { get; set; }
        //列表头属性
        public ColumnHeader ColumnHeaders { get; set; }

        //当前配置的扩展列是否显示滚动提示
        public bool IsShowScrollTip { get; set; }
        /// <summary>
        /// Signature of eventUI handlers: a command string plus a reload flag that defaults to
        /// true. ResetResult, the place in this class that raises the event, ignores the returned
        /// object.
        /// </summary>
        public delegate object Handler(string cmd, bool is_reload_data = true);
        public event Handler eventUI;
        //扩展列数量
        public int ColumnHeaderCount
        {
            get
            {
                // Counts only the extension columns with IsShow set. An empty ExtendColumns gives
                // 0.
                int count = 0;
                foreach (ExtendColumn extendColumn in this.ColumnHeaders.ExtendColumns)
                {
                    if (extendColumn.IsShow)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// 获取扩展列的总宽度
        /// </summary>
        /// <returns></returns>
        public int GetTotalExtendColumnsWidth()
        {
            // Sums Width over the extension columns that are non-null and shown. Widths 80 and 120
            // shown plus a hidden 60 give 200.
            int width = 0;
            foreach (ExtendColumn extendColumn in this.ColumnHeaders.ExtendColumns)
            {
                if ((extendColumn != null) && (extendColumn.IsShow))
                {
                    width += extendColumn.Width;
                }
            }
            return width;
        }
        //播放光圈音乐
        public LuckyMusic PrizeShowMusic { get; set; }

        //摇号项目单位
        public string LuckyItemUnit { get; set; }

        //轮次单位
        public string GroupUnit { get; set; }

        //显示摇号结果时依次显示摇号项目时候的背景音乐
        public LuckyMusic ResultMusic { get; set; }

        //配置单列列数
        public int ResultColumnWidth { get; set; }

        //行高
        public int ResultRowHeight { get; set; }

        //滚动速度
        //0 - 慢速
        //1 - 中速
        //2 - 快速
        public int ResultScrollSpeed { get; set; }

        //播奖背景音乐设置
        public LuckyMusic BanJiangMusic { get; set; }

        #endregion 属性

        #region 操作

        /// <summary>
        /// 播放对应的背景音乐
        /// </summary>
        public void PlayMusic()
        {
            //若是摇号结果则播放摇号结果音乐
            if (SchemaManager.Instance.IsShowResult)
            {
                // The result branch is tested first, so on the result screen its track wins over
                // every item state. The path is StartupPath\Schema\Music\Result\ followed by
                // ResultMusic.Name.
                string musicFilepath = string.Format("{0}\\Schema\\Music\\Result\\{1}", Application.StartupPath, ResultMusic.Name);
                Mp3Manager.Instance.AsynPlay(musicFilepath, true);
            }

            //若没有摇号项目正在摇号，那么就播放自身的背景音乐
            else if (CurrentLuckyItem == null)
            {
                // With no item selected, the schema's own background track starts, looked up under
                // Music\Background.
                string musicFilepath = string.Format("{0}\\Schema\\Music\\Background\\{1}", Application.StartupPath, BackgroundMusic.Name);
                Mp3Manager.Instance.AsynPlay(musicFilepath, true);
            }
            else if (CurrentLuckyItem != null)
            {
                string musicFilepath = "";

                // Only a Running item starts a track: the scroll music, read from Global.CurSchema
                // rather than this instance. Plan, Stop and every other status make no call to
                // Mp3Manager.
                switch (CurrentLuckyItem.Status)
                {
                    case LuckyRunStatus.Running:
                        musicFilepath = string.Format("{0}\\Schema\\Music\\ScrollStart\\{1}", Application.StartupPath, Global.CurSchema.ScrollStartMusic.Name);
                        Mp3Manager.Instance.AsynPlay(musicFilepath, true);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 绘制界面的显示(摇号界面)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Draw(float width, float height)
        {
            //绘制背景
            DrawBackGroud(width, height);

            //绘制用户自定义的图片
            DrawCustomImage(width, height);

            //绘制Logo
            DrawLogo(width, height);

            //绘制标题(同时绘制副标题）
            DrawTitle(width, height);

            //绘制摇号显示区注控件
            if (SchemaManager.Instance.IsShowResult)
            {
                // Painting runs back to front. Background, custom picture, logo and titles come
                // first, then the winners list or the draw parts chosen here, and the clock last,
                // so later parts cover earlier ones where they overlap.
                DrawResultInOver(width, height);    //显示滚动中奖名单方式
            }
            else
            {
                DrawLuckyItemTitle();               //绘制摇号标题

                DrawScrollArea();                   //绘制滚动名单

                // DrawButton and DrawIcon both pick the state picture from the same button folder
                // and paint it into Button.Layout.RectOccupy. The second paint lands on the same
                // spot as the first.
                DrawButton(width, height);          //绘制按钮

                DrawIcon(width, height);            //绘制右下角LOGO

            }

            //绘制时间时钟
            DrawTime();
        }

        /// <summary>
        /// Paints the logo picture from RootPath\Schema\Images\Logo into its occupied rectangle. A
        /// null Logo or layout draws nothing. The drag outline is drawn before the picture checks,
        /// so a logo with no picture, or a missing file, still shows its handle in design mode. The
        /// picture itself appears only when IsShow is set.
        /// </summary>
        public void DrawLogo(float width, float height)
        {
            #region 条件检查

            if (Logo == null)
            {
                return;
            }

            if (Logo.Layout == null)
            {
                return;
            }

            //绘制拖拽效果
            Logo.Layout.DrawDragGraphics();

            if (Logo.Image == null)
            {
                return;
            }

            string filepath = string.Format("{0}\\Schema\\Images\\Logo\\{1}", Global.Instance.RootPath, Logo.Image.Name);
            if (!System.IO.File.Exists(filepath))
            {
                return;
            }

            #endregion 条件检查

            if (Logo.Layout.IsShow)
            {
                Manager.Instance.Controller.DrawImage(filepath, Logo.Layout.RectOccupy, GdiScence.Cache);
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void DrawBackGroud(float width, float height)
        {
            // On the result screen, and before any round is picked, the result background is used
            // if it has a name, otherwise the normal one. While an item is current, the normal
            // background is used. The item test reads SchemaManager.Instance.CurrentSchema, not
            // this instance.
            string backgroundFile = "";
            if ((SchemaManager.Instance.IsShowResult) || (SchemaManager.Instance.CurrentSchema.CurrentLuckyItem == null))
            {
                backgroundFile = string.Format("{0}\\Schema\\Images\\Background\\{1}", Application.StartupPath,
                            this.BackgroundResult != null && !String.IsNullOrEmpty(this.BackgroundResult.Name) ?
                            this.BackgroundResult.Name : this.BackgroundImage.Name);
            }
            else
            {
                backgroundFile = string.Format("{0}\\Schema\\Images\\Background\\{1}", Application.StartupPath, this.BackgroundImage.Name);
            }

            if (!System.IO.File.Exists(backgroundFile))
            {
                return;
            }

            // The picture is drawn into a rectangle covering the whole width × height target. A
            // missing file returns before this, so no background is drawn.
            RectangleF rectF = new RectangleF(0, 0, width, height);

            Manager.Instance.Controller.DrawImage(backgroundFile, rectF, GdiScence.Cache);
        }

        /// <summary>
        /// 绘制用户自定义图片
        /// </summary>
        public void DrawCustomImage(float width, float height)
        {
            #region 条件检查

            // Follows the same order as DrawLogo. It checks the part and its layout, draws the
            // drag outline, and then needs a picture name whose file exists under
            // RootPath\Schema\Images\Custom before painting it when shown.
            if (CustomImage == null)
            {
                return;
            }

            if (CustomImage.Layout == null)
            {
                return;
            }

            //绘制拖拽效果
            CustomImage.Layout.DrawDragGraphics();

            if (CustomImage.Image == null)
            {
                return;
            }

            string filepath = string.Format("{0}\\Schema\\Images\\Custom\\{1}", Global.Instance.RootPath, CustomImage.Image.Name);
            if (!System.IO.File.Exists(filepath))
            {
                return;
            }

            if (CustomImage.Layout.IsShow)
            {
                Manager.Instance.Controller.DrawImage(filepath, CustomImage.Layout.RectOccupy, GdiScence.Cache);
            }

            #endregion 条件检查
        }

        /// <summary>
        /// Subtitle image handle, disposed and cleared by ResetSubTitleBackground.
        /// </summary>
        Image _imgSubTitleBackground = null;
        /// <summary>
        /// Horizontal marquee position of the subtitle. It is passed by reference to
        /// Controller.Marquee, so the offset can carry over from one frame to the next.
        /// </summary>
        public float _xSubTitle = 0.0F;

        /// <summary>
        /// Cached bitmap of the winners list, handed by reference to NewResultScene.Draw.
        /// ResetResult disposes it and sets it back to null.
        /// </summary>
        Bitmap _bmpResultInOver = null;

        /// <summary>
        /// 重置轮显示标题(确定名单显示）
        /// </summary>
        public void Reset()
        {
            // Frees the subtitle and main-scroll images but keeps the result bitmap, unlike
            // clear_resource.
            ResetSubTitleBackground();
            ResetScrollInMain();
        }

        /// <summary>
        /// Disposing and then nulling the field means a second call finds null and does nothing.
        /// </summary>
        public void ResetSubTitleBackground()
        {
            if (_imgSubTitleBackground != null)
            {
                _imgSubTitleBackground.Dispose();
            }
            _imgSubTitleBackground = null;
        }

        Image _imgScrollInMain = null;
        /// <summary>
        /// _xScroll is the marquee offset for the one-line winners strip drawn by
        /// DrawResultIsScrollInMain, kept across frames by reference.
        /// </summary>
        float _xScroll = 0.0F;
        public void ResetScrollInMain()
        {
            if (_imgScrollInMain != null)
            {
                _imgScrollInMain.Dispose();
            }
            _imgScrollInMain = null;
        }

        /// <summary>
        /// Releases every cached image. The ResetResult call here also reloads ShowResults from
        /// Results and raises eventUI.
        /// </summary>
        public void clear_resource()
        {
            ResetSubTitleBackground();
            ResetScrollInMain();
            ResetResult();
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void DrawTitle(float width, float height)
        {
            //绘制拖拽层
            Title.Layout.DrawDragGraphics();
            // Both drag outlines are drawn before any text, so they show even when a caption is
            // empty or hidden.
            SubTitle.Layout.DrawDragGraphics();

            //绘制文字     
            if ((Title.Layout.IsShow) & (!String.IsNullOrEmpty(Title.Caption)))
            {
                // The main title is drawn at the top-left of its own rectangle. Its centring comes
                // from AutoTitleLayout, not from this call.
                Manager.Instance.Controller.DrawText(Title.Caption, Title.Font, Title.Layout.RectOwn.Left, Title.Layout.RectOwn.Top, GdiScence.Cache);
            }

            if ((SubTitle.Layout.IsShow) & (!String.IsNullOrEmpty(SubTitle.Caption)))
            {
                if (SubTitle.IsScroll)    //根据上一次判断的滚动方式重新判断
                {
                    // The speed passed is ResultScrollSpeed + 1, so stored values 0, 1 and 2
                    // become 1, 2 and 3. The marquee is keyed SubTitle, and _xSubTitle carries its
                    // position between frames.
                    Manager.Instance.Controller.Marquee("SubTitle", SubTitle.Layout.RectOwn, SubTitle.Caption, SchemaManager.Instance.CurrentSchema.ResultScrollSpeed + 1, ref _xSubTitle, SubTitle.Font);
                }
                else
                {
                    // A still subtitle is centred on the full target width and ignores the
                    // layout's Left. A width of 1920 and text 600 wide give X 660, while the top
                    // comes from the layout.
                    Size size = D2DTools.MeasureString(SubTitle.Font, SubTitle.Caption);

                    int xx = (int)(width / 2 - size.Width / 2);
                    Manager.Instance.Controller.DrawText(SubTitle.Caption, SubTitle.Font, xx, SubTitle.Layout.RectOwn.Top, GdiScence.Cache);
                }

            }
        }

        /// <summary>
        /// 绘制摇号名称
        /// </summary>
        private void DrawLuckyItemTitle()
        {
            // Outside design mode, with no current item, the text stays empty, and only that empty
            // string is measured and drawn.
            string strText = "";

            if (Manager.Instance.IsDesignMode)
            {
                LuckyItemTitle.Layout.DrawDragGraphics();
                strText = "此处显示当前轮次信息";
            }

            if (LuckyItemTitle.Layout.IsShow)
            {
                if (CurrentLuckyItem != null)
                {
                    #region 摇号项目名称 + x名 +(摇号已满N轮  摇号第N轮）

                    //摇号项目名
                    strText = string.Format("{0}", CurrentLuckyItem.Title.Caption);

                    //摇号名单数
                    string strCount = "名";
                    // An empty unit word on the current schema falls back to 名.
                    if (!string.IsNullOrEmpty(SchemaManager.Instance.CurrentSchema.LuckyItemUnit))
                    {
                        strCount = SchemaManager.Instance.CurrentSchema.LuckyItemUnit;
                    }


                    // The show flags and, later, the font come from Global.CurSchema, while the
                    // item and the layout come from this instance.
                    if (Global.CurSchema.LuckyItemTitle.IsShowCurCount)
                    {
                        // For example, caption 一等奖, CurLuckyCount 5 and unit 名 give 一等奖 共5名.
                        string temp = string.Format("共{0}{1}", CurrentLuckyItem.CurLuckyCount, strCount, Global.CurSchema.GroupUnit);
                        strText = strText + " " + temp;
                    }

                    //轮次
                    if (Global.CurSchema.LuckyItemTitle.IsShowGroupName)
                    {
                        // The round number is the current item's CurGroupIndex, read through
                        // Global.CurSchema.
                        int groupIndex = Global.CurSchema.CurrentLuckyItem.CurGroupIndex;

                        // Append mode replaces the round number with 补抽. Otherwise the round shows
                        // only when the item's LuckyCount exceeds 1; round 2 with unit 轮 then
                        // appends 第2轮.
                        if (CurrentLuckyItem.IsAppendMode)
                        {
                            strText += " - 补抽";
                        }
                        else if (Global.CurSchema.CurrentLuckyItem.LuckyCount > 1)
                        {
                            string temp = "第" + groupIndex.ToString() + Global.CurSchema.GroupUnit;
                            strText = strText + " " + temp;
                        }
                    }

                    #endregion
                }

                // The text is centred in RectOccupy and drawn at its top. Left 96, width 1728 and
                // text 400 wide give X 96 + 864 − 200 = 760.
                Size size = D2DTools.MeasureString(LuckyItemTitle.Font, strText);

                int xx = LuckyItemTitle.Layout.RectOccupy.Left + LuckyItemTitle.Layout.RectOccupy.Width / 2 - size.Width / 2;

                Manager.Instance.Controller.DrawText(strText, Global.CurSchema.LuckyItemTitle.Font, xx, LuckyItemTitle.Layout.RectOccupy.Y, GdiScence.Cache);
            }
        }

        /// <summary>
        /// 绘制摇号项目描述
        /// </summary>
        private void DrawLuckyItemDescription()
        {
            #region 绘制图片
            // Only DrawScrollArea calls this, and only while CurrentLuckyItem is non-null and in
            // Plan status, so CurrentLuckyItem is used without a check.
            if (Description.Image != null)
            {

                Description.Image.Layout.DrawDragGraphics();

                if (Description.Image.Layout.IsShow)
                {
                    // The key is built from the item's picture name, and the path points at
                    // RootPath\Schema\Images\Items. Both go to DrawImageByKey together.
                    string key = string.Format("LuckyItem.Bitmp.{0}", CurrentLuckyItem.Image.Name);
                    string path = string.Format("{0}\\Schema\\Images\\Items\\{1}", Global.Instance.RootPath, CurrentLuckyItem.Image.Name);

                    Manager.Instance.Controller.DrawImageByKey(key, Description.Image.Layout.RectOccupy, path, GdiScence.Cache);
                }
            }
            #endregion

            #region 绘制摇号项目名称

            if (Description.Title != null)
            {
                Description.Title.Layout.DrawDragGraphics();
                // An empty prize name draws no text, but the drag outline above still shows.
                string PrizeName = CurrentLuckyItem.PrizeName;
                int yy = Description.Title.Layout.RectOccupy.Y;
                if (!string.IsNullOrEmpty(PrizeName))
                {

                    SizeF size = D2DTools.MeasureString(Global.CurSchema.LuckyItemFont, PrizeName);
                    // Centred in the title rectangle using the width measured in LuckyItemFont.
                    // The text is drawn at the rectangle's top.
                    float xx = Description.Title.Layout.RectOccupy.X + Description.Title.Layout.RectOccupy.Width / 2 - size.Width / 2;

                    Manager.Instance.Controller.DrawText(PrizeName, Global.CurSchema.Description.Title.Font, xx, yy, GdiScence.Cache);

                    yy = yy + (int)size.Height;
                }
            }

            #endregion
        }

        /// <summary>
        /// 绘制滚动区域
        /// </summary>
        private void DrawScrollArea()
        {
            string strText = "";
            // In design mode, a hint is centred in the area. Once the current item has names to
            // show, the hint becomes a single space, so nothing visible is drawn over the
            // scrolling names.
            if (Manager.Instance.IsDesignMode)
            {
                ScrollArea.Layout.DrawDragGraphics();
                strText = "此处显示滚动名单";
                if (CurrentLuckyItem != null && CurrentLuckyItem.GetShowNames().Count > 0)
                {
                    strText = " ";
                }
                Size size = D2DTools.MeasureString(ScrollArea.Font, strText);
                // The text box starts where the centred text begins and keeps the area's full
                // width and height.
                Rectangle rect = new Rectangle(ScrollArea.Layout.RectOccupy.Width / 2 + ScrollArea.Layout.RectOccupy.Left - size.Width / 2, ScrollArea.Layout.RectOccupy.Top + ScrollArea.Layout.RectOccupy.Height / 2 - size.Height / 2, ScrollArea.Layout.RectOccupy.Width, ScrollArea.Layout.RectOccupy.Height);

                if (ScrollArea.Layout.IsShow)
                {
                    Manager.Instance.Controller.DrawText(strText, ScrollArea.Font, new RectangleF(rect.X, rect.Top, rect.Width, rect.Height), GdiScence.Cache);
                }

            }

            // Running and Stop show the scrolling names, and Plan shows the prize picture and
            // name. Any other status draws nothing here.
            if (CurrentLuckyItem != null)
            {
                if ((CurrentLuckyItem.Status == LuckyRunStatus.Running) || (CurrentLuckyItem.Status == LuckyRunStatus.Stop))
                {
                    CurrentLuckyItem.ShowScroll();
                }
                else if (CurrentLuckyItem.Status == LuckyRunStatus.Plan)
                {
                    DrawLuckyItemDescription();
                }
            }
        }
        /// <summary>
        /// 绘画时刻，实时刷新
        /// </summary>
        private void DrawTime()
        {
            //绘制拖拽层
            TimeArea.Layout.DrawDragGraphics();

            //绘制文字
            if (TimeArea.Layout.IsShow)
            {
                // The time is formatted from the clock on every frame in 24-hour HH:mm:ss, so the
                // display advances with each redraw.
                string txt = DateTime.Now.ToString("HH:mm:ss");
                Manager.Instance.Controller.DrawText(txt, TimeArea.Font, TimeArea.Layout.RectOccupy.Left, TimeArea.Layout.RectOccupy.Top, GdiScence.Cache);
            }
        }

        /// <summary>
        /// 判断指定坐标点是否在SubTitle上
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        public bool IsInSubTitle(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // The comparisons are strict, so points on the rectangle's edges count as outside.
            // With RectOccupy (100, 50, 200, 40), X must fall in 101..299 and Y in 51..89.
            if (pt.X < SubTitle.Layout.RectOccupy.Right)
            {
                if (pt.X > SubTitle.Layout.RectOccupy.Left)
                {
                    if (pt.Y > SubTitle.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < SubTitle.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInTitle(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // The title test widens every edge by one pixel. With the same rectangle, X 100..300
            // and Y 50..90 count as inside.
            if (pt.X < Title.Layout.RectOccupy.Right + 1)
            {
                if (pt.X > Title.Layout.RectOccupy.Left - 1)
                {
                    if (pt.Y > Title.Layout.RectOccupy.Top - 1)
                    {
                        if (pt.Y < Title.Layout.RectOccupy.Bottom + 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        public bool IsInButton(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // Tests RectOccupy, the area a drag moves. The hover check in DrawButton uses RectOwn
            // instead.
            if (pt.X < Button.Layout.RectOccupy.Right)
            {
                if (pt.X > Button.Layout.RectOccupy.Left)
                {
                    if (pt.Y > Button.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < Button.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;

        }

        public bool IsInLuckyItemTitle(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);

                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // Uses the same window conversion and strict edge test as the other parts, against the
            // round title's occupied rectangle.
            if (pt.X < LuckyItemTitle.Layout.RectOccupy.Right)
            {
                if (pt.X > LuckyItemTitle.Layout.RectOccupy.Left)
                {
                    if (pt.Y > LuckyItemTitle.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < LuckyItemTitle.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInLuckyItemDescriptionTitle(Point pt, Rectangle rect)
        {
            // Once the current item has left Plan, the description is no longer drawn, so it
            // cannot be hit. With no current item, the test goes on.
            if ((CurrentLuckyItem != null) && (CurrentLuckyItem.Status != LuckyRunStatus.Plan))
            {
                return false;
            }

            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            if (pt.X < Description.Title.Layout.RectOccupy.Right)
            {
                if (pt.X > Description.Title.Layout.RectOccupy.Left)
                {
                    if (pt.Y > Description.Title.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < Description.Title.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInLuckyItemImage(Point pt, Rectangle rect)
        {
            // Follows the same status rule as the description title: the picture can be hit only
            // with no current item or one still in Plan.
            if ((CurrentLuckyItem != null) && (CurrentLuckyItem.Status != LuckyRunStatus.Plan))
            {
                return false;
            }

            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // Description.Image must be non-null here. GetDragLayout checks this before calling.
            if (pt.X < Description.Image.Layout.RectOccupy.Right)
            {
                if (pt.X > Description.Image.Layout.RectOccupy.Left)
                {
                    if (pt.Y > Description.Image.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < Description.Image.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInScrollArea(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            if (pt.X < ScrollArea.Layout.RectOccupy.Right)
            {
                if (pt.X > ScrollArea.Layout.RectOccupy.Left)
                {
                    if (pt.Y > ScrollArea.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < ScrollArea.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInResultArea(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            return false;
        }

        public bool IsInResultInOverArea(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // GetDragLayout calls this only in result mode, where the winners list replaces the
            // draw parts.
            if (pt.X < ResultInOverArea.Layout.RectOccupy.Right)
            {
                if (pt.X > ResultInOverArea.Layout.RectOccupy.Left)
                {
                    if (pt.Y > ResultInOverArea.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < ResultInOverArea.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInTimeArea(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // Hit test for the clock, which GetDragLayout tries before every other part.
            if (pt.X < TimeArea.Layout.RectOccupy.Right)
            {
                if (pt.X > TimeArea.Layout.RectOccupy.Left)
                {
                    if (pt.Y > TimeArea.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < TimeArea.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInLogo(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // Logo and its layout must be non-null. GetDragLayout also requires a picture name
            // before calling.
            if (pt.X < Logo.Layout.RectOccupy.Right)
            {
                if (pt.X > Logo.Layout.RectOccupy.Left)
                {
                    if (pt.Y > Logo.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < Logo.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsInCustomImage(Point pt, Rectangle rect)
        {
            if (SchemaManager.Instance.IsFullScreen)                    //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置；
            {
                Screen screen = Screen.FromPoint(pt);
                pt.X = pt.X - screen.Bounds.X;
            }
            else
            {
                pt.X = pt.X - (int)(SchemaManager.Instance.Bounds.Left);
                pt.Y = pt.Y - (int)(SchemaManager.Instance.Bounds.Top);
            }

            // CustomImage and its layout must be non-null. GetDragLayout also requires a picture
            // name before calling.
            if (pt.X < CustomImage.Layout.RectOccupy.Right)
            {
                if (pt.X > CustomImage.Layout.RectOccupy.Left)
                {
                    if (pt.Y > CustomImage.Layout.RectOccupy.Top)
                    {
                        if (pt.Y < CustomImage.Layout.RectOccupy.Bottom)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 绘制按钮(在摇号中)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void DrawIcon(float width, float height)
        {
            // Nothing is drawn on the result screen. The drag outline that follows sits outside
            // the try, so only the state-picture work has its exceptions caught and logged.
            if (SchemaManager.Instance.IsShowResult)
            {
                return;
            }

            Button.Layout.DrawDragGraphics();

            try
            {
                if (!Button.Layout.IsShow)
                {
                    return;
                }

                bool isDown = false;

                // Hover is judged from Manager.Instance.MousePoint, converted to window
                // coordinates like the IsIn* tests, and checked against RectOwn with strict edges.
                Point point = Manager.Instance.MousePoint;

                if (SchemaManager.Instance.IsFullScreen)         //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置
                {
                    Screen screen = Screen.FromPoint(point);
                    point.X = point.X - screen.Bounds.X;
                }
                else
                {
                    point.X = point.X - (int)SchemaManager.Instance.Bounds.Left;
                    point.Y = point.Y - (int)SchemaManager.Instance.Bounds.Top;
                }

                if (point.X < Button.Layout.RectOwn.Right)
                {
                    if (point.X > Button.Layout.RectOwn.Left)
                    {
                        if (point.Y > Button.Layout.RectOwn.Top)
                        {
                            if (point.Y < Button.Layout.RectOwn.Bottom)
                            {
                                isDown = true;
                            }
                        }
                    }
                }

                string key = "";
                // Pictures come from RootPath\Schema\Images\Button\ plus FolderName. Each state
                // picks a base name and adds -hover while the mouse is inside. A Running item
                // under the mouse uses Stop-hover.png with key Buton.Bitmp.Stop-hover.
                string path = string.Format("{0}\\Schema\\Images\\Button\\{1}", Global.Instance.RootPath, Button.FolderName);
                if (CurrentLuckyItem == null)
                {
                    string name = "Launch" + (isDown ? "-hover" : "");
                    key = string.Format("Buton.Bitmp.{0}", name);
                    string fileName = string.Format("{0}\\{1}.png", path, name);
                    Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName, GdiScence.Cache);
                }
                else
                {
                    // Plan shows Start and Running shows Stop. Stop shows Next while SchemaManager
                    // reports another item, and Result after the last one. Any other status draws
                    // no button.
                    switch (CurrentLuckyItem.Status)
                    {
                        case LuckyRunStatus.Plan:
                            string name1 = "Start" + (isDown ? "-hover" : "");
                            key = string.Format("Buton.Bitmp.{0}", name1);
                            string fileName1 = string.Format("{0}\\{1}.png", path, name1);
                            Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName1, GdiScence.Cache);
                            break;
                        case LuckyRunStatus.Running:
                            string name2 = "Stop" + (isDown ? "-hover" : "");
                            key = string.Format("Buton.Bitmp.{0}", name2);
                            string fileName2 = string.Format("{0}\\{1}.png", path, name2);
                            Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName2, GdiScence.Cache);
                            break;
                        case LuckyRunStatus.Stop:
                            if (SchemaManager.Instance.HasNextLuckyItem())
                            {
                                string name3 = "Next" + (isDown ? "-hover" : "");
                                key = string.Format("Buton.Bitmp.{0}", name3);
                                string fileName3 = string.Format("{0}\\{1}.png", path, name3);
                                Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName3, GdiScence.Cache);
                            }
                            else
                            {
                                string name4 = "Result" + (isDown ? "-hover" : "");
                                key = string.Format("Buton.Bitmp.{0}", name4);
                                string fileName4 = string.Format("{0}\\{1}.png", path, name4);
                                Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName4, GdiScence.Cache);
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a bad picture lets the rest of the
                // frame finish without a button.
                CommonLib.App.Log.OutputException(ex);
            }
        }
        /// <summary>
        /// 绘制按钮
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void DrawButton(float width, float height)
        {
            // Nothing is drawn on the result screen. The drag outline is drawn before the try, so
            // its exceptions are not caught here.
            if (SchemaManager.Instance.IsShowResult)
            {
                return;
            }

            Button.Layout.DrawDragGraphics();

            try
            {
                if (!Button.Layout.IsShow)
                {
                    return;
                }

                bool isDown = false;

                // The mouse position is converted to window coordinates in the same way as the
                // IsIn* tests. Hover then means strictly inside RectOwn.
                Point point = Manager.Instance.MousePoint;

                if (SchemaManager.Instance.IsFullScreen)         //如果是全屏显示模式，那么获取鼠标当前在的显示器，并计算鼠标相对此显示器的坐标位置
                {
                    Screen screen = Screen.FromPoint(point);
                    point.X = point.X - screen.Bounds.X;
                }
                else
                {
                    point.X = point.X - (int)SchemaManager.Instance.Bounds.Left;
                    point.Y = point.Y - (int)SchemaManager.Instance.Bounds.Top;
                }

                if (point.X < Button.Layout.RectOwn.Right)
                {
                    if (point.X > Button.Layout.RectOwn.Left)
                    {
                        if (point.Y > Button.Layout.RectOwn.Top)
                        {
                            if (point.Y < Button.Layout.RectOwn.Bottom)
                            {
                                isDown = true;
                            }
                        }
                    }
                }

                string key = "";
                // With no current item the Launch picture is used. With an item, its status
                // chooses Start, Stop, Next or Result, and -hover is added while the mouse is over
                // the button.
                string path = string.Format("{0}\\Schema\\Images\\Button\\{1}", Global.Instance.RootPath, Button.FolderName);
                if (CurrentLuckyItem == null)
                {
                    string name = "Launch" + (isDown ? "-hover" : "");
                    key = string.Format("Buton.Bitmp.{0}", name);
                    string fileName = string.Format("{0}\\{1}.png", path, name);
                    Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName, GdiScence.Cache);
                }
                else
                {
                    // Stop shows Next while SchemaManager.HasNextLuckyItem is true and Result
                    // after the last item. Statuses other than Plan, Running and Stop draw
                    // nothing.
                    switch (CurrentLuckyItem.Status)
                    {
                        case LuckyRunStatus.Plan:
                            string name1 = "Start" + (isDown ? "-hover" : "");
                            key = string.Format("Buton.Bitmp.{0}", name1);
                            string fileName1 = string.Format("{0}\\{1}.png", path, name1);
                            Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName1, GdiScence.Cache);
                            break;
                        case LuckyRunStatus.Running:
                            string name2 = "Stop" + (isDown ? "-hover" : "");
                            key = string.Format("Buton.Bitmp.{0}", name2);
                            string fileName2 = string.Format("{0}\\{1}.png", path, name2);
                            Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName2, GdiScence.Cache);
                            break;
                        case LuckyRunStatus.Stop:
                            if (SchemaManager.Instance.HasNextLuckyItem())
                            {
                                string name3 = "Next" + (isDown ? "-hover" : "");
                                key = string.Format("Buton.Bitmp.{0}", name3);
                                string fileName3 = string.Format("{0}\\{1}.png", path, name3);
                                Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName3, GdiScence.Cache);
                            }
                            else
                            {
                                string name4 = "Result" + (isDown ? "-hover" : "");
                                key = string.Format("Buton.Bitmp.{0}", name4);
                                string fileName4 = string.Format("{0}\\{1}.png", path, name4);
                                Manager.Instance.Controller.DrawImageByKey(key, Button.Layout.RectOccupy, fileName4, GdiScence.Cache);
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and drawing goes on with the next part.
                CommonLib.App.Log.OutputException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the display list from the results and drops the cached result bitmap, so the
        /// next DrawResultInOver renders from the new list. Passing false keeps ShowResults as it
        /// is and only drops the bitmap and notifies.
        /// </summary>
        public void ResetResult(bool isAutoLoadResult = true)
        {
            if (isAutoLoadResult)
            {
                // Clearing before AddRange keeps ShowResults an exact copy of Results, so repeated
                // calls do not add duplicates.
                SchemaManager.Instance.NewResultScene.ShowResults.Clear();
                SchemaManager.Instance.NewResultScene.ShowResults.AddRange(SchemaManager.Instance.Results);
            }

            // Disposed and nulled, so NewResultScene.Draw receives null on the next frame.
            if (_bmpResultInOver != null)
            {
                _bmpResultInOver.Dispose();
                _bmpResultInOver = null;
            }

            // Listeners get the settting.changed command with reload left at true. With no
            // subscribers, the call is skipped.
            if (eventUI != null)
            {
                eventUI("settting.changed");
            }
        }

        /// <summary>
        /// Draws the scene's results into the area through the given controller (a result window).
        /// </summary>
        public void DrawResultInRect(BaseController controller, NewResultScene scene, LuckyResultArea area)
        {
            // Uses the scene's own bitmap and fixed column count, so each scene keeps its cache
            // apart from _bmpResultInOver.
            scene.Draw(ref scene.bmpResult, scene.fixedColCount, area, controller);
        }

        /// <summary>
        /// 绘制得奖名单（滚动模式）
        /// </summary>
        public void DrawResultInOver(float srcWidth, float srcHeight)
        {
            // Without a result scene there is nothing to draw.
            if (SchemaManager.Instance.NewResultScene == null)
            {
                return;
            }

            // Design mode shows the drag outline and a centred hint, which becomes a space once
            // results exist. A hidden area stops drawing here only in design mode.
            if (Manager.Instance.IsDesignMode)
            {
                ResultInOverArea.Layout.DrawDragGraphics();

                if (!ResultInOverArea.Layout.IsShow)
                {
                    return;
                }

                string strText = "此处显示滚动名单";
                if (SchemaManager.Instance.NewResultScene.ShowResults.Count > 0)
                {
                    strText = " ";
                }
                Size size = D2DTools.MeasureString(ResultInOverArea.NameFont, strText);
                // Horizontal centring uses RectOccupy, while vertical centring uses RectOwn.
                Rectangle rect = new Rectangle(ResultInOverArea.Layout.RectOccupy.Left + ResultInOverArea.Layout.RectOccupy.Width / 2 - size.Width / 2, ResultInOverArea.Layout.RectOwn.Top + ResultInOverArea.Layout.RectOwn.Height / 2 - size.Height / 2, ResultInOverArea.Layout.RectOccupy.Width, ResultInOverArea.Layout.RectOccupy.Height);

                Manager.Instance.Controller.DrawText(strText, ResultInOverArea.NameFont, rect, GdiScence.Cache);
            }

            // An empty list draws nothing beyond the design-mode hint.
            if (SchemaManager.Instance.NewResultScene.ShowResults.Count == 0)
            {
                return;
            }

            // Passes column count 0, unlike DrawResultInRect, which passes the scene's
            // fixedColCount. The cached bitmap goes by reference, so the scene can reuse or
            // replace it.
            SchemaManager.Instance.NewResultScene.Draw(ref _bmpResultInOver, 0, ResultInOverArea, Manager.Instance.Controller);
        }

        /// <summary>
        /// 绘制得奖名单（滚动模式）
        /// </summary>
        void DrawResultIsScrollInMain(float width, float height)
        {
            // Joins every non-empty result into one marquee line: the caption, a colon, then each
            // winner's ShowNumber followed by a space. For example: 一等奖:001 002 二等奖:105 .
            if (SchemaManager.Instance.Results.Count > 0)
            {
                string strText = "";

                foreach (LuckyResult result in SchemaManager.Instance.Results)
                {
                    if (result.LuckyMans.Count == 0)
                    {
                        continue;
                    }

                    strText += string.Format("{0}:", result.LuckyItem.Title.Caption);

                    foreach (Goal uc in result.LuckyMans)
                    {
                        strText = strText + uc.ShowNumber + " ";
                    }
                }

                //绘制文字
                System.Drawing.Font font = new System.Drawing.Font(ResultScrollFont.Family, ResultScrollFont.Size, ResultScrollFont.Style);

                // A temporary GDI font is built only for measuring and disposed right after. The
                // marquee itself gets ResultScrollFont.
                Size size = D2DTools.MeasureString(font, strText).ToSize();

                font.Dispose();

                // The strip spans 90% of the width, centred, and sits on the bottom edge. Width
                // 1920, height 1080 and text 40 high give a box at (96, 1040) that is 1728 wide.
                int areaWidth = (int)(width * 0.9);
                float areaTop = height - size.Height;       //自动尺寸

                float xx = 0;                               //X轴在指定位置

                xx = width / 2 - areaWidth / 2;

                RectangleF rectf = new RectangleF(xx, (int)areaTop, areaWidth, size.Height);

                Manager.Instance.Controller.Marquee("ResultScrollInMain", D2DTools.ToInt(rectf), strText, SchemaManager.Instance.CurrentSchema.ResultScrollSpeed + 1, ref _xScroll, ResultScrollFont);
            }
        }

        #region 预生成号码

        /// <summary>
        /// Runs under WaitForm. Up to 50 passes try to pre-generate winners for every unfinished
        /// item, and the returned boxed bool becomes form.OutputParam for prepare_goals.
        /// </summary>
        object CallbackFunction_PrepareGoals(WaitForm form)
        {
            int max = 50;
            form.progress.Max = max;

            // A copy of the list is walked, so each pass does not enumerate LuckyItems itself.
            List<LuckyItem> luckyItems = new List<LuckyItem>();
            luckyItems.AddRange(Global.CurSchema.LuckyItems);
            bool ok = false;

            for (int i = 1; i <= max; i++)
            {
                form.progress.Message = string.Format("正在准备数据...");

                bool isNotEnough = false;

                foreach (LuckyItem luckyItem in luckyItems)
                {
                    // Items that are over, or whose done plus prepared counts already equal
                    // LuckyCount, are skipped. LuckyCount 10 with DidCount 4 and PrepareCount 6
                    // needs nothing.
                    if (!luckyItem.IsOver && (luckyItem.DidCount + luckyItem.PrepareCount) != luckyItem.LuckyCount)
                    {
                        // A failed generation clears that item's prepared winners by caption and
                        // abandons the pass. The next pass retries from the first item.
                        if (!luckyItem.pre_generate_goal_names(true))
                        {
                            BLL.Goal.clear_prepare(luckyItem.Title.Caption);
                            isNotEnough = true;
                            break;
                        }
                    }
                }

                // A pass with no failure succeeds, fills the progress bar and ends the loop.
                if (!isNotEnough)
                {
                    ok = true;
                    form.progress.Cur = max;
                    break;
                }

                // After a failed pass, the bar shows the pass number. After 50 failed passes, ok
                // stays false.
                form.progress.Cur = i;
            }

            // IsOver tells the wait form the work has finished, whether it succeeded or not.
            form.progress.IsOver = true;

            return ok;
        }

        /// <summary>
        /// 在启动摇号时预先准备摇号轮次数量的名单
        /// </summary>
        /// <returns></returns>
        public bool prepare_goals()
        {
            // ShowDialog blocks until the wait form closes. After that, OutputParam holds the
            // callback's bool, which is returned as is.
            WaitForm form = new WaitForm();
            form.Begin(CallbackFunction_PrepareGoals);

            form.ShowDialog();

            if (!(bool)form.OutputParam)
                return false;

            return true;
        }
        #endregion 预生成号码

        /// <summary>
        /// 开始摇号
        /// </summary>
        public bool BeginLucky(Cache cache = null)
        {
            // An empty name pool stops the draw before any item state changes.
            if (BLL.LuckyName.get_all_count() == 0)
            {
                MessageBox.Show("尚未指定摇号名单，请在名单管理界面中进行设置");
                return false;
            }

            // Every item is reset to Plan before the count check, so a failed check still leaves
            // all items in Plan and the draw screen visible.
            SchemaManager.Instance.IsShowResult = false;  //显示摇号方式

            foreach (LuckyItem luckyItem in LuckyItems)
            {
                luckyItem.Status = LuckyRunStatus.Plan;
            }

            #region 中签数总和不能大于名单数

            int luckyCount = 0;

            // Only items that forbid repeat winners use up distinct names. Counts 5 and 10, plus
            // 20 on an item allowing repeats, need 15 names in the pool.
            foreach (LuckyItem luckyItem in LuckyItems)
            {
                if (!luckyItem.IsAllowRepeatGoal)
                {
                    luckyCount += luckyItem.LuckyCount;
                }
            }

            if (luckyCount > BLL.LuckyName.get_all_count())
            {
                MessageBox.Show("总中签数量不能大于名单总人数");
                return false;
            }

            #endregion 中签数总和不能大于名单数

            #region 恢复上次的状态

            // Cached items are matched to this schema's items by Number. The status is copied and
            // the cached winners are appended to Luckys. Items with no match keep Plan.
            if (cache != null && cache.LuckyItems.Count > 0)
            {
                foreach (LuckyItem item in cache.LuckyItems)
                {
                    foreach (LuckyItem curItem in LuckyItems)
                    {
                        if (item.Number == curItem.Number)
                        {
                            curItem.Status = item.Status;
                            curItem.Luckys.AddRange(item.Luckys);
                        }
                    }
                }

                // Cached results are appended to SchemaManager's list. restore_from_cache then
                // picks the current item, and ResetResult copies the results into the display
                // list.
                foreach (LuckyResult result in cache.Results)
                {
                    SchemaManager.Instance.Results.Add(result);
                }

                restore_from_cache();

                ResetResult();
            }

            #endregion 恢复上次的状态
            // Reached only on success. Each failure returns before the cache update.
            TaskManager.Instance.call_update_cache();
            return true;
        }

        #region 恢复上次结束的地方

        /// <summary>
        /// 恢复上次结束的地方
        /// </summary>
        void restore_from_cache()
        {
            // Walks a copy of the items in schema order and makes the first unfinished one
            // current.
            List<LuckyItem> luckyItems = new List<LuckyItem>();
            luckyItems.AddRange(LuckyItems);

            #region 设置当前摇号进度

            // isBingo stays true only if every item visited is Over, and isAllReady only if every
            // item visited is still Plan. The loop can stop early, so both describe only the items
            // up to where it broke.
            bool isBingo = true;   //摇号是否全部结束
            bool isAllReady = true;

            foreach (LuckyItem luckyItem in luckyItems)
            {

                if (luckyItem.Status != LuckyRunStatus.Plan)
                {
                    isAllReady = false;
                }

                if (luckyItem.Status != LuckyRunStatus.Over)
                {
                    isBingo = false;
                }

                if (luckyItem.Status == LuckyRunStatus.Stop)
                {
                    CommonLib.App.Log.OutputInfo(luckyItem.Title.Caption);
                }

                #region 恢复获奖名单信息

                // The winner count used comes from the goal store, looked up by the item's
                // caption, not from Luckys.
                int count = luckyItem.Luckys.Count;

                count = BLL.Goal.get_goal_count(luckyItem.Title.Caption, Model.Goal.get_list_status(10));

                // The first item with fewer stored winners than LuckyCount becomes current. A
                // Running one regenerates its scrolling names, so the scroll can resume.
                if (count < luckyItem.LuckyCount)
                {
                    CurrentLuckyItem = luckyItem;
                    if (luckyItem.Status == LuckyRunStatus.Running)
                    {
                        luckyItem.pre_generate_show_names();
                    }
                    break;
                }
                else if ((count == luckyItem.LuckyCount) && luckyItem.Status == LuckyRunStatus.Stop)
                {
                    // A full item still in Stop also becomes current, so its Next or Result button
                    // returns.
                    CurrentLuckyItem = luckyItem;
                    break;
                }
                #endregion
            }

            // Example: A is Over with 5 of 5 and B is Stop with 3 of 10, so B becomes current and
            // isBingo is false. If every item is Over and full, the loop never breaks and the
            // result screen is shown with the results.
            if (isBingo)     //全部结束
            {
                SchemaManager.Instance.IsShowResult = true;
                SchemaManager.Instance.NewResultScene.ShowResults.AddRange(SchemaManager.Instance.Results);
            }
            else if (isAllReady)
            {
                // If the first item is Plan and short of winners, the loop breaks with isAllReady
                // still true. The current item is then cleared, and the draw starts from the
                // launch state.
                CurrentLuckyItem = null;
            }

            #endregion
        }

        #endregion

        #endregion 操作

        #region 保存方案/加载方案

        /// <summary>
        /// 保存方案
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // The file name is the LastSchema config value, resolved under StartupPath\Schema. The
            // schema written is SchemaManager.Instance.CurrentSchema, which need not be this
            // instance.
            string name = CommonLib.App.Global.config.getValue("LastSchema");

            string filePath = string.Format("{0}\\Schema\\{1}", Application.StartupPath, name);

            return SchemaManager.Instance.CurrentSchema.SaveToXml(filePath);
        }
        #endregion 保存方案/加载方案

        public string GetLuckyItemPrizeName(string number)
        {
            // The first item whose Number matches wins. No match gives an empty string.
            foreach (LuckyItem luckyItem in LuckyItems)
            {
                if (luckyItem.Number == number)
                {
                    return luckyItem.PrizeName;
                }
            }
            return "";
        }


        public LuckyItem GetLuckyItem(string number)
        {
            // The first item whose Number matches is returned. No match gives null.
            foreach (LuckyItem luckyItem in LuckyItems)
            {
                if (luckyItem.Number == number)
                {
                    return luckyItem;
                }
            }
            return null;
        }

        #region Xml

        public static Schema LoadFromXml(string filepath)
        {
            // A missing file gives null, which SchemaManager.ReLoad reports.
            if (!System.IO.File.Exists(filepath)) { return null; }

            Schema schema = new Schema();

            //从XML中读取方案
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver set, loading does not fetch external DTDs or entities that the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);

            // Every part is read from children and attributes of the root Schema element.
            System.Xml.XmlNode docNode = xmlDoc.SelectSingleNode("Schema");

            schema.Title = LuckyTitle.LoadFromXml(docNode, "Title");
            schema.SubTitle = LuckyTitle.LoadFromXml(docNode, "SubTitle");

            schema.BackgroundImage = LuckyImage.LoadFromXml(docNode, "BackgroundImage");
            schema.BackgroundResult = LuckyImage.LoadFromXml(docNode, "BackgroundResult");
            // A file without BackgroundResult gets one that copies the normal background's name.
            if (schema.BackgroundResult == null)
            {
                schema.BackgroundResult = new LuckyImage();
                schema.BackgroundResult.Name = schema.BackgroundImage.Name;
            }

            schema.Logo = LuckyLogo.LoadFromXml(docNode, "Logo");

            schema.CustomImage = LuckyCustomImage.LoadFromXml(docNode, "CustomImage");

            schema.Button = LuckyButton.LoadFromXml(docNode, "Button");
            #region
            // If the chosen button folder has no Launch.png under RootPath, the folder falls back
            // to 系统默认.
            if (
            !System.IO.File.Exists(string.Format("{0}\\Schema\\Images\\Button\\{1}\\Launch.png", Global.Instance.RootPath, schema.Button.FolderName))
            )
            {
                schema.Button.FolderName = "系统默认";
            }
            #endregion
            
            schema.BackgroundMusic = LuckyMusic.LoadFromXml(docNode, "BackgroundMusic");

            schema.ScrollStartMusic = LuckyMusic.LoadFromXml(docNode, "ScrollStartMusic");

            schema.GoalMusic = LuckyMusic.LoadFromXml(docNode, "GoalMusic");

            schema.LuckyItemFont = LuckyFont.LoadFromXml(docNode, "LuckyItemFont");

            schema.LuckyItemTitle = Obremex.LuckyDraw.LuckyItemTitle.LoadFromXml(docNode, "LuckyItemTitle");

            schema.ScrollArea = LuckyScrollArea.LoadFromXml(docNode, "ScrollArea");

            schema.ResultArea = LuckyResultArea.LoadFromXml(docNode, "ResultArea");

            schema.ResultInOverArea = LuckyResultArea.LoadFromXml(docNode, "ResultInOverArea");

            schema.TimeArea = LuckyTimeArea.LoadFromXml(docNode, "TimeArea");

            schema.Description = LuckyItemDescription.LoadFromXml(docNode, "Description");

            schema.BGEffect = LuckyBGEffect.LoadFromXml(docNode, "BGEffect");

            schema.PrizeShowMusic = LuckyMusic.LoadFromXml(docNode, "PrizeShowMusic");

            // Items keep the order of the LuckyItem elements in the file. restore_from_cache and
            // the draw both walk items in this order.
            System.Xml.XmlNodeList luckyItems = docNode.SelectNodes("LuckyItem");
            foreach (System.Xml.XmlNode luckyItem in luckyItems)
            {
                schema.LuckyItems.Add(LuckyItem.LoadFromXml(luckyItem));
            }

            schema.LuckyItemUnit = CommonLib.IO.Xml.ReadStringAttributeValue(docNode, "LuckyItemUnit", "");
            // An empty or missing unit word falls back to 名.
            if (string.IsNullOrEmpty(schema.LuckyItemUnit))
            {
                schema.LuckyItemUnit = "名";
            }

            schema.GroupUnit = CommonLib.IO.Xml.ReadStringAttributeValue(docNode, "GroupUnit", "");
            // An empty or missing round unit falls back to 组.
            if (string.IsNullOrEmpty(schema.GroupUnit))
            {
                schema.GroupUnit = "组";
            }

            schema.ResultMusic = LuckyMusic.LoadFromXml(docNode, "ResultMusic");

            schema.ResultTitleFont = LuckyFont.LoadFromXml(docNode, "ResultTitleFont");

            schema.ResultNameFont = LuckyFont.LoadFromXml(docNode, "ResultNameFont");

            schema.ResultScrollFont = LuckyFont.LoadFromXml(docNode, "ResultScrollFont");

            schema.BanJiangMusic = LuckyMusic.LoadFromXml(docNode, "BanJiangMusic");

            schema.ColumnHeaders = ColumnHeader.LoadFromXml(docNode, "ColumnHeader");

            //配置单列列数
            System.Xml.XmlAttribute attrResultColumnWidth = docNode.Attributes["ResultColumnWidth"];
            if (attrResultColumnWidth != null)
            {
                // int.Parse throws on a non-integer value, and the exception passes out of
                // LoadFromXml. A missing attribute leaves the value at 0.
                schema.ResultColumnWidth = int.Parse(attrResultColumnWidth.Value);
            }

            //行高
            System.Xml.XmlAttribute attrResultRowHeight = docNode.Attributes["ResultRowHeight"];
            if (attrResultRowHeight != null)
            {
                schema.ResultRowHeight = int.Parse(attrResultRowHeight.Value);
            }

            //滚动速度
            System.Xml.XmlAttribute attrResultScrollSpeed = docNode.Attributes["ResultScrollSpeed"];
            if (attrResultScrollSpeed != null)
            {
                // The values 0, 1 and 2 mean slow, medium and fast. Drawing passes the value plus
                // one to the marquee.
                schema.ResultScrollSpeed = int.Parse(attrResultScrollSpeed.Value);
            }

            // A missing IsShowScrollTip attribute reads as true.
            schema.IsShowScrollTip = CommonLib.IO.Xml.ReadBoolAttributeValue(docNode, "IsShowScrollTip", true);

            return schema;
        }

        /// <summary>
        /// 将方案保存成XML文件
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public bool SaveToXml(string filepath)
        {
            // Builds the whole document in memory and opens the file only at the end, so an
            // exception while building leaves any existing file as it was. Every exception is
            // logged and reported as false.
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                System.Xml.XmlNode docNode = xmlDoc.CreateElement("Schema");
                xmlDoc.AppendChild(docNode);

                //主标题
                System.Xml.XmlNode xnTitle = Title.SaveToXml(xmlDoc, "Title");
                docNode.AppendChild(xnTitle);

                //副标题
                System.Xml.XmlNode xnSubTitle = SubTitle.SaveToXml(xmlDoc, "SubTitle");
                docNode.AppendChild(xnSubTitle);

                System.Xml.XmlNode xnBackgroundImage = BackgroundImage.SaveToXml(xmlDoc, "BackgroundImage");
                docNode.AppendChild(xnBackgroundImage);

                System.Xml.XmlNode xnBackgroundResult = BackgroundResult.SaveToXml(xmlDoc, "BackgroundResult");
                docNode.AppendChild(xnBackgroundResult);

                //用户图片
                System.Xml.XmlNode xnCustomImage = CustomImage.SaveToXml(xmlDoc, "CustomImage");
                docNode.AppendChild(xnCustomImage);

                System.Xml.XmlNode xnLogo = Logo.SaveToXml(xmlDoc, "Logo");
                docNode.AppendChild(xnLogo);

                System.Xml.XmlNode xnButton = Button.SaveToXml(xmlDoc, "Button");
                docNode.AppendChild(xnButton);

                System.Xml.XmlNode xnBackgroundMusic = BackgroundMusic.SaveToXml(xmlDoc, "BackgroundMusic");
                docNode.AppendChild(xnBackgroundMusic);

                System.Xml.XmlNode xnScrollStartMusic = ScrollStartMusic.SaveToXml(xmlDoc, "ScrollStartMusic");
                docNode.AppendChild(xnScrollStartMusic);

                System.Xml.XmlNode xnGoalMusic = GoalMusic.SaveToXml(xmlDoc, "GoalMusic");
                docNode.AppendChild(xnGoalMusic);

                // Fonts, areas, description, effect and clock are written only when set. Titles,
                // pictures, button, music and column headers are saved without a null check, so a
                // null one ends the save through the catch.
                if (LuckyItemFont != null)
                {
                    System.Xml.XmlNode xnLuckyItemFont = LuckyItemFont.SaveToXml(xmlDoc, "LuckyItemFont");
                    docNode.AppendChild(xnLuckyItemFont);
                }

                if (LuckyItemTitle != null)
                {
                    System.Xml.XmlNode xnLuckyItemTitle = LuckyItemTitle.SaveToXml(xmlDoc, "LuckyItemTitle");
                    docNode.AppendChild(xnLuckyItemTitle);
                }

                if (ScrollArea != null)
                {
                    System.Xml.XmlNode xnScrollArea = ScrollArea.SaveToXml(xmlDoc, "ScrollArea");
                    docNode.AppendChild(xnScrollArea);
                }

                if (ResultArea != null)
                {
                    System.Xml.XmlNode xnResultArea = ResultArea.SaveToXml(xmlDoc, "ResultArea");
                    docNode.AppendChild(xnResultArea);
                }

                if (ResultInOverArea != null)
                {
                    System.Xml.XmlNode xnResultInOverArea = ResultInOverArea.SaveToXml(xmlDoc, "ResultInOverArea");
                    docNode.AppendChild(xnResultInOverArea);
                }

                if (Description != null)
                {
                    System.Xml.XmlNode xnDescription = Description.SaveToXml(xmlDoc, "Description");
                    docNode.AppendChild(xnDescription);
                }

                if (BGEffect != null)
                {
                    System.Xml.XmlNode xnBGEffect = BGEffect.SaveToXml(xmlDoc, "BGEffect");
                    docNode.AppendChild(xnBGEffect);
                }

                if (TimeArea != null)
                {
                    System.Xml.XmlNode xnTimeArea = TimeArea.SaveToXml(xmlDoc, "TimeArea");
                    docNode.AppendChild(xnTimeArea);
                }

                System.Xml.XmlNode xnPrizeShowMusic = PrizeShowMusic.SaveToXml(xmlDoc, "PrizeShowMusic");
                docNode.AppendChild(xnPrizeShowMusic);

                foreach (LuckyItem luckyItem in LuckyItems)
                {
                    System.Xml.XmlNode xnLuckyItem = luckyItem.SaveToXml(xmlDoc, "LuckyItem");
                    docNode.AppendChild(xnLuckyItem);
                }

                // Unit words and result settings go on the root element as attributes, matching
                // how LoadFromXml reads them back.
                CommonLib.IO.Xml.WriteStringAttributeValue(xmlDoc, docNode, "LuckyItemUnit", this.LuckyItemUnit);
                CommonLib.IO.Xml.WriteStringAttributeValue(xmlDoc, docNode, "GroupUnit", this.GroupUnit);

                System.Xml.XmlNode xnResultMusic = ResultMusic.SaveToXml(xmlDoc, "ResultMusic");
                docNode.AppendChild(xnResultMusic);

                if (ResultTitleFont != null)
                {
                    System.Xml.XmlNode xnResultTitleFont = ResultTitleFont.SaveToXml(xmlDoc, "ResultTitleFont");
                    docNode.AppendChild(xnResultTitleFont);
                }

                if (ResultNameFont != null)
                {
                    System.Xml.XmlNode xnResultNameFont = ResultNameFont.SaveToXml(xmlDoc, "ResultNameFont");
                    docNode.AppendChild(xnResultNameFont);
                }

                if (ResultScrollFont != null)
                {
                    System.Xml.XmlNode xnResultScrollFont = ResultScrollFont.SaveToXml(xmlDoc, "ResultScrollFont");
                    docNode.AppendChild(xnResultScrollFont);
                }

                System.Xml.XmlNode xnBanJiangMusic = BanJiangMusic.SaveToXml(xmlDoc, "BanJiangMusic");
                docNode.AppendChild(xnBanJiangMusic);

                System.Xml.XmlNode xnColumnHeaders = ColumnHeaders.SaveToXml(xmlDoc, "ColumnHeader");
                docNode.AppendChild(xnColumnHeaders);

                System.Xml.XmlAttribute nResultColumnWidth = xmlDoc.CreateAttribute("ResultColumnWidth");
                nResultColumnWidth.Value = this.ResultColumnWidth.ToString();
                docNode.Attributes.Append(nResultColumnWidth);

                System.Xml.XmlAttribute nResultRowHeight = xmlDoc.CreateAttribute("ResultRowHeight");
                nResultRowHeight.Value = this.ResultRowHeight.ToString();
                docNode.Attributes.Append(nResultRowHeight);

                System.Xml.XmlAttribute nResultScrollSpeed = xmlDoc.CreateAttribute("ResultScrollSpeed");
                nResultScrollSpeed.Value = this.ResultScrollSpeed.ToString();
                docNode.Attributes.Append(nResultScrollSpeed);

                CommonLib.IO.Xml.WriteBoolAttributeValue(xmlDoc, docNode, "IsShowScrollTip", this.IsShowScrollTip);

                // The file is written as indented UTF-8 to filepath.
                System.Xml.XmlTextWriter xtw = new System.Xml.XmlTextWriter(filepath, System.Text.Encoding.UTF8);
                xtw.Formatting = System.Xml.Formatting.Indented;
                xmlDoc.WriteTo(xtw);
                xtw.Close();

                return true;
            }
            catch (System.Exception ex)
            {
                CommonLib.App.Log.OutputException(ex);
                return false;
            }
        }
        #endregion Xml

        #region 自动布局

        public void AutoLayout(int scrWidth, int scrHeight)
        {
            // Order matters. The subtitle stacks under Title.RectAuto, the round title under
            // SubTitle.RectAuto, and the logo lines up with the title's top.
            AutoTitleLayout(scrWidth, scrHeight);

            AutoSubTitleLayout(scrWidth, scrHeight);

            AutoLogoLayout(scrWidth, scrHeight);

            AutoCustomImageLayout(scrWidth, scrHeight);

            AutoLuckyItemTitleLayout(scrWidth, scrHeight);

            // This first button pass and the two description passes read ScrollArea.RectAuto as it
            // stood before this call. AutoLuckyScrollArea then uses the round title and button
            // rectangles, and the second button pass re-centres the button on the new scroll area.
            AutoButtonLayout(scrWidth, scrHeight);

            AutoLuckyItemDescriptionTitle(scrWidth, scrHeight);

            AutoLuckyItemDescriptionImage(scrWidth, scrHeight);

            AutoLuckyScrollArea(scrWidth, scrHeight);

            AutoButtonLayout(scrWidth, scrHeight);

            // The winners list takes its width from the scroll area, so it comes after it. The
            // clock depends on no other part.
            AutoLuckyResultInOverArea(scrWidth, scrHeight);

            AutoTimeArea(scrWidth, scrHeight);

        }

        /// <summary>
        /// 自动计算主标题布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoTitleLayout(int scrWidth, int scrHeight)
        {
            // Sized to the caption and centred 10 pixels from the top. Width 1920 and a caption
            // 800 wide give (560, 10).
            Size size = D2DTools.MeasureString(Title.Font, Title.Caption);

            int x = scrWidth / 2 - size.Width / 2;
            int y = 10;

            Title.Layout.RectAuto = new Rectangle(x, y, size.Width, size.Height);

            Title.Layout.Clear();
        }
        /// <summary>
        /// 自动计算SubTitle布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoSubTitleLayout(int scrWidth, int scrHeight)
        {
            SwitchSubTitleRect(scrWidth, scrHeight);

            SubTitle.Layout.Clear();
        }
        public void SwitchSubTitleRect(int scrWidth, int scrHeight)
        {
            // A scrolling subtitle gets a box 90% of the width, centred: 1920 gives 1728 wide at X
            // 96. A still one is as wide as its text and centred: 400 wide gives X 760. Both sit
            // 10 pixels under the title.
            Size size = D2DTools.MeasureString(SubTitle.Font, SubTitle.Caption);

            #region

            int areaWidth = (int)(scrWidth * 0.9);
            int xx = scrWidth / 2 - areaWidth / 2;
            #endregion
            int yy = Title.Layout.RectAuto.Bottom + 10;
            if (SubTitle.IsScroll)
            {
                xx = scrWidth / 2 - areaWidth / 2;           //在指定位置开始绘制
            }
            else
            {
                areaWidth = size.Width;
                // areaWidth equals size.Width here, so the comparison is false and xx works out to
                // scrWidth/2 − width/2.
                xx = scrWidth / 2 + (size.Width < areaWidth ? areaWidth / 2 - size.Width : -areaWidth / 2);   //在的中间位置开始绘制
            }
            SubTitle.Layout.RectAuto = new Rectangle(xx, yy, areaWidth, size.Height);
        }

        /// <summary>
        /// 自动计算摇号项目名称布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLuckyItemTitleLayout(int scrWidth, int scrHeight)
        {
            float percent = 1.0f;
            int _scrWidth = (int)(scrWidth * percent);

            int areaWidth = (int)(_scrWidth * 0.9);         //占据主区域90%
            string strText = "此处显示摇号标题";

            // Height comes from a sample caption in the round-title font. Width is 90% of the
            // screen, centred, 30 pixels below the subtitle.
            Size size = D2DTools.MeasureString(LuckyItemTitle.Font, strText);
            int x = _scrWidth / 2 - areaWidth / 2;

            int y = SubTitle.Layout.RectAuto.Bottom + 30;

            LuckyItemTitle.Layout.RectAuto = new Rectangle(x, y, areaWidth, size.Height);

            LuckyItemTitle.Layout.Clear();
        }

        /// <summary>
        /// 自动计算Logo布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLogoLayout(int scrWidth, int scrHeight)
        {
            Logo.Layout.Clear();
            // A fixed 120 × 120 box at X 20, with its top lined up with the main title's own
            // rectangle.
            Logo.Layout.RectAuto = new Rectangle(20, Title.Layout.RectOwn.Top, 120, 120);
        }

        /// <summary>
        /// 自动计算用户自定义图片布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoCustomImageLayout(int scrWidth, int scrHeight)
        {
            // Without a picture or its file, the previous layout is kept. Otherwise the box takes
            // the picture's natural size at the top-left corner.
            if (CustomImage.Image == null)
            {
                return;
            }

            string filepath = string.Format("{0}\\Schema\\Images\\Custom\\{1}", Global.Instance.RootPath, CustomImage.Image.Name);
            if (!System.IO.File.Exists(filepath))
            {
                return;
            }

            Size size = ImageHelper.getImageSize(filepath);

            CustomImage.Layout.Clear();
            CustomImage.Layout.RectAuto = new Rectangle(0, 0, size.Width, size.Height);
        }
        /// <summary>
        /// 自动计算按钮的布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoButtonLayout(int scrWidth, int scrHeight)
        {
            int width = 0;                              //中间非透明区域

            int height = Default.Layout.ButtonHeight;

            Size btnSize = new Size(width, height);

            string file = string.Format("{0}\\Schema\\Images\\Button\\{1}\\{2}", Global.Instance.RootPath, SchemaManager.Instance.CurrentSchema.Button.FolderName, "Launch.png");

            // The launch picture is fetched with width 0 and the default button height, and its
            // width becomes the button width.
            Bitmap bmp = Manager.Instance.Controller.GetResourceValue<Bitmap>(file, btnSize);

            // A missing launch picture shows a message and keeps the previous button layout.
            if (bmp == null)
            {
                MessageBox.Show("系统文件缺失，请重新安装软件");
                return;
            }

            //和滚动名单对齐
            int x = (ScrollArea.Layout.RectAuto.Left + ScrollArea.Layout.RectAuto.Width / 2 - bmp.Width / 2);  //按钮不可见区域

            // x centres the picture on ScrollArea.RectAuto. y leaves 10 pixels above the reserved
            // taskbar strip: height 1080 with a ButtonHeight of 80 gives 1080 − 80 − 10 − 40 =
            // 950.
            int y = scrHeight - Default.Layout.ButtonHeight - 10 - TaskBarHeight;

            Button.Layout.RectAuto = new Rectangle(x, y, bmp.Width, height);
            Button.Layout.Clear();
        }

        /// <summary>
        /// Pixels reserved at the bottom of the screen, which the button and clock layouts keep
        /// clear.
        /// </summary>
        public int TaskBarHeight = 40;

        public int GetLeftMargin(int scrWidth, int width)
        {
            // Returns the left edge that centres width within scrWidth: 1920 and 1728 give 96.
            int x = (scrWidth - width) / 2;
            return x;
        }

        /// <summary>
        /// 自动计算滚动名单区位置
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLuckyScrollArea(int scrWidth, int scrHeight)
        {
            //摇号项目区
            float percent = 1.0f;
            int width = (int)(scrWidth * percent);

            // Fills the gap between the round title and the button, leaving 10 pixels above and 10
            // below, and matches the round title's width, centred. A title bottom of 200 and a
            // button top of 950 give y 210 and height 730.
            int y = this.LuckyItemTitle.Layout.RectOccupy.Bottom + 10;
            int height = Button.Layout.RectOccupy.Top - this.LuckyItemTitle.Layout.RectOccupy.Bottom - 20;
            int scrollWidth = this.LuckyItemTitle.Layout.RectOccupy.Width;
            int x = width / 2 - scrollWidth / 2;

            ScrollArea.Layout.RectAuto = new Rectangle(x, y, scrollWidth, height);
            ScrollArea.Layout.Clear();
        }

        #region  自动计算得奖滚动区的布局

        /// <summary>
        /// 自动计算得奖滚动区的布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLuckyResultInOverArea(int scrWidth, int scrHeight)
        {
            //主标题底部
            int top = Math.Max(SchemaManager.Instance.CurrentSchema.SubTitle.Layout.RectOccupy.Bottom, SchemaManager.Instance.CurrentSchema.Title.Layout.RectOccupy.Bottom);

            // Starts 20 pixels under whichever of the two titles reaches lower.
            top = top + 20;

            int width = ScrollArea.Layout.RectOwn.Width;
            int left = (scrWidth - width) / 2;

            // The height is 90% of the remaining space minus 20. A top of 200 on a 1080 screen
            // gives (880 × 0.9) − 20 = 772.
            int height = (int)((scrHeight - top) * 0.9) - 20;

            ResultInOverArea.Layout.RectAuto = new Rectangle(left, top, width, height);

            ResultInOverArea.Layout.Clear();
        }

        #endregion

        /// <summary>
        /// 自动计算时间时钟
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoTimeArea(int scrWidth, int scrHeight)
        {
            // Sized from the current time string and pinned 10 pixels from the right edge and 10
            // above the taskbar strip.
            string strTime = DateTime.Now.ToString("HH:mm:ss");
            SizeF size = D2DTools.MeasureString(TimeArea.Font, strTime);

            TimeArea.Layout.RectAuto = D2DTools.ToInt(new RectangleF(scrWidth - size.Width - 10, scrHeight - size.Height - 10 - TaskBarHeight, size.Width, size.Height));

            TimeArea.Layout.Clear();
        }

        /// <summary>
        /// 自动计算摇号项目描述中的标题
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLuckyItemDescriptionTitle(int scrWidth, int scrHeight)
        {
            //标准尺寸为（400x100）,比例：4:1
            int width = 400;
            int height = 100;

            // A 400 × 100 box centred on the scroll area, 20 pixels below its top.
            int x = ScrollArea.Layout.RectAuto.Left + ScrollArea.Layout.RectAuto.Width / 2 - width / 2;
            int y = ScrollArea.Layout.RectAuto.Top + 20;

            Description.Title.Layout.RectAuto = new Rectangle(x, y, width, height);

            Description.Title.Layout.Clear();
        }

        /// <summary>
        /// 自动计算摇号项目描述中的图片
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        public void AutoLuckyItemDescriptionImage(int scrWidth, int scrHeight)
        {
            //标准尺寸为（300x300）
            int width = 300;
            int height = 300;

            int x = ScrollArea.Layout.RectAuto.Left + ScrollArea.Layout.RectAuto.Width / 2 - width / 2;
            // Centred horizontally on the scroll area. Vertically, it is centred in the scroll
            // height left after the title, counted from the title's bottom. A scroll top of 210
            // and height 730 put the title at 230..330 and the picture at 330 + 315 − 150 = 495.
            int y = Description.Title.Layout.RectAuto.Bottom + (ScrollArea.Layout.RectAuto.Height - Description.Title.Layout.RectAuto.Height) / 2 - height / 2;

            Description.Image.Layout.RectAuto = new Rectangle(x, y, width, height);

            Description.Image.Layout.Clear();
        }


        #endregion

        #region 重新计算布局

        /// <summary>
        /// 计算标题布局
        /// </summary>
        /// <param name="scrWidth"></param>
        /// <param name="scrHeight"></param>
        void CountTitleLayout(int scrWidth, int scrHeight)
        {
        }

        void CountLuckyItemTitleLayout(int scrWidth, int scrHeight)
        {
        }

        void CountButtonLayout(int scrWidth, int scrHeight)
        {
        }

        public void CountLayout(int scrWidth, int scrHeight)
        {
            //摇号名单起始坐标和按钮需要对齐
            CountButtonLayout(scrWidth, scrHeight);

            // If an item is current, it recomputes its own layout for the same screen size.
            if (CurrentLuckyItem != null)
            {
                CurrentLuckyItem.CountLayout(scrWidth, scrHeight);
            }
        }
        #endregion

        /// <summary>
        /// 初始化主标题设置
        /// </summary>
        public void DefaulTitleLayout()
        {
            // Restores the main title's layout from Default.Layout.Title.
            Title.Layout.CopyFrom(Default.Layout.Title);
        }
    }
}
