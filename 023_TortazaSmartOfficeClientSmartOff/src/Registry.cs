/*
 * Wraps Windows registry work for the client: reading and writing values, finding a COM server's
 * file from a ProgID, mapping extensions to MIME types, descriptions and opening programs, and
 * adding or removing file and URL protocol associations under HKCU and HKLM. GetRegValue,
 * SetRegValue and DeleteRegKey pass their root through OpenBaseKey, so they use the 64-bit view
 * when Util.HasOffice64 is true. Each Register method first calls its UnRegister counterpart.
 * Every public method catches its own exceptions, logging or dropping them, so callers get empty
 * strings, null or no effect instead.
 */
using System;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
	public static class Registry
	{
		#region RegPath_MIME_ContentType
		const string RegPath_MIME_ContentType = @"MIME\Database\Content Type";
		#endregion RegPath_MIME_ContentType

		#region OpenBaseKey
		/// <summary>
		/// Returns a newly opened 64-bit view of HKLM, HKCU or HKCR only when Util.HasOffice64 is
		/// true. Any other root, a false check or an error returns rootkey itself, with roots
		/// matched by reference.
		/// </summary>
		public static RegistryKey OpenBaseKey(RegistryKey rootkey)
		{
			RegistryKey key = rootkey;
			try
			{
				if (Util.HasOffice64())
				{
					if (rootkey == Microsoft.Win32.Registry.LocalMachine)
					{
						key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
					}
					else if (rootkey == Microsoft.Win32.Registry.CurrentUser)
					{
						key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
					}
					else if (rootkey == Microsoft.Win32.Registry.ClassesRoot)
					{
						key = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
					}
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return key;
		}
		#endregion OpenBaseKey

		#region GetPathFromProgid
		/// <summary>
		/// ProgID\CLSID gives the class id. HKLM SOFTWARE\Classes\CLSID is then tried for
		/// LocalServer32, then for InprocServer32, then on 64-bit platforms the Wow6432Node copy.
		/// The result is empty when nothing leads to an existing file.
		/// </summary>
		public static string GetPathFromProgid(string sProgId)
		{
			string sPath = string.Empty;
			try
			{
				string caminho = string.Empty;
				// sProgId keeps this suffix from here on, so the not-found message shows it too.
				sProgId = sProgId + @"\CLSID";
				object val = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, sProgId, string.Empty);
				if (val != null)
				{
					string registro = @"SOFTWARE\Classes\CLSID\" + (string)val + @"\LocalServer32";
					object local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, string.Empty);
					try
					{
						if (local == null)
						{
							registro = @"SOFTWARE\Classes\CLSID\" + (string)val + @"\InprocServer32";
							local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, string.Empty);
							// mscoree.dll here marks a .NET class, so the assembly's CodeBase file
							// URL is read and turned into a local path; an empty CodeBase counts
							// as not found.
							if ((local == null) || ((string)local).Contains("mscoree.dll"))
							{
								local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, "CodeBase");
								string urlPath = (string)local;
								if (!string.IsNullOrEmpty(urlPath))
								{
									Uri fileUrl = new Uri(urlPath);
									local = fileUrl.LocalPath;
								}
								else
								{
									local = null;
								}
							}
						}
					}
					catch (Exception ex)
					{
						LogWriterFactory.GetLogWriter("").LogException(ex);
					}
					// The same LocalServer32, InprocServer32 and CodeBase sequence runs under the
					// 32-bit Wow6432Node tree, reached only when the native lookup found nothing.
					if ((local == null) && Util.Is64bitPlatform())
					{
						registro = @"SOFTWARE\Classes\Wow6432Node\CLSID\" + (string)val + @"\LocalServer32";
						local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, string.Empty);
						if (local == null)
						{
							registro = @"SOFTWARE\Classes\Wow6432Node\CLSID\" + (string)val + @"\InprocServer32";
							local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, string.Empty);
							if ((local == null) || ((string)local).Contains("mscoree.dll"))
							{
								local = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, registro, "CodeBase");
								string urlPath = (string)local;
								if (!string.IsNullOrEmpty(urlPath))
								{
									Uri fileUrl = new Uri(urlPath);
									local = fileUrl.LocalPath;
								}
								else
								{
									local = null;
								}
							}
						}
					}
					if (local != null)
					{
						caminho = (string)local;
					}
				}
				if (!string.IsNullOrEmpty(caminho))
				{
					// Arguments and quotes after the path are dropped by joining space-separated
					// tokens, with quotes trimmed, until the result is an existing file. For
					// "C:\Program Files\App\app.exe" /x, C:\Program fails, then C:\Program
					// Files\App\app.exe matches.
					caminho = caminho.Replace("file:///", " ");
					string[] param = caminho.Split(' ');
					caminho = string.Empty;
					bool bChanged = false;
					foreach (string str in param)
					{
						caminho += str.Trim('"');
						if (System.IO.File.Exists(caminho))
						{
							bChanged = true;
							break;
						}
						else
						{
							caminho += " ";
						}
					}

					// bChanged is true only when some prefix of the tokens named a file; FullName
					// then gives it as an absolute path.
					if (bChanged)
					{
						sPath = new System.IO.FileInfo(caminho).FullName;
					}
					else
					{
						string message = @"Prog ID : " + sProgId + @" - File not found.";
						LogWriterFactory.GetLogWriter("").LogMessage(message);
					}
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
				sPath = string.Empty;
			}
			return sPath;
		}
		#endregion GetPathFromProgid

		#region RegistrySetValue
		/// <summary>
		/// Creates regpath when it is absent. Every exception is swallowed without logging, so a
		/// failed write is invisible to the caller.
		/// </summary>
		public static void SetRegValue(RegistryKey RootKey, string regpath, string regkey, object regval, RegistryValueKind valuekind)
		{
			try
			{
				RegistryKey key = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(RootKey);
				RegistryKey subkey = key.OpenSubKey(regpath, true);
				if (subkey == null)
				{
					subkey = key.CreateSubKey(regpath);
				}
				if (subkey != null)
				{
					subkey.SetValue(regkey, regval, valuekind);
					subkey.Close();
				}
				key.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes the value with the kind Windows infers from its type (a string as REG_SZ).
		/// </summary>
		public static void SetRegValue(RegistryKey RootKey, string regpath, string regkey, object regval)
		{
			SetRegValue(RootKey, regpath, regkey, regval, RegistryValueKind.Unknown);
		}
		#endregion RegistrySetValue

		#region RegistryGetValue
		/// <summary>
		/// Returns null unless regkey is among the value names, so a missing key and a missing
		/// value look alike. string.Empty reads the default value, which is listed only when set.
		/// </summary>
		public static object GetRegValue(RegistryKey RootKey, string regpath, string regkey)
		{
			object retVal = null;
			try
			{
				RegistryKey key = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(RootKey);
				RegistryKey subkey = key.OpenSubKey(regpath, false);
				if (subkey != null)
				{
					string[] sKeys = subkey.GetValueNames();
					if ((sKeys != null) && (sKeys.Length > 0) && new System.Collections.ArrayList(sKeys).Contains(regkey))
					{
						retVal = subkey.GetValue(regkey, null);
					}
					subkey.Close();
				}
				key.Close();
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return retVal;
		}
		#endregion RegistryGetValue

		#region GetExtnByMimeType
		/// <summary>
		/// Reads ClassesRoot directly rather than through OpenBaseKey, and falls back to .rtf for
		/// application/rtf.
		/// </summary>
		public static string GetExtnByMIMEType(string MIMEType)
		{
			string sExtn = string.Empty;
			try
			{
				RegistryKey subkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(RegPath_MIME_ContentType + @"\" + MIMEType, false);
				if (subkey != null)
				{
					sExtn = (string)subkey.GetValue("Extension");
					subkey.Close();
				}
				if (string.IsNullOrEmpty(sExtn) && MIMEType.Equals("application/rtf", StringComparison.OrdinalIgnoreCase))
				{
					sExtn = ".rtf";
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sExtn;
		}
		#endregion GetExtnByMimeType

		#region GetMIMETypeByExtn
		/// <summary>
		/// Tries three sources in order: the first MIME\Database\Content Type subkey whose
		/// Extension equals the lowercased input, then the extension key's own Content Type value,
		/// then .rtf mapped to application/rtf. The input needs its leading dot, because it is
		/// compared and opened as given.
		/// </summary>
		public static string GetMIMETypeByExtn(string FileExtn)
		{
			string sMimeType = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(FileExtn))
				{
					return sMimeType;
				}
				FileExtn = FileExtn.ToLower();
				RegistryKey localKey, classesKey, subkey;
				localKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.ClassesRoot);
				classesKey = localKey.OpenSubKey(RegPath_MIME_ContentType, false);
				if (classesKey != null)
				{
					// classesKey is replaced by each candidate, so the Close below closes the last
					// subkey opened.
					foreach (string sKey in classesKey.GetSubKeyNames())
					{
						classesKey.Flush();
						classesKey = localKey.OpenSubKey(RegPath_MIME_ContentType + @"\" + sKey, false);
						if (FileExtn.Equals((string)classesKey.GetValue("Extension"), StringComparison.OrdinalIgnoreCase))
						{
							sMimeType = sKey;
							break;
						}
					}
					classesKey.Close();
				}
				if (string.IsNullOrEmpty(sMimeType))
				{
					subkey = localKey.OpenSubKey(FileExtn, false);
					if (subkey != null)
					{
						sMimeType = (string)subkey.GetValue("Content Type", string.Empty);
						subkey.Close();
					}
				}
				if (string.IsNullOrEmpty(sMimeType))
				{
					if (FileExtn.Equals(".rtf", StringComparison.OrdinalIgnoreCase))
					{
						sMimeType = "application/rtf";
					}
				}
				localKey.Close();
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sMimeType;
		}
		#endregion GetMIMETypeByExtn

		#region GetDescriptionByExtn
		/// <summary>
		/// The extension key's default value names a type key, whose own default value is the
		/// description. For an extension written by RegisterExtn, .abc names abc_auto_file, whose
		/// default is appDesc.
		/// </summary>
		public static string GetDescriptionByExtn(string FileExtn)
		{
			string sDesc = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(FileExtn))
				{
					return sDesc;
				}
				FileExtn = FileExtn.ToLower().Trim();
				RegistryKey localKey, classesKey;
				localKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.ClassesRoot);
				classesKey = localKey.OpenSubKey(FileExtn, false);
				if (classesKey != null)
				{
					string sFileType = (string)classesKey.GetValue(string.Empty, string.Empty);
					if (!string.IsNullOrEmpty(sFileType))
					{
						classesKey = localKey.OpenSubKey(sFileType, false);
						if (classesKey != null)
						{
							sDesc = (string)classesKey.GetValue(string.Empty, string.Empty);
						}
					}
				}
				if (classesKey != null)
				{
					classesKey.Close();
				}
				localKey.Close();
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sDesc;
		}
		#endregion GetDescriptionByExtn

		#region GetDescriptionByMimeType
		/// <summary>
		/// Returns empty when the MIME type maps to no extension.
		/// </summary>
		public static string GetDescriptionByMimeType(string MIMEType)
		{
			string sDesc = string.Empty;
			try
			{
				string Extn = GetExtnByMIMEType(MIMEType);
				if (!string.IsNullOrEmpty(Extn))
				{
					sDesc = GetDescriptionByExtn(Extn);
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sDesc;
		}
		#endregion GetDescriptionByMimeType

		#region GetRegisteredAppByExtn
		/// <summary>
		/// Keeps the open command up to and including its first .exe, drops leading quotes and
		/// lowercases it: "C:\Tools\Viewer.exe" "%1" gives c:\tools\viewer.exe. A command with no
		/// .exe, or with .exe at position 0, gives an empty string.
		/// </summary>
		public static string GetRegisteredAppByExtn(string FileExtn)
		{
			string sFileToOpen = string.Empty;
			try
			{
				if (string.IsNullOrEmpty(FileExtn))
				{
					return sFileToOpen;
				}
				FileExtn = FileExtn.ToLower().Trim();
				RegistryKey localKey, classesKey;
				localKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Microsoft.Win32.Registry.ClassesRoot);
				classesKey = localKey.OpenSubKey(FileExtn, false);
				if (classesKey != null)
				{
					string sFileType = (string)classesKey.GetValue(string.Empty, string.Empty);
					if (!string.IsNullOrEmpty(sFileType))
					{
						classesKey = localKey.OpenSubKey(sFileType + @"\shell\Open\command", false);
						if (classesKey != null)
						{
							string sOpensWithCommand = (string)classesKey.GetValue(string.Empty, string.Empty);
							if (!string.IsNullOrEmpty(sOpensWithCommand))
							{
								int iPos = sOpensWithCommand.IndexOf(".exe", 0, StringComparison.OrdinalIgnoreCase);
								if (iPos > 0)
								{
									sFileToOpen = sOpensWithCommand.Substring(0, iPos + 4).TrimStart('"').ToLower();
								}
							}
						}
					}
				}
				if (classesKey != null)
				{
					classesKey.Close();
				}
			}
			catch (System.Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
			return sFileToOpen;
		}
		#endregion GetRegisteredAppByExtn

		#region DeleteRegKey
		/// <summary>
		/// Removes the value named regkey, not a key. A missing value makes DeleteValue throw,
		/// which is logged.
		/// </summary>
		public static void DeleteRegKey(RegistryKey RootKey, string regpath, string regkey)
		{
			try
			{
				RegistryKey key = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(RootKey);
				RegistryKey subkey = key.OpenSubKey(regpath,
													RegistryKeyPermissionCheck.ReadWriteSubTree,
													System.Security.AccessControl.RegistryRights.FullControl);
				if (subkey != null)
				{
					subkey.DeleteValue(regkey);
					subkey.Close();
				}
			}
			catch (Exception ex)
			{
				LogWriterFactory.GetLogWriter("").LogException(ex);
			}
		}
		#endregion DeleteRegKey

		#region RegisterExtn
		/// <summary>
		/// Lowercases the extension and strips leading dots, so .ABC and abc both register abc.
		/// Under HKCU and HKLM Software\Classes, .abc points to abc_auto_file, which holds appDesc,
		/// two DWORD flags and, when appPath is set, the open command "appPath" "%1".
		/// </summary>
		public static void RegisterExtn(string extension, string appDesc, string appPath)
		{
			try
			{
				extension = extension.ToLower().TrimStart('.');
				// Unregistering first also removes the old type key and the Explorer UserChoice
				// key for the extension.
				UnRegisterExtn(extension);
				RegistryKey[] localKey = { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine };
				foreach (RegistryKey root in localKey)
				{
					// A failure under one root is dropped so the other root is still written.
					try
					{
						string regpath = @"Software\Classes\." + extension;
						string extnType = extension + "_auto_file";
						Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, string.Empty, extnType, RegistryValueKind.String);

						regpath = @"Software\Classes\" + extnType;
						Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, string.Empty, appDesc, RegistryValueKind.String);
						Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, @"BrowserFlags", (int)8, RegistryValueKind.DWord);
						Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, @"EditFlags", (int)0x10000, RegistryValueKind.DWord);

						if (!string.IsNullOrEmpty(appPath))
						{
							regpath = @"Software\Classes\" + extnType + @"\Shell\Open\Command";
							string sCmdopen = "\"" + appPath + "\" \"%1\"";
							Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, string.Empty, sCmdopen, RegistryValueKind.String);
						}
					}
					catch (Exception)
					{
					}
				}
				// Runs once, after both roots, even if writing one of them failed.
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
			}
			catch (Exception)
			{
			}
		}
		#endregion RegisterExtn

		#region UnRegisterExtn
		/// <summary>
		/// Under each root, deletes the .ext key, the type key it named together with its subtree,
		/// and Explorer's UserChoice key. Missing keys are ignored, and a failure skips only the
		/// rest of that root.
		/// </summary>
		public static void UnRegisterExtn(string extension)
		{
			try
			{
				RegistryKey[] localKey = { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine };
				string regpath;
				RegistryKey root;
				foreach (RegistryKey rootkey in localKey)
				{
					root = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(rootkey);
					if (root != null)
					{
						try
						{
							extension = extension.ToLower().TrimStart('.');
							regpath = @"Software\Classes\." + extension;
							// Read before deleting, since this default value is the only link to
							// the type key.
							object oVal = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(root, regpath, string.Empty);
							root.DeleteSubKey(regpath, false);

							if (oVal != null)
							{
								regpath = @"Software\Classes\" + (string)oVal;
								root.DeleteSubKeyTree(regpath, false);
							}

							regpath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\." + extension + @"\UserChoice";
							root.DeleteSubKey(regpath, false);
							root.Close();
						}
						catch (Exception)
						{
						}
					}
				}
				Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Native.SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
			}
			catch (Exception)
			{
			}
		}
		#endregion UnRegisterExtn

		#region RegisterProtocol
		/// <summary>
		/// The default value is URL:sopro for every protocol. The empty URL Protocol value, a
		/// DefaultIcon of the program's file name with index 1, and the command "full path" %1
		/// complete each root's entry.
		/// </summary>
		public static void RegisterProtocol(string protocol, string appPath)
		{
			RegistryKey[] localKey = { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine };
			string regpath;
			try
			{
				// Dots are trimmed at both ends. A null or bad appPath throws in FileInfo after
				// the old entry is removed, so nothing is registered.
				protocol = protocol.ToLower().Trim('.');
				UnRegisterProtocol(protocol);
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(appPath);
				string protocolIcon = string.Format("{0},1", fileInfo.Name);
				string protocolCommand = string.Format(@"""{0}"" %1", fileInfo.FullName);
				foreach (RegistryKey root in localKey)
				{
					regpath = @"Software\Classes\" + protocol;
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, string.Empty, @"URL:sopro", RegistryValueKind.String);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath, @"URL Protocol", "", RegistryValueKind.String);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath + @"\DefaultIcon", "", protocolIcon, RegistryValueKind.String);
					Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(root, regpath + @"\shell\open\command", "", protocolCommand, RegistryValueKind.String);
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion RegisterProtocol

		#region UnRegisterProtocol
		/// <summary>
		/// Deletes the whole Software\Classes\&lt;protocol&gt; tree under HKCU and HKLM; a missing
		/// tree is ignored.
		/// </summary>
		public static void UnRegisterProtocol(string protocol)
		{
			RegistryKey[] localKey = { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine };
			string regpath;
			RegistryKey root;
			try
			{
				protocol = protocol.ToLower().Trim('.');
				foreach (RegistryKey rootkey in localKey)
				{
					root = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(rootkey);
					if (root != null)
					{
						try
						{
							regpath = @"Software\Classes\" + protocol;
							root.DeleteSubKeyTree(regpath, false);
							root.Close();
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion UnRegisterProtocol

	} // end of class Registry
}
