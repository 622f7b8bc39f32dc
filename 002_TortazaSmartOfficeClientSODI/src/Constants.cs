/*
 * Holds the fixed strings shared across the installer code: display names, folder names, registry
 * subkey and value names, and file and XML names, with the telemetry event ids in a separate
 * public class. All are static readonly fields, so they are read at run time rather than copied
 * into callers as const values would be.
 */
namespace Tortaza.SmartOffice.Client.SODI
{ 
    /// <summary>
    /// Has no access modifier, so it is internal to the assembly, and it holds only static members.
    /// </summary>
    class Constants
    {
        //Company Information
        internal static readonly string COMPANY_NAME = "Tortaza Inc";
        internal static readonly string SUITE_NAME = "SmartOffice";
        internal static readonly string SDI_PRODUCT_NAME = "SmartOffice Desktop Integrations 6.0 - Installer";
        internal static readonly string OLD_SDI_PRODUCT_NAME = "SmartOffice Desktop Integrations 5.0 - Installer";
        internal static readonly string SA_INSTALLER_PRODUCT_NAME = "SmartAnalyzer for SmartOffice - Installer";

        internal static readonly string LOGFOLDER_NAME = "ClickOnce";
        internal static readonly string SOMPC_FOLDER_NAME = "SO Mobile";
        internal static readonly string SMARTLINK9_FOLDER_NAME = "SmartOffice Sync";

        //Registry Settings
        internal static readonly string regPath_OUTLOOK = "Outlook.Application\\CurVer";
        internal static readonly string regPath_WORD = "Word.Application\\CurVer";
        internal static readonly string regPath_LOTUSNOTES = "Lotus.NotesSession\\CurVer";
        internal static readonly string regPath_ParentNode = @"Software\Tortaza Inc";
        /// <summary>
        /// The standard Windows Run and RunOnce keys. Programs listed there start at logon, and
        /// RunOnce entries are removed after they run once.
        /// </summary>
        internal static readonly string regPath_SORunNode = @"Software\Microsoft\Windows\CurrentVersion\Run";
        internal static readonly string regPath_WindowsRunOnceNode = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
        internal static readonly string regPath_SOURL_Path = @"Software\Tortaza Inc\ApplicationUrls";
        internal static readonly string regPath_ClickOnceNode = @"Software\Tortaza Inc\ClickOnce Deployment";
        internal static readonly string regPath_SORunOnceNode = @"Software\Tortaza Inc\SmartOffice\Runonce";
        internal static readonly string regPath_LotusNotes = @"Software\Lotus\Notes";
        /// <summary>
        /// The same path under Wow6432Node, which is where 64-bit Windows shows the registry
        /// entries of 32-bit software.
        /// </summary>
        internal static readonly string regPath_LotusNotes_x64 = @"Software\Wow6432Node\Lotus\Notes";

        internal static readonly string regKey_SALauncher = "SmartAnalyzerLauncher";

        internal static readonly string regKey_SOURL = "smartoffice_url";
        internal static readonly string regKey_SDIURL = "sdi_url";
        internal static readonly string regKey_SODIInstallerVer = "SODIInstallerVer";
        internal static readonly string regKey_ClickOnceVer = "TortazaSmartOfficeInstaller";
        internal static readonly string regKey_SODIStartUpKey = "SmartOffice Desktop Integrations";
        internal static readonly string RegKey_ClickOnceInstallationURL = "SDIInstallationURL";
        /// <summary>
        /// Holds the same value as regPath_OUTLOOK, written as a verbatim string. Changing one does
        /// not change the other.
        /// </summary>
        internal static readonly string RegKey_OutlookVersion = @"Outlook.Application\CurVer";
        internal static readonly string RegKey_SOA_Setup_Url = "soa_setup_url";
        internal static readonly string RegKey_IsFreshInstall = "IsFreshInstall";
        internal static readonly string MSOFFICE_BITNESS = "Bitness";
        /// <summary>
        /// Uses forward slashes and is combined with the temp path by LogWriter. Windows accepts
        /// both separator characters.
        /// </summary>
        internal static readonly string LOG_DIR_ROOT_NAME = "Tortaza Inc/ClickOnce/TortazaSmartOfficeInstaller";
        internal static readonly string DIR_APP_NAME = "NordaVik";

