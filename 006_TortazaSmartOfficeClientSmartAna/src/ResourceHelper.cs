/*
 * Supplies the analyser's UI text by key: each key is looked up first through a SorcHelper, and
 * then in the assembly's embedded resource table when that lookup yields nothing or fails. Two
 * lazily created static objects hold the shared state. The SorcHelper is built on the first
 * GetString call with Constants.SORC_APPID, and the ResourceManager is built on the first read of
 * DefaultResourceManager. Apart from DefaultResourceManager, every property is a thin getter that
 * forwards a fixed key to GetString, so each read runs the whole lookup again. Failures are passed
 * to Util.LogException instead of being thrown, so a lookup ends with text, an empty string or
 * null.
 */
using System;
using System.Reflection;
using System.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
	/// <summary>
	/// Holds only static members, so it is used as ResourceHelper.Key and never instantiated for
	/// its data; being internal, it serves only this assembly.
	/// </summary>
	internal class ResourceHelper
	{
		/// <summary>
		/// Cached manager behind DefaultResourceManager. It stays null until that getter first
		/// runs, and after that the same object serves every later fallback lookup.
		/// </summary>
		static ResourceManager m_DefResource = null;

        /// <summary>
        /// Builds the manager on first read. Its GetString(string) uses the current thread's UI
        /// culture, with the usual satellite-assembly fallback to the neutral resources. The
        /// fallback text therefore follows Thread.CurrentUICulture at the time of each call, not at
        /// the time of creation.
        /// </summary>
        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                // The null test is the only guard, and the field is never reset afterwards. The
                // base name and assembly chosen below are therefore fixed for the life of the
                // process.
                if (m_DefResource == null)
                {
                    // The base name must match the manifest name of the embedded resources. The
                    // constructor does not check it; a mismatch shows up later as a
                    // MissingManifestResourceException thrown from GetString. The assembly comes
                    // from the Resources.Resource type, so the search covers the assembly that
                    // compiles that resource class.
                    m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartAnalyser8.Resources.Resource",
                                                        typeof(Resources.Resource).Assembly);
                }
                // Later reads return this cached instance without touching the base name again.
                return m_DefResource;
            }
        }

        /// <summary>
        /// SorcHelper shared by every GetString call and created on the first one. Construction
        /// sits inside GetString's try block. If the constructor throws, this field stays null, and
        /// the next call tries to build the helper again instead of giving up for good.
        /// </summary>
        static Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC.SorcHelper _instance = null;
        /// <summary>
        /// This method will initialize the Sorc Api
        /// and it will passed the Resourceid as parameter
        /// and it will return the string from the dll
        /// if the string was not present then it will get the string from the Resource
        /// </summary>
        /// <param name="resourceid"></param>
        /// <returns></returns>
        internal static string GetString(string resourceid)
        {
            // Default result. It is returned unchanged only when building or querying the
            // SorcHelper throws and the resource fallback in the catch block throws as well. Such
            // a double failure gives callers an empty string, not null.
            string retStr = string.Empty;

            try
            {
                // Creating the helper here, instead of in a static initializer, lets a failing
                // constructor be caught below. The call then still falls back to the embedded
                // resources, rather than a TypeInitializationException making the whole class
                // unusable.
                if (_instance == null)
                    _instance = new SorcHelper(Constants.SORC_APPID);

                // First source: the key is handed to the helper as is. Its answer for an unknown
                // key is treated as a miss only if it comes back null or empty.
                retStr = _instance.GetStrByResourceId(resourceid);

                // Null and empty count alike, so an entry that deliberately maps to an empty
                // string cannot blank out the embedded text. Example: if the helper returns "" for
                // MSG_YES, the value comes from the resx entry named MSG_YES. If that key is
                // absent there as well, ResourceManager.GetString returns null, and null is what
                // the caller gets.
                if (string.IsNullOrEmpty(retStr))
                    retStr = DefaultResourceManager.GetString(resourceid);
            }
            catch (Exception Exep)
            {
                // Any exception from building the helper, querying it or the first fallback read
                // lands here. It is logged, and the embedded resources are tried once more, so a
                // failing SORC layer falls back to default text instead of raising an error.
                Util.LogException(Exep);
                try
                {
                    // If the fallback read inside the try block is what threw, this repeats that
                    // same call. A missing manifest resource, for instance, throws again and is
                    // handled just below.
                    retStr = DefaultResourceManager.GetString(resourceid);
                }
                catch (Exception fallbackExep)
                {
                    // The second failure is also logged and swallowed. retStr keeps whatever was
                    // assigned before the throw, or string.Empty if nothing was, so neither lookup
                    // failure propagates out of GetString.
                    Util.LogException(fallbackExep);
                }
            }
            
            // The result can be text, an empty string or null. Code that concatenates, measures or
            // compares it should allow for null, which comes from a key that is missing from both
            // sources.
            return retStr;
        }

		#region OPTION MENU STRINGS
		/// <summary>
		/// Each getter re-runs GetString on every read, and nothing is cached per key. Reading a
		/// property inside a loop repeats the SORC query and the resource read each time. A value
		/// can also differ between reads if the UI culture or the helper's answer changes in
		/// between.
		/// </summary>
		internal static string btnClearCache
		{ get { return GetString("btnClearCache"); } }

		/// <summary>
		/// The string literal is the only link to the stored text, because both sources are
		/// searched with it. Renaming the property changes nothing at lookup time. Editing the
		/// literal needs a matching entry in the resx, or the text comes back null.
		/// </summary>
		internal static string btnmailsmartbinder
		{ get { return GetString("btnmailsmartbinder"); } }

		internal static string btnOpenLog
		{ get { return GetString("btnOpenLog"); } }

		internal static string btnToggle
		{ get { return GetString("btnToggle"); } }

		/// <summary>
		/// DefaultResourceManager leaves IgnoreCase unset, so ResourceManager matches names
		/// case-sensitively. Mixed-case keys like this one must match the resx entry name exactly.
		/// </summary>
		internal static string ButtonText
		{ get { return GetString("ButtonText"); } }

		/// <summary>
		/// Category captions go through the same two-stage lookup, and a SORC entry for any of
		/// these keys takes precedence over the embedded text.
		/// </summary>
		internal static string DISPLAY_CATEGORY_APPINFO
		{ get { return GetString("DISPLAY_CATEGORY_APPINFO"); } }

		internal static string DISPLAY_CATEGORY_IEPROPERTIES
		{ get { return GetString("DISPLAY_CATEGORY_IEPROPERTIES"); } }

		internal static string DISPLAY_CATEGORY_SYSTEMINFORMATION
		{ get { return GetString("DISPLAY_CATEGORY_SYSTEMINFORMATION"); } }

		internal static string DISPLAY_CATEGORY_SYSTEMREPORT
		{ get { return GetString("DISPLAY_CATEGORY_SYSTEMREPORT"); } }

		/// <summary>
		/// Column-group labels. No arguments are applied to any key here, so format placeholders in
		/// stored text reach the caller unchanged and must be filled there.
		/// </summary>
		internal static string DISPLAY_COLGRP_COL_ADOBE
		{ get { return GetString("DISPLAY_COLGRP_COL_ADOBE"); } }

		internal static string DISPLAY_COLGRP_COL_ALLOWCBACCESS
		{ get { return GetString("DISPLAY_COLGRP_COL_ALLOWCBACCESS"); } }

		internal static string DISPLAY_COLGRP_COL_AUTOFILEDNLD
		{ get { return GetString("DISPLAY_COLGRP_COL_AUTOFILEDNLD"); } }

		internal static string DISPLAY_COLGRP_COL_AUTOPROMPT
		{ get { return GetString("DISPLAY_COLGRP_COL_AUTOPROMPT"); } }

		internal static string DISPLAY_COLGRP_COL_BOOTDEVICE
		{ get { return GetString("DISPLAY_COLGRP_COL_BOOTDEVICE"); } }

		internal static string DISPLAY_COLGRP_COL_BUILDNUMBER
		{ get { return GetString("DISPLAY_COLGRP_COL_BUILDNUMBER"); } }

		internal static string DISPLAY_COLGRP_COL_BUILDTYPE
		{ get { return GetString("DISPLAY_COLGRP_COL_BUILDTYPE"); } }

		internal static string DISPLAY_COLGRP_COL_CSDVERSION
		{ get { return GetString("DISPLAY_COLGRP_COL_CSDVERSION"); } }

		internal static string DISPLAY_COLGRP_COL_CSNAME
		{ get { return GetString("DISPLAY_COLGRP_COL_CSNAME"); } }

		internal static string DISPLAY_COLGRP_COL_CURRTIMEZONE
		{ get { return GetString("DISPLAY_COLGRP_COL_CURRTIMEZONE"); } }

		internal static string DISPLAY_COLGRP_COL_DATASRCDOMAIN
		{ get { return GetString("DISPLAY_COLGRP_COL_DATASRCDOMAIN"); } }

		internal static string DISPLAY_COLGRP_COL_DEFAULTBROWSER
		{ get { return GetString("DISPLAY_COLGRP_COL_DEFAULTBROWSER"); } }

		internal static string DISPLAY_COLGRP_COL_DISKSPACE
		{ get { return GetString("DISPLAY_COLGRP_COL_DISKSPACE"); } }

		internal static string DISPLAY_COLGRP_COL_DISPLAYNAME
		{ get { return GetString("DISPLAY_COLGRP_COL_DISPLAYNAME"); } }

		internal static string DISPLAY_COLGRP_COL_DNLDSIGNEDACTIVEX
		{ get { return GetString("DISPLAY_COLGRP_COL_DNLDSIGNEDACTIVEX"); } }

		internal static string DISPLAY_COLGRP_COL_DOMAIN
		{ get { return GetString("DISPLAY_COLGRP_COL_DOMAIN"); } }

		internal static string DISPLAY_COLGRP_COL_DOMAINROLE
		{ get { return GetString("DISPLAY_COLGRP_COL_DOMAINROLE"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET10
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET10"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET20
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET20"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET30
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET30"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET35
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET35"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET4CLIENT
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET4CLIENT"); } }

		internal static string DISPLAY_COLGRP_COL_DOTNET4FULL
		{ get { return GetString("DISPLAY_COLGRP_COL_DOTNET4FULL"); } }

		internal static string DISPLAY_COLGRP_COL_EMAILCLIENT
		{ get { return GetString("DISPLAY_COLGRP_COL_EMAILCLIENT"); } }

		internal static string DISPLAY_COLGRP_COL_EMPTYTEMPIEFILE
		{ get { return GetString("DISPLAY_COLGRP_COL_EMPTYTEMPIEFILE"); } }

		internal static string DISPLAY_COLGRP_COL_ENABLEDLSAVTIME
		{ get { return GetString("DISPLAY_COLGRP_COL_ENABLEDLSAVTIME"); } }

		internal static string DISPLAY_COLGRP_COL_ENCRIPTPAGES
		{ get { return GetString("DISPLAY_COLGRP_COL_ENCRIPTPAGES"); } }

		internal static string DISPLAY_COLGRP_COL_EXCEL
		{ get { return GetString("DISPLAY_COLGRP_COL_EXCEL"); } }

		internal static string DISPLAY_COLGRP_COL_EXCELINTOP
		{ get { return GetString("DISPLAY_COLGRP_COL_EXCELINTOP"); } }

		internal static string DISPLAY_COLGRP_COL_EXTENSIBILITY
		{ get { return GetString("DISPLAY_COLGRP_COL_EXTENSIBILITY"); } }

		/// <summary>
		/// Every getter in this run follows the same pattern, property name equal to key. That
		/// makes it easy to check by eye that a new getter points at the intended entry.
		/// </summary>
		internal static string DISPLAY_COLGRP_COL_FILEDOWNLD
		{ get { return GetString("DISPLAY_COLGRP_COL_FILEDOWNLD"); } }

		internal static string DISPLAY_COLGRP_COL_FONTARIAL
		{ get { return GetString("DISPLAY_COLGRP_COL_FONTARIAL"); } }

		internal static string DISPLAY_COLGRP_COL_FREEPHYMEMORY
		{ get { return GetString("DISPLAY_COLGRP_COL_FREEPHYMEMORY"); } }

		internal static string DISPLAY_COLGRP_COL_FREESPACEINPAGFILES
		{ get { return GetString("DISPLAY_COLGRP_COL_FREESPACEINPAGFILES"); } }

		internal static string DISPLAY_COLGRP_COL_FREEVIRMEMORY
		{ get { return GetString("DISPLAY_COLGRP_COL_FREEVIRMEMORY"); } }

		internal static string DISPLAY_COLGRP_COL_IEVERSION
		{ get { return GetString("DISPLAY_COLGRP_COL_IEVERSION"); } }

		internal static string DISPLAY_COLGRP_COL_INSTALLDATE
		{ get { return GetString("DISPLAY_COLGRP_COL_INSTALLDATE"); } }

		internal static string DISPLAY_COLGRP_COL_LASTBOOTUPTIME
		{ get { return GetString("DISPLAY_COLGRP_COL_LASTBOOTUPTIME"); } }

		internal static string DISPLAY_COLGRP_COL_LOCALDATETIME
		{ get { return GetString("DISPLAY_COLGRP_COL_LOCALDATETIME"); } }

		internal static string DISPLAY_COLGRP_COL_LOCALE
		{ get { return GetString("DISPLAY_COLGRP_COL_LOCALE"); } }

		internal static string DISPLAY_COLGRP_COL_MANU_MC
		{ get { return GetString("DISPLAY_COLGRP_COL_MANU_MC"); } }

		internal static string DISPLAY_COLGRP_COL_MANUFACTURER_OS
		{ get { return GetString("DISPLAY_COLGRP_COL_MANUFACTURER_OS"); } }

		internal static string DISPLAY_COLGRP_COL_MDAC
		{ get { return GetString("DISPLAY_COLGRP_COL_MDAC"); } }

		internal static string DISPLAY_COLGRP_COL_MODEL
		{ get { return GetString("DISPLAY_COLGRP_COL_MODEL"); } }

		internal static string DISPLAY_COLGRP_COL_MONITOR
		{ get { return GetString("DISPLAY_COLGRP_COL_MONITOR"); } }

		internal static string DISPLAY_COLGRP_COL_MSXML30
		{ get { return GetString("DISPLAY_COLGRP_COL_MSXML30"); } }

		internal static string DISPLAY_COLGRP_COL_MSXML40
		{ get { return GetString("DISPLAY_COLGRP_COL_MSXML40"); } }

		internal static string DISPLAY_COLGRP_COL_MSXML50
		{ get { return GetString("DISPLAY_COLGRP_COL_MSXML50"); } }

		internal static string DISPLAY_COLGRP_COL_MSXML60
		{ get { return GetString("DISPLAY_COLGRP_COL_MSXML60"); } }

		internal static string DISPLAY_COLGRP_COL_NAME_OS
		{ get { return GetString("DISPLAY_COLGRP_COL_NAME_OS"); } }

		internal static string DISPLAY_COLGRP_COL_NOTES
		{ get { return GetString("DISPLAY_COLGRP_COL_NOTES"); } }

		internal static string DISPLAY_COLGRP_COL_NOTPOPUP
		{ get { return GetString("DISPLAY_COLGRP_COL_NOTPOPUP"); } }

		internal static string DISPLAY_COLGRP_COL_NOTTRUSTED
		{ get { return GetString("DISPLAY_COLGRP_COL_NOTTRUSTED"); } }

		internal static string DISPLAY_COLGRP_COL_NUMBEROFPROCESSES
		{ get { return GetString("DISPLAY_COLGRP_COL_NUMBEROFPROCESSES"); } }

		internal static string DISPLAY_COLGRP_COL_NUMBEROFUSERS
		{ get { return GetString("DISPLAY_COLGRP_COL_NUMBEROFUSERS"); } }

		internal static string DISPLAY_COLGRP_COL_ON_ACCESSS_SCANENABLED
		{ get { return GetString("DISPLAY_COLGRP_COL_ON_ACCESSS_SCANENABLED"); } }

		internal static string DISPLAY_COLGRP_COL_ORG
		{ get { return GetString("DISPLAY_COLGRP_COL_ORG"); } }

		internal static string DISPLAY_COLGRP_COL_OSLANG
		{ get { return GetString("DISPLAY_COLGRP_COL_OSLANG"); } }

		internal static string DISPLAY_COLGRP_COL_OSTYPE
		{ get { return GetString("DISPLAY_COLGRP_COL_OSTYPE"); } }

		internal static string DISPLAY_COLGRP_COL_OUTLOOK
		{ get { return GetString("DISPLAY_COLGRP_COL_OUTLOOK"); } }

		internal static string DISPLAY_COLGRP_COL_OUTLOOKINTOP
		{ get { return GetString("DISPLAY_COLGRP_COL_OUTLOOKINTOP"); } }

		internal static string DISPLAY_COLGRP_COL_PARTOFDOMAIN
		{ get { return GetString("DISPLAY_COLGRP_COL_PARTOFDOMAIN"); } }

		internal static string DISPLAY_COLGRP_COL_PHISHINGFILTER
		{ get { return GetString("DISPLAY_COLGRP_COL_PHISHINGFILTER"); } }

		internal static string DISPLAY_COLGRP_COL_POPUP
		{ get { return GetString("DISPLAY_COLGRP_COL_POPUP"); } }

		internal static string DISPLAY_COLGRP_COL_POPUPPROMPT
		{ get { return GetString("DISPLAY_COLGRP_COL_POPUPPROMPT"); } }

		internal static string DISPLAY_COLGRP_COL_PRIMARY
		{ get { return GetString("DISPLAY_COLGRP_COL_PRIMARY"); } }

		internal static string DISPLAY_COLGRP_COL_PRODUCTTYPE
		{ get { return GetString("DISPLAY_COLGRP_COL_PRODUCTTYPE"); } }

		internal static string DISPLAY_COLGRP_COL_REGUSER
		{ get { return GetString("DISPLAY_COLGRP_COL_REGUSER"); } }

		internal static string DISPLAY_COLGRP_COL_REMOTESESSION
		{ get { return GetString("DISPLAY_COLGRP_COL_REMOTESESSION"); } }

		internal static string DISPLAY_COLGRP_COL_REPORTDATE
		{ get { return GetString("DISPLAY_COLGRP_COL_REPORTDATE"); } }

		internal static string DISPLAY_COLGRP_COL_SCRIPTWIN
		{ get { return GetString("DISPLAY_COLGRP_COL_SCRIPTWIN"); } }

		internal static string DISPLAY_COLGRP_COL_SDI
		{ get { return GetString("DISPLAY_COLGRP_COL_SDI"); } }

		internal static string DISPLAY_COLGRP_COL_SDIHELPER
		{ get { return GetString("DISPLAY_COLGRP_COL_SDIHELPER"); } }

		internal static string DISPLAY_COLGRP_COL_SDILITE
		{ get { return GetString("DISPLAY_COLGRP_COL_SDILITE"); } }

		internal static string DISPLAY_COLGRP_COL_SHARED_ADDIN_EXTENSIBILITY
		{ get { return GetString("DISPLAY_COLGRP_COL_SHARED_ADDIN_EXTENSIBILITY"); } }

		internal static string DISPLAY_COLGRP_COL_SOMPC
		{ get { return GetString("DISPLAY_COLGRP_COL_SOMPC"); } }

		internal static string DISPLAY_COLGRP_COL_SP_MINORVERSION
		{ get { return GetString("DISPLAY_COLGRP_COL_SP_MINORVERSION"); } }

		internal static string DISPLAY_COLGRP_COL_SP_MJRVERSION
		{ get { return GetString("DISPLAY_COLGRP_COL_SP_MJRVERSION"); } }

		internal static string DISPLAY_COLGRP_COL_STOREDPAGE
		{ get { return GetString("DISPLAY_COLGRP_COL_STOREDPAGE"); } }

		internal static string DISPLAY_COLGRP_COL_SYSTEMTYPE
		{ get { return GetString("DISPLAY_COLGRP_COL_SYSTEMTYPE"); } }

		internal static string DISPLAY_COLGRP_COL_SYSVARIABLE
		{ get { return GetString("DISPLAY_COLGRP_COL_SYSVARIABLE"); } }

		internal static string DISPLAY_COLGRP_COL_TOTPHYMEMORY
		{ get { return GetString("DISPLAY_COLGRP_COL_TOTPHYMEMORY"); } }

		internal static string DISPLAY_COLGRP_COL_TOTVIRTUALMEMSIZE
		{ get { return GetString("DISPLAY_COLGRP_COL_TOTVIRTUALMEMSIZE"); } }

		internal static string DISPLAY_COLGRP_COL_TOTVISIBLEMEMSIZE
		{ get { return GetString("DISPLAY_COLGRP_COL_TOTVISIBLEMEMSIZE"); } }

		internal static string DISPLAY_COLGRP_COL_TRUSTED
		{ get { return GetString("DISPLAY_COLGRP_COL_TRUSTED"); } }

		internal static string DISPLAY_COLGRP_COL_UAC
		{ get { return GetString("DISPLAY_COLGRP_COL_UAC"); } }

		internal static string DISPLAY_COLGRP_COL_UNAME
		{ get { return GetString("DISPLAY_COLGRP_COL_UNAME"); } }

		internal static string DISPLAY_COLGRP_COL_USEHTTP11
		{ get { return GetString("DISPLAY_COLGRP_COL_USEHTTP11"); } }

		internal static string DISPLAY_COLGRP_COL_USERDOMAINNAME
		{ get { return GetString("DISPLAY_COLGRP_COL_USERDOMAINNAME"); } }

		internal static string DISPLAY_COLGRP_COL_VARVALUE
		{ get { return GetString("DISPLAY_COLGRP_COL_VARVALUE"); } }

		internal static string DISPLAY_COLGRP_COL_VSTO
		{ get { return GetString("DISPLAY_COLGRP_COL_VSTO"); } }

		internal static string DISPLAY_COLGRP_COL_WEBSTATUSBAR
		{ get { return GetString("DISPLAY_COLGRP_COL_WEBSTATUSBAR"); } }

		internal static string DISPLAY_COLGRP_COL_WINLOGON
		{ get { return GetString("DISPLAY_COLGRP_COL_WINLOGON"); } }

		internal static string DISPLAY_COLGRP_COL_WORD
		{ get { return GetString("DISPLAY_COLGRP_COL_WORD"); } }

		internal static string DISPLAY_COLGRP_COL_WORDINTOP
		{ get { return GetString("DISPLAY_COLGRP_COL_WORDINTOP"); } }

		internal static string DISPLAY_GRPBOX_TEXT
		{ get { return GetString("DISPLAY_GRPBOX_TEXT"); } }

		/// <summary>
		/// Setting-section titles. They differ from the column-group keys only in their prefix, and
		/// the prefix is part of the key both sources are searched with.
		/// </summary>
		internal static string DISPLAY_SETTING_ADDINSINFO
		{ get { return GetString("DISPLAY_SETTING_ADDINSINFO"); } }

		internal static string DISPLAY_SETTING_ANTISPYWARE
		{ get { return GetString("DISPLAY_SETTING_ANTISPYWARE"); } }

		internal static string DISPLAY_SETTING_ANTIVIRUS
		{ get { return GetString("DISPLAY_SETTING_ANTIVIRUS"); } }

		internal static string DISPLAY_SETTING_CDROM
		{ get { return GetString("DISPLAY_SETTING_CDROM"); } }

		internal static string DISPLAY_SETTING_DISKDRIVE
		{ get { return GetString("DISPLAY_SETTING_DISKDRIVE"); } }

		internal static string DISPLAY_SETTING_ENVIRONMENTVAR
		{ get { return GetString("DISPLAY_SETTING_ENVIRONMENTVAR"); } }

		internal static string DISPLAY_SETTING_FIREWALL
		{ get { return GetString("DISPLAY_SETTING_FIREWALL"); } }

		internal static string DISPLAY_SETTING_IESETTINGS
		{ get { return GetString("DISPLAY_SETTING_IESETTINGS"); } }

		internal static string DISPLAY_SETTING_INTEROPVERSION
		{ get { return GetString("DISPLAY_SETTING_INTEROPVERSION"); } }

		internal static string DISPLAY_SETTING_LANSETTING
		{ get { return GetString("DISPLAY_SETTING_LANSETTING"); } }

		internal static string DISPLAY_SETTING_LOGICALDRIVE
		{ get { return GetString("DISPLAY_SETTING_LOGICALDRIVE"); } }

		internal static string DISPLAY_SETTING_LOTUSNOTES
		{ get { return GetString("DISPLAY_SETTING_LOTUSNOTES"); } }

		internal static string DISPLAY_SETTING_MDAC
		{ get { return GetString("DISPLAY_SETTING_MDAC"); } }

		internal static string DISPLAY_SETTING_MISC
		{ get { return GetString("DISPLAY_SETTING_MISC"); } }

		internal static string DISPLAY_SETTING_MSOFFICEVERSION
		{ get { return GetString("DISPLAY_SETTING_MSOFFICEVERSION"); } }

		internal static string DISPLAY_SETTING_NETFRAMEWORK
		{ get { return GetString("DISPLAY_SETTING_NETFRAMEWORK"); } }

		internal static string DISPLAY_SETTING_NETWORKLOGIN
		{ get { return GetString("DISPLAY_SETTING_NETWORKLOGIN"); } }

		internal static string DISPLAY_SETTING_OS
		{ get { return GetString("DISPLAY_SETTING_OS"); } }

		internal static string DISPLAY_SETTING_POPUPSITES
		{ get { return GetString("DISPLAY_SETTING_POPUPSITES"); } }

		internal static string DISPLAY_SETTING_PRINTINGCLASS
		{ get { return GetString("DISPLAY_SETTING_PRINTINGCLASS"); } }

		internal static string DISPLAY_SETTING_PROCESSOR
		{ get { return GetString("DISPLAY_SETTING_PROCESSOR"); } }

		internal static string DISPLAY_SETTING_PROXY
		{ get { return GetString("DISPLAY_SETTING_PROXY"); } }

		internal static string DISPLAY_SETTING_SDI
		{ get { return GetString("DISPLAY_SETTING_SDI"); } }

		internal static string DISPLAY_SETTING_TRUSTEDSITES
		{ get { return GetString("DISPLAY_SETTING_TRUSTEDSITES"); } }

		internal static string DISPLAY_SETTING_USERACC
		{ get { return GetString("DISPLAY_SETTING_USERACC"); } }

		internal static string DISPLAY_SETTING_XMLPARSER
		{ get { return GetString("DISPLAY_SETTING_XMLPARSER"); } }

		/// <summary>
		/// Table header keys are distinct from column-group keys even where the suffix is the same.
		/// DISPLAY_TABLEHEADER_COL_DISPLAYNAME and DISPLAY_COLGRP_COL_DISPLAYNAME, for example, are
		/// stored and overridden independently.
		/// </summary>
		internal static string DISPLAY_TABLEHEADER_COL_ADDINNAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_ADDINNAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_ADDRESSWIDTH
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_ADDRESSWIDTH"); } }

		internal static string DISPLAY_TABLEHEADER_COL_AUTOCONFIGPROXY
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_AUTOCONFIGPROXY"); } }

		internal static string DISPLAY_TABLEHEADER_COL_AUTOPROXYDETECTMODE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_AUTOPROXYDETECTMODE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_CAPTION
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_CAPTION"); } }

		internal static string DISPLAY_TABLEHEADER_COL_COMPONENTNAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_COMPONENTNAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_CURRENT
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_CURRENT"); } }

		internal static string DISPLAY_TABLEHEADER_COL_DEFAULT
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_DEFAULT"); } }

		internal static string DISPLAY_TABLEHEADER_COL_DESC
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_DESC"); } }

		internal static string DISPLAY_TABLEHEADER_COL_DISABLED
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_DISABLED"); } }

		internal static string DISPLAY_TABLEHEADER_COL_DISPLAYNAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_DISPLAYNAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_DRIVE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_DRIVE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_ENABLE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_ENABLE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_FAMILY
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_FAMILY"); } }

		internal static string DISPLAY_TABLEHEADER_COL_FILESYS
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_FILESYS"); } }

		internal static string DISPLAY_TABLEHEADER_COL_FREESPACE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_FREESPACE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_MANUFACTURER
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_MANUFACTURER"); } }

		internal static string DISPLAY_TABLEHEADER_COL_NAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_NAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_ONACCESSSACANENABLED
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_ONACCESSSACANENABLED"); } }

		internal static string DISPLAY_TABLEHEADER_COL_PARTITION
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_PARTITION"); } }

		internal static string DISPLAY_TABLEHEADER_COL_PROPERTY
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_PROPERTY"); } }

		internal static string DISPLAY_TABLEHEADER_COL_PROXY
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_PROXY"); } }

		internal static string DISPLAY_TABLEHEADER_COL_PROXYSERVER
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_PROXYSERVER"); } }

		internal static string DISPLAY_TABLEHEADER_COL_PRXYPORTNUM
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_PRXYPORTNUM"); } }

		internal static string DISPLAY_TABLEHEADER_COL_RECOMMENDED
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_RECOMMENDED"); } }

		internal static string DISPLAY_TABLEHEADER_COL_SERVERNAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_SERVERNAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_SETTNGNAME
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_SETTNGNAME"); } }

		internal static string DISPLAY_TABLEHEADER_COL_SIZE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_SIZE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_SYSVAR
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_SYSVAR"); } }

		internal static string DISPLAY_TABLEHEADER_COL_VALUE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_VALUE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_VARVALUE
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_VARVALUE"); } }

		internal static string DISPLAY_TABLEHEADER_COL_VERSION
		{ get { return GetString("DISPLAY_TABLEHEADER_COL_VERSION"); } }

		/// <summary>
		/// Option-value labels. A key missing from both sources yields null rather than the key
		/// name, so the caller gets no text derived from the key itself.
		/// </summary>
		internal static string DISPLAY_TYPE_AUTOMATICALLY
		{ get { return GetString("DISPLAY_TYPE_AUTOMATICALLY"); } }

		internal static string DISPLAY_TYPE_DISABLE
		{ get { return GetString("DISPLAY_TYPE_DISABLE"); } }

		internal static string DISPLAY_TYPE_ENABLE
		{ get { return GetString("DISPLAY_TYPE_ENABLE"); } }

		internal static string DISPLAY_TYPE_EVERY_TIME
		{ get { return GetString("DISPLAY_TYPE_EVERY_TIME"); } }

		internal static string DISPLAY_TYPE_EVERY_VISIT
		{ get { return GetString("DISPLAY_TYPE_EVERY_VISIT"); } }

		internal static string DISPLAY_TYPE_IE6
		{ get { return GetString("DISPLAY_TYPE_IE6"); } }

		internal static string DISPLAY_TYPE_IE7
		{ get { return GetString("DISPLAY_TYPE_IE7"); } }

		internal static string DISPLAY_TYPE_IE8
		{ get { return GetString("DISPLAY_TYPE_IE8"); } }

		internal static string DISPLAY_TYPE_IE9
		{ get { return GetString("DISPLAY_TYPE_IE9"); } }

		internal static string DISPLAY_TYPE_NEVER
		{ get { return GetString("DISPLAY_TYPE_NEVER"); } }

		internal static string DISPLAY_TYPE_PROMPT
		{ get { return GetString("DISPLAY_TYPE_PROMPT"); } }

		/// <summary>
		/// These entries hold addresses rather than display text, but they travel through the same
		/// lookup, so a SORC entry replaces the embedded default. The value is returned as stored,
		/// with no parsing or validation here.
		/// </summary>
		internal static string DOTNET20_URL
		{ get { return GetString("DOTNET20_URL"); } }

		internal static string DOTNET40CLIENT_URL
		{ get { return GetString("DOTNET40CLIENT_URL"); } }

		/// <summary>
		/// Captions for an input form. A form that assigns them once at load keeps the text as it
		/// was at that moment and does not pick up later changes.
		/// </summary>
		internal static string FRMINPUT_BTNCANCEL
		{ get { return GetString("FRMINPUT_BTNCANCEL"); } }

		internal static string FRMINPUT_BTNOK
		{ get { return GetString("FRMINPUT_BTNOK"); } }

		internal static string FRMINPUT_OFFICENAME
		{ get { return GetString("FRMINPUT_OFFICENAME"); } }

		internal static string FRMINPUT_TXT
		{ get { return GetString("FRMINPUT_TXT"); } }

		/// <summary>
		/// IDS_CURRENT, DISPLAY_TABLEHEADER_COL_CURRENT and DISPLAY_TYPE_TABPROCCURRENT are three
		/// separate keys. Changing the text of one leaves the others as they were.
		/// </summary>
		internal static string IDS_CURRENT
		{ get { return GetString("IDS_CURRENT"); } }

		internal static string IDS_RECOMMENDED
		{ get { return GetString("IDS_RECOMMENDED"); } }

		internal static string IDS_SETTINGS
		{ get { return GetString("IDS_SETTINGS"); } }

		/// <summary>
		/// The numeric suffixes belong to the key names and are passed through untouched. Nothing
		/// in this class gives them any meaning beyond the lookup.
		/// </summary>
		internal static string IESETTINGS_TXT_1001
		{ get { return GetString("IESETTINGS_TXT_1001"); } }

		internal static string IESETTINGS_TXT_1406
		{ get { return GetString("IESETTINGS_TXT_1406"); } }

		internal static string IESETTINGS_TXT_1407
		{ get { return GetString("IESETTINGS_TXT_1407"); } }

		internal static string IESETTINGS_TXT_1407_6
		{ get { return GetString("IESETTINGS_TXT_1407_6"); } }

		internal static string IESETTINGS_TXT_1803
		{ get { return GetString("IESETTINGS_TXT_1803"); } }

		internal static string IESETTINGS_TXT_1809
		{ get { return GetString("IESETTINGS_TXT_1809"); } }

		internal static string IESETTINGS_TXT_2102
		{ get { return GetString("IESETTINGS_TXT_2102"); } }

		internal static string IESETTINGS_TXT_2104
		{ get { return GetString("IESETTINGS_TXT_2104"); } }

		internal static string IESETTINGS_TXT_2200
		{ get { return GetString("IESETTINGS_TXT_2200"); } }

		internal static string IESETTINGS_TXT_2201
		{ get { return GetString("IESETTINGS_TXT_2201"); } }

		/// <summary>
		/// Mixed-case keys in this group rely on the exact, case-sensitive match described above,
		/// so IESETTINGS_TXT_CacheLimit and a lower-case variant would be different entries.
		/// </summary>
		internal static string IESETTINGS_TXT_CacheLimit
		{ get { return GetString("IESETTINGS_TXT_CacheLimit"); } }

		internal static string IESETTINGS_TXT_DisableCachingSSL
		{ get { return GetString("IESETTINGS_TXT_DisableCachingSSL"); } }

		internal static string IESETTINGS_TXT_EnableHttp1_1
		{ get { return GetString("IESETTINGS_TXT_EnableHttp1_1"); } }

		internal static string IESETTINGS_TXT_Persistent
		{ get { return GetString("IESETTINGS_TXT_Persistent"); } }

		internal static string IESETTINGS_TXT_SyncMode5
		{ get { return GetString("IESETTINGS_TXT_SyncMode5"); } }

		internal static string InstallationText
		{ get { return GetString("InstallationText"); } }

		internal static string LBL_PROCESSING
		{ get { return GetString("LBL_PROCESSING"); } }

		/// <summary>
		/// Message texts come back whole, so any variable part must be added by the caller after
		/// the read.
		/// </summary>
		internal static string MSG_APP_NAME
		{ get { return GetString("MSG_APP_NAME"); } }

		internal static string MSG_CLEARCACHE_SUCCESSFULLY
		{ get { return GetString("MSG_CLEARCACHE_SUCCESSFULLY"); } }

		internal static string MSG_COMPATIBLE
		{ get { return GetString("MSG_COMPATIBLE"); } }

		internal static string MSG_FILEUPLOAD_FAILED
		{ get { return GetString("MSG_FILEUPLOAD_FAILED"); } }

		internal static string MSG_FILEUPLOAD_LOGFILE
		{ get { return GetString("MSG_FILEUPLOAD_LOGFILE"); } }

		internal static string MSG_FILEUPLOAD_PROVIDENAME
		{ get { return GetString("MSG_FILEUPLOAD_PROVIDENAME"); } }

		internal static string MSG_FILEUPLOAD_SUCCESSFULLY
		{ get { return GetString("MSG_FILEUPLOAD_SUCCESSFULLY"); } }

		internal static string MSG_FILEUPLOAD_ZIPFAILED
		{ get { return GetString("MSG_FILEUPLOAD_ZIPFAILED"); } }

		internal static string MSG_IESETTINGS_ERROR
		{ get { return GetString("MSG_IESETTINGS_ERROR"); } }

		internal static string MSG_INCOMPATIBLE
		{ get { return GetString("MSG_INCOMPATIBLE"); } }

		/// <summary>
		/// MSG_YES and MSG_NO are looked up like any other key. Code that compares user-facing text
		/// against them compares against whichever source answered at that read.
		/// </summary>
		internal static string MSG_NO
		{ get { return GetString("MSG_NO"); } }

		internal static string MSG_NOTAVAILABLE
		{ get { return GetString("MSG_NOTAVAILABLE"); } }

		internal static string MSG_YES
		{ get { return GetString("MSG_YES"); } }

		/// <summary>
		/// Same handling as the other address keys: returned as stored, and null when neither
		/// source has the entry.
		/// </summary>
		internal static string MSXML4_URL
		{ get { return GetString("MSXML4_URL"); } }

		internal static string MSXML6_URL
		{ get { return GetString("MSXML6_URL"); } }

		internal static string VSTO_URL
		{ get { return GetString("VSTO_URL"); } }
		#endregion

        /// <summary>
        /// These getters sit outside the region blocks but behave the same way. Regions only group
        /// the source and have no effect on lookup.
        /// </summary>
        internal static string TXT_INSTALL
        { get { return GetString("TXT_INSTALL"); } }

        internal static string TXT_SERVICEPACK
        { get { return GetString("TXT_SERVICEPACK"); } }

        internal static string TXT_VERSION
        { get { return GetString("TXT_VERSION"); } }
        #region smartanalyzer 10.8
        /// <summary>
        /// Keys in the later regions still need an entry in the embedded resx. Without one, and
        /// with no SORC value, the getter yields null.
        /// </summary>
        internal static string DISPLAY_COLGRP_COL_EPM
        { get { return GetString("DISPLAY_COLGRP_COL_EPM"); } }

        internal static string MSG_PROMPTRESTART
        { get { return GetString("MSG_PROMPTRESTART"); } }
        #endregion

        #region smartanalyzer 10.9
        /// <summary>
        /// The address and label for this component are separate keys, so translating one does not
        /// affect the other.
        /// </summary>
        internal static string DISPLAY_COLGRP_COL_ACEOLEDB
        { get { return GetString("DISPLAY_COLGRP_COL_ACEOLEDB"); } }

        internal static string ACEOLEDB_URL
        { get { return GetString("ACEOLEDB_URL"); } }

        internal static string DISPLAY_COLGRP_COL_ENABLEXMLHTTP
        { get { return GetString("DISPLAY_COLGRP_COL_ENABLEXMLHTTP"); } }

        #endregion

        #region 6.13
        /// <summary>
        /// These keys are separate from IDS_RECOMMENDED and DISPLAY_TABLEHEADER_COL_RECOMMENDED, so
        /// the recommended-value label on this tab can differ from the others.
        /// </summary>
        internal static string DISPLAY_COLGRP_COL_TABPROCGROWTH
        { get { return GetString("DISPLAY_COLGRP_COL_TABPROCGROWTH"); } }

        internal static string DISPLAY_TYPE_TABPROCCURRENT
        { get { return GetString("DISPLAY_TYPE_TABPROCCURRENT"); } }

        internal static string DISPLAY_TYPE_TABPROCRECOMMENDED
        { get { return GetString("DISPLAY_TYPE_TABPROCRECOMMENDED"); } }
        #endregion

        /// <summary>
        /// Written on one line but identical in behaviour to the multi-line getters: one GetString
        /// call per read.
        /// </summary>
        internal static string MSG_ADDINSREPAIRED { get { return GetString("MSG_ADDINSREPAIRED"); } }

        /// <summary>
        /// TXT_FRAMEWORK and TXT_CLIENTPROFILE are fetched separately. Text combining them is built
        /// by the caller from two independent lookups, each of which may fall back on its own.
        /// </summary>
        internal static string TXT_FRAMEWORK
        { get { return GetString("TXT_FRAMEWORK"); } }

        internal static string TXT_CLIENTPROFILE
        { get { return GetString("TXT_CLIENTPROFILE"); } }

        /// <summary>
        /// Like the other address keys, returned exactly as stored. It is null when neither the
        /// SorcHelper nor the embedded resources provide it.
        /// </summary>
        internal static string DOTNET46_URL
        { get { return GetString("DOTNET46_URL"); } }
    }
}
