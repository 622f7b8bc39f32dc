/*
 * Static helpers for reading XML element text, decoding base64 to UTF-8, reading the file version
 * of a registered component, and writing exceptions to the log. The value-returning helpers catch
 * their own errors, log them through LogException, and return an empty string instead of throwing.
 * Each logging call builds its own LogWriter and flushes it at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
    internal class Util
    {
        /// <summary>
        /// Win32 call that writes the long form of a short path into the buffer and returns its
        /// length in characters.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetLongPathName")]
        public static extern uint GetLongPathName(string lpszShortPath, [Out] StringBuilder lpszLongPath, uint cchBuffer);

        public static string GetElementValue(XmlDataDocument xmldoc, string elementTagName)
        {
            string elemenetValue = string.Empty;
            try
            {
                XmlNodeList elements = xmldoc.GetElementsByTagName(elementTagName);
                // Only the first match in document order is read; with no match the result is
                // empty.
                if (elements.Count > 0)
                {
                    elemenetValue = elements.Item(0).InnerText;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return elemenetValue;
        }

        public static string Base64ToString(string base64text)
        {
            string result = string.Empty;
            try
            {
                // Input that is not valid base64 throws here, so it is logged and an empty string
                // is returned.
                result = Encoding.UTF8.GetString(Convert.FromBase64String(base64text));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return result;
        }


        public static string GetUtilitiesVersion()
        {
            string version = string.Empty;

            try
            {
                string connectorpath = GetPathFromProgid("SmartOffice.SmartBinder.SmartBinderConnect");
                // If the registered path does not point to an existing file, the version stays
                // empty.
                if (File.Exists(connectorpath))
                {
                    FileVersionInfo fileversionInfo = FileVersionInfo.GetVersionInfo(connectorpath);

                    version = string.Format("{0}.{1}.{2}.{3}", fileversionInfo.FileMajorPart, fileversionInfo.FileMinorPart, fileversionInfo.FileBuildPart, fileversionInfo.FilePrivatePart);
                }

            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return version;
        }
        public static string GetPathFromProgid(string sProgId)
        {
            return Registry.GetPathFromProgid(sProgId);
        }

        public static void LogException(Exception ex)
        {
            LogException(ex.Message + Constants.NEW_LINE + ex.StackTrace);
        }

        public static void LogException(string msg)
        {
            try
            {
                // A new writer per message, so each logged exception is preceded by its own banner
                // and written to disk immediately.
                LogWriter log = new LogWriter();
                log.WriteToLog(msg);
                log.Flush();
            }
            catch (Exception)
            {
            }
        }
    }
}
