namespace Obremex.LuckyDraw.UI
{
    /// <summary>
    /// Window messages the draw loop sends to the window that hosts the drawing
    /// (BaseController.Handler). 1025 (WM_USER + 1) asks for the next frame.
    /// </summary>
    public static class UIProc
    {
        public enum MessageType
        {
            /// <summary>
            /// A round has stopped on its winners; lParam is a ResultType.
            /// </summary>
            ShowResult = 1026,
        }
    }

    /// <summary>
    /// What a ShowResult message asks the window to show.
    /// </summary>
    public enum ResultType
    {
        ShowNumbersOnly = 1,
    }
}
