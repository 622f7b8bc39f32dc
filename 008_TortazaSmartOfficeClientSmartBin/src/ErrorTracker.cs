using System;
using System.IO;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Keeps error-tracking records (time, user, exception and stack) in ErrorTracking.log beside
    /// SmartBinder's log, for the errors the callers report through LogErrorTrackingInfo.
    /// </summary>
    internal class ErrorTracker
    {
        private static readonly ErrorTracker _Instance = new ErrorTracker();
        private readonly object _Lock = new object();

        public static ErrorTracker Instance
        {
            get { return _Instance; }
        }

        private ErrorTracker()
        {
        }

        public string FilePath
        {
            get { return Path.Combine(Util.SmartUtil.GetTempDirectory(), "ErrorTracking.log"); }
        }

        public void LogException(Exception ex)
        {
            if (ex == null)
                return;
            try
            {
                lock (_Lock)
                {
                    File.AppendAllText(FilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n{2}\r\n\r\n",
                        DateTime.Now, Environment.UserName, ex));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
