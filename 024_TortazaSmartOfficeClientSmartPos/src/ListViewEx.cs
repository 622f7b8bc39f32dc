using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// ListView that tells when its items scroll (scroll bar or mouse wheel), so that an in-place
    /// editor over a cell can be hidden.
    /// </summary>
    class ListViewEx : ListView
    {
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;

        public event EventHandler ScrollEvent;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
                OnScroll(EventArgs.Empty);
        }

        protected virtual void OnScroll(EventArgs e)
        {
            if (ScrollEvent != null)
                ScrollEvent(this, e);
        }
    }
}
