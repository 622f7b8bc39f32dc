/*
 * Carries a file name, plus the previous name for renames, as event data. Both names are
 * upper-cased in the current culture when the object is built, and OldFileName stays empty when
 * only one name is given.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    class SmartFileWatcherEventArgs : EventArgs
    {
        private string _FileName = string.Empty;
        private string _OldFileName = string.Empty;

        /// <summary>
        /// A null filename throws NullReferenceException from ToUpper; the two-argument constructor
        /// behaves the same way for a null oldfilename.
        /// </summary>
        public SmartFileWatcherEventArgs(string filename) 
        {
            _FileName = filename.ToUpper();
            _OldFileName = string.Empty;
        }

        public SmartFileWatcherEventArgs(string filename, string oldfilename)
        {
            _FileName = filename.ToUpper();
            _OldFileName = oldfilename.ToUpper();
        }
        public string FileName { get { return _FileName; } }
        public string OldFileName { get { return _OldFileName; } }
    }
}
