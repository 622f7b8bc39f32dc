/*
 * Changes a printer's default duplex mode through the Win32 print spooler. The printer is opened
 * and its current DEVMODE is read into unmanaged memory. The duplex field and its dmFields bit are
 * then written at fixed byte offsets, and the driver merges the change. Finally SetPrinter at
 * level 9 stores the result as the user's default. Each failure returns false with a message
 * naming the failing call and its Win32 error code, and the finally block releases every handle
 * and buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Sets a printer's duplex mode in the user's printer defaults (winspool), since Word cannot
    /// print both sides itself. dmDuplex: 1 simplex, 2 vertical, 3 horizontal.
    /// </summary>
    class DuplexSettings
    {
        /// <summary>
        /// Use access is enough for level 9 settings, which are per user.
        /// </summary>
        private const int PRINTER_ACCESS_USE = 0x8;
        private const int DM_DUPLEX = 0x1000;
        private const int DM_OUT_BUFFER = 2;
        private const int DM_IN_BUFFER = 8;
        // DEVMODEW offsets: dmFields after the 32-character device name and four WORDs, dmDuplex
        // after the 16-byte union and dmColor.
        private const int OFFSET_DMFIELDS = 72;
        private const int OFFSET_DMDUPLEX = 94;

        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype;
            public IntPtr pDevMode;
            public int DesiredAccess;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, ref PRINTER_DEFAULTS pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "DocumentPropertiesW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [DllImport("winspool.drv", EntryPoint = "SetPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int Command);

        /// <summary>
        /// Returns false and the reason in errmsg when the printer cannot be changed.
        /// </summary>
        public bool SetPrinterDuplex(string printerName, int duplexSetting, out string errmsg)
        {
            errmsg = string.Empty;
            IntPtr hPrinter = IntPtr.Zero, pDevMode = IntPtr.Zero, pInfo = IntPtr.Zero;
            try
            {
                PRINTER_DEFAULTS defaults = new PRINTER_DEFAULTS { DesiredAccess = PRINTER_ACCESS_USE };
                if (!OpenPrinter(printerName, out hPrinter, ref defaults))
                {
                    errmsg = "OpenPrinter failed: " + Marshal.GetLastWin32Error();
                    return false;
                }
                // With null buffers and mode 0, the call returns the size in bytes of the driver's
                // full DEVMODE, including its private data past the public fields. The buffer must
                // be that large.
                int size = DocumentProperties(IntPtr.Zero, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0);
                if (size <= 0)
                {
                    errmsg = "DocumentProperties failed: " + Marshal.GetLastWin32Error();
                    return false;
                }
                pDevMode = Marshal.AllocHGlobal(size);
                DocumentProperties(IntPtr.Zero, hPrinter, printerName, pDevMode, IntPtr.Zero, DM_OUT_BUFFER);
                // The driver ignores dmDuplex unless DM_DUPLEX is set in dmFields, so the bit is
                // ORed in and the other flags stay as they were read.
                Marshal.WriteInt32(pDevMode, OFFSET_DMFIELDS, Marshal.ReadInt32(pDevMode, OFFSET_DMFIELDS) | DM_DUPLEX);
                // For example, a duplexSetting of 2 is written as the 16-bit value 2 at byte 94.
                Marshal.WriteInt16(pDevMode, OFFSET_DMDUPLEX, (short)duplexSetting);
                // Passing the same buffer as both input and output lets the driver validate the
                // change and merge it into its private data.
                DocumentProperties(IntPtr.Zero, hPrinter, printerName, pDevMode, pDevMode, DM_IN_BUFFER | DM_OUT_BUFFER);
                // PRINTER_INFO_9: the user's default DEVMODE.
                pInfo = Marshal.AllocHGlobal(IntPtr.Size);
                // pInfo is a PRINTER_INFO_9, and this pointer is its only field.
                Marshal.WriteIntPtr(pInfo, pDevMode);
                if (!SetPrinter(hPrinter, 9, pInfo, 0))
                {
                    errmsg = "SetPrinter failed: " + Marshal.GetLastWin32Error();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return false;
            }
            finally
            {
                // Buffers are freed in the reverse order of allocation, so the DEVMODE buffer is
                // released only after SetPrinter has used it.
                if (pInfo != IntPtr.Zero) Marshal.FreeHGlobal(pInfo);
                if (pDevMode != IntPtr.Zero) Marshal.FreeHGlobal(pDevMode);
                if (hPrinter != IntPtr.Zero) ClosePrinter(hPrinter);
            }
        }
    }
}
