using System.Drawing;
using System.Xml;
using Obremex.CommonLib.IO;
using Obremex.LuckyDraw.UI;

namespace Obremex.LuckyDraw
{
    /// <summary>
    /// Where one screen element sits. RectAuto is the place the auto layout computed; the user's
    /// drag moves it by XOffset/YOffset, giving RectOwn, and the Space* margins around RectOwn
    /// give RectOccupy, the area the element takes up.
    /// </summary>
    public class LuckyLayout
    {
        public LuckyLayout()
        {
            IsShow = true;
        }

        public bool IsShow { get; set; }

        public int XOffset { get; set; }
        public int YOffset { get; set; }

        public int SpaceTop { get; set; }
        public int SpaceBottom { get; set; }
        public int SpaceLeft { get; set; }
        public int SpaceRight { get; set; }

        /// <summary>
        /// A field, so callers can set Width or Height on it in place.
        /// </summary>
        public Rectangle RectAuto;

        /// <summary>
        /// 自身区域: RectAuto moved by the offsets.
        /// </summary>
        public Rectangle RectOwn
        {
            get { return new Rectangle(RectAuto.X + XOffset, RectAuto.Y + YOffset, RectAuto.Width, RectAuto.Height); }
        }

        /// <summary>
        /// 占用区域: RectOwn with the margins added on each side.
        /// </summary>
        public Rectangle RectOccupy
        {
            get
            {
                Rectangle own = RectOwn;
                return new Rectangle(own.X - SpaceLeft, own.Y - SpaceTop, own.Width + SpaceLeft + SpaceRight, own.Height + SpaceTop + SpaceBottom);
            }
        }

        /// <summary>
        /// Set by the window while the user drags this element in design mode.
        /// </summary>
        public bool IsDraging { get; set; }

        /// <summary>
        /// Drops the user's offsets, so the element goes back to its auto place.
        /// </summary>
        public void Clear()
        {
            XOffset = 0;
            YOffset = 0;
            IsDraging = false;
        }

        public void CopyFrom(LuckyLayout layout)
        {
            IsShow = layout.IsShow;
            XOffset = layout.XOffset;
            YOffset = layout.YOffset;
            SpaceTop = layout.SpaceTop;
            SpaceBottom = layout.SpaceBottom;
            SpaceLeft = layout.SpaceLeft;
            SpaceRight = layout.SpaceRight;
            RectAuto = layout.RectAuto;
        }

        /// <summary>
        /// In design mode only: a frame around RectOccupy, and the drag lines while dragging.
        /// </summary>
        public void DrawDragGraphics()
        {
            if (!Manager.Instance.IsDesignMode) { return; }

            Manager.Instance.Controller.DrawRectangle(Const.ColorDefine.Rectangle, RectOccupy, false, GdiScence.Cache);
            if (IsDraging) { DrawDragLines(); }
        }

        /// <summary>
        /// Dashed guide lines along the four edges of RectOccupy, across the whole canvas.
        /// </summary>
        public void DrawDragLines()
        {
            Rectangle canvas = Manager.Instance.GetCanvasCopy();
            Rectangle rect = RectOccupy;
            BaseController controller = Manager.Instance.Controller;

            controller.DrawLine(Const.ColorDefine.Rectangle, new Point(canvas.Left, rect.Top), new Point(canvas.Right, rect.Top), true, GdiScence.Cache);
            controller.DrawLine(Const.ColorDefine.Rectangle, new Point(canvas.Left, rect.Bottom), new Point(canvas.Right, rect.Bottom), true, GdiScence.Cache);
            controller.DrawLine(Const.ColorDefine.Rectangle, new Point(rect.Left, canvas.Top), new Point(rect.Left, canvas.Bottom), true, GdiScence.Cache);
            controller.DrawLine(Const.ColorDefine.Rectangle, new Point(rect.Right, canvas.Top), new Point(rect.Right, canvas.Bottom), true, GdiScence.Cache);
        }

        /// <summary>
        /// A missing node gives a new, shown layout with an empty RectAuto.
        /// </summary>
        public static LuckyLayout LoadFromXml(XmlNode parentNode, string name)
        {
            LuckyLayout layout = new LuckyLayout();
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node == null) { return layout; }

            layout.IsShow = Xml.ReadBoolAttributeValue(node, "IsShow", true);
            layout.XOffset = Xml.ReadIntAttributeValue(node, "XOffset", 0);
            layout.YOffset = Xml.ReadIntAttributeValue(node, "YOffset", 0);
            layout.SpaceTop = Xml.ReadIntAttributeValue(node, "SpaceTop", 0);
            layout.SpaceBottom = Xml.ReadIntAttributeValue(node, "SpaceBottom", 0);
            layout.SpaceLeft = Xml.ReadIntAttributeValue(node, "SpaceLeft", 0);
            layout.SpaceRight = Xml.ReadIntAttributeValue(node, "SpaceRight", 0);
            layout.RectAuto = new Rectangle(Xml.ReadIntAttributeValue(node, "X", 0), Xml.ReadIntAttributeValue(node, "Y", 0),
                Xml.ReadIntAttributeValue(node, "Width", 0), Xml.ReadIntAttributeValue(node, "Height", 0));
            return layout;
        }

        public XmlNode SaveToXml(XmlDocument document, string name)
        {
            XmlNode node = document.CreateElement(name);
            Xml.WriteBoolAttributeValue(document, node, "IsShow", IsShow);
            Xml.WriteIntAttributeValue(document, node, "XOffset", XOffset);
            Xml.WriteIntAttributeValue(document, node, "YOffset", YOffset);
            Xml.WriteIntAttributeValue(document, node, "SpaceTop", SpaceTop);
            Xml.WriteIntAttributeValue(document, node, "SpaceBottom", SpaceBottom);
            Xml.WriteIntAttributeValue(document, node, "SpaceLeft", SpaceLeft);
            Xml.WriteIntAttributeValue(document, node, "SpaceRight", SpaceRight);
            Xml.WriteIntAttributeValue(document, node, "X", RectAuto.X);
            Xml.WriteIntAttributeValue(document, node, "Y", RectAuto.Y);
            Xml.WriteIntAttributeValue(document, node, "Width", RectAuto.Width);
            Xml.WriteIntAttributeValue(document, node, "Height", RectAuto.Height);
            return node;
        }
    }
}
