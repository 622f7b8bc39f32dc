using System;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.TortazaUtil
{
    /// <summary>
    /// The two helpers SODILibInstaller calls that no part holds, written for this suite from
    /// their callers; the registry and Office helpers come from SmartOfficeClientLib.
    /// </summary>
    public static class Util
    {
        private const string regPath_ProfileList = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";

        /// <summary>
        /// True only for Internet Explorer major version 10.
        /// </summary>
        public static bool HasIE10()
        {
            try
            {
                string version = Tortaza.SmartOffice.Client.SmartOfficeClientLib.SystemInfo.GetIEVersion();
                return !string.IsNullOrEmpty(version) && new Version(version).Major == 10;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The SID whose ProfileList entry has this profile folder as ProfileImagePath, e.g.
        /// C:\Users\name, or empty when no profile matches.
        /// </summary>
        public static string GetSIDFromProfilePath(string profilePath)
        {
            try
            {
                using (RegistryKey profileList = Registry.LocalMachine.OpenSubKey(regPath_ProfileList, false))
                {
                    if (profileList != null)
                    {
                        foreach (string sid in profileList.GetSubKeyNames())
                        {
                            using (RegistryKey profile = profileList.OpenSubKey(sid, false))
                            {
                                string imagePath = profile == null ? null : profile.GetValue("ProfileImagePath") as string;
                                if (!string.IsNullOrEmpty(imagePath) &&
                                    Environment.ExpandEnvironmentVariables(imagePath).TrimEnd('\\').Equals(profilePath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                                {
                                    return sid;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }
    }
}
