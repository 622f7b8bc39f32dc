/*
 * Opens documents in their registered application and reports edits and closing through events.
 * OpenAndWatch launches a file through Open and adds it to the watch list. A FileSystemWatcher on
 * the configured folder turns change and rename notifications for listed files into asynchronous
 * OnFileModified calls. Closing is detected either by the launched process's Exited event or, when
 * Start reports that no new process was started, by a background thread that polls whether the
 * file can be moved. Both paths end in RemoveFromWatch, which raises OnFileClosed and, once the
 * list is empty, OnWatchListEmpty.
 */
namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    #region Namespaces
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

    #endregion

    internal class SmartFileWatcher : System.IDisposable
    {
        #region Delegate definitions

        /// <summary>
        /// Subscribers can set RemoveWatch to true to have the file taken off the watch list once
        /// the handler returns.
        /// </summary>
        public delegate void FileModifiedEvent(object sender, SmartFileWatcherEventArgs e, ref bool RemoveWatch);
        public delegate void FileClosedEvent(object sender, SmartFileWatcherEventArgs e);
        public delegate void WatchListEmpty();
        public delegate void SingleParamDelegate(String filename);

        #endregion

        #region Events

        public event FileModifiedEvent OnFileModified;
        public event FileClosedEvent OnFileClosed;
        public event WatchListEmpty OnWatchListEmpty;

        #endregion

        #region Private variables

        private bool disposed = false;
        private FileSystemWatcher _FileWatcher = new FileSystemWatcher();
        /// <summary>
        /// Paths opened by OpenAndWatch, compared case-sensitively; only events for these paths are
        /// passed on.
        /// </summary>
        private ArrayList _FilesToWatch = new ArrayList();
        /// <summary>
        /// Paths whose Start call returned false, so no Exited event will arrive; the polling
        /// thread runs while this list is non-empty.
        /// </summary>
        private ArrayList _FilesWithoutProcessInfo = new ArrayList();
        /// <summary>
        /// Paths whose OnFileModified handler is currently running; further change events for the
        /// same path are dropped until it finishes.
        /// </summary>
        private ArrayList _BufferOfModifiedFiles = new ArrayList();

        private Thread _Thread = null;
        private ParameterizedThreadStart _ThreadStart = null;

        /// <summary>
        /// Upper-cased path mapped to the time it was added in OpenAndWatch; filled only when the
        /// environment flag is set.
        /// </summary>
        private Dictionary<String, DateTime> _TimeHash = new Dictionary<string, DateTime>();

        bool _IsCitrixEnvironment = false;
        /// <summary>
        /// In the flagged environment, change events arriving within this many seconds of a file
        /// being added are ignored.
        /// </summary>
        private readonly int _DelaySeconds = 5;

        #endregion

        #region Constructor and destructor

        public SmartFileWatcher()
        {
            try
            {
                // RenamedEventArgs derives from FileSystemEventArgs, so both event kinds share one
                // handler.
                _FileWatcher.Changed += new FileSystemEventHandler(OnFileSystem_Event);
                _FileWatcher.Renamed += new RenamedEventHandler(OnFileSystem_Event);
                _FileWatcher.Path = Config.Instance.FolderToWatch;
                _FileWatcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.Attributes | NotifyFilters.LastWrite);
                _FileWatcher.EnableRaisingEvents = true;
                _FileWatcher.Filter = string.Empty;
                _FileWatcher.IncludeSubdirectories = true;

                // A failure anywhere above is only logged, so the watcher may be left partly
                // configured.
                _IsCitrixEnvironment = Util.SmartUtil.IsCitrixEnvironment();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        ~SmartFileWatcher()
        {
            Dispose(false);
        }

        #endregion

        #region Code related to disposing this class

        /// <summary>
        /// On the finalizer path (disposing false) no managed members are touched; the flag is set
        /// either way so repeated calls do nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _FileWatcher.Dispose();
                    if (_Thread != null) _Thread.Abort();
                    _Thread = null;
                    _ThreadStart = null;
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Handling events

        void Process_Exited_Event(object sender, EventArgs e)
        {
            try
            {
                // Recovers the path that Open launched: with no arguments, StartInfo.FileName is
                // the document itself.
                string arguments = ((Process)sender).StartInfo.Arguments;
                string filename=string.Empty;
                if (string.IsNullOrEmpty(arguments))
                    filename = ((Process)(sender)).StartInfo.FileName;
                else
                {
                    //Remove /dde "
                    arguments = arguments.Replace("/dde \"", "");
                    //Remove last "
                    int doubleQuoteLastPos = arguments.LastIndexOf("\"");
                    // For example, /dde "C:\a.docx" becomes C:\a.docx" after the Replace, and
                    // cutting at the last quote leaves C:\a.docx.
                    arguments = arguments.Remove(doubleQuoteLastPos);
                    filename = arguments;
                }
                RemoveFromWatch(filename);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        void OnFileSystem_Event(object source, FileSystemEventArgs e)
        {
            try
            {
                String filename = e.FullPath;
                // For a rename, FullPath is the new name, so only renames onto a watched path are
                // reported.
                if (!_FilesToWatch.Contains(filename))
                    return;
                if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Renamed)
                {
                    if (_IsCitrixEnvironment)
                    {
                        // The stored time is set once, when the file is added, so only the first
                        // five seconds are suppressed: a change 3 s after opening is ignored, one
                        // 7 s after is passed on.
                        if ((DateTime.Now - _TimeHash[filename.ToUpper()]).TotalSeconds > _DelaySeconds)
                        {
                            // BeginInvoke runs the handler on a thread-pool thread, so the
                            // watcher's callback returns without waiting for subscribers.
                            SingleParamDelegate A = AsyncOnFileModified;
                            A.BeginInvoke(filename, null, null);
                        }
                    }
                    else
                    {
                        SingleParamDelegate A = AsyncOnFileModified;
                        A.BeginInvoke(filename, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void AsyncOnFileModified(String filename)
        {

            // The check and the add happen under one lock, so only one handler runs per path at a
            // time.
            lock (_BufferOfModifiedFiles)
            {
                if (_BufferOfModifiedFiles.Contains(filename))
                    return;

                _BufferOfModifiedFiles.Add(filename);
            }

            try
            {
                try
                {
                    bool removewatch = false;
                    OnFileModified(this,
                        new SmartFileWatcherEventArgs(filename), ref removewatch);
                    if (removewatch)
                        RemoveFromWatch(filename);
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
            }
            finally
            {
                // Runs in finally, so the path is released even if the handler or RemoveFromWatch
                // throws.
                lock (_BufferOfModifiedFiles)
                    _BufferOfModifiedFiles.Remove(filename);
            }
        }

        #endregion

        #region Public methods

        public void ReleaseAll()
        {
            try
            {
                // Clearing _FilesWithoutProcessInfo makes the polling loop's condition false, and
                // Interrupt wakes it from Sleep with a ThreadInterruptedException, which that
                // thread swallows.
                _FileWatcher.EnableRaisingEvents = false;
                _FilesToWatch.Clear();
                _FilesWithoutProcessInfo.Clear();

                if (_Thread != null)
                    _Thread.Interrupt();

                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public bool OpenAndWatch(string filename)
        {
            bool result = false;
            try
            {
                Util.LogMessage("OpenAndWatch called.");
                // An already watched file returns false and is not launched again.
                if (_FilesToWatch.Contains(filename))
                    return result;

                if (_IsCitrixEnvironment)
                    if (!_TimeHash.ContainsKey(filename.ToUpper()))
                        _TimeHash.Add(filename.ToUpper(), DateTime.Now);

                if (Open(filename))
                {
                    _FilesToWatch.Add(filename);
                    result = true;
                }
                else
                {
                    // A failed launch still goes through RemoveFromWatch, so subscribers receive
                    // OnFileClosed for it.
                    RemoveFromWatch(filename);
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        #endregion

        #region Private methods

        private bool Open(string filename)
        {
            bool result = false;
            try
            {
                if (!File.Exists(filename))
                    return result;

                FileInfo fileInfo = new FileInfo(filename);
                // An empty result means no application is registered for the extension; the
                // document itself is then handed to the shell.
                string application = SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegisteredAppByExtn(fileInfo.Extension);
                string arguments = string.Empty;

                //Webfile will not have the application for opening.
                if (!string.IsNullOrEmpty(application) && (application.Contains("winword.exe") || application.Contains("excel.exe")))
                {
                    int wordVersion = Converter.ToInt(SmartOffice.Client.SmartOfficeClientLib.Util.GetWordVersion());
                    // Only for these two reported versions is the registered executable started
                    // directly with a /dde argument; otherwise the document path is launched.
                    if (wordVersion == 14 || wordVersion == 15)
                    {
                        arguments = "/dde \"" + filename + "\"";
                    }
                }
                
                Process process = new Process();
                process.EnableRaisingEvents = true;
                process.Exited += new EventHandler(Process_Exited_Event);
                process.StartInfo.FileName = string.IsNullOrEmpty(arguments) ? filename : application;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                process.StartInfo.UseShellExecute = true;
                // With UseShellExecute, Start returns false when no new process was started, so
                // there is no process whose Exited event could report closing.
                result = process.Start();

                if (!result)
                {
                    // In that case the file counts as opened if it is currently in use, and the
                    // polling thread watches for it to be released.
                    result = IsFileInUse(filename);
                    StartFileWatcherThread(filename);
                }
            }
            catch (System.ComponentModel.Win32Exception win32Ex)
            {
                // Only this message text shows the user a dialog; every Win32Exception is logged,
                // and the method returns false.
                if (win32Ex.Message.StartsWith("No application is associated", StringComparison.OrdinalIgnoreCase))
                {
                    String message = ResourceHelper.MSG_NO_APP_ASSOCIATED + Constants.NEW_LINE + filename;
                    MessageBoxEx.Show(message, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Hand);
                }
                Util.LogException(win32Ex);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns true when the file cannot be moved into the temp directory. If the move
        /// succeeds, the file is moved back and the result is false.
        /// </summary>
        private bool IsFileInUse(string filename)
        {
            object lockObj = new Object();
            lock (lockObj)
            {
                bool result = false;
                try
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    string tempFile = Util.SmartUtil.GetTempDirectory() + "\\" + fileInfo.Name;

                    try
                    {
                        System.IO.File.Move(filename, tempFile);
                        //No file move error so the file is not in use.
                        result = false;
                    }
                    catch (Exception)
                    {
                        result = true;
                    }
                    finally
                    {
                        //Move the file back to the original location.
                        if (!result)
                            System.IO.File.Move(tempFile, filename);
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
                return result;
            }
        }

        private void RemoveFromWatch(string filename)
        {
            try
            {
                if (_FilesWithoutProcessInfo.Contains(filename))
                    _FilesWithoutProcessInfo.Remove(filename);

                if (_FilesToWatch.Contains(filename))
                {
                    _FilesToWatch.Remove(filename);

                    if (_IsCitrixEnvironment)
                        if (_TimeHash.ContainsKey(filename.ToUpper()))
                            _TimeHash.Remove(filename.ToUpper());
                }

                // Raised on every call, including for paths that were never on the watch list.
                OnFileClosed(this, new SmartFileWatcherEventArgs(filename));

                // Also raised after a failed first open, when the list was already empty.
                if (_FilesToWatch.Count == 0)
                    OnWatchListEmpty();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void StartFileWatcherThread(string filename)
        {
            try
            {
                // A non-empty list means a polling thread is already looping, so the file is only
                // appended for it to pick up.
                if (_FilesWithoutProcessInfo.Count > 0)
                {
                    _FilesWithoutProcessInfo.Add(filename);
                    return;
                }

                // A thread left over from an earlier run is stopped and dropped before a new one
                // is created.
                if (_Thread != null)
                {
                    if (_Thread.IsAlive)
                        _Thread.Abort();

                    _Thread = null;
                    _ThreadStart = null;
                    GC.Collect();
                }
                _FilesWithoutProcessInfo.Add(filename);
                _ThreadStart = new ParameterizedThreadStart(FileWatcherThread);
                _Thread = new Thread(_ThreadStart);
                _Thread.Start(this);
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void FileWatcherThread(Object pObject)
        {
            try
            {
                SmartFileWatcher obj = (SmartFileWatcher)pObject;
                while (obj._FilesWithoutProcessInfo.Count > 0)
                {
                    Thread.Sleep(2000);
                    // Works on a copy because RemoveFromWatch, invoked asynchronously, removes
                    // entries from the original list during the loop.
                    ArrayList tempArray = (ArrayList)obj._FilesWithoutProcessInfo.Clone();
                    foreach (Object objFile in tempArray)
                    {
                        String file = (String)objFile;
                        // A file that is no longer in use is treated as closed; one poll pass
                        // takes at least about 2.25 seconds.
                        if (!obj.IsFileInUse(file))
                        {
                            SingleParamDelegate A = obj.RemoveFromWatch;
                            // RemoveFromWatch runs asynchronously, so a file may be found free
                            // again on the next pass and removed more than once.
                            A.BeginInvoke(file, null, null);
                        }
                    }
                    Thread.Sleep(250);
                }
            }
            catch (ThreadInterruptedException)
            {
                //Eat it dude!
            }
            catch (ThreadAbortException)
            {
                //Eat it dude!
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion
    }
}
