/*
 * Builds the day's log folder path from the temp directory, the log subfolder and the application
 * name, with an underscore and the unpadded month, day and year. It returns an empty string if
 * building the path throws.
 */
using System;
using System.IO;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util
{
    internal class SmartLog
    {
        internal static string GetLogDirPath()
        {
            string logDirPath = string.Empty;
            try
            {
                DateTime dayTime = DateTime.Now;
                string dayDir = string.Format("_{0}{1}{2}",
                    dayTime.Month, dayTime.Day, dayTime.Year);
                // GetTempPath returns a path ending in a separator, so plain concatenation gives a
                // valid path.
                logDirPath = System.IO.Path.GetTempPath() +
                    Globals.DIR_LOG_NAME + "\\" + Globals.APPNAME + dayDir;
            }
            catch (Exception) { }
            return logDirPath;
        }
    }
}
