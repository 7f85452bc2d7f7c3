// Replacement for the maker's LotteryLib.WinAPI: Win32 SendMessage for WinForms under any
// runtime. The message goes to the Control that owns the handle, run on its UI thread.
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LotteryLib
{
    public static class WinAPI
    {
        static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Calls the window procedure (WndProc) of the control that owns hwnd and waits for it, as
        /// Win32 SendMessage does; returns Message.Result, or 0 when no live control owns hwnd.
        /// </summary>
        public static int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam)
        {
            Control control = Control.FromHandle(hwnd);
            if (control == null || control.IsDisposed) return 0;
            var args = new object[] { Message.Create(hwnd, msg, (IntPtr)wParam, (IntPtr)lParam) };
            try
            {
                // Mono leaves InvokeRequired false while the window is still being made (its Load runs
                // then), so a thread that is not a UI thread always hands the call over.
                if (control.InvokeRequired || !(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                    control.EndInvoke(control.BeginInvoke(new Action(() => wndProc.Invoke(control, args))));
                else wndProc.Invoke(control, args);
            }
            catch (ObjectDisposedException) { return 0; }
            catch (InvalidOperationException) { return 0; }
            return (int)((Message)args[0]).Result;
        }
    }
}
