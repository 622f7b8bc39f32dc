/*
 * Holds the fixed strings and numbers the analyser relies on: registry key paths and value names,
 * ProgIDs, assembly names, XML node and attribute names, file and folder names, and mail text.
 * Every field is static, so callers read them as Constants.NAME without an instance, and all but
 * SORC_APPID are readonly. In the shown code, SmartAnalyser uses these fields to read the install
 * URL and pick a corporate ID, to build the report path under the user's temp folder, to derive
 * the Office version from REG_PATH_OUTLOOK, and to hand the add-in paths to
 * WriteToDontDisableList.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    class Constants
    {
        /// <summary>
        /// Creating an instance gives access to nothing, since every field is static.
        /// </summary>
        public Constants()
        {
        }

        #region " Smart Office Extender Codes "
        internal static readonly string XCEED_LICIENSE_KEY = "YOUR-XCEED-LICENSE-KEY";
        internal static readonly string XCEEDZIP_LICIENSE_KEY = "YOUR-XCEED-ZIP-LICENSE-KEY";
        // SORC Constants
        internal static int SORC_APPID = 115;

        #endregion

        #region " GENERIC "

        internal static readonly string COMPANY_NAME = "Tortaza Inc";
        internal static readonly string SUITE_NAME = "SmartOffice";
        internal static readonly string ANALYSER_NAME_PREFIX = "SmartAnalyzer for SmartOffice";
        internal static readonly string SODI_NAME_PREFIX = "Desktop Integration";
        internal static readonly string INSTALLER_APPREF = "Installer.appref-ms";

        /// <summary>
        /// This and the other folder constants here are relative paths with no drive, so they must
        /// be joined to a base directory before use.
        /// </summary>
        internal static readonly string FTP_USERLOG_DIR = @"Tortaza Inc\UserLog";
        internal static readonly string LOG_DIR_ROOT_NAME = @"Tortaza Inc\SmartAnalyzer";

        internal static readonly string DIR_LOGFILE_NAME = "SmartAnalyzer.log";
        /// <summary>
        /// AnalyzePCEx and OpenTempFolder both join this to Path.GetTempPath(). Because it is
        /// relative, Path.Combine appends it; a rooted value would make Path.Combine drop the temp
        /// path.
        /// </summary>
        internal static readonly string DIR_TEMP = @"Tortaza Inc\SmartAnalyzer\Temp";
        internal static readonly string XML_FILE_NAME = "SmartAnalyzer.xml";
        /// <summary>
        /// AnalyzePCEx writes the XSLT transform's output under this name in the DIR_TEMP folder,
        /// then passes that full path as the browser argument.
        /// </summary>
        internal static readonly string HTML_FILE_NAME = "SmartAnalyzer.html";


        #endregion " GENERIC "

        #region " REGISTRY PATHS "

        /// <summary>
        /// This key is paired with REG_KEY_UAC_ENABLE, the EnableLUA value that switches User
        /// Account Control.
        /// </summary>
        internal static readonly string REG_PATH_UAC = @"Software\Microsoft\Windows\CurrentVersion\Policies\System";

        // See http://msdn.microsoft.com/en-us/library/56hts794.aspx for PE Info
        internal static readonly string REG_PATH_DOTNETFRAMEWORK = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";

        /// <summary>
        /// These paths have the ProgID\CLSID form and name no hive, so the caller chooses the root
        /// key they are opened under.
        /// </summary>
        internal static readonly string REG_PATH_MSXML_30 = @"MSXML2.DOMDocument.3.0\CLSID";
        internal static readonly string REG_PATH_MSXML_40 = @"Msxml2.DOMDocument.4.0\CLSID";
        internal static readonly string REG_PATH_MSXML_50 = @"MSXML2.DOMDocument.5.0\CLSID";
        internal static readonly string REG_PATH_MSXML_60 = @"MSXML2.DOMDocument.6.0\CLSID";

        /// <summary>
        /// RepairPlugins opens this under ClassesRoot and reads its default value. For
        /// "Outlook.Application.14", the text after the last dot is "14", giving "14.0". If the key
        /// or value is missing, "12.0" is used.
        /// </summary>
        internal static readonly string REG_PATH_OUTLOOK = @"Outlook.Application\CurVer";
        internal static readonly string REG_PATH_WORD = @"Word.Application\CurVer";
        internal static readonly string REG_PATH_EXCEL = @"Excel.Application\CurVer";
        internal static readonly string REG_PATH_LOTUS = @"Lotus.NotesSession\CurVer";

        internal static readonly string MSOFFICE_BITNESS = "Bitness";
        internal static readonly string MSOFFICE_INSTALLROOT_PATH = "Path";
        internal static readonly string REG_PATH_APPPATH_WINWORD = @"Software\Microsoft\Windows\CurrentVersion\App Paths\WinWord.exe";
        internal static readonly string REG_KEY_PATH = "Path";

        /// <summary>
        /// WriteToDontDisableList opens these under LocalMachine. On a 64-bit platform without
        /// 64-bit Office it replaces "Software" with Software\Wow6432Node, so the Excel path
        /// becomes Software\Wow6432Node\Microsoft\Office\Excel\Addins. That Replace is
        /// case-sensitive and hits every occurrence, so each path must start with "Software"
        /// exactly once.
        /// </summary>
        internal static readonly string REG_PATH_EXCEL_ADDIN = @"Software\Microsoft\Office\Excel\Addins";
        internal static readonly string REG_PATH_OUTLOOK_ADDIN = @"Software\Microsoft\Office\Outlook\Addins";
        internal static readonly string REG_PATH_WORD_ADDIN = @"Software\Microsoft\Office\Word\Addins";

        /// <summary>
        /// REG_PATH_SAINSTALLURL and RegPath_ApplicationUrls both sit beneath this key.
        /// </summary>
        internal static readonly string REG_PATH_EBIXINC = @"Software\Tortaza Inc";

        internal static readonly string RegPath_IE_ZONEMAP_DOMAINS = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains";
        internal static readonly string RegPath_IE_NEWWINDOW_ALLOW = @"Software\Microsoft\Internet Explorer\New Windows\Allow";
        /// <summary>
        /// GetCorporateID reads the RegKey_SA_URL value from this path under CurrentUser and
        /// converts it to a string. An empty result keeps the default corporate ID of 1.
        /// </summary>
        internal static readonly string REG_PATH_SAINSTALLURL = @"Software\Tortaza Inc\ClickOnce Deployment";
        internal static readonly string RegKey_SA_URL = "SAInstallationURL";
        internal static readonly string REG_PATH_IE_ZONE_1 = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\1";
        internal static readonly string REG_KEY_IE_ZONE_1_ProtectedMode = @"2500";
        /// <summary>
        /// The same uninstall GUID appears under the native and the Wow6432Node views, and
        /// REG_KEY_SHARED_ADDIN_EXTENSIBILITY names the value to read in either one.
        /// </summary>
        internal static readonly string REG_PATH_SHARED_ADDIN_EXTENSIBILITY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{09959E11-AD5D-408E-96AF-E3346954D6B8}";
        internal static readonly string REG_PATH_SHARED_ADDIN_EXTENSIBILITY_64bitOS = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{09959E11-AD5D-408E-96AF-E3346954D6B8}";
        internal static readonly string REG_KEY_SHARED_ADDIN_EXTENSIBILITY = @"DisplayVersion";

        /// <summary>
        /// Unlike most paths here, this one and its 64-bit twin end in a backslash.
        /// </summary>
        internal static readonly string REG_PATH_VSTO = @"Software\Microsoft\vsto runtime setup\v4R\";
        internal static readonly string REG_PATH_VSTO_64bitOS = @"Software\Wow6432Node\Microsoft\vsto runtime setup\v4R\";
        internal static readonly string REG_KEY_VSTO = @"VSTORFeature_CLR40";
        /// <summary>
        /// The {0} placeholder is filled with string.Format and there is no separator after it, so
        /// the argument must carry its own trailing backslash. For example, Wow6432Node\ yields
        /// SOFTWARE\Wow6432Node\Microsoft\vsto runtime setup\v4.
        /// </summary>
        internal static readonly string regPath_VSTO40 = @"SOFTWARE\{0}Microsoft\vsto runtime setup\v4";
        internal static readonly string regKey_Version = @"Version";

        /// <summary>
        /// Values under this Run key start programs at user logon, and REG_KEY_SODIStartUpKey names
        /// the value in it.
        /// </summary>
        internal static readonly string REG_PATH_SORunNode = @"Software\Microsoft\Windows\CurrentVersion\Run";
        internal static readonly string REG_KEY_SODIStartUpKey = @"SmartOffice Desktop Integrations";

        internal static readonly string REG_PATH_IE_VERSION = @"Software\Microsoft\Internet Explorer";
        internal static readonly string REG_PATH_IE_DEFAULTMAIL = @"SOFTWARE\Clients\Mail";
        internal static readonly string REG_PATH_IE_DEFAULTBROWSER = @"SOFTWARE\Clients\StartMenuInternet";

        internal static readonly string REG_PATH_MDAC = @"SOFTWARE\Microsoft\DataAccess";
        internal static readonly string REG_KEY_UAC_ENABLE = @"EnableLUA";
        internal static readonly string REG_KEY_MDAC = @"FullInstallVer";
        internal static readonly string PROGID_OUTLOOK = @"Outlook.Application";
        internal static readonly string PROGID_WORD = @"Word.Application";
        internal static readonly string PROGID_EXCEL = @"Excel.Application";
        internal static readonly string PROGID_LOTUS = @"Notes.Link";

        internal static readonly string PROGID_ADOBEREADER = @"AcroExch.Document";

        /// <summary>
        /// These are simple assembly names with no version, culture or public key token.
        /// </summary>
        internal static readonly string GAC_ASSEMBLYNAME_OUTLOOKPIA = "Microsoft.Office.Interop.Outlook";
        internal static readonly string GAC_ASSEMBLYNAME_EXCELPIA = "Microsoft.Office.Interop.Excel";
        internal static readonly string GAC_ASSEMBLYNAME_WORDPIA = "Microsoft.Office.Interop.Word";
        internal static readonly string GAC_ASSEMBLYNAME_EXTENSIBILITY = "Extensibility";

        internal static readonly string PROGID_ACEOLEDB = @"Microsoft.ACE.OLEDB.12.0";
        #endregion

        #region " XML TAGS "

        /// <summary>
        /// These match the text that bool.ToString() produces, so they compare directly with
        /// formatted boolean values.
        /// </summary>
        internal static readonly string TRUE = "True";
        internal static readonly string FALSE = "False";
        internal static readonly string ATTR_NAME = "name";
        internal static readonly string ATTR_DESC = "desc";
        internal static readonly string ATTR_VAL_ShowButton = "showbutton";
        internal static readonly string ATTR_VAL_Link = "link";
        internal static readonly string NodeName_trusted_sites = "trusted_sites";
        internal static readonly string NodeName_corp = "corp";
        internal static readonly string NodeName_site = "site";
        internal static readonly string NodeName_popup_site = "popup-site";
        internal static readonly string Trusted = "Trusted";
        internal static readonly string NotTrusted = "NotTrusted";
        internal static readonly string Popup = "Popup";
        internal static readonly string NotPopup = "NotPopup";
        internal static readonly string TortazaSODIInstaller = @"SODIInstallerVer";
        internal static readonly string TortazaSODILiteInstaller = @"SODILiteInstallerVer";
        internal static readonly string TortazaSOMPCInstaller = @"SOMPCInstallerVer";
        internal static readonly string TortazaSmartOfficeHelper = @"SmartOfficeHelperVer";
        /// <summary>
        /// These are powers of 1024: MB is 1024 × 1024 and GB is 1024 × 1024 × 1024. For example,
        /// 5242880 bytes divided by MB gives 5.
        /// </summary>
        internal static readonly long KB = 1024;
        internal static readonly long MB = 1048576;
        internal static readonly long GB = 1073741824;

        internal static readonly string NodeName_name = "nodename";
        internal static readonly string NodeName_ie_settings = "ie_settings";
        internal static readonly string NodeName_setting = "setting";
        internal static readonly string NodeName_reg_path = "reg_path";
        internal static readonly string NodeName_reg_key = "reg_key";
        internal static readonly string NodeName_recommended_value = "recommended_value";
        internal static readonly string NodeName_ie_version = "ie_version";
        internal static readonly string NodeName_condition = "condition";
        internal static readonly string NodeName_display_type = "display_type";
        internal static readonly string NodeName_reg_val_kind = "reg_val_kind";
        internal static readonly string NodeName_additionalreg_path = "additionalreg_path";
        internal static readonly string NodeName_additionalreg_key = "additionalreg_key";
        internal static readonly string NodeName_additionalreg_val = "additionalreg_val";

        internal static readonly string PIA2003_URL = "http://www.microsoft.com/download/en/details.aspx?id=20923";
        internal static readonly string PIA2007_URL = "http://www.microsoft.com/download/en/details.aspx?id=18346";

        internal static readonly string PIA2010_URL = "http://www.microsoft.com/download/en/details.aspx?id=3508";

        internal static readonly string IE8_DOWNLOAD_URL = "http://windows.microsoft.com/en-US/internet-explorer/downloads/ie-8";
        internal static readonly string IE9_DOWNLOAD_URL = "http://windows.microsoft.com/en-US/internet-explorer/downloads/ie-9/worldwide-languages";
        internal static readonly string IE_LATEST_URL = "http://windows.microsoft.com/en-us/internet-explorer/download-ie";

        internal static readonly string ADOBE_READER_URL = "http://get.adobe.com/reader/";
        /// <summary>
        /// This is a relative path with no scheme or host, so it needs a base address before it can
        /// be requested.
        /// </summary>
        internal static readonly string SHARED_ADDIN_EXTENSIBILITY_URL = @"downloads/KB908002/extensibilityMSM.msi";
        internal static readonly string DIR_IMAGES = "images";
        internal static readonly string IMAGE_EXPAND = "expand.gif";
        internal static readonly string IMAGE_COLLAPSE = "Collapse.gif";
        internal static readonly string IMAGE_GRADIENT_BLUE = "gradient_blue.png";
        internal static readonly string IMAGE_GREEN_CHECK = "Green Check.png";
        internal static readonly string IMAGE_WARNING_ICON = "Warning icon.png";
        internal static readonly string DIR_js = "js";
        internal static readonly string jqueryfile1 = "jquery.js";
        internal static readonly string jqueryfile2 = "jquery2.js";

        /// <summary>
        /// These executable paths are relative, so they must be joined to a program files root, as
        /// FixIESettings does with GetProgramFilesPath for its launcher.
        /// </summary>
        internal static readonly string SMARTPOST_PATH = @"Tortaza Inc\SmartOffice Desktop Integration\SmartPost.exe";
        internal static readonly string SOMPC_PATH = @"Tortaza Inc\SOMPC\SO MOBILE.exe";
        internal static readonly string SMARTEXPORT_PATH = @"Tortaza Inc\SmartOffice Desktop Integration - Lite\SmartExport.exe";
        internal static readonly string SODM_PATH = @"ZenreLix\SODM\SODM.exe";
        internal static readonly string RegPath_ApplicationUrls = @"Software\Tortaza Inc\ApplicationUrls";
        internal static readonly string RegKey_SMARTOFFICE_URL = "smartoffice_url";
        internal static readonly string RegKey_SDI_URL = "sdi_url";

        /// <summary>
        /// Both XPath expressions are relative to the context node that holds columndef. The second
        /// selects the column children of the groups that the first finds.
        /// </summary>
        internal static readonly string XPATH_COLUMNGROUP = @"columndef/column_group";
        internal static readonly string XPATH_COLUMNGROUP_COLUMN = @"columndef/column_group/column";

        /// <summary>
        /// GetCorporateID tests these in this order as case-insensitive substrings of the install
        /// URL, and the first match wins. A URL containing "guardian" matches GUARDIAN, but if it
        /// also contained BRINONOR, BRINONOR would be chosen. A match is looked up in CorporateMap,
        /// and no match gives ID 1.
        /// </summary>
        internal static readonly string BRINONOR = "BRINONOR";
        internal static readonly string SALESSUPPORTJP = "SALESSUPPORTJP";
        internal static readonly string GUARDIAN = "GUARDIAN";
        internal static readonly string TELRIREX = "TELRIREX";
        internal static readonly string DRATATIA = "DRATATIA";
        #endregion

        #region " Mail "
        /// <summary>
        /// OpenDefaultMailClient uses this subject and body for the mail it opens, with the zip
        /// attached, when the FTP upload in Upload fails.
        /// </summary>
        internal static readonly string MailSubject = "Tortaza Inc Logs.";
        internal static readonly string MailBody = "Please find the attached Tortaza Inc Logs.";
        #endregion
    }
}
