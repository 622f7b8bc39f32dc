/*
 * Exposes a COM-visible object that reports whether 64-bit Microsoft Office is installed and the
 * major Internet Explorer version, both read from the registry. Instance answers the IObjectSafety
 * queries by reporting both option bits as supported and enabled, and forwards its two public
 * methods to Util. Util.HasOffice64 derives the Outlook version from its CurVer class entry and
 * reads the Bitness value under that Office version. When that lookup gives no answer, it falls
 * back to Word's InstallRoot path. Registry errors are caught and swallowed, so callers get false,
 * zero or an empty string instead of an exception.
 */
namespace Tortaza.SmartOffice.Client.SmartAnalyser8Lib
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;

    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("SmartOffice.SmartAnalyser8Lib.Instance"), Guid("B094201B-E140-41D9-8D43-1630995C19BB")]
    public class Instance : IObjectSafety
    {
	private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
	private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;
	private const int S_OK = 0;

	int IObjectSafety.GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
	{
	    // 3 is the bitwise OR of the two option constants above (1 | 2).
	    pdwSupportedOptions = 3;
	    pdwEnabledOptions = 3;
	    return 0;
	}

	int IObjectSafety.SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
	{
	    // Ignores the requested mask and always reports success.
	    return 0;
	}

	public bool HasOffice64()
	{
	    return Util.HasOffice64();
	}

	public int GetIEVersion()
	{
	    return Util.GetIEVersion();
	}
    }

    /// <summary>
    /// Gives the same answers as Instance's explicit implementation, but through public methods.
    /// </summary>
    public class ObjectSafetyImpl : IObjectSafety
    {
	public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
	{
	    int num = 1;
	    int num2 = 2;
	    // 1 | 2 gives 3, the same value that Instance reports.
	    pdwSupportedOptions = num | num2;
	    pdwEnabledOptions = pdwSupportedOptions;
	    return 0;
	}

	public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
	{
	    return 0;
	}
    }

    internal sealed class Constants
    {
	public static readonly string REG_PATH_OUTLOOK = "Outlook.Application\\CurVer";
	public static readonly string REG_PATH_WORD = "Word.Application\\CurVer";

	internal static readonly string MSOFFICE_BITNESS = "Bitness";
	internal static readonly string MSOFFICE_INSTALLROOT_PATH = "Path";
	internal static readonly string REG_PATH_APPPATH_WINWORD = @"Software\Microsoft\Windows\CurrentVersion\App Paths\WinWord.exe";
	internal static readonly string REG_KEY_PATH = "Path";
    }

    /// <summary>
    /// PreserveSig keeps the int HRESULT as the return value, so a failure code is returned rather
    /// than thrown.
    /// </summary>
    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    public interface IObjectSafety
    {
	[PreserveSig()]
	int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions);
	[PreserveSig()]
	int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions);
    }

    internal sealed class Util
    {
	public static bool HasOffice64()
	{
	    bool flag = false;
	    try
	    {
		// On a 32-bit operating system this returns false without reading the registry.
		if (Environment.Is64BitOperatingSystem)
		{
		    // Set when the Outlook route gives no answer, so that the Word route is tried.
		    bool flag2 = false;
		    RegistryKey key = Registry.ClassesRoot.OpenSubKey(Constants.REG_PATH_OUTLOOK, false);
		    if (key == null)
		    {
			flag2 = true;
		    }
		    else
		    {
			// Used as the version when CurVer has no default value.
			string str = "12.0";
			string str2 = (string) key.GetValue(string.Empty, string.Empty);
			if (!string.IsNullOrEmpty(str2))
			{
			    // Keeps the text after the last dot and appends ".0", so "Outlook.Application.16"
			    // gives "16.0". With no dot, LastIndexOf returns -1 and the whole string is kept.
			    str = str2.Substring(str2.LastIndexOf(".") + 1).Trim() + ".0";
			}
			// The 64-bit registry view is checked first, then the 32-bit view.
			key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			string name = string.Format(@"Software\Microsoft\Office\{0}\Outlook", str);
			RegistryKey key2 = key.OpenSubKey(name, false);
			if (key2 == null)
			{
			    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
			    key2 = key.OpenSubKey(name, false);
			}
			if (key2 == null)
			{
			    flag2 = true;
			}
			else
			{
			    // Only the exact value "x64" gives true. Any other non-empty value, such as "x86",
			    // leaves the result false and skips the Word fallback.
			    str2 = (string) key2.GetValue(Constants.MSOFFICE_BITNESS, string.Empty);
			    if (string.IsNullOrEmpty(str2))
			    {
				flag2 = true;
			    }
			    else if (str2.Equals("x64"))
			    {
				flag = true;
			    }
			    key2.Close();
			}
			key.Close();
		    }
		    if (flag2)
		    {
			string wordVersion = GetWordVersion();
			if (!string.IsNullOrEmpty(wordVersion))
			{
			    wordVersion = wordVersion + ".0";
			    key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			    string str4 = string.Format(@"Software\Microsoft\Office\{0}\Word\InstallRoot", wordVersion);
			    RegistryKey key3 = key.OpenSubKey(str4, false);
			    if (key3 == null)
			    {
				key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
				key3 = key.OpenSubKey(str4, false);
			    }
			    if (key3 != null)
			    {
				string path = (string) key3.GetValue("Path", string.Empty);
				if (!string.IsNullOrEmpty(path))
				{
				    path = System.IO.Path.GetFullPath(path);
				    // A full path under "Program Files (x86)" is taken to mean 32-bit Office, and
				    // any other path to mean 64-bit.
				    flag = !path.Contains("Program Files (x86)");
				}
				key3.Close();
			    }
			}
			key.Close();
		    }
		}
	    }
	    catch (Exception)
	    {
	    }
	    return flag;
	}

	public static string GetWordVersion()
	{
	    string str = string.Empty;
	    try
	    {
		// Takes the text after the last dot of Word's CurVer value, so "Word.Application.16" gives
		// "16". A missing key gives an empty string.
		object registryValue = GetRegistryValue(Registry.ClassesRoot, Constants.REG_PATH_WORD, string.Empty);
		if (registryValue != null)
		{
		    string str2 = registryValue.ToString();
		    int num = str2.LastIndexOf(".");
		    str = str2.Substring(num + 1);
		}
	    }
	    catch (Exception)
	    {
	    }
	    return str;
	}

	public static int GetIEVersion()
	{
	    RegistryKey key = null;
	    int major = 0;
	    try
	    {
		key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer", false);
		// svcVersion is read first and Version only when it is empty. For example, "11.0.9600.0"
		// gives 11. A missing key or an unparsable string ends in the catch block, which returns
		// 0.
		string dataValue = (string) key.GetValue("svcVersion", string.Empty);
		if (string.IsNullOrEmpty(dataValue))
		{
		    dataValue = (string) key.GetValue("Version", string.Empty);
		}
		if (!string.IsNullOrEmpty(dataValue))
		{
		    major = new Version(dataValue).Major;
		}
		key.Close();
	    }
	    catch (Exception)
	    {
	    }
	    return major;
	}

	/// <summary>
	/// When IsWowNode is set, inserts Wow6432Node after the first "Software\" segment to reach the
	/// 32-bit view, then delegates to the three-argument overload.
	/// </summary>
	private static string GetRegistryValue(RegistryKey RootKey, string RegPath, string RegKey, bool IsWowNode)
	{
	    string str = string.Empty;
	    try
	    {
		if (IsWowNode)
		{
		    RegPath = RegPath.Replace(@"Software\", @"Software\Wow6432Node\");
		}
		str = GetRegistryValue(RootKey, RegPath, RegKey);
	    }
	    catch (Exception)
	    {
	    }
	    return str;
	}

	private static string GetRegistryValue(RegistryKey RootKey, string regpath, string regkey)
	{
	    string str = string.Empty;
	    try
	    {
		RegistryKey key = RootKey.OpenSubKey(regpath, false);
		if (key != null)
		{
		    // A missing value comes back as the empty-string default, so the result is never null.
		    str = key.GetValue(regkey, string.Empty).ToString();
		    key.Close();
		}
	    }
	    catch (Exception)
	    {
	    }
	    return str;
	}
    }
}
