using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    /// <summary>
    /// Helpers of the add-in: posting options (HKCU ...\SmartMail\PostingOptions), folders, log,
    /// session check, registry clean-up, text and image conversions.
    /// </summary>
    internal static class Util
    {
        private static readonly string RegPath_PostingOptions = @"SOFTWARE\Tortaza Inc\SmartMail\PostingOptions";

        #region Text
        public static string String2Base64(string text)
        {
            string base64text = string.Empty;
            try
            {
                base64text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
            catch (Exception) { }
            return base64text;
        }

        /// <summary>
        /// Empty when the text is not Base64.
        /// </summary>
        public static string Base64ToString(string base64text)
        {
            string value = string.Empty;
            try
            {
                value = Encoding.UTF8.GetString(Convert.FromBase64String(base64text));
            }
            catch (Exception) { }
            return value;
        }

        public static bool ToBool(string value)
        {
            return Converter.ToBool(value);
        }

        /// <summary>
        /// Reads "12.0" the same whatever the user's locale; invalid text gives 0.
        /// </summary>
        public static double ToDouble(string text)
        {
            double result = 0;
            try
            {
                result = Convert.ToDouble(text, new CultureInfo("en-US", false).NumberFormat);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return result;
        }

        public static bool IsNumeric(string text)
        {
            long number;
            return !string.IsNullOrEmpty(text) && long.TryParse(text, out number);
        }

        public static string GetUniqueNo()
        {
            return SmartOfficeClientLib.Util.GetUniqueNo();
        }

        public static string GetFileSizeText(long size)
        {
            if (size < 1024)
                return size + " bytes";
            if (size < 1024 * 1024)
                return Math.Round(size / 1024.0, 1) + " KB";
            return Math.Round(size / (1024.0 * 1024.0), 1) + " MB";
        }

        public static string GetExtnDescription(string extn)
        {
            string description = SmartOfficeClientLib.Registry.GetDescriptionByExtn(extn);
            if (string.IsNullOrEmpty(description) && !string.IsNullOrEmpty(extn))
                description = extn.TrimStart('.').ToUpperInvariant() + " File";
            return description;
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

                string[] arrContext = ContextID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrContext.Length < 2)
                    return strSubject;

                string sSOOfficeId = arrContext.Length > 2 ? arrContext[2] : SIManager.Instance.SOOfficeId;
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
        /// The reverse of GetSubjectFromContextID: a subject holding "[SO#office#module#corr]"
        /// gives "module,corr,office"; any other subject gives "".
        /// </summary>
        public static string GetContextIDFromSubject(string subject)
        {
            if (string.IsNullOrEmpty(subject))
                return string.Empty;
            Match m = Regex.Match(subject, @"\[SO#(\d+)#(\d+)#(\d+)\]");
            return m.Success ? m.Groups[2].Value + "," + m.Groups[3].Value + "," + m.Groups[1].Value : string.Empty;
        }
        #endregion

        #region Posting options
        public static string GetPostingOption(string key)
        {
            object value = SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_PostingOptions, key);
            return value == null ? string.Empty : Convert.ToString(value);
        }

        public static void SetPostingOption(string key, string value)
        {
            SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_PostingOptions, key, value ?? string.Empty, RegistryValueKind.String);
        }

        public static string GetSOVersion()
        {
            return SmartOfficeClientLib.Util.GetSOVersion();
        }
        #endregion

        #region XML
        /// <summary>
        /// Inner text of the first element with this tag name anywhere in the document, else "".
        /// </summary>
        public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
        {
            string value = string.Empty;
            try
            {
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
        #endregion

        #region Folders and files
        public static string GetAssemblyPath()
        {
            return Path.GetDirectoryName(new Uri(typeof(Util).Assembly.CodeBase).LocalPath);
        }

        public static string GetPathFromProgid(string sProgId)
        {
            return SmartOfficeClientLib.Registry.GetPathFromProgid(sProgId);
        }

        /// <summary>
        /// %APPDATA%\Tortaza Inc\SmartPost (the address mappings); created if missing.
        /// </summary>
        public static string GetProfileDirPath()
        {
            return CreateDir(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.DIR_PROFILE_NAME));
        }

        public static string GetTempDirPath()
        {
            return CreateDir(Path.GetTempPath() + Constants.DIR_TEMP_NAME);
        }

        /// <summary>
        /// Where the attachments of the mails being posted are saved, one sub-folder a mail.
        /// </summary>
        public static string GetAttachmentDirPath()
        {
            return CreateDir(GetTempDirPath() + "\\" + Constants.DIR_ATTACHMENT);
        }

        public static string GetLogDirPath()
        {
            return CreateDir(Path.GetTempPath() + Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_LOG_NAME);
        }

        /// <summary>
        /// A new name for the SmartPost parameter file in the temp folder.
        /// </summary>
        public static string GetTempFile()
        {
            return GetTempDirPath() + "\\" + Constants.PARAM_FILE_NAME + "_" + GetUniqueNo() + ".xml";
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
        #endregion

        #region Registration
        /// <summary>
        /// Removes the class's CLSID and ProgID keys from HKCR.
        /// </summary>
        public static void CleanRegistry(Type t)
        {
            RegistryKey HKCR = Microsoft.Win32.Registry.ClassesRoot;
            try
            {
                string GuidStr = "{" + t.GUID.ToString().ToUpper() + "}";
                RegistryKey rk = HKCR.OpenSubKey("CLSID\\" + GuidStr + "\\ProgId", false);
                string ProgID = (string)rk.GetValue("", String.Empty);
                rk.Close();

                rk = HKCR.OpenSubKey("CLSID\\", true);
                rk.DeleteSubKeyTree(GuidStr);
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
        /// Deletes the add-in's profile folder (%APPDATA%\Tortaza Inc\SmartPost).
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
        #endregion

        #region Session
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
                if (!isLoggedIn && bNotify)
                    SBDXOHelper.OpenSBDXO();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            finally
            {
                if (!isLoggedIn) LogMessage("SmartMailOLPlugin::IsUserLoggedIn... False");
            }
            return isLoggedIn;
        }
        #endregion

        #region Images
        public static Image GetTransparentImage(Image src)
        {
            Bitmap result = new Bitmap(src);
            result.MakeTransparent(Color.Magenta);
            return result;
        }

        public static void ReplaceColor(ref Bitmap bmp, Color oldcolor, Color newcolor)
        {
            try
            {
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(x, y) == oldcolor)
                            bmp.SetPixel(x, y, newcolor);
            }
            catch (Exception) { }
        }
        #endregion

        #region Log
        private static LogWriter Log
        {
            get { return LogWriterFactory.GetLogWriter(Path.Combine(GetLogDirPath(), Constants.LOG_FILE_NAME)); }
        }

        public static void LogException(Exception ex)
        {
            Log.LogException(ex);
        }

        public static void LogException(string text)
        {
            Log.LogException(text);
        }

        public static void LogMessage(string text)
        {
            Log.LogMessage(text);
        }

        public static void LogFlush()
        {
            Log.Flush();
        }
        #endregion
    }
}
