/*
 * Keeps the log and temp folders in order. MakeZip packs the log folder into a password-protected
 * zip in the system temp directory and returns whatever ZipHelper.MakeZip returns. Clear deletes
 * old subfolders: log subfolders after 72 hours and temp subfolders after 24 hours. Each helper
 * catches its own exceptions, so a cleanup failure never reaches the caller.
 */
using System;
using System.Linq;
using System.IO;

using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    internal class SmartLog
    {
        /// <summary>
        /// Zips the log folder with the given password
        /// </summary>
        /// <param name="password"></param>
        public static string MakeZip(string password)
        {
            // Stays empty if any step throws, so callers get an empty string instead of an
            // exception.
            string logFile = string.Empty;
            try
            {
                // File is created in tmp directory so need to provide absolute path
                string fileName = Path.GetTempPath() + Globals.ZIP_LOGFILE_NAME; 

                // Any zip left from an earlier call is removed first, so the new zip is built from
                // scratch.
                if (File.Exists(fileName))
                    File.Delete(fileName);

                ZipHelper zip = new ZipHelper();
                zip.ZipPassword = password;
                zip.ZipFileName = fileName;

                string dirPath = string.Empty;
                dirPath = Path.GetTempPath() + "Tortaza Inc\\SmartPost\\Logs";
                // The folder is created when it is missing, so AddFolder always has a folder to
                // add, even if it is empty.
                if (!Directory.Exists(dirPath))
                   Directory.CreateDirectory(dirPath);

                zip.AddFolder(dirPath);

                logFile = zip.MakeZip();                
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return logFile;
        }

        // can be changed.
        private const int DIR_TIME_LIMIT = 72;

        /// <summary>
        /// Deletes, with their contents, the subfolders of SmartUtil.GetTempFolder() created 24 or
        /// more hours ago. A folder made 30 hours ago is deleted, one made 10 hours ago is kept.
        /// The first exception ends the loop and is ignored, so the remaining folders wait for the
        /// next call.
        /// </summary>
        private static void ClearTempFolder()
        {
           try
            {
                string sTempFolder = SmartUtil.GetTempFolder();

                DirectoryInfo di = new DirectoryInfo(sTempFolder);
                DirectoryInfo[] diArr = di.GetDirectories();
                DateTime now = DateTime.Now;

                foreach(DirectoryInfo dir in diArr)
                {
                    if (now.Subtract(dir.CreationTime).TotalHours >= 24)
                        dir.Delete(true);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Deletes log subfolders at least DIR_TIME_LIMIT hours old, unless their name contains
        /// Globals.DIR_TEMP_NAME. For example, a folder made 80 hours ago is deleted and one made
        /// 48 hours ago is kept. A missing log folder is not an error and just returns.
        /// </summary>
        private static void ClearLogFolder()
        {
            try
            {
                string logDir = System.IO.Path.GetTempPath() + Globals.DIR_LOG_NAME;

                DirectoryInfo di = new DirectoryInfo(logDir);
                if (!di.Exists)
                    return;

                DirectoryInfo[] diArr = di.GetDirectories();
                DateTime now = DateTime.Now;

                foreach (DirectoryInfo dir in diArr)
                {
                    if ((now.Subtract(dir.CreationTime).TotalHours >= DIR_TIME_LIMIT) && (!dir.Name.Contains(Globals.DIR_TEMP_NAME)))
                    {
                        dir.Delete(true);
                    }
                }
            }
            catch (Exception)
            {
                // do nothing. just flow it out.
            }
        }

        /// <summary>
        /// Cleans the log folder first, then the temp folder.
        /// </summary>
        public static void Clear()
        {
            try
            {
                ClearLogFolder();
                ClearTempFolder();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
