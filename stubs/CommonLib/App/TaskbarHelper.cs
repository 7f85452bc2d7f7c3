// Replacement for the maker's TaskbarHelper: tells which screen edge the taskbar is on, from the
// primary screen's working area against its bounds.
using System.Windows.Forms;

namespace Obremex.CommonLib.App
{
    public static class TaskbarHelper
    {
        public enum TaskbarPosition { TASKBAR_LEFT, TASKBAR_TOP, TASKBAR_RIGHT, TASKBAR_BOTTOM }

        /// <summary>With no taskbar (working area equal to the bounds) this reports TASKBAR_BOTTOM.</summary>
        public static TaskbarPosition GetTaskbarPosition()
        {
            var work = Screen.PrimaryScreen.WorkingArea;
            var bounds = Screen.PrimaryScreen.Bounds;
            if (work.Left > bounds.Left) return TaskbarPosition.TASKBAR_LEFT;
            if (work.Top > bounds.Top) return TaskbarPosition.TASKBAR_TOP;
            if (work.Right < bounds.Right) return TaskbarPosition.TASKBAR_RIGHT;
            return TaskbarPosition.TASKBAR_BOTTOM;
        }
    }
}
