/*
 * Saves what is on the Windows Forms clipboard (text, image, file drop list and audio) into
 * fields, clears the clipboard, and later puts the saved items back as one data object. Save must
 * run before Restore, and Restore empties the fields, so a second Restore leaves the clipboard
 * untouched. Errors in either step are logged through SIHelper and not rethrown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Tortaza.SmartOffice.Client.SmartBinder;

namespace Tortaza.SmartOffice.Client.SmartBinder.Util
{
    #region ClipboardEx
    internal class ClipboardEx : IDisposable
    {
        #region Variables

        private bool disposed = false;
        /// <summary>
        /// Between Save and Restore these hold the captured formats; empty text or null means that
        /// format was absent.
        /// </summary>
        private string _ClipText = string.Empty;
        private System.Drawing.Image _ClipImage = null;
        private object _ClipFileDropList = null;
        private System.IO.Stream _ClipAudio = null;

        #endregion

        #region Destructor & Dispose functions

        ~ClipboardEx()
        {
            // A finalizer call passes false, so only the disposed flag is set and no other managed
            // objects are touched.
            Dispose(false);
        }

        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (_ClipImage != null)
                        _ClipImage.Dispose();
                    if (_ClipAudio != null)
                        _ClipAudio.Dispose();
                    _ClipText = null;
                    _ClipImage = null;
                    _ClipAudio = null;
                    _ClipFileDropList = null;
                }
            }
            // Because of the guard above, repeated Dispose calls do nothing more.
            disposed = true;
        }

        public void Dispose()
        {
            // Call the helper procedure that shuts down managed resources.
            Dispose(true);

            System.GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Save Clipboard contents
        /// </summary>
        public void Save()
        {
            try
            {
                // Each format is read on its own, so a clipboard holding both text and an image
                // keeps both. If a read throws, the later formats and the Clear are skipped.
                _ClipText = Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
                _ClipImage = Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
                _ClipFileDropList = Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null;
                _ClipAudio = Clipboard.ContainsAudio() ? Clipboard.GetAudioStream() : null;
                Clipboard.Clear();
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Restore clipboard contents
        /// </summary>
        public void Restore()
        {
            try
            {
                DataObject data = new DataObject();
                bool hasData = false;
                // Empty text counts as no text and is not written back.
                if (!string.IsNullOrEmpty(_ClipText))
                {
                    data.SetText(_ClipText);
                    hasData = true;
                }
                if (_ClipImage != null)
                {
                    data.SetImage(_ClipImage);
                    hasData = true;
                }
                if (_ClipFileDropList != null)
                {
                    // GetFileDropList returns a StringCollection, so this cast matches what Save
                    // stored.
                    data.SetFileDropList((System.Collections.Specialized.StringCollection)_ClipFileDropList);
                    hasData = true;
                }
                if (_ClipAudio != null)
                {
                    data.SetAudio(_ClipAudio);
                    hasData = true;
                }
                // With nothing saved, the clipboard is left as it is. Passing true keeps the data
                // on the clipboard after the application exits.
                if (hasData)
                    Clipboard.SetDataObject(data, true);
                // Clearing the fields means Dispose will no longer dispose the image or stream
                // given to the data object.
                _ClipText = string.Empty;
                _ClipImage = null;
                _ClipFileDropList = null;
                _ClipAudio = null;
            }
            catch (Exception ex)
            {
                //Swallow the exception!  Nothing much can be done.
                SIHelper.Instance.LogException(ex);
            }
        }
    }
    #endregion
}
