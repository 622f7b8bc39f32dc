/*
 * Declares user32, kernel32, ole32 and shell32 entry points for window activation, taskbar
 * flashing, long path names, bind contexts and icon extraction. WindowWrapper presents a raw
 * window handle as an IWin32Window, so the handle can be passed to Windows Forms calls that expect
 * an owner window.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    #region Window Wrapper
    class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// The handle is stored as given; nothing checks that it refers to a live window.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }

        private IntPtr _hwnd;
    }
    #endregion Window Wrapper

    #region NativeMethods
    class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// cchBuffer must match the StringBuilder capacity; if the buffer is too small, the return
        /// value is the size needed, and zero means failure.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern uint GetLongPathName(string lpszShortPath,
        [OutAttribute()] StringBuilder lpszLongPath, uint cchBuffer);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hwnd,
            [OutAttribute()] uint lpdwProcessId);

        public const Int32 WS_SHOWNORMAL = 1;

        //Stop flashing. The system restores the window to its original state.
        public static int FLASHW_STOP = 0;
        //Flash the window caption.
        public static int FLASHW_CAPTION = 0x00000001;
        // Flash the taskbar button.
        public static int FLASHW_TRAY = 0x00000002;
        // Flash both the window caption and taskbar button.
        // This is equivalent to setting the FLASHW_CAPTION | FLASHW_TRAY flags.
        public static int FLASHW_ALL = 0x00000003;
        // Flash continuously, until the FLASHW_STOP flag is set.
        public static int FLASHW_TIMER = 0x00000004;
        // Flash continuously until the window comes to the foreground.
        public static int FLASHW_TIMERNOFG = 0x0000000C;

        /// <summary>
        /// Sequential layout keeps the fields in the order FlashWindowEx expects. Set cbSize to
        /// Marshal.SizeOf of this struct before the call, and put the FLASHW_ values above in
        /// dwFlags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public UInt32 cbSize;
            public IntPtr hwnd;
            public Int32 dwFlags;
            public UInt32 uCount;
            public Int32 dwTimeout;
        }

        [DllImport("user32.dll")]
        public static extern Int32 FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// reserved must be zero; a zero return means bindCtx holds a new bind context.
        /// </summary>
        [DllImport("Ole32.dll")]
        public static extern int CreateBindCtx(int reserved,
                             out System.Runtime.InteropServices.ComTypes.IBindCtx bindCtx);

        /// <summary>
        /// Bound to the ANSI export, so the file name is marshaled as ANSI text; IntPtr.Zero means
        /// no icon at that index.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ExtractIconA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);

        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll")]
        public static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

    }
    #endregion NativeMethods
}
