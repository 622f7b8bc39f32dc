/*
 * Gives typed access to the add-in's user-scoped settings through ApplicationSettingsBase: a
 * stored lookup XML document and two string values that default to empty.
 */
using System.Configuration;
using System.Xml;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Properties
{
    /// <summary>
    /// The add-in's user settings: the lookups and the server configuration values SIManager
    /// keeps after sign-in.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance is wrapped by Synchronized, so access from several threads is
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        public XmlDocument LookUpDocument
        {
            // Each property reads and writes the settings indexer under its own name.
            get => (XmlDocument)this["LookUpDocument"];
            set => this["LookUpDocument"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProtectCommHistory
        {
            get => (string)this["ProtectCommHistory"];
            set => this["ProtectCommHistory"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultReminderTime
        {
            get => (string)this["DefaultReminderTime"];
            set => this["DefaultReminderTime"] = value;
        }
    }
}
