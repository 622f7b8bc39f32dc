namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices.AccountManagement;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    /// <summary>
    /// Provides system information.
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// TOKEN_INFORMATION_CLASS enumeration.
        /// Specifies the type of information retrieved by the GetTokenInformation function.
        /// </summary>
        private enum TokenInformationClass
        {
            /// <summary>
            /// The buffer receives a TOKEN_USER structure that contains the user account of the token.
            /// </summary>
            TokenUser = 1,

            /// <summary>
            /// The buffer receives a TOKEN_GROUPS structure that contains the group accounts associated with the token.
            /// </summary>
            TokenGroups,

            /// <summary>
            /// The buffer receives a TOKEN_PRIVILEGES structure that contains the privileges of the token.
            /// </summary>
            TokenPrivileges,

            /// <summary>
            /// The buffer receives a TOKEN_OWNER structure that contains the default owner security identifier (SID) for newly created objects.
            /// </summary>
            TokenOwner,

            /// <summary>
            /// The buffer receives a TOKEN_PRIMARY_GROUP structure that contains the default primary group SID for newly created objects.
            /// </summary>
            TokenPrimaryGroup,

            /// <summary>
            /// The buffer receives a TOKEN_DEFAULT_DACL structure that contains the default DACL for newly created objects.
            /// </summary>
            TokenDefaultDacl,

            /// <summary>
            /// The buffer receives a TOKEN_SOURCE structure that contains the source of the token. TOKEN_QUERY_SOURCE access is needed to retrieve this information.
            /// </summary>
            TokenSource,

            /// <summary>
            /// The buffer receives a TOKEN_TYPE value that indicates whether the token is a primary or impersonation token.
            /// </summary>
            TokenType,

            /// <summary>
            /// The buffer receives a SECURITY_IMPERSONATION_LEVEL value that indicates the impersonation level of the token.
            /// If the access token is not an impersonation token, the function fails.
            /// </summary>
            TokenImpersonationLevel,

            /// <summary>
            /// The buffer receives a TOKEN_STATISTICS structure that contains various token statistics.
            /// </summary>
            TokenStatistics,

            /// <summary>
            /// The buffer receives a TOKEN_GROUPS structure that contains the list of restricting SIDs in a restricted token.
            /// </summary>
            TokenRestrictedSids,

            /// <summary>
            /// The buffer receives a DWORD value that indicates the Terminal Services session identifier that is associated with the token.
            /// </summary>
            TokenSessionId,

            /// <summary>
            /// The buffer receives a TOKEN_GROUPS_AND_PRIVILEGES structure that contains the user SID, the group accounts, the restricted SIDs, and the authentication ID associated with the token.
            /// </summary>
            TokenGroupsAndPrivileges,

            /// <summary>
            /// Reserved.
            /// </summary>
            TokenSessionReference,

            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token includes the SANDBOX_INERT flag.
            /// </summary>
            TokenSandBoxInert,

            /// <summary>
            /// The buffer receives a TOKEN_AUDIT_POLICY structure that contains the audit policy applied to this token.
            /// </summary>
            TokenAuditPolicy,

            /// <summary>
            /// The buffer receives a TOKEN_ORIGIN value.
            /// If the token resulted from a logon that used explicit credentials, such as passing a name, domain, and password to the LogonUser function, then the TOKEN_ORIGIN structure will contain the ID of the logon session that created it.
            /// If the token resulted from network authentication, then this value will be zero.
            /// </summary>
            TokenOrigin, 

            /// <summary>
            /// The buffer receives a TOKEN_ELEVATION_TYPE value that specifies the elevation level of the token.
            /// </summary>
            TokenElevationType,

            /// <summary>
            /// The buffer receives a TOKEN_LINKED_TOKEN structure that contains a handle to another token that is linked to this token.
            /// </summary>
            TokenLinkedToken,

            /// <summary>
            /// The buffer receives a TOKEN_ELEVATION structure that specifies whether the token is elevated.
            /// </summary>
            TokenElevation,
            
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token has ever been filtered.
            /// </summary>
            TokenHasRestrictions,
            
            /// <summary>
            /// The buffer receives a TOKEN_ACCESS_INFORMATION structure that specifies security information contained in the token.
            /// </summary>
            TokenAccessInformation,
            
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if virtualization is allowed for the token.
            /// </summary>
            TokenVirtualizationAllowed,
            
            /// <summary>
            /// The buffer receives a DWORD value the is nonzero if virtualization is enabled for the token.
            /// </summary>
            TokenVirtualizationEnabled,
            
            /// <summary>
            /// The buffer receives a TOKEN_MANDATORY_LABEL structure that specifies the token's integrity level.
            /// </summary>
            TokenIntegrityLevel,
            
            /// <summary>
            /// The buffer receives a DWORD value that is nonzero if the token has the UIAccess flag set.
            /// </summary>
            TokenUiAccess,
            
            /// <summary>
            /// The buffer receives a TOKEN_MANDATORY_POLICY structure that specifies the token's mandatory integrity policy.
            /// </summary>
            TokenMandatoryPolicy,
            
            /// <summary>
            /// The buffer receives the token's logon security identifier (SID).
            /// </summary>
            TokenLogonSid,
            
            /// <summary>
            /// The maximum value for this enumeration.
            /// </summary>
            MaxTokenInfoClass
        }

        /// <summary>
        /// TOKEN_ELEVATION_TYPE enumeration.
        /// Contains values that specify the elevation level of a token.
        /// </summary>
        private enum TokenElevationType
        {
            /// <summary>
            /// The token does not have a linked token.
            /// </summary>
            TokenElevationTypeDefault = 1,

            /// <summary>
            /// The token is an elevated token. This value indicates the token for a user that has full administrative privileges.
            /// </summary>
            TokenElevationTypeFull,

            /// <summary>
            /// The token is a limited token, with the administrative privileges removed.
            /// </summary>
            TokenElevationTypeLimited
        }

        /// <summary>
        /// Gets the information about a security access token.
        /// </summary>
        /// <param name="tokenHandle">A handle to an access token from which information is retrieved.</param>
        /// <param name="tokenInformationClass">The token information class. Use the TOKEN_INFORMATION_CLASS enumeration type to identify the types of information that the function retrieves.</param>
        /// <param name="tokenInformation">
        /// A pointer to a buffer the function fills with the requested information.
        /// The structure put into this buffer depends upon the type of information specified by the tokenInformationClass parameter.
        /// </param>
        /// <param name="tokenInformationLength">Specifies the size, in bytes, of the buffer pointed to by the TokenInformation parameter.</param>
        /// <param name="returnLength">A pointer to a variable that receives the number of bytes needed for the buffer pointed to by the tokenInformation parameter.</param>
        /// <returns>Returns true if success or false if failure; the last error code is set.</returns>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(
            IntPtr tokenHandle,
            TokenInformationClass tokenInformationClass,
            IntPtr tokenInformation,
            int tokenInformationLength,
            out int returnLength);

        /// <summary>
        /// Gets the OS info.
        /// </summary>
        /// <returns>Returns the OS info.</returns>
        public static string GetOSInfo()
        {
            string result = string.Empty;
            try
            {
                var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
                // Only the first WMI row is used; Win32_OperatingSystem has one instance per
                // running system.
                foreach (ManagementObject os in searcher.Get())
                {
                    result = os["Caption"].ToString();
                    break;
                }

                // Service pack and version numbers are appended only when WMI gave a caption, so a
                // failed query returns an empty string rather than a bare version number.
                if (!string.IsNullOrEmpty(result))
                {
                    if (!string.IsNullOrEmpty(Environment.OSVersion.ServicePack))
                    {
                        result += " (" + Environment.OSVersion.ServicePack.ToString() + ")";
                    }

                    // Environment.OSVersion can report a lower version than the real one for
                    // processes without a compatibility manifest, so this number may not match the
                    // caption.
                    result += " v" + Environment.OSVersion.Version.ToString();
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the installed .Net framework version.
        /// </summary>
        /// <returns>Returns the installed .Net framework version.</returns>
        public static string GetDotNetFrameworkVersion()
        {
            string result = string.Empty;
            try
            {
                string keyPath = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
                string subKeyPath = string.Empty;
                List<Version> fxVersions = new List<Version>();

                // Open the base key
                Microsoft.Win32.RegistryKey rkFX = Registry.OpenBaseKey(Microsoft.Win32.Registry.LocalMachine);

                // OpenSubKey returns null when the NDP key is missing, and the resulting
                // NullReferenceException is caught and logged, giving an empty result.
                var subKeyNames = rkFX.OpenSubKey(keyPath).GetSubKeyNames();
                foreach (string adVersion in subKeyNames)
                {
                    // Only subkeys named like "v4" or "v3.5" are version entries; other entries
                    // under NDP are skipped.
                    if (adVersion.StartsWith("v", StringComparison.OrdinalIgnoreCase))
                    {
                        subKeyPath = keyPath + "\\" + adVersion;
                        // The Version value is looked up first on the version key, then under
                        // Client, then under Full; the first one found wins, so each version key
                        // contributes at most one entry.
                        object curValue = Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, subKeyPath, "Version");
                        if (curValue != null)
                        {
                            // A Version string that does not parse throws here and aborts the
                            // whole scan, leaving the result empty.
                            fxVersions.Add(new Version((string)curValue));
                        }
                        else
                        {
                            subKeyPath = keyPath + "\\" + adVersion + "\\Client";
                            curValue = Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, subKeyPath, "Version");
                            if (curValue != null)
                            {
                                fxVersions.Add(new Version((string)curValue));
                            }
                            else
                            {
                                subKeyPath = keyPath + "\\" + adVersion + "\\Full";
                                curValue = Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, subKeyPath, "Version");
                                if (curValue != null)
                                {
                                    fxVersions.Add(new Version((string)curValue));
                                }
                            }
                        }
                    }
                }

                // Max on an empty list of Version throws InvalidOperationException, so a machine
                // with no readable entries returns an empty string through the catch. Version
                // compares numerically, so "4.8.0" ranks above "4.0.0".
                result = fxVersions.Max().ToString();
                // Close is skipped when anything above throws.
                rkFX.Close();
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the Word version.
        /// </summary>
        /// <returns>Returns the Word version.</returns>
        public static string GetWordVersion()
        {
            return GetFileVersionNumber(Registry.GetPathFromProgid("Word.Application"));
        }

        /// <summary>
        /// Gets the Outlook version.
        /// </summary>
        /// <returns>Returns the Outlook version.</returns>
        public static string GetOutlookVersion()
        {
            return GetFileVersionNumber(Registry.GetPathFromProgid("Outlook.Application"));
        }

        /// <summary>
        /// Gets the Excel version.
        /// </summary>
        /// <returns>Returns the Excel version.</returns>
        public static string GetExcelVersion()
        {
            return GetFileVersionNumber(Registry.GetPathFromProgid("Excel.Application"));
        }

        /// <summary>
        /// Gets the IE version.
        /// </summary>
        /// <returns>Returns the IE version.</returns>
        public static string GetIEVersion()
        {
            string result = string.Empty;
            try
            {
                // svcVersion holds the full version on later installs; if it is missing or does
                // not parse, the executable's product version is used instead.
                object version = Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, "Software\\Microsoft\\Internet Explorer", "svcVersion");
                if (version != null)
                {
                    try
                    {
                        // A parse failure is ignored so that the file-based lookup below still
                        // runs.
                        result = (new Version((string)version)).ToString();
                    }
                    catch (Exception)
                    {
                    }
                }

                if (string.IsNullOrEmpty(result))
                {
                    string execPath = Registry.GetPathFromProgid("InternetExplorer.Application");
                    if (File.Exists(execPath))
                    {
                        // Round-tripping through Version normalizes the string and throws if
                        // ProductVersion has extra text, which is then logged and yields an empty
                        // result.
                        result = (new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(execPath).ProductVersion)).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the default installed browser.
        /// </summary>
        /// <returns>Returns the path to the default installed browser.</returns>
        public static string GetDefaultBrowserPath()
        {
            string result = string.Empty;
            try
            {
                bool execPathSet = false;
                // The per-user UserChoice ProgId takes precedence; the machine-wide http handler
                // below is used only when it gives no existing file.
                object objDefaultBrowserChoice = Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, "SOFTWARE\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice", "ProgId");
                if (objDefaultBrowserChoice != null && Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, (string)objDefaultBrowserChoice + "\\shell\\open\\command", string.Empty) != null)
                {
                    string strDefaultBrowserChoice = (string)objDefaultBrowserChoice;
                    // The empty value name reads the key's default value, which holds the command
                    // line.
                    object objBrowserExecPath = Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, strDefaultBrowserChoice + "\\shell\\open\\command", string.Empty);
                    // A ProgId with no open command is skipped by the check above, so the
                    // fallback below is used instead.
                    string strExecPath = ((string)objBrowserExecPath).Replace("\"", "");
                    // Quotes are removed and everything after the last ".exe" is cut off. For
                    // example, C:\B\b.exe -- "%1" becomes C:\B\b.exe -- %1 and then C:\B\b.exe.
                    // The EndsWith test is case-sensitive while the search ignores case, and a
                    // command without ".exe" makes Substring take only the first three characters.
                    if (!strExecPath.EndsWith(".exe"))
                    {
                        strExecPath = strExecPath.Substring(0, strExecPath.LastIndexOf(".exe", StringComparison.OrdinalIgnoreCase) + ".exe".Length);
                    }

                    // GetFullPath normalizes the path and throws on invalid characters, which ends
                    // the lookup with an empty result.
                    strExecPath = Path.GetFullPath(strExecPath);
                    if (File.Exists(strExecPath))
                    {
                        result = strExecPath;
                        execPathSet = true;
                    }
                }

                if (!execPathSet)
                {
                    object objDefaultBrowserChoice2 = Registry.GetRegValue(Microsoft.Win32.Registry.ClassesRoot, "http\\shell\\open\\command", string.Empty);
                    if (objDefaultBrowserChoice2 != null)
                    {
                        string strExecPath = ((string)objDefaultBrowserChoice2).Replace("\"", "");
                        if (!strExecPath.EndsWith(".exe"))
                        {
                            strExecPath = strExecPath.Substring(0, strExecPath.LastIndexOf(".exe", StringComparison.OrdinalIgnoreCase) + ".exe".Length);
                        }

                        strExecPath = Path.GetFullPath(strExecPath);
                        if (File.Exists(strExecPath))
                        {
                            result = strExecPath;
                            execPathSet = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the installed Antiviruses.
        /// </summary>
        /// <returns>Returns a list of comma separated strings, containing the installed Antiviruses.</returns>
        public static string GetInstalledAntivirus()
        {
            string result = string.Empty;
            try
            {
                // The SecurityCenter2 namespace exists only on client editions from Vista onward;
                // on other systems the query throws and an empty string is returned.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"\\" + Environment.MachineName + @"\root\SecurityCenter2", "SELECT * FROM AntivirusProduct");
                foreach (ManagementObject os in searcher.Get())
                {
                    // Names are joined with a trailing comma that is trimmed below. A product with
                    // a null displayName throws here, discarding all names gathered so far.
                    result += os["displayName"].ToString() + ",";
                }

                result = result.TrimEnd(',');
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the file version number.
        /// </summary>
        /// <param name="pPath">Path to the file.</param>
        /// <returns>Returns the file version number.</returns>
        private static string GetFileVersionNumber(string pPath)
        {
            string result = string.Empty;
            try
            {
                // A null or empty path from the ProgID lookup fails File.Exists, so an application
                // that is not installed gives an empty string without logging.
                if (File.Exists(pPath))
                {
                    System.Diagnostics.FileVersionInfo fixe = System.Diagnostics.FileVersionInfo.GetVersionInfo(pPath);
                    // The four numeric parts are used instead of the FileVersion string, which can
                    // contain extra text.
                    result = string.Format("{0}.{1}.{2}.{3}", fixe.FileMajorPart, fixe.FileMinorPart, fixe.FileBuildPart, fixe.FilePrivatePart);
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Checks whether the currently logged in user is in the local Administrators group, using the well-known SID so that it works on any system language.
        /// </summary>
        /// <returns>True if the user is in Administrators group.</returns>
        public static bool IsUserInAdministratorsGroup()
        {
            bool result = false;
            try
            {
                result = IsUserInAdministratorsGroupByPrincipal();
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
                // When the group lookup throws, for example when the account cannot be resolved
                // through the machine context, the answer falls back to the token-based check,
                // which leans toward true on failure.
                result = IsUserAdministratorEx();
            }

            return result;
        }

        /// <summary>
        /// The group lookup of IsUserInAdministratorsGroup, in a method of its own so that a
        /// runtime without System.DirectoryServices.AccountManagement (Mono) fails inside the
        /// caller's try and gets the token-based fallback.
        /// </summary>
        private static bool IsUserInAdministratorsGroupByPrincipal()
        {
            bool result = false;
            {
                // The machine context is only held open for disposal; the groups come from
                // UserPrincipal.Current, which resolves on its own.
                using (PrincipalContext pc = new PrincipalContext(ContextType.Machine, null))
                {
                    UserPrincipal up = UserPrincipal.Current;
                    // Comparing SID strings instead of group names keeps the check independent of
                    // the display language, since the group name is localized.
                    SecurityIdentifier localAdmin = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    // GetAuthorizationGroups expands nested group membership, so indirect
                    // membership in Administrators also counts.
                    foreach (var group in up.GetAuthorizationGroups())
                    {
                        if (group.Sid.Value.Equals(localAdmin.Value))
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether the current user is running under the elevated user (UAC enabled and user a member of the local Administrators group).
        /// </summary>
        /// <returns>True if the current user is running under the elevated user.</returns>
        private static bool IsUserAdministratorEx()
        {
            WindowsIdentity identity = null;

            // Try to obtain the current user identity of the running process.
            try
            {
                identity = WindowsIdentity.GetCurrent();
                // A missing identity is treated as administrator, in line with the catch blocks
                // below that also assume elevation when the check cannot be made.
                if (identity == null)
                {
                    return true;
                }

                // If the user is in the Administrators group, return true because it means that the user is elevated OR is an administrator (UAC disabled).
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // IsInRole with the built-in Administrator role is true for an elevated token or
                // when UAC is off; with UAC on and a limited token it is false, and the token
                // query below decides instead.
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return true;
            }
            catch (Exception)
            {
                // Simply assume the user as elevated
                return true;
            }

            try
            {
                // Don't proceed if the operating system is older than Vista
                if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
                {
                    return false;
                }

                // The buffer is sized for one 32-bit value because TokenElevationType returns a
                // single TOKEN_ELEVATION_TYPE enumeration value; tokenInfLength is then
                // overwritten with the byte count the call reports.
                int tokenInfLength = Marshal.SizeOf(typeof(int));
                IntPtr tokenInformation = Marshal.AllocHGlobal(tokenInfLength);

                // A failed query returns true, so an unreadable token is reported as administrator
                // rather than as a limited user. On this path the buffer from AllocHGlobal is
                // returned without FreeHGlobal being called.
                if (!GetTokenInformation(identity.Token, TokenInformationClass.TokenElevationType, tokenInformation, tokenInfLength, out tokenInfLength))
                {
                    return true;
                }

                // Get the value and perform the check
                var tet = (TokenElevationType)Marshal.ReadInt32(tokenInformation);
                // The value is read before the buffer is freed; reversing these two steps would
                // read released memory.
                if (tokenInformation != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(tokenInformation);
                }

                // Default means there is no linked token, which on this path follows a failed
                // Administrator role check, so false is returned. Full and Limited both mean the
                // token is split, so the user is in the Administrators group even when the current
                // token is the filtered one.
                switch (tet)
                {
                    // The token has no linked token.
                    case TokenElevationType.TokenElevationTypeDefault:
                        return false;

                    // UAC is enabled and the token is split into a full and a limited token.
                    case TokenElevationType.TokenElevationTypeFull:
                    case TokenElevationType.TokenElevationTypeLimited:
                        return true;
                }

                // Any value outside the three known members is treated as administrator.
                return true;
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter(string.Empty).LogException(ex);
            }

            // Reached only when an exception is thrown after the identity check, so unlike the
            // first block this failure yields false.
            return false;
        }
    }
}
