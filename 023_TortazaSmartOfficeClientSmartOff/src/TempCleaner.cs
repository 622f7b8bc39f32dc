/*
 * Deletes expired files under a root folder and removes folders left empty. Callers set RootFolder
 * and optionally the skip lists and an expiration, then call Clean. Clean runs Initialize to fill
 * in defaults and walks the tree depth-first through CleanDir, which lists files with
 * DirectoryInfoEx. A file expires when the later of its creation and write times is older than the
 * limit. .log files under a day old are kept, and roots under the Personal folder's
 * DIR_MYDOCUMENTS_ROOT use one day as the limit.
 */
using System;
using System.IO;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
	internal class TempCleaner
	{
		#region Private Members
		private string _RootFolder = string.Empty;
		private string[] DEF_FOLDERS_TO_SKIP = new string[0] { };
		private string[] DEF_FILES_TO_SKIP = new string[0] { };
		private int DEF_FILE_EXPIRATION_MINUTE = 60;
		private int _FileExpirationInMinutes;
		private ArrayList _FoldersToSkip;
		private ArrayList _FilesToSkip;
		private bool _IsMyDocumentCleanup;
		private const int MAX_LOG_FILES_TO_KEEP = 3;
		private const string LOG_FILE_EXTN = ".log";
		#endregion Private Members

		#region Public Properties
		public string RootFolder
		{
			set { _RootFolder = value; }
		}
		/// <summary>
		/// Appends to the list made in the constructor instead of replacing it; names match exactly
		/// and case-sensitively.
		/// </summary>
		public ArrayList FoldersToSkip
		{
			set
			{
				try
				{
					if (value != null)
					{
						_FoldersToSkip.AddRange(value);
					}
				}
				catch (Exception ex)
				{
					LogWriterFactory.GetLogWriter("").LogException(ex);
				}
			}
		}

		public ArrayList FilesToSkip
		{
			set
			{
				try
				{
					if (value != null)
					{
						_FilesToSkip.AddRange(value);
					}
				}
				catch (Exception ex)
				{
					LogWriterFactory.GetLogWriter("").LogException(ex);
				}
			}
		}
		/// <summary>
		/// Zero or less is ignored, which leaves Initialize to use the registry value or 60
		/// minutes.
		/// </summary>
		public int FileExpirationInMinutes
		{
			set { if (value > 0) _FileExpirationInMinutes = value; }
		}
		#endregion Public Properties

		#region Constructor
		public TempCleaner()
		{
			try
			{
				_RootFolder = string.Empty;
				_FoldersToSkip = new ArrayList();
				_FilesToSkip = new ArrayList();
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
		}
		#endregion Constructor

		#region Clean
		/// <summary>
		/// Returns true once the walk finishes, even if some files could not be deleted.
		/// </summary>
		public bool Clean()
		{
			bool retVal = false;
			try
			{
				if (string.IsNullOrEmpty(_RootFolder) || !Directory.Exists(_RootFolder))
				{
					return retVal;
				}
				if (!Initialize())
				{
					return retVal;
				}

				DirectoryInfo rootFolder = new DirectoryInfo(_RootFolder);
				if (!rootFolder.Exists)
				{
					return retVal;
				}
				LogWriterFactory.GetLogWriter("").LogMessage("Cleanup Started for " + _RootFolder);
				CleanDir(rootFolder);
				LogWriterFactory.GetLogWriter("").LogMessage("Cleanup Done.");

				retVal = true;

			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return retVal;
		}

		/// <summary>
		/// Each call appends the default skip lists again. The expiration comes from the setter,
		/// else the registry, else DEF_FILE_EXPIRATION_MINUTE.
		/// </summary>
		private bool Initialize()
		{
			bool retVal = false;
			try
			{
				if (string.IsNullOrEmpty(_RootFolder) || !Directory.Exists(_RootFolder))
				{
					return retVal;
				}
				// StringArray copy
				Array folders = Array.CreateInstance(typeof(string), DEF_FOLDERS_TO_SKIP.Length);
				DEF_FOLDERS_TO_SKIP.CopyTo(folders, 0);
				_FoldersToSkip.AddRange(folders);
				Array files = Array.CreateInstance(typeof(string), DEF_FILES_TO_SKIP.Length);
				DEF_FILES_TO_SKIP.CopyTo(files, 0);
				_FilesToSkip.AddRange(files);

				if (_FileExpirationInMinutes <= 0)
				{
					string tmp = GetExpirationFromRegistry();
					if (!string.IsNullOrEmpty(tmp))
					{
						_FileExpirationInMinutes = Converter.ToInt(tmp);
					}
					if (_FileExpirationInMinutes <= 0)
					{
						_FileExpirationInMinutes = DEF_FILE_EXPIRATION_MINUTE;
					}
				}

				// set as my document cleanup
				string myDocsFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Constants.DIR_MYDOCUMENTS_ROOT);
				if (_RootFolder.StartsWith(myDocsFolder, StringComparison.OrdinalIgnoreCase))
				{
					// Only ever set, never cleared, for the life of this instance.
					_IsMyDocumentCleanup = true;
				}
				retVal = true;
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return retVal;
		}


		/// <summary>
		/// Subfolders are cleaned first, so any they empty are gone before this folder checks
		/// whether it is empty. A skipped or Master* folder keeps its whole subtree.
		/// </summary>
		private void CleanDir(DirectoryInfo dir)
		{
			try
			{
				if (_FoldersToSkip.Contains(dir.Name) ||
					dir.Name.StartsWith("Master", StringComparison.OrdinalIgnoreCase))
				{
					return;
				}

				DirectoryInfo[] subDirs = dir.GetDirectories("*", SearchOption.TopDirectoryOnly);
				foreach (DirectoryInfo subDir in subDirs)
				{
					CleanDir(subDir);
				}

				// set defaults for cleanup
				DateTime dtLog = DateTime.Now.Subtract(new TimeSpan(24, 0, 0));
				// With 60 minutes at 12:00, dtExpire is 11:00 and dtLog is 12:00 the day before. A
				// file written at 10:30 is deleted, but a .log file from 10:30 is kept.
				DateTime dtExpire = (_IsMyDocumentCleanup) ? dtLog : DateTime.Now.Subtract(new TimeSpan(0, 0, _FileExpirationInMinutes, 0));

				DirectoryInfoEx dirEx = new DirectoryInfoEx(dir.FullName);
				FileInfo[] files = dirEx.GetFiles("*.*", DirectoryInfoEx.SortField.NAME, DirectoryInfoEx.SortOrder.DESCENDING, SearchOption.TopDirectoryOnly);
				foreach (FileInfo file in files)
				{
					if (_FilesToSkip.Contains(file.Name))
					{
						continue;
					}

					DateTime lastModifiedTime = (file.CreationTime > file.LastWriteTime) ? file.CreationTime : file.LastWriteTime;
					// The extension match is case-sensitive, so .LOG files get no grace period.
					if (file.Extension.Equals(LOG_FILE_EXTN) && lastModifiedTime > dtLog)
					{
						continue;
					}

					if (lastModifiedTime < dtExpire)
					{
						try
						{
							File.Delete(file.FullName);
						}
						catch (Exception)
						{
						}
					}
				}

				// delete dir if empty
				if (dir.GetFileSystemInfos().Length == 0)
				{
					// Applies to the root folder too when it ends up empty.
					dir.Delete();
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
		}

		/// <summary>
		/// Reads the version under Constants.RegPath_SODI in HKCU, then the expiration under that
		/// version's subkey. A non-string value fails the cast, is logged and gives an empty
		/// string.
		/// </summary>
		private string GetExpirationFromRegistry()
		{
			string res = string.Empty;
			try
			{
				// get expiration in minutes from HKCU
				string sVersion = (string)Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI,
														Constants.RegKey_SOVersion);
				if (!string.IsNullOrEmpty(sVersion))
				{
					res = (string)Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SODI + @"\" + sVersion,
															Constants.RegKey_TempFileExpirationInMinutes);
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return res;
		}
		#endregion Clean
	}
}
