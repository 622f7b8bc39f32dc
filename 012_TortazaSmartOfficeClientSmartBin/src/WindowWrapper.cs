using System;


namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Wraps a raw window handle so it can be passed as an owner to Windows Forms dialogs.
    /// </summary>
    class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;
        /// <summary>
        /// WindowWrapper constructor
        /// </summary>
        /// <param name="handle"></param>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
        /// <summary>
        /// Handle of the window
        /// </summary>
        #region IWin32Window Members
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
        #endregion
    }
}
