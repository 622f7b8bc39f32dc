/*
 * Builds a system report by walking the column-map template that XMLManager holds and filling
 * ColumnMap rows. Run visits each template node and dispatches each item named event_handler or
 * wmi_query. Handler items are routed by node name to the report-header, OS, trusted-site,
 * IE-settings or application populators. WMI items get a SELECT built from their column group's
 * default columns, run against the local machine, and each returned property is turned into
 * display text. WMI values go into deep copies of the default PropertyMap entries, one dictionary
 * per returned object, appended through AddRow, and failures are logged rather than thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartAnalyser8.Windows;
using WindowsUtil = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    internal class QueryEngine
    {
        /// <summary>
        /// Hold the CSName, UserName and Domain values from the most recent WMI object that carried
        /// them; they stay empty until such a query runs, and each later object with those
        /// properties overwrites them.
        /// </summary>
        string _MachineName = string.Empty;
        string _UserName = string.Empty;
        string _DomainName = string.Empty;

        /// <summary>
        /// Entry point: walks every template node and runs its items in turn. A single try
        /// surrounds the whole walk, so an exception that escapes a handler stops the remaining
        /// nodes and is only logged.
        /// </summary>
        public void Run()
        {
            try
            {
                Hashtable oTable = XMLManager.Instance.ColumnMapTemplate;
                if (oTable != null)
                {
                    // The template is a Hashtable, so the order in which nodes are visited, and
                    // therefore the order in which their rows are added, is not defined.
                    IEnumerator enumerator = oTable.Keys.GetEnumerator();
                    
                    while (enumerator.MoveNext())
                    {
                        string NodeName = enumerator.Current.ToString();
                        SmartObjectArray oArray = (SmartObjectArray)oTable[NodeName];

                        // Items within one node run in array order, so a node's rows follow the
                        // order of its template entries.
                        for (int iTemplateCnt = 0; iTemplateCnt < oArray.Count; iTemplateCnt++)
                        {
                            SmartObject smartObject = oArray.GetAt(iTemplateCnt);

                            // Items with any other name are silently ignored.
                            switch (smartObject.Name)
                            {
                                case "event_handler":
                                    ExecuteHandlerQuery(NodeName, smartObject);
                                    break;

                                case "wmi_query":
                                    ExecuteWMIQuery(NodeName, smartObject);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #region Private Method

        /// <summary>
        /// Resolves the item's column_group to a ColumnMap and hands it to the populator chosen by
        /// the node name, passing the item's name attribute to those populators that take one.
        /// </summary>
        private void ExecuteHandlerQuery(string nodeName, SmartObject smartObject)
        {
            try
            {
                string name = smartObject.GetAttrValue("name");
                string columnGroup = smartObject.GetAttrValue("column_group");
                ColumnMap oColumnMap =(ColumnMap) XMLManager.Instance.ColumnMap[columnGroup];

                // SystemReport and ReportMisc share the header populator, and TrustedSites and
                // PopupSites share the site populator. Every node name not listed here falls
                // through to ApplicationInfo.
                switch (nodeName)
                {
                    case "SystemReport":
                    case "ReportMisc":
                        PopulateReportHeader(oColumnMap);
                        break;

                    case "OperatingSystem":
                        PopulateOSEventHandler(oColumnMap);
                        break;

                    case "TrustedSites":
                    case "PopupSites":
                        TrustedSitesInfo oTrustedSitesInfo = new TrustedSitesInfo();
                        oTrustedSitesInfo.PopulateTrustedSiteInfo(name, oColumnMap);
                        break;
                    
                    case "IESettings":
                        IESettings _ieSettings = new IESettings();
                        _ieSettings.PopulateIESettings(name, oColumnMap);
                        break;
                    
                    default:
                        ApplicationInfo oApplication = new ApplicationInfo();
                        oApplication.PopulateApplicationInfo(name, oColumnMap);
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Runs one WMI query for a wmi_query item and appends one row per returned object to the
        /// item's column group. The select list comes from the same group's default columns, so the
        /// property names returned match the keys looked up below.
        /// </summary>
        private void ExecuteWMIQuery(string nodeName, SmartObject smartObject)
        {
            string path = smartObject.GetAttrValue("path");
            string colGroup = smartObject.GetAttrValue("column_group");
            string query = CreateWMIQuery(smartObject);
            // Prefixes the item's path with the local machine name, so a path such as \root\cimv2
            // becomes \\<machine>\root\cimv2.
            string namepaceQuery = @"\\" + Environment.MachineName + path;
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(namepaceQuery, query);
                ManagementObjectCollection collection = searcher.Get();

                ColumnMap oColumnMap = (ColumnMap) XMLManager.Instance.ColumnMap[colGroup];
                // Each returned management object becomes a separate row in the column group.
                foreach (ManagementObject wmioReturn in collection)
                {
                    PropertyDataCollection machineProperties = wmioReturn.Properties;
	                // A fresh dictionary per object keeps rows from sharing entries.
	                Dictionary<string, PropertyMap> dictionary = new Dictionary<string, PropertyMap>();
                    foreach (PropertyData p in machineProperties)
                    {
                        #region Dictionary
                        // The try is per property, so one bad value or a column missing from the
                        // default map drops only that cell, not the row.
                        try
                        {
                            string strValue = string.Empty;

                            object oValue = p.Value;
                            string pName = p.Name.ToString();

                            // Deep-copied so that setting Value changes only this row and leaves
                            // the template entry untouched for the next object. A property name
                            // absent from the default map throws here and the property is skipped.
                            PropertyMap oPropertyMap = oColumnMap.DefaultColumnMap[pName].DeepCopy();

                            // Properties whose WMI value is null are left out of the row entirely
                            // rather than stored as empty text.
                            if (oValue != null)
                        {
                            switch (p.Name)
                            {
                                    case "InstallDate":
                                    case "LastBootUpTime":
                                    case "LocalDateTime":

                                        // WMI returns these as DMTF datetime strings; they are
                                        // converted and rendered with the general "G" pattern of
                                        // the current culture.
                                        strValue = ManagementDateTimeConverter.ToDateTime(oValue.ToString()).ToString("G");
                                        break;
                                    case "CurrentTimeZone":

                                        // The WMI value is not used here; the column shows the
                                        // standard name of this process's local time zone.
                                        strValue = TimeZone.CurrentTimeZone.StandardName;
                                        break;
                                    case "CSName":

                                        // Besides filling the cell, these three cases record the
                                        // value in the matching field.
                                        _MachineName = strValue = oValue.ToString();
                                        break;
                                    case "UserName":

                                        _UserName = strValue = oValue.ToString();
                                        break;
                                    case "Domain":

                                        _DomainName = strValue = oValue.ToString();
                                        break;
                                    case "FreePhysicalMemory":
                                    case "FreeSpaceInPagingFiles":
                                    case "FreeVirtualMemory":
                                    case "TotalVirtualMemorySize":
                                    case "TotalVisibleMemorySize":

                                        // These counters are divided by Constants.KB and labelled
                                        // MB, whereas TotalPhysicalMemory below is divided by
                                        // Constants.MB, so the two groups are treated as arriving
                                        // in different units. Integer division drops any
                                        // remainder.
                                        strValue = string.Format("{0} MB", Convert.ToInt64(oValue) / Constants.KB);
                                        break;
                                    case "TotalPhysicalMemory":

                                        strValue = string.Format("{0} MB", Convert.ToInt64(oValue) / Constants.MB);
                                        break;
                                    case "Size":
                                    case "FreeSpace":

                                        // The "#.##" pattern keeps at most two decimals and no
                                        // leading zero, so 0.456 renders as ".46 GB" and exactly 0
                                        // renders as " GB".
                                        strValue = string.Format("{0:#.##} GB", Convert.ToDouble(oValue) / Constants.GB);
                                        break;

                                    case "OSLanguage":
                                        // OSLanguage is read as a decimal culture identifier, for
                                        // example "1033", and shown as that culture's display
                                        // name; an unknown identifier throws and drops the cell.
                                        strValue = new CultureInfo(Convert.ToInt32(oValue.ToString())).DisplayName;
                                        break;

                            case "OSType":
                                        strValue = GetOSType(oValue.ToString());
                                        break;

                                    case "Locale":
                                        // Locale arrives as hexadecimal text, so "0409" parses to
                                        // 1033 before the culture lookup, unlike OSLanguage above.
                                        strValue = new CultureInfo(int.Parse(oValue.ToString(), System.Globalization.NumberStyles.HexNumber)).DisplayName;
                                        break;

                            case "ProductType":
                                        strValue = GetOSProductType(oValue.ToString());
                                        break;

                                    case "DomainRole":
                                        strValue = GetDomainRole(oValue.ToString());
                                        break;

                                    // productState is reduced to "True", "False" or the
                                    // not-available text by CheckProductState.
                                    case "productState":
                                        strValue = CheckProductState(oValue.ToString());
                                        break;

                                    default:
                                        strValue = oValue.ToString();
                                break;
                            }

                                    oPropertyMap.Value = strValue;

                                    // Only non-null values reach the row, and each one is keyed by
                                    // the WMI property name.
                                    dictionary.Add(pName, oPropertyMap);
                            }
                }
                        catch (Exception ex)
                {
                            Util.LogException(ex);
                        }
                        #endregion
                    }
	                // The row is added even when every property was skipped, giving an empty
	                // dictionary for that object.
	                oColumnMap.AddRow(colGroup, dictionary);
                }
            }
            catch (Exception ex)
            {
                // A failure in the search or enumeration abandons the rest of this query and logs
                // the namespace and query text. Rows already added for earlier objects stay.
                Util.LogMessage("Not Executed : " + namepaceQuery + " (" + query + ") " + "*****" + ex.Message);
            }
        }

        /// <summary>
        /// Fills the report-header columns from the running process's environment and adds the
        /// result as one row under the map's own name. Values are written straight into the default
        /// map's PropertyMap objects, not copies, and that same map is passed to AddRow; columns
        /// other than the five named here keep whatever values they already held.
        /// </summary>
        private void PopulateReportHeader(ColumnMap oColumnMap)
        {
            try
            {
                IEnumerator<string> enumerator = (IEnumerator<string>)oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string colKey = enumerator.Current;
                    PropertyMap oPropertyMap = oColumnMap.DefaultColumnMap[colKey];

                    switch (colKey)
                {
                        case "ComputerName": oPropertyMap.Value = Environment.MachineName;
                    break;
                        // Full date/time pattern followed immediately by the time zone's standard
                        // name in parentheses, with no space between them.
                        case "ReportDate": oPropertyMap.Value = DateTime.Now.ToString("F") + "(" + TimeZone.CurrentTimeZone.StandardName + ")";
                    break;
                        case "WindowsLogon": oPropertyMap.Value = Environment.UserName;
                    break;
                        case "UserDomainName": oPropertyMap.Value = Environment.UserDomainName;
                    break;
                        case "RemoteSession": oPropertyMap.Value = RemoteSession().ToString();
                    break;
                    }
                }
                oColumnMap.AddRow(oColumnMap.MapName, oColumnMap.DefaultColumnMap);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Like PopulateReportHeader, this fills only the UAC and Monitor columns in place in the
        /// default map, then adds that map as a single row under the map's name.
        /// </summary>
        private void PopulateOSEventHandler(ColumnMap oColumnMap)
        {
            try {
                IEnumerator<string> enumerator = (IEnumerator<string>)oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string colKey = enumerator.Current;
                    PropertyMap oPropertyMap = oColumnMap.DefaultColumnMap[colKey];
                    string colValue = string.Empty;
                    switch (colKey)
                    {
                        case "UAC":
                            colValue = CheckUACStatus().ToString();
                            oPropertyMap.Value = colValue;
                            break;

                        case "Monitor":
                            colValue = GetMonitorInfo();
                            oPropertyMap.Value = colValue;
                            break;
}
                }
                oColumnMap.AddRow(oColumnMap.MapName, oColumnMap.DefaultColumnMap);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a WQL statement from a wmi_query item: the column group's default keys form the
        /// select list and the namespace attribute supplies the class after FROM. If anything
        /// throws, the empty string is returned.
        /// </summary>
        private string CreateWMIQuery(SmartObject smartObject)
        {
            string wmiQuery = string.Empty;
            try
            {
                string selectList = string.Empty;
                string fromWMIObject = smartObject.GetAttrValue("namespace");

                string columnKey = smartObject.GetAttrValue("column_group");
                ColumnMap oColumnMap = (ColumnMap)XMLManager.Instance.ColumnMap[columnKey];

                IEnumerator<string> enumerator = (IEnumerator<string>)oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                int iCnt = 1;
                while (enumerator.MoveNext())
                {
                    string colValue = enumerator.Current.ToString();
                    selectList += colValue;
                    // A comma follows every key except the last; with three keys, the counter is 1
                    // and 2 for the first two (both at most 3 - 1) and 3 for the last, so no
                    // trailing comma appears.
                    if (iCnt <= (oColumnMap.DefaultColumnMap.Count - 1))
                    {
                        selectList += ",";
                    }
                    iCnt++;
                }// End while
                // For keys Caption and Version with a namespace of Win32_OperatingSystem this
                // gives "SELECT Caption,Version FROM Win32_OperatingSystem". An empty column map
                // yields "SELECT  FROM " plus the class name.
                wmiQuery = "SELECT " + selectList + " FROM " + fromWMIObject;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return wmiQuery;
        }

        /// <summary>
        /// Turns the numeric OSType text into the eOSType member name. Empty or null input gives
        /// "Unknown", and non-numeric text throws and returns the not-available message.
        /// </summary>
        private string GetOSType(string osType)
        {
            string realValue=string.Empty;
            realValue = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                eOSType osBuild = eOSType.Unknown;
                if (!string.IsNullOrEmpty(osType))
                {
                    // The cast does not check range, so a number with no matching member, such as
                    // 99, comes back as "99" from ToString.
                    osBuild = (eOSType)Convert.ToInt32(osType);
                }
                realValue = osBuild.ToString();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return realValue;
        }

        /// <summary>
        /// Members are numbered by position from 0, so "18" maps to WINNT and "1" to Other.
        /// </summary>
        internal enum eOSType
        {
            Unknown = 0, Other, MACROS, ATTUNIX, DGUX, DECNT, DigitalUNIX, OpenVMS, HPUX, AIX, MVS, OS400,
            OS2, JavaVM, MSDOS, WIN3x, WIN95, WIN98, WINNT, WINCE, NCR3000, NetWare, OSF, DCOS, ReliantUNIX,
            SCOUnixWare, SCOOpenServer, Sequent, IRIX, Solaris, SunOS, U6000, ASERIES, TandemNSK, TandemNT,
            BS2000, LINUX, Lynx, XENIX, VMESA, InteractiveUNIX, BSDUNIX, FreeBSD, NetBSD, GNUHurd, OS9,
            MACHKernel, Inferno, QNX, EPOC, IxWorks, VxWorks, MiNT, BeOS, HPMPE, NextStep, PalmPilot,
            Rhapsody
        }

        /// <summary>
        /// Maps ProductType text to an eOSProductType name, with underscores replaced by spaces, so
        /// "2" becomes "Domain Controller". Empty input defaults to "WorkStation", an unmatched
        /// number such as 0 comes back as "0", and non-numeric text returns the not-available
        /// message.
        /// </summary>
        private string GetOSProductType(string osProductType)
        {
            string realValue=string.Empty;
            realValue = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                eOSProductType osProductTypeBuild = eOSProductType.WorkStation;
                if (!string.IsNullOrEmpty(osProductType))
                {
                    osProductTypeBuild = (eOSProductType)Convert.ToInt32(osProductType);
                }
                realValue = osProductTypeBuild.ToString();
                realValue = realValue.Replace("_", " ");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return realValue;
        }

        /// <summary>
        /// Maps DomainRole text to an eDomainRole name with spaces for underscores, so "5" becomes
        /// "Primary Domain Controller". Empty input defaults to "Member Workstation", and
        /// non-numeric text returns the not-available message.
        /// </summary>
        private string GetDomainRole(string domainRole)
        {
            string realValue=string.Empty;
            realValue = ResourceHelper.MSG_NOTAVAILABLE;
            try
            {
                eDomainRole eDomainRoleLocal = eDomainRole.Member_Workstation;
                if (!string.IsNullOrEmpty(domainRole))
                {
                    eDomainRoleLocal = (eDomainRole)Convert.ToInt32(domainRole);
                }
                realValue = eDomainRoleLocal.ToString();
                realValue = realValue.Replace("_", " ");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return realValue;
        }

        internal enum eDomainRole
        {
            Standalone_Workstation = 0, Member_Workstation = 1, Standalone_Server = 2,
            Member_Server = 3, Backup_Domain_Controller = 4, Primary_Domain_Controller = 5
        }

        internal enum eOSProductType
        {
            WorkStation = 1, Domain_Controller = 2, Server = 3
        }

        /// <summary>
        /// Product edition constants with explicit, contiguous values from 0 through 38.
        /// </summary>
        internal enum eSKU
        {
            PRODUCT_UNDEFINED = 0, PRODUCT_ULTIMATE = 1, PRODUCT_HOME_BASIC = 2, PRODUCT_HOME_PREMIUM = 3, PRODUCT_ENTERPRISE = 4,
            PRODUCT_HOME_BASIC_N = 5, PRODUCT_BUSINESS =6, PRODUCT_STANDARD_SERVER = 7, PRODUCT_DATACENTER_SERVER=8, 
            PRODUCT_SMALLBUSINESS_SERVER=9, PRODUCT_ENTERPRISE_SERVER=10, PRODUCT_STARTER=11, PRODUCT_DATACENTER_SERVER_CORE=12, 
            PRODUCT_STANDARD_SERVER_CORE=13, PRODUCT_ENTERPRISE_SERVER_CORE=14, PRODUCT_ENTERPRISE_SERVER_ITANIUM=15, 
            PRODUCT_BUSINESS_N =16, PRODUCT_WEB_SERVER=17, PRODUCT_CLUSTER_SERVER=18, PRODUCT_HOME_SERVER=19, 
            PRODUCT_STORAGE_EXPRESS_SERVER=20, PRODUCT_STORAGE_STANDARD_SERVER=21, PRODUCT_STORAGE_WORKGROUP_SERVER=22, 
            PRODUCT_STORAGE_ENTERPRISE_SERVER=23, PRODUCT_SERVER_FOR_SMALLBUSINESS=24, PRODUCT_SMALLBUSINESS_SERVER_PREMIUM=25, 
            PRODUCT_HOME_PREMIUM_N=26, PRODUCT_ENTERPRISE_N=27, PRODUCT_ULTIMATE_N=28, PRODUCT_WEB_SERVER_CORE=29, 
            PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT=30, PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY=31, 
            PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING=32, PRODUCT_SERVER_FOR_SMALLBUSINESS_V=33, PRODUCT_STANDARD_SERVER_V=34, 
            PRODUCT_ENTERPRISE_SERVER_V=35, PRODUCT_STANDARD_SERVER_CORE_V=36, PRODUCT_ENTERPRISE_SERVER_CORE_V=37, 
            PRODUCT_HYPERV=38
        }

        /// <summary>
        /// Reads the SM_REMOTESESSION system metric. The integer result is turned into its decimal
        /// text and passed to Util.ToBool, so the outcome depends on how that helper reads a string
        /// such as "0". Any exception yields false.
        /// </summary>
        private bool RemoteSession()
        {
            bool isTerminalSession = false;
            try
            {
                isTerminalSession = Util.ToBool(Native.GetSystemMetrics(Native.SystemMetric.SM_REMOTESESSION).ToString());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return isTerminalSession;
        }

        /// <summary>
        /// Reads the UAC enable value from the local machine registry only when
        /// WindowsUtil.IsVistaOrAbove reports true; on older systems, or if the read throws, the
        /// result stays false.
        /// </summary>
        private bool CheckUACStatus()
        {
            bool UACStatus = false;
            try
            {
                if (WindowsUtil.IsVistaOrAbove())
                {
                    UACStatus = Util.ToBool(Convert.ToString(SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_UAC, Constants.REG_KEY_UAC_ENABLE)));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return UACStatus;
        }

        /// <summary>
        /// Reports the primary screen size in pixels from SM_CXSCREEN and SM_CYSCREEN, for example
        /// "1920 X 1080". If either call throws, the result is the empty string.
        /// </summary>
        private string GetMonitorInfo()
        {
            string monitor = string.Empty;
            try
            {
                int width = Native.GetSystemMetrics(Native.SystemMetric.SM_CXSCREEN);
                int height = Native.GetSystemMetrics(Native.SystemMetric.SM_CYSCREEN);
                monitor = width.ToString() + " X " + height.ToString();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return monitor;
        }

        /// <summary>
        /// Maps a productState string to "True" or "False" using a fixed list of exact values.
        /// Matching is on the whole text, so a value written differently or not listed falls to the
        /// default case.
        /// </summary>
        private string CheckProductState(string productState)
        {
            string returnValue = string.Empty;

            try
            {
                //Combine productState values reported by security center providers
                switch (productState)
                {
                    case "262144":
                        returnValue = "False";
                        break;
                    case "262160":
                        returnValue = "False";
                        break;
                    case "266240":
                        returnValue = "True";
                        break;
                    case "266256":
                        returnValue = "True";
                        break;
                    case "393216":
                        returnValue = "False";
                        break;
                    case "393232":
                        returnValue = "False";
                        break;
                    case "393488":
                        returnValue = "False";
                        break;
                    case "393472":
                        returnValue = "False";
                        break;
                    case "397312":
                        returnValue = "True";
                        break;
                    case "397328":
                        returnValue = "True";
                        break;
                    case "397584":
                        returnValue = "True";
                        break;
                    // Any productState not listed above is reported with the not-available message
                    // rather than as true or false.
                    default:
                        returnValue = ResourceHelper.MSG_NOTAVAILABLE;
                        break;
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
            return returnValue;
        }

        #endregion
    }
}
