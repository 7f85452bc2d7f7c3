using System.Drawing;
using System.Windows.Forms;

namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// The drawing state shared by the draw loop and the windows: the controller that draws, the
    /// design mode and the size of the canvas.
    /// </summary>
    public class Manager
    {
        private static Manager _Instance;

        public static Manager Instance
        {
            get
            {
                if (_Instance == null) { _Instance = new Manager(); }
                return _Instance;
            }
        }

        private object _lock = new object();
        private Rectangle _canvas;

        public Manager()
        {
            Controller = new GdiController();
        }

        public BaseController Controller { get; set; }

        /// <summary>
        /// 设计模式: element frames show and elements can be dragged.
        /// </summary>
        public bool IsDesignMode { get; set; }

        /// <summary>
        /// The mouse position in screen coordinates.
        /// </summary>
        public Point MousePoint
        {
            get { return Control.MousePosition; }
        }

        /// <summary>
        /// Set by the window that hosts the drawing whenever its drawing area changes size.
        /// </summary>
        public void SetCanvas(Rectangle canvas)
        {
            lock (_lock) { _canvas = canvas; }
        }

        /// <summary>
        /// Read by the draw loop on its own thread, so the rectangle is copied under the lock.
        /// </summary>
        public Rectangle GetCanvasCopy()
        {
            lock (_lock) { return _canvas; }
        }
    }
}
