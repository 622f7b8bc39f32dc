using System;
using System.IO;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Run settings of the viewer: service mode and the folder where opened documents are watched.
    /// </summary>
    internal class Config
    {
        private static readonly Config instance = new Config();
        public static Config Instance { get { return instance; } }

        private string _FolderToWatch = string.Empty;

        private Config() { }

        /// <summary>
        /// Set by /svc: the viewer stays running when nothing is left to watch.
        /// </summary>
        public bool IsServiceMode { get; set; }

        /// <summary>
        /// The user's Documents folder (created when missing); downloaded documents are copied
        /// here and watched for saves.
        /// </summary>
        public string FolderToWatch
        {
            get
            {
                if (string.IsNullOrEmpty(_FolderToWatch))
                {
                    _FolderToWatch = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    if (!Directory.Exists(_FolderToWatch))
                        Directory.CreateDirectory(_FolderToWatch);
                }
                return _FolderToWatch;
            }
        }

        /// <summary>
        /// A watch folder on a network share (UNC path) gets no file watcher.
        /// </summary>
        public bool IsWatchFolderOnNetwork
        {
            get { return FolderToWatch.StartsWith(@"\\"); }
        }
    }
}
