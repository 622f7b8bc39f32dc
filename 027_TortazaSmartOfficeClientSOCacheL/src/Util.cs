/*
 * Provides logging, registry reading and string-to-bool conversion for the cache readers. All log
 * calls go through one writer, created when the class is first used and pointed at a log file
 * under the temp folder. GetLogFilePath runs during that static setup and swallows its own errors.
 */
using System;
using System.IO;
using System.Reflection;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class Util
    {
        /// <summary>
        /// Created once from GetLogFilePath; if that step failed partway, the writer gets the
        /// folder path or an empty string instead of a file path.
        /// </summary>
        static Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriter m_logwriter =
                                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriterFactory.GetLogWriter(GetLogFilePath());

        public static void LogMessage(string message)
        {
            m_logwriter.LogMessage(message);
        }
        public static void LogMessage(string logtext, bool reformatxml)
        {
            m_logwriter.LogMessage(logtext, reformatxml);
        }
        public static void LogException(string logtext)
        {
            m_logwriter.LogException(logtext);
        }
        public static void LogException(Exception ex)
        {
            m_logwriter.LogException(ex);
        }
        public static void LogFlush()
        {
            m_logwriter.Flush();
        }      
        public static string GetLogFilePath()
        {
            string filepath = string.Empty;
            try
            {
                filepath = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME);
                filepath = Path.Combine(filepath, Constants.DIR_APP_NAME);
                // CreateDirectory also creates the root folder above it if that is missing.
                if (!Directory.Exists(filepath))
                {
                    Directory.CreateDirectory(filepath);
                }
                // For example %TEMP%\Tortaza Inc\SOCacheLib\<entry assembly>.log. With no managed
                // entry assembly this throws, and the folder path is returned instead.
                filepath = Path.Combine(filepath, Assembly.GetEntryAssembly().GetName().Name + ".log");
            }
            catch (Exception)
            {
            }
            return filepath;
        }

        internal static string GetRegValue(Microsoft.Win32.RegistryKey Rootkey, string RegPath, string RegKey)
        {
            // The result is cast to string, so a registry value of another type throws
            // InvalidCastException to the caller.
            return (string)Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Rootkey, RegPath, RegKey);
        }

        /// <summary>
        /// Accepts true or false in any letter case, or else an integer, where positive means true
        /// and zero or negative means false. Example: "TRUE" and "2" give true, while "0", "-1",
        /// null and empty give false. "yes" throws FormatException, which is logged and gives
        /// false.
        /// </summary>
        internal static bool ToBool(string value)
        {
            bool blnReturn = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                //convert string to bool
                if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                else
                {
                    //corece to bool
                    int intRelation = Convert.ToInt32(value);
                    blnReturn = (intRelation <= 0 ? false : true);
                }
            }
            catch (Exception exc)
            {
                blnReturn = false;
                LogException(exc);
            }
            return blnReturn;
        }      
    }
}
