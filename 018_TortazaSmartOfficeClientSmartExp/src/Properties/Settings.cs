using System.Configuration;

namespace Tortaza.SmartOffice.Client.SmartExportPro.Properties
{
    /// <summary>
    /// The user-scope settings Form_DymoBarcode keeps between runs: the list positions of the
    /// last label layout and barcode choices.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from different threads are
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// These values are list positions, not values. 0 selects the first entry. User-scoped
        /// values are kept per user and persist only after Save is called.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LabelTypeIndex
        {
            get { return (int)this["LabelTypeIndex"]; }
            set { this["LabelTypeIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int BarcodeTypeIndex
        {
            get { return (int)this["BarcodeTypeIndex"]; }
            set { this["BarcodeTypeIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int BarcodeAlignmentIndex
        {
            get { return (int)this["BarcodeAlignmentIndex"]; }
            set { this["BarcodeAlignmentIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int BarcodeSizeIndex
        {
            get { return (int)this["BarcodeSizeIndex"]; }
            set { this["BarcodeSizeIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int BarcodeTextPositionIndex
        {
            get { return (int)this["BarcodeTextPositionIndex"]; }
            set { this["BarcodeTextPositionIndex"] = value; }
        }
    }
}
