using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// Common helpers of the Lotus Notes plugin: Base64, posting options (string values under
    /// HKCU PostingOptions), folders, log and session checks.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// The options live under HKCU, so they are per user, and every value is written as a
        /// REG_SZ string.
        /// </summary>
        private static readonly string RegPath_PostingOptions = "SOFTWARE\\Tortaza Inc\\SmartMail\\PostingOptions";

        public static string String2Base64(string text)
        {
            string base64text = string.Empty;
            try
            {
                // Null text throws inside GetBytes and yields "", which cannot be told apart from
                // an empty input.
                base64text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
            catch (Exception) { }
            return base64text;
        }

        public static string Base64ToString(string base64text)
        {
            string text = string.Empty;
            try
            {
                // Invalid Base64 yields "" in the same way.
                text = Encoding.UTF8.GetString(Convert.FromBase64String(base64text));
            }
            catch (Exception) { }
            return text;
        }

        /// <summary>
        /// "1" and "true" (any case) are true; anything else is false.
        /// </summary>
        public static bool ToBool(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            // " TRUE " and "1" are true. "yes", "0" and "on" are false.
            return value.Trim() == "1" || value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static string GetPostingOption(string key)
        {
            object value = SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_PostingOptions, key);
            // A missing value gives "", which GetOption treats as "use the default".
            return value == null ? string.Empty : Convert.ToString(value);
        }

        public static void SetPostingOption(string key, string value)
        {
            // A null value is stored as an empty string, which reads back as the default.
            SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_PostingOptions, key, value ?? string.Empty, RegistryValueKind.String);
        }

        /// <summary>
        /// Inner text of the first element with this tag name anywhere in the document, else "".
        /// </summary>
        public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
        {
            string value = string.Empty;
            try
            {
                // GetElementsByTagName matches the qualified name in document order, at any depth.
                XmlNodeList nl = xmldoc.GetElementsByTagName(tagname);
                if (nl.Count > 0)
                    value = nl[0].InnerText;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return value;
        }

        /// <summary>
        /// Sets the text of the node at the XPath; a missing node is left alone.
        /// </summary>
        public static void SetNodeValue(ref XmlDocument xmldoc, string xpath, string value)
        {
            try
            {
                XmlNode node = xmldoc.SelectSingleNode(xpath);
                if (node != null)
                    node.InnerText = value;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        public static string GetSOVersion()
        {
            return SmartOfficeClientLib.Util.GetSOVersion();
        }

        public static string GetPathFromProgid(string sProgId)
        {
            return SmartOfficeClientLib.Registry.GetPathFromProgid(sProgId);
        }

        public static Image GetTransparentImage(Image src)
        {
            // The source image is left unchanged. The caller owns the new Bitmap.
            Bitmap result = new Bitmap(src);
            result.MakeTransparent(Color.Magenta);
            return result;
        }

        public static string GetFileSizeText(long size)
        {
            // 1023 gives "1023 bytes" and 1536 gives "1.5 KB". The decimal separator follows the
            // current culture.
            if (size < 1024)
                return size + " bytes";
            if (size < 1024 * 1024)
                return Math.Round(size / 1024.0, 1) + " KB";
            return Math.Round(size / (1024.0 * 1024.0), 1) + " MB";
        }

        /// <summary>
        /// Removes the class's CLSID and ProgID keys from HKCR.
        /// </summary>
        public static void CleanRegistry(Type t)
        {
            RegistryKey HKCR = Microsoft.Win32.Registry.ClassesRoot;
            try
            {
                // The registry key name for the class is the GUID in braces.
                string GuidStr = "{" + t.GUID.ToString().ToUpper() + "}";
                RegistryKey rk = HKCR.OpenSubKey("CLSID\\" + GuidStr + "\\ProgId", false);
                // When the ProgId key is missing, rk is null and the catch ends the method before
                // anything is deleted.
                string ProgID = (string)rk.GetValue("", String.Empty);
                rk.Close();

                rk = HKCR.OpenSubKey("CLSID\\", true);
                rk.DeleteSubKeyTree(GuidStr);
                // An empty ProgId is skipped, since DeleteSubKeyTree on an empty name would
                // address HKCR itself.
                if (!string.IsNullOrEmpty(ProgID))
                    HKCR.DeleteSubKeyTree(ProgID);
                rk.Close();
            }
            catch (Exception)
            { }
            finally
            {
                HKCR.Close();
            }
        }

        /// <summary>
        /// Deletes the plugin's profile folder (%APPDATA%\Tortaza Inc\SmartPost).
        /// </summary>
        public static void ClearProfile()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_PROFILE_NAME);
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Folder of the export file that SmartOffice writes for this plugin; created if missing.
        /// </summary>
        public static string GetExportDirectory()
        {
            // CreateDir returns the path even when creating it failed; the failure is only logged.
            return CreateDir(Path.GetTempPath() + Constants.DIR_PROFILE_NAME + "\\Export");
        }

        public static string GetTempNotesDirPath()
        {
            return CreateDir(Path.GetTempPath() + Constants.DIR_TEMP_NAME);
        }

        /// <summary>
        /// Folder of the mail attachments the agent detaches; ends with "\".
        /// </summary>
        public static string GetTempNotesAttachFolder()
        {
            // The trailing "\" lets callers append a file name directly.
            return CreateDir(GetTempNotesDirPath() + "\\" + Constants.DIR_ATTACHMENT) + "\\";
        }

        public static string GetLogDirPath()
        {
            return CreateDir(Path.GetTempPath() + "Tortaza Inc\\" + Constants.DIR_LOG_NAME);
        }

        public static string GetTempFile()
        {
            // The unique number keeps separate parameter files from overwriting each other.
            return GetTempNotesDirPath() + "\\" + Constants.PARAM_FILE_NAME + "_" + SmartOfficeClientLib.Util.GetUniqueNo() + ".xml";
        }

        private static string CreateDir(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return path;
        }

        /// <summary>
        /// ContextID is "module,correspondence[,office]"; module 23 gives "[SO#office#23#corr]".
        /// </summary>
        public static string GetSubjectFromContextID(string ContextID)
        {
            string strSubject = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(ContextID))
                    return strSubject;

                // Empty parts are removed, so "23,,1001" still has two parts.
                string[] arrContext = ContextID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrContext.Length < 2)
                    return strSubject;

                // A third part overrides the session's office id. With office 7, "23,1001" gives
                // "[SO#7#23#1001]". Any other module gives "".
                string sSOOfficeId = arrContext.Length > 2 ? arrContext[2] : SIManager.Instance.SOOfficeId;
                // A non-numeric module throws FormatException, which is logged and gives "".
                if (Convert.ToInt32(arrContext[0]) == 23)
                    strSubject = string.Format("[SO#{0}#{1}#{2}]", sSOOfficeId, arrContext[0], arrContext[1]);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return strSubject;
        }

        /// <summary>
        /// True when the SmartOffice session is active; otherwise, with bNotify, starts
        /// SmartBridgeDXO so the user can sign in.
        /// </summary>
        public static bool IsUserLoggedIn(bool bNotify)
        {
            bool isLoggedIn = false;
            try
            {
                isLoggedIn = SIManager.Instance.IsServerActive;
                // With bNotify false this is only a check. A failure is logged and reported as not
                // logged in.
                if (!isLoggedIn && bNotify)
                    SBDXOHelper.OpenSBDXO();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return isLoggedIn;
        }

        public static void LogException(Exception ex)
        {
            SIManager.Instance.LogException(ex);
        }

        public static void LogException(string text)
        {
            SIManager.Instance.LogException(text);
        }
    }
}
