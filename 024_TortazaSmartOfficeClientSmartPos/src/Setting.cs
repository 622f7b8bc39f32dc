using System;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// The user's kept choices in HKCU: SmartPost's own options (the columns shown in each list,
    /// by form id) under SOFTWARE\Tortaza Inc\SmartPost, and the mail posting options shared with
    /// the mail add-ins under SOFTWARE\Tortaza Inc\SmartMail (the key the COM unregistration removes).
    /// </summary>
    static class Setting
    {
        private static readonly string RegPath_SmartPost = "SOFTWARE\\Tortaza Inc\\SmartPost";
        private static readonly string RegPath_SmartMail = "SOFTWARE\\Tortaza Inc\\SmartMail";

        /// <summary>
        /// The option kept under the key, or empty.
        /// </summary>
        public static string GetOption(string key)
        {
            object value = SmartOfficeClientLib.Registry.GetRegValue(Registry.CurrentUser, RegPath_SmartPost, key);
            return value == null ? string.Empty : Convert.ToString(value);
        }

        public static void SetOption(string key, string value)
        {
            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, RegPath_SmartPost, key, value ?? string.Empty, RegistryValueKind.String);
        }

        public static void SetPostingOption(string key, string value)
        {
            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, RegPath_SmartMail, key, value ?? string.Empty, RegistryValueKind.String);
        }
    }
}
