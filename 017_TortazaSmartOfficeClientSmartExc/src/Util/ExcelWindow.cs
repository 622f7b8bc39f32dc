/*
 * Watches a native window's messages through NativeWindow and turns WM_ACTIVATE into events. A
 * wParam of 1 or 2 raises Activated, 0 raises Deactivate, and other values raise neither. Messages
 * arrive only after a handle has been assigned to this object.
 */
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util
{
    internal class ExcelWindow : NativeWindow
    {
        public event System.EventHandler Activated;
        public event System.EventHandler Deactivate;
        public const int WM_ACTIVATED = 0x0006;
        public ExcelWindow()
        {
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_ACTIVATED:
                    if (m.WParam.ToInt32() == 1 || m.WParam.ToInt32() == 2)
                    {
                        // When low-order word is 1 or 2, window is activated.
                        if (Activated != null) Activated(this, new System.EventArgs());
                    }
                    else if (m.WParam.ToInt32() == 0)
                    {
                        // When low-order word is 0, window is deactivated.
                        if (Deactivate != null) Deactivate(this, new System.EventArgs());
                    }
                    break;
            }

            // Every message, handled or not, goes on to the base procedure so that the window
            // keeps its normal behaviour.
            base.WndProc(ref m);
        }   
    }
}
