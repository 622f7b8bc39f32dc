using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
	/// <summary>
    /// Describes a class containing static methods that are 
    /// utilitizes for logging, registry manipulation, and 
    /// getting information pertaining to the extension and 
    /// its install environment.
	/// </summary>
	class Util
	{
        /// 
        /// <c>GetLongPathName</c> expands a short path to its long form.
        /// <param name="lpszShortPath">
        /// Null-terminated string that contains the path to expand.
        /// The string can be a share or a UNC name.
        /// </param>
        /// <param name="lpszLongPath">
        /// Pointer to a buffer to receive the long path. This path is 
        /// a null-terminated string. This call fails if the buffer is 
        /// not large enough to hold the path.
        /// </param>        
        /// <param name="cchBuffer">
        /// Short paths can be longer than long paths, so you always 
        /// need to provide a long path buffer length of MAX_PATH 
        /// (defined as 260) or greater for this call to work.
        /// </param>
        /// <returns>
        /// Possible return values are:
        /// DWORD. If the function succeeds, the return value is 
        /// the length of the string copied to lpszLongPath
        /// If the function fails, the return value is zero
        /// </returns>
        [DllImport("Kernel32.dll")]
        public static extern uint GetLongPathName(
            string lpszShortPath,
            [Out] StringBuilder lpszLongPath,
            uint cchBuffer);


        /// Method to clean the registry out when the Extension
        /// class is not registered properly for some reason ...
        public static void CleanRegistry(Type t)
        {
            RegistryKey HKCR = Registry.ClassesRoot;
            try
            {
                RegistryKey rk;
                // COM registers classes under CLSID as an uppercase GUID in braces.
                string GuidStr = "{" + t.GUID.ToString().ToUpper() + "}";
                //Delete the ProgID hive if it exists
                rk = HKCR.OpenSubKey("CLSID\\" + GuidStr + "\\ProgId", false);
                // The ProgID has to be read before the CLSID tree is deleted, because it lives
                // inside that tree. A missing key makes rk null, and the exception ends the
                // cleanup early.
                string ProgID = (string)rk.GetValue("", String.Empty);
                rk.Close();

                rk = HKCR.OpenSubKey("CLSID\\", true);
                rk.DeleteSubKeyTree(GuidStr);

                if (!string.IsNullOrEmpty(ProgID))
                    HKCR.DeleteSubKeyTree(ProgID);

                rk.Close();
            }
            catch (Exception)
            {}
            finally
            {
                HKCR.Close();
            }
        }

        /// <summary>
        /// Returns the value of the first descendant with the given tag name, or an empty string if
        /// there is none or on error.
        /// </summary>
        public static string GetXElementValue(XDocument xdoc, string elementTagName)
        {
            string value = string.Empty;
            try
            {
                XElement xNode = xdoc.Descendants(elementTagName).FirstOrDefault();
                if (xNode != null)
                {
                    value = xNode.Value;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return value;
        }

        public static string GetXAttributeValue(XElement xNode, string attribute)
        {
            string value = string.Empty;
            try
            {
                XAttribute xAttribute = xNode.Attribute(attribute);
                if (xAttribute != null)
                {
                    value = xAttribute.Value;
                }
            }
            catch (Exception) { }

            return value;
        }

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

        /// <summary>
        /// Get a directory for temporary file storage
        /// </summary>
        /// <returns></returns>
        public static string GetTempDirectory()
        {
            string tempdir = string.Empty;
            try
            {
                string fullpath = GetTempDirectory(true,false);
                DirectoryInfo di = new DirectoryInfo(fullpath);
                tempdir = di.Parent.FullName;
            }
            catch(Exception ex)
            {
                LogException(ex);
            }
            return tempdir;
        }

        
        /// <summary>
        /// bUpload selects the upload or download subfolder, and bClean empties an existing folder
        /// by deleting and recreating it. If deletion fails, for example because a file is open,
        /// the old folder is reused as it is.
        /// </summary>
        public static string GetTempDirectory(bool bUpload, bool bClean)
        {
            string tempdir = Path.GetTempPath()+Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_LOG_NAME + "\\" + Constants.DIR_TEMP_NAME;

            try
            {
                if (bUpload)
                    tempdir += "\\" +Constants.DIR_UPLOAD_NAME;
                else
                    tempdir += "\\" +Constants.DIR_DOWNLOAD_NAME;

                DirectoryInfo dir = new DirectoryInfo(tempdir);

                if ( !dir.Exists )
                    Directory.CreateDirectory(dir.FullName);
                else
                {
                    if ( bClean )
                    {
                        try
                        {
                            dir.Delete(true);
                            Directory.CreateDirectory(dir.FullName);
                        }
                        catch (Exception)
                        {
                            //there was a problem with deleting the directory
                            //more then likely there is a file(s) still open
                            //so let it continue on... in the temporary
                            //directory that was found
                        }
                    }
                }

                tempdir = dir.FullName;
            }
            catch(Exception ex)
            {
                LogException(ex);
            }
            return tempdir;
        }

        /*
         * look for the version of the interface
         */
        public static string GetUtilitiesVersion()
        {
            string version = string.Empty;
            try
            {
                // The version shown in the log banner is the file version of the binary registered
                // for this ProgID; it is empty if the ProgID cannot be resolved.
                string progid = "SmartOffice.SmartBinder.SmartBinderConnect";

                string filepath = GetPathFromProgid(progid);

                if ( File.Exists(filepath) )
                {
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(filepath);

                    version = string.Format("{0}.{1}.{2}.{3}", fvi.FileMajorPart, fvi.FileMinorPart, fvi.FileBuildPart, fvi.FilePrivatePart);
                }
            }
            catch(Exception ex)
            {
                LogException(ex);
            }
            return version;
        }

        public static string GetPathFromProgid(string sProgId)
        {
            return SmartOfficeClientLib.Registry.GetPathFromProgid(sProgId);
        }

        /// <summary>
        /// Each call creates a new LogWriter and flushes immediately, so every exception is written
        /// to disk at once.
        /// </summary>
        public static void LogException(Exception ex)
        {
            LogException(ex.Message + Constants.NEW_LINE + ex.StackTrace);
        }

        public static void LogException(string msg)
        {
            try
            { 
                LogWriter logger = new LogWriter();
                logger.WriteToLog(msg);
                logger.Flush();
            }
            catch (Exception) {}
        }        

        public static string GetProfileDirPath()
        {
            string path = string.Empty;
            try
            {
                path = Path.Combine(Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), Constants.DIR_PROFILE_NAME);
                if (!Directory.Exists( path ))
                    Directory.CreateDirectory(path);
            }
            catch ( Exception e )
            {
                LogException( e );                
            }

            return path;
        }

        public static double ToDouble(string text)
        {
            double result = 0;
            try
            {
                // Parsing uses en-US so "1.5" reads the same whatever the user's locale; invalid
                // text returns 0 after logging the exception.
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                result = Convert.ToDouble(text, nfi);
            }
            catch ( Exception e )
            {
                LogException( e );
            }
            return result;
        }
	}
}
