/*
 * Swaps the current cursor for the given one on construction and restores the saved cursor on
 * Dispose, so a using block brackets the change; WaitCursor always passes Cursors.WaitCursor.
 */
using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    #region CCursor
    class CCursor : IDisposable
    {
        Cursor saved = null;
        public CCursor(Cursor newCursor)
        {
            saved = Cursor.Current;
            Cursor.Current = newCursor;
        }

        #region IDisposable Members
        public void Dispose()
        {
            Cursor.Current = saved;
        }
        #endregion
    }
    class WaitCursor : CCursor
    {
        public WaitCursor() : base(Cursors.WaitCursor) { }
    }
    #endregion
}
