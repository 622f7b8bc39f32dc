using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows
{
    /// <summary>
    /// Win32 and COM entry points used for window focus, flashing, the Running Object Table and
    /// shell notifications (the same declarations as SmartPost's NativeMethods).
    /// </summary>
    public class Native
    {
        /// <summary>
        /// dwFlags values of FLASHWINFO.
        /// </summary>
        public static class FlashWindowConstants
        {
            //Stop flashing. The system restores the window to its original state.
            public const int FLASHW_STOP = 0;
            //Flash the window caption.
            public const int FLASHW_CAPTION = 0x00000001;
            // Flash the taskbar button.
            public const int FLASHW_TRAY = 0x00000002;
            // Flash both the window caption and taskbar button.
            public const int FLASHW_ALL = 0x00000003;
            // Flash continuously, until the FLASHW_STOP flag is set.
            public const int FLASHW_TIMER = 0x00000004;
            // Flash continuously until the window comes to the foreground.
            public const int FLASHW_TIMERNOFG = 0x0000000C;
        }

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

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll")]
        public static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

        [DllImport("Ole32.dll")]
        public static extern int CreateBindCtx(int reserved,
                             out System.Runtime.InteropServices.ComTypes.IBindCtx bindCtx);

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(int wEventId, int uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Writes the shell link "name.lnk" in the special folder, pointing at target with the
        /// given arguments (the Shell Link binary file format: header, LinkInfo with the local
        /// path, then the description, working folder and arguments as Unicode strings).
        /// </summary>
        public static void CreateShortcut(Environment.SpecialFolder folder, string name, string description, string target, string arguments)
        {
            using (var w = new System.IO.BinaryWriter(System.IO.File.Create(System.IO.Path.Combine(Environment.GetFolderPath(folder), name + ".lnk"))))
            {
                w.Write(0x4C);
                w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                w.Write(0x02 | 0x04 | 0x10 | 0x20 | 0x80);  // HasLinkInfo, HasName, HasWorkingDir, HasArguments, IsUnicode
                w.Write(0x80);                              // FILE_ATTRIBUTE_NORMAL
                w.Write(new byte[8 * 3 + 4 + 4]);           // times, file size, icon index
                w.Write(1);                                 // SW_SHOWNORMAL
                w.Write(new byte[2 + 2 + 4 + 4]);

                byte[] path = System.Text.Encoding.Default.GetBytes(target + "\0");
                int volumeSize = 0x11;
                w.Write(0x1C + volumeSize + path.Length + 1);
                w.Write(0x1C);
                w.Write(1);                                 // VolumeIDAndLocalBasePath
                w.Write(0x1C);
                w.Write(0x1C + volumeSize);
                w.Write(0);
                w.Write(0x1C + volumeSize + path.Length);
                w.Write(volumeSize);
                w.Write(3);                                 // DRIVE_FIXED
                w.Write(0);
                w.Write(0x10);
                w.Write((byte)0);
                w.Write(path);
                w.Write((byte)0);

                foreach (string text in new[] { description, System.IO.Path.GetDirectoryName(target), arguments })
                {
                    w.Write((ushort)(text ?? string.Empty).Length);
                    w.Write(System.Text.Encoding.Unicode.GetBytes(text ?? string.Empty));
                }
                w.Write(0);
            }
        }
    }
}
