#region namespaces

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// Holds the clipboard contents between a call to Save and a later call to Restore. Windows
    /// Forms clipboard calls need an STA thread; elsewhere they throw, and the catch blocks below
    /// hide that.
    /// </summary>
    internal class ClipboardEx : IDisposable
    {
        #region private members

        private bool disposed = false;
        private string _ClipText = string.Empty;
        private Image _ClipImage = null;
        private object _ClipFileDropList = null;
        private Stream _ClipAudio = null;

        #endregion

        #region Destructor

        ~ClipboardEx()
        {
            // Passes false so the finalizer never touches the image or stream, which may already
            // have been finalized themselves.
            Dispose(false);
        }

        #endregion Destructor

        #region public methods

        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // release shallow copies
                    if (_ClipImage != null) _ClipImage.Dispose();
                    if (_ClipAudio != null) _ClipAudio.Dispose();

                    // release deep copies
                    this._ClipText = null;
                    this._ClipImage = null;
                    this._ClipAudio = null;
                    this._ClipFileDropList = null;
                }
            }
            // Set even when disposing is false, so any later Dispose call does nothing.
            this.disposed = true;
        }

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs
            // to be run for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Call this function to remove the current clipboard contents and save them
        /// for later use.
        /// </summary>
        public void Save()
        {
            // Any failure is swallowed. Fields read before it keep their new values, and the
            // clipboard is not cleared.
            try
            {
                // get current values from clipboard
                // if there are none valid, then save the empty string, null object
                // as appropriate.
                this._ClipText = Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
                // Each format is checked on its own; an empty clipboard leaves empty text and
                // nulls, which Restore skips.
                this._ClipImage = Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
                this._ClipFileDropList = Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null;
                this._ClipAudio = Clipboard.ContainsAudio() ? Clipboard.GetAudioStream() : null;

                // clear the clipboard
                Clipboard.Clear();
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This function will restore the clipboard to the values that were saved off
        /// using the Save method.
        /// </summary>
        /// <remarks>If the clipboard was empty when Save was called, no data will
        /// be put in the clipboard, leaving an empty clipboard.</remarks>
        public void Restore()
        {
            try
            {
                DataObject data = new DataObject();

                // if there was text stored, then put it back in the clipboard
                if (!string.IsNullOrEmpty(this._ClipText))
                    data.SetText(this._ClipText);

                // if there was an image, then put it back in the clipboard
                if (this._ClipImage != null)
                    data.SetImage(this._ClipImage);

                // if there were files in the clipboard.
                if (this._ClipFileDropList != null)
                    data.SetFileDropList((System.Collections.Specialized.StringCollection)this._ClipFileDropList);

                // if there was some audio, then put it back in the clipboard
                if (this._ClipAudio != null)
                    data.SetAudio(this._ClipAudio);

                if (data.GetFormats().Length > 0)
                    Clipboard.SetDataObject(data, true);

                // clear the current variable settings
                this._ClipText = string.Empty;
                // References are dropped without disposing, so a later Dispose leaves the objects
                // just handed to the clipboard alone.
                this._ClipImage = null;
                this._ClipFileDropList = null;
                this._ClipAudio = null;
            }

            catch (Exception)
            {
            }
        }

        #endregion public methods
    }
}
