/*
 * Keeps a per-user pending list of files to post in PostList.xml, and reads folder-watch settings
 * from Config.xml, both under the application-data folder in Tortaza Inc\SOFolderWatch; it also
 * holds path, version, naming and encoding helpers. AddToPendingList creates PostList.xml on first
 * use, so GetPendingFiles, RemoveFromPendingList and ClearPendingList find nothing until it has
 * run. Each list method loads the whole XML file, edits it in memory and saves it again. Add and
 * Remove match entries by their normalized full path. Most methods catch their own exceptions and
 * return an empty or partial result instead of throwing, usually after passing the exception to
 * LogException.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SOFolderWatch.Util
{
	internal class SmartUtil
	{
		[DllImport("Kernel32.dll")]
			private static extern uint GetLongPathName(string lpszShortPath, [Out] StringBuilder lpszLongPath, uint cchBuffer);
		/// <summary>
		/// Returns whatever Registry.GetPathFromProgid gives for the ProgID; unlike the other
		/// helpers here, it catches no exceptions.
		/// </summary>
		public static string GetPathFromProgid(string sProgId)
		{
			return Registry.GetPathFromProgid(sProgId);
		}		
		/// <summary>
		/// Log Exception.
		/// </summary>
		/// <param name="ex"></param>
		public static void LogException(Exception ex)
		{
			// The empty catch keeps logging from ever throwing, which matters because most helpers
			// call this from their own catch blocks; a failed log write is silently dropped.
			try
			{
				LogWriter logWriter = new LogWriter(); 
				// One entry is the message, a CRLF, then the stack trace, which is null for an
				// exception that was created but never thrown, as in GetPendingFiles, so only the
				// message shows.
				logWriter.WriteToLog(ex.Message + "\r\n" + ex.StackTrace);					
				logWriter.Flush();
				logWriter = null;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Gets list of files that are pending to be posted.
		/// </summary>
		/// <returns></returns>
		public static ArrayList GetPendingFiles()
		{
			// The list is returned even after an error, so the caller gets the entries read before
			// the failure, or an empty list.
			ArrayList arrFileList = new ArrayList();
			try
			{
				// Builds <AppData>\Tortaza Inc\SOFolderWatch and creates both folders if missing;
				// AddToPendingList does the same, while Remove and Clear only build the path and
				// return when the file is absent.
				string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string strRootDir = strAppDataDir + "\\Tortaza Inc"; ;
				if(!Directory.Exists(strRootDir))
				{
					Directory.CreateDirectory(strRootDir);
				}

				string strConfigDir = strRootDir + "\\SOFolderWatch"; ;
				if(!Directory.Exists(strConfigDir))
				{
					Directory.CreateDirectory(strConfigDir);
				}

				string strPostListFileName = strConfigDir + "\\PostList.xml";

                XmlDocument doc = new XmlDocument();
                if (!File.Exists(strPostListFileName))
                {
                    // A missing list is expected until AddToPendingList first runs, but it is
                    // still logged before the empty list is returned.
                    SmartUtil.LogException(new Exception("PostList.xml file not present."));
                    return arrFileList;
                }
                    
				doc.Load(strPostListFileName);
				// Only the first FileInfo element is read, and entries are walked from its first
				// FilePath onward through NextSibling.
				XmlNode rootInfo = doc.DocumentElement.SelectSingleNode(".//FileInfo");
				XmlNode filePath = rootInfo.SelectSingleNode(".//FilePath");
				while(filePath != null)
				{
					string strFilePath = filePath.InnerText;
					// Entries whose file no longer exists are skipped here but stay in
					// PostList.xml; only RemoveFromPendingList or ClearPendingList drops them.
					if(!File.Exists(strFilePath))
					{
						filePath = filePath.NextSibling;
						continue;
					}

					filePath = filePath.NextSibling;
					FileInfo fileInfo = new FileInfo(strFilePath);
					// FullName gives the absolute path, the same form that AddToPendingList
					// stores.
					arrFileList.Add(fileInfo.FullName);
				}
			}
			catch(Exception exc)
			{
				LogException(exc);				
			}
			return arrFileList;
		}

		/// <summary>
		/// Adds file to list of files that are pending to be posted.
		/// </summary>
		/// <param name="strFilePath"></param>
		public static void AddToPendingList(String strFilePath)
		{
			try
			{
				// One spelling a file: the dialogs join folder + "\\" + name, the watchers use "/" here.
				strFilePath = Path.GetFullPath(strFilePath);
				string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string strRootDir = strAppDataDir + "\\Tortaza Inc"; ;
				if(!Directory.Exists(strRootDir))
				{
					Directory.CreateDirectory(strRootDir);
				}

				string strConfigDir = strRootDir + "\\SOFolderWatch"; ;
				if(!Directory.Exists(strConfigDir))
				{
					Directory.CreateDirectory(strConfigDir);
				}

				string strPostListFileName = strConfigDir + "\\PostList.xml";

				XmlDocument doc = new XmlDocument();

				//Create PostList.xml file if not present.
				bool bIsFileNotPresent = false;
				// On first use it writes a file holding only an empty PostList root (Close ends
				// the open element), reloads it and adds a FileInfo in memory; the flag then skips
				// the duplicate scan, because the list is known to be empty.
				if(!File.Exists(strPostListFileName))
				{				
					XmlTextWriter xmlWriter = new XmlTextWriter(strPostListFileName, System.Text.Encoding.UTF8);
					xmlWriter.Formatting = Formatting.Indented;
					xmlWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					xmlWriter.WriteStartElement("PostList");
					xmlWriter.Close();

					doc.Load(strPostListFileName);
					XmlNode nodeRoot = doc.DocumentElement;
					XmlNode nodeFileInfo = doc.CreateNode(XmlNodeType.Element, "FileInfo", "");
					nodeRoot.AppendChild(nodeFileInfo);
					bIsFileNotPresent = true;
				}
				else
					doc.Load(strPostListFileName);

				  
			    bool bIsFilePresent = false;				
				XmlNode rootInfo = doc.DocumentElement.SelectSingleNode(".//FileInfo"); 
				if(!bIsFileNotPresent)
				{
					XmlNode filePath = rootInfo.SelectSingleNode(".//FilePath");
					while(filePath != null)
					{
						string strNodePath = filePath.InnerText;
						// String.Equals compares ordinally and case-sensitively, so only paths
						// spelled identically after GetFullPath count as the same entry.
						if(strNodePath.Equals(strFilePath))
						{
							bIsFilePresent = true;
							break;						
						}
						else
							filePath = filePath.NextSibling;
					}
				}

				// A path already listed leaves the entries unchanged, though the document is still
				// saved below.
				if(!bIsFilePresent)
				{
					XmlElement eleFilePath = doc.CreateElement("FilePath");
					eleFilePath.InnerText = strFilePath;
					rootInfo.AppendChild(eleFilePath);
				}

				// The whole file is rewritten on every call, including the first, which persists
				// the FileInfo added in memory.
				doc.Save(strPostListFileName);
			}
			catch (Exception exc)
			{
				LogException(exc);				
			}
		}


		/// <summary>
		/// Removes the specified file from list of files pending to be posted.
		/// </summary>
		/// <param name="strFilePath"></param>
		public static void RemoveFromPendingList(String strFilePath)
		{
			try
			{
				strFilePath = Path.GetFullPath(strFilePath);
				string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string strRootDir = strAppDataDir + "\\Tortaza Inc"; 								
				string strConfigDir = strRootDir + "\\SOFolderWatch"; 
				string strPostListFileName = strConfigDir + "\\PostList.xml";

				// With no list there is nothing to remove, and unlike AddToPendingList this does
				// not create the folders.
				if(!File.Exists(strPostListFileName))
					return;

				bool bIsFilePresent = false;				
				XmlDocument doc = new XmlDocument();
				doc.Load(strPostListFileName);
				XmlNode rootInfo = doc.DocumentElement.SelectSingleNode(".//FileInfo");
				XmlNode filePath = rootInfo.SelectSingleNode(".//FilePath");
				while(filePath != null)
				{
					string strNodePath = filePath.InnerText;
					// Uses the same ordinal match as AddToPendingList, and only the first matching
					// entry is removed.
					if(strNodePath.Equals(strFilePath))
					{
						bIsFilePresent = true;
						break;						
					}
					else
						filePath = filePath.NextSibling;
				}

				if(bIsFilePresent)
				{
					rootInfo.RemoveChild(filePath);					
				}

				doc.Save(strPostListFileName);				

				// Once FileInfo is empty the file is deleted, even when nothing matched. The next
				// AddToPendingList recreates it, and until then GetPendingFiles logs the file as
				// missing.
				if(rootInfo.ChildNodes.Count == 0) //no entries, delete post file
					File.Delete(strPostListFileName);
			}
			catch (Exception exc)
			{
				LogException(exc);				
			}
		}


		/// <summary>
		/// Clears pending list
		/// </summary>
		public static void ClearPendingList()
		{
			try
			{
				string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string strRootDir = strAppDataDir + "\\Tortaza Inc"; 								
				string strConfigDir = strRootDir + "\\SOFolderWatch"; 
				string strPostListFileName = strConfigDir + "\\PostList.xml";

				if(!File.Exists(strPostListFileName))
					return;

				XmlDocument doc = new XmlDocument();
				doc.Load(strPostListFileName);
				XmlNode rootInfo = doc.DocumentElement.SelectSingleNode(".//FileInfo");
				if(rootInfo != null)
				{
					// RemoveAll drops every entry and any attributes of FileInfo but keeps the
					// element and the file, unlike the delete-on-empty in RemoveFromPendingList.
					rootInfo.RemoveAll();
					doc.Save(strPostListFileName);
				}
			}
			catch (Exception exc)
			{
				LogException(exc);				
			}
		}

		/// <summary>
		/// Gets a dictionary of file types (a boolean for each types that indicates
		/// whether to include it in the folder watch or not)
		/// </summary>
		/// <returns></returns>
		public static Hashtable GetFileTypes()
		{
			Hashtable oTypes = new Hashtable();
			try
			{
				string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string strRootDir = strAppDataDir + "\\Tortaza Inc";
				string strConfigDir = strRootDir + "\\SOFolderWatch";
				string strConfigFile = strConfigDir + "\\Config.xml";

				// With no Config.xml, an empty table is returned and nothing is logged.
				if (File.Exists(strConfigFile))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(strConfigFile);
					// Every FileType element anywhere in Config.xml counts; one lacking a Type or
					// Check child is ignored.
					XmlNodeList nodeFileTypes = doc.GetElementsByTagName("FileType");
                    foreach (XmlNode nodeFileType in nodeFileTypes)
                    {
                        XmlNode nodeFile = nodeFileType.SelectSingleNode("Type");
                        XmlNode nodeCheck = nodeFileType.SelectSingleNode("Check");
                        if (nodeFile != null && nodeCheck != null)
                        {
                            // Only the exact text 1 includes a type, so 0, true or blank all map
                            // to false.
                            bool bInclude = (nodeCheck.InnerText == "1");
                            // Hashtable.Add throws on a repeated Type. That exception is caught
                            // below, so the table returned holds only the types read before the
                            // repeat.
                            oTypes.Add(nodeFile.InnerText, bInclude);
                        }
                    }
				}
			}
			catch (Exception exc)
			{
				LogException(exc);
			}
			return oTypes;
		}

        /// <summary>
        /// Gets the all dir paths that need to be watched
        /// for file changes
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetWatchList()
        {
            ArrayList al = new ArrayList();
            try
            {
                string strAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);                
                string strRootDir = strAppDataDir + "\\Tortaza Inc";                
                string strConfigDir = strRootDir + "\\SOFolderWatch";                
                string strConfigFile = strConfigDir + "\\Config.xml";                

                if (File.Exists(strConfigFile))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(strConfigFile);
                    // Each DirInfo element adds the text of its RootDir child, in document order;
                    // a DirInfo without RootDir is skipped, and a missing Config.xml gives an
                    // empty list.
                    XmlNodeList nodeDirs = doc.GetElementsByTagName("DirInfo");
                    foreach (XmlNode nodeDir in nodeDirs)
                    {
                        XmlNode nodeDirPath = nodeDir.SelectSingleNode("RootDir");
                        if (nodeDirPath != null)
                        {
                            al.Add(nodeDirPath.InnerText);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogException(exc);
            }
            return al;
        }

		/// <summary>
		/// Loads the bmp into Icon object
		/// </summary>
		/// <param name="bmp"></param>
		/// <returns></returns>
		public static Icon BmpToIcon(Bitmap bmp)
		{
			Icon icon = null;
			try
			{
				// b refers to the caller's bitmap, so the magenta-to-transparent change is also
				// made on the caller's object.
				Bitmap b = bmp;
				b.MakeTransparent(Color.Magenta);
				// On failure the error is logged and null is returned.
				icon = Icon.FromHandle(b.GetHicon());
			}
			catch(Exception exc)
			{
				LogException(exc);
			}

			return icon;
		}

		/// <summary>
		/// Returns current version of SmartOffice Utilities.
		/// </summary>
		/// <returns></returns>
		public static String GetUtilitiesVersion()
		{
			String sVersion = String.Empty;
			// Failures are swallowed without logging, and the empty string is returned when the
			// ProgID cannot be resolved to an existing file.
			try
			{
				String sProgId = "SmartOffice.SmartBinder.SmartBinderConnect";
				String sFileName = GetPathFromProgid(sProgId);
				if (File.Exists(sFileName))
				{
					FileVersionInfo oVersion = FileVersionInfo.GetVersionInfo(sFileName);                        
					// Four parts are kept: major 5, minor 1, build 20 and private 3 give 5.1.20.3.
					sVersion = String.Format("{0}.{1}.{2}.{3}",
						oVersion.FileMajorPart, oVersion.FileMinorPart,
						oVersion.FileBuildPart, oVersion.FilePrivatePart);
				}
			}
			catch (Exception)
			{
			}

			return sVersion;
		}

		/// <summary>
		/// Gets the Data File Watch version
		/// </summary>
		/// <returns></returns>
		public static String GetAssemblyVersion()
		{
			String sVersion = String.Empty;
			try
			{
				// The version is read from the file behind the executing assembly's first module.
				String sFileName = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;                    
				FileVersionInfo oVersion = FileVersionInfo.GetVersionInfo(sFileName);                        
				sVersion = String.Format("{0}.{1}",                        
					oVersion.FileMajorPart, oVersion.FileMinorPart);                    
			}
			catch (Exception)
			{
			}
			return sVersion;
		}

		/// <summary>
		/// Gets the dir path of logging directory
		/// </summary>
		/// <returns></returns>
		public static String GetLogDirPath()
		{
			String strLogPath = String.Empty;
			try
			{
				// Result is <temp>\<DIR_ROOT_PATH>\<DIR_LOG_PATH>, created if missing; on failure
				// the path built so far is returned, which may be empty or not exist on disk.
				strLogPath = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_PATH);
				strLogPath = Path.Combine(strLogPath, Constants.DIR_LOG_PATH);
				if (!Directory.Exists(strLogPath))
					Directory.CreateDirectory(strLogPath);
			}
			catch (Exception exc)
			{
				LogException(exc);
			}
			return strLogPath;
		}

		/// <summary>
		/// Gets the dir path where the param file needs to be
		/// created.
		/// </summary>
		/// <returns></returns>
		public static String GetTempDirPath()
		{
			String strTempPath = String.Empty;
			try
			{
				// Same pattern as GetLogDirPath, ending in DIR_TEMP_NAME.
				strTempPath = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_PATH);
				strTempPath = Path.Combine(strTempPath, Constants.DIR_TEMP_NAME);
				if (!Directory.Exists(strTempPath))
					Directory.CreateDirectory(strTempPath);
			}
			catch (Exception exc)
			{
				LogException(exc);
			}
			return strTempPath;
		}
        /// <summary>
        /// returns unique number that can be used in 
        /// generting unique file names
        /// </summary>
        /// <returns></returns>
        public static String GetUniqueNo()
        {
            String strUniqNo = String.Empty;
            try
            {
                DateTime dt = DateTime.Now;
                // The fields are joined with no separators or zero padding, so hour 9, minute 5
                // and second 7 add 957 and millisecond 42 adds 42; the length varies.
                strUniqNo = String.Format("{0}{1}{2}{3}{4}{5}{6}",
                    dt.Month, dt.Day, dt.Year, dt.Hour,
                    dt.Minute, dt.Second, dt.Millisecond);
            }
            catch (Exception)
            {
            }
            return strUniqNo;
        }

        /// <summary>
        /// Gets a new file name that can be used as param file
        /// </summary>
        /// <returns></returns>
        public static string GetTempFile()
        {
            String strFileName = String.Empty;
            try
            {
                // Only a name is built: <temp dir>\<PARAM_FILE_NAME>_<unique number>.xml. The file
                // itself is not created, though GetTempDirPath creates its folder.
                strFileName = GetTempDirPath() + "\\" + 
                    Constants.PARAM_FILE_NAME + "_" + SmartUtil.GetUniqueNo() + ".xml" ;
            }
            catch (Exception exc)
            {
                LogException(exc);
            }
            return strFileName;
        }

		/// <summary>
		/// Converts the text to base 64 encoding.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static String String2Base64(String text)
		{
			String sBase64 = String.Empty;
			try
			{
				// Null and empty input both give the empty string.
				if (String.IsNullOrEmpty(text))
					return sBase64;

				// Text is encoded as UTF-8 before Base64, so Hi (bytes 0x48 0x69) becomes SGk=.
				sBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
			}
			catch (Exception exc)
			{
				SmartUtil.LogException(exc);
			}
			return sBase64;
		}
    }
}