        /// <summary>
        /// Folder constants that end in a backslash can take a file name appended directly.
        /// DIR_SMARTLINK_PROFILE, DIR_SMARTLINK9_PROFILE and DIR_NOTES_SYNCTRAY have no trailing
        /// separator.
        /// </summary>
        internal static readonly string DIR_SDI_INSTALLATION_PATH = @"Tortaza Inc\SmartOffice Desktop Integration\";
        internal static readonly string DIR_SDI_INSTALLATION_PATH1 = @"SmartOffice Desktop Integration\";

        internal static readonly string DIR_OLCP_INSTALLATION_PATH = @"Tortaza Inc\SmartOffice Client Plugin for Microsoft Outlook\";

        internal static readonly string TASK_NAME = "SODIUpdateCheck";
        internal static readonly string DOWNLOADS_DIR_NAME = "downloads";
        internal static readonly string SDI_CUSTOMIZE_FILENAME = "sdi_customize.xml";
        /// <summary>
        /// XML element and attribute names, which are matched case-sensitively as XML names are.
        /// </summary>
        internal static readonly string NODE_GROUP = "group";
        internal static readonly string NODE_COMPONENT = "component";
        internal static readonly string ATTR_INSTALL = "install";
        internal static readonly string ATTR_NAME = "name";
        /// <summary>
        /// Identical to DIR_OLCP_INSTALLATION_PATH. Likewise, SA_PRODUCT_NAME has the same value as
        /// SA_INSTALLER_PRODUCT_NAME.
        /// </summary>
        internal static readonly string DIR_SOCLP_INSTALLATION_PATH = @"Tortaza Inc\SmartOffice Client Plugin for Microsoft Outlook\";
        internal static readonly string DIR_SOS_INSTALLATION_PATH = @"Tortaza Inc\SmartOffice Sync\";
        internal static readonly string DIR_SOS9_INSTALLATION_PATH = @"Tortaza Inc\SmartOffice Sync (Beta)\";
        internal static readonly string DIR_ACTIVEXVIEWER_INSTALLATION_PATH = @"Tortaza Inc\ActiveXViewer\";
        internal static readonly string DIR_SMARTLINK_PROFILE = @"Tortaza Inc\SmartLink";
        internal static readonly string DIR_SMARTLINK9_PROFILE = @"Tortaza Inc\SmartOffice Sync";
        internal static readonly string regPath_SOSync = "SmartOffice Sync";
        internal static readonly string DIR_NOTES_SYNCTRAY = @"Tortaza Inc\NotesSyncTray";

        /// <summary>
        /// Ends with a carriage return and line feed, so text appended after it starts on a new
        /// line.
        /// </summary>
        internal static readonly string LINE = "*******************************************\r\n";

        /// <summary>
        /// A relative path, with no host or leading slash.
        /// </summary>
        internal static readonly string ClickOnceSDIURL = "ebixsmartinstaller/TortazaSmartOffice.application";

        internal static readonly string regKey_SAStartUpKey = "SmartAnalyzer for SmartOffice";
        internal static readonly string SA_PRODUCT_NAME = "SmartAnalyzer for SmartOffice - Installer";
        /// <summary>
        /// A relative path that ends in a ClickOnce application reference (.appref-ms) file name.
        /// </summary>
        internal static readonly string STARTUP_STRING = @"Tortaza Inc\SmartAnalyzer for SmartOffice - Installer.appref-ms";

        internal static readonly string RegVal_SOA_Setup_Url = "https://www.vendor.example/soa-login.html?isSOA=1";

        //Versions
        internal static readonly double MSOUTLOOKVER_2010 = 14;
    }

    //This class contains hard coded constants for telemetry
    public class TelemetryConstants
    {
        /// <summary>
        /// ConfigHelper.TrackEvent sends an event only when its id appears as an id attribute in
        /// the config's events map. These ids therefore need a matching entry there to be reported.
        /// </summary>
        public static readonly string INSTALLED_ID = "INSTALLED";
        public static readonly string UNINSTALLED_ID = "UNINSTALLED";
    }

    
}
