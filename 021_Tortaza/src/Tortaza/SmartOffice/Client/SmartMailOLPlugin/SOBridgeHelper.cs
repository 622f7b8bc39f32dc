/*
 * Caches and exposes the signed-in office and user details and configuration supplied by an
 * external link helper, and rewrites that helper's configuration text into nested XML. LoadSOInfo
 * clears the cached fields and copies identity values from the helper. It then fetches the
 * configuration node through GetSOConfigInfo, which reshapes it with ReformatXML and the two
 * FormatNode overloads before ParseConfigInfo reads the posting size and the add-email flag. Every
 * identity property except LinkOfficeID calls the helper on each read instead of returning a
 * cached copy. MAPI interop structs, a MAPI property interface and several flag and index
 * enumerations are declared alongside.
 */
namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml;

    internal class SOBridgeHelper
    {
        /// <summary>
        /// Created with the object and used for every live lookup. LoadSOInfo copies its values
        /// into the fields below, but only LinkOfficeID and the failure log in LoadSOInfo read
        /// those copies back.
        /// </summary>
        private Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper _SBDXOLinkHelper = new Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper(Constants.APP_NAME);

        private string _OfficeID = string.Empty;
        private string _LinkOfficeID = string.Empty;
        private string _OfficeName = string.Empty;
        private string _UserID = string.Empty;
        private string _UserName = string.Empty;
        private string _Url = string.Empty;
        private bool _IsEnterpriseView = false;
        private bool _HasPrivatizationRight = false;
        private bool _HasSmartpadAddRight = false;
        private bool _HasActivityAddRight = false;
        private bool _HasChangeMgmtRight = false;
        private bool _HasOpportunityRight = false;
        private bool _HasServiceRequestRight = false;
        private bool _HasOLMailRight = false;
        private bool _HasLNMailRight = false;
        private bool _HasContactAddRight = false;

        /// <summary>
        /// The default of 1 stands until ParseConfigInfo finds a posting-size value. ResetSOInfo
        /// clears neither this field nor the next, so a reload keeps the last configured values
        /// when the new configuration lacks them.
        /// </summary>
        private int _MultipleEmailPostingSize = 1;
        private bool _DisableAddEmailToSOContact = Constants.DefVal_DisableAddEmailToSOContact;

        private SIManager _SIManager;

        private const string SOBRIDGE_LICENSE = "YOUR_SOBRIDGE_LICENSE_KEY";

        //Rights start
        private const string ROLE_OL_SYNC = "28";
        private const string ROLE_LN_SYNC = "19";
        private const string ROLE_OL_POST = "46";
        private const string ROLE_LN_POST = "57";
        private const string ROLE_SERVICE_REQUEST = "96";
        private const string ROLE_OPPORTUNITY = "68";
        //Rights end

        #region Properties

        public string OfficeID
        {
            get
            {
                return _SBDXOLinkHelper.GetOfficeID();
            }
        }

        /// <summary>
        /// Unlike the other identity properties, this returns the field that LoadSOInfoFromSOBridge
        /// fills, and callers may overwrite it.
        /// </summary>
        public string LinkOfficeID
        {
            get
            {
                return _LinkOfficeID;
            }
            set
            {
                _LinkOfficeID = value;
            }
        }

        public string OfficeName
        {
            get
            {
                return _SBDXOLinkHelper.GetOfficeName();
            }
        }

        public string UserID
        {
            get
            {
                return _SBDXOLinkHelper.GetUserID();
            }
        }

        public string UserIDStr
        {
            get
            {
                // Builds the key from two live helper calls; for example, office "12" and user "7"
                // give "User.12.7".
                return "User." + _SBDXOLinkHelper.GetOfficeID() + "." + _SBDXOLinkHelper.GetUserID();
            }
        }

        public string UserName
        {
            get
            {
                return _SBDXOLinkHelper.GetUserName();
            }
        }

        public string Url
        {
            get
            {
                return _SBDXOLinkHelper.GetSOURL();
            }
        }

        public bool IsEnterpriseView
        {
            get
            {
                return _IsEnterpriseView;
            }
        }

        public bool HasPrivatizationRight
        {
            get
            {
                return _HasPrivatizationRight;
            }
        }

        public bool HasSmartpadAddRight
        {
            get
            {
                return _HasSmartpadAddRight;
            }
        }

        public bool HasActivityAddRight
        {
            get
            {
                return _HasActivityAddRight;
            }
        }

        public bool HasChangeMgmtRight
        {
            get
            {
                return _HasChangeMgmtRight;
            }
        }

        public bool HasOpportunityRight
        {
            get
            {
                return _HasOpportunityRight;
            }
        }

        public bool HasServiceRequestRight
        {
            get
            {
                return _HasServiceRequestRight;
            }
        }

        public bool HasOLMailRight
        {
            get
            {
                return _HasOLMailRight;
            }
        }

        public bool HasLNMailRight
        {
            get
            {
                return _HasLNMailRight;
            }
        }

        public bool HasContactAddRight
        {
            get
            {
                return _HasContactAddRight;
            }
        }

        public int MultipleEmailPostingSize
        {
            get
            {
                return _MultipleEmailPostingSize;
            }
        }

        public bool DisableAddEmailToSOContact
        {
            get
            {
                return _DisableAddEmailToSOContact;
            }
        }
        #endregion Properties

        public SOBridgeHelper()
        {
        }

        public void SetSIManager(SIManager pSIManager)
        {
            _SIManager = pSIManager;
        }

        /// <summary>
        /// Runs first in LoadSOInfo, so the identity fields and flags cleared here are empty or
        /// false if the load then fails.
        /// </summary>
        private void ResetSOInfo()
        {
            _OfficeID = string.Empty;
            _LinkOfficeID = string.Empty;
            _OfficeName = string.Empty;
            _UserID = string.Empty;
            _UserName = string.Empty;
            _Url = string.Empty;
            _IsEnterpriseView = false;
            _HasPrivatizationRight = false;
            _HasSmartpadAddRight = false;
            _HasChangeMgmtRight = false;
            _HasOpportunityRight = false;
            _HasServiceRequestRight = false;
            _HasOLMailRight = false;
            _HasLNMailRight = false;
            _HasContactAddRight = false;
        }

        /// <summary>
        /// Returns true only when LoadSOInfoFromSOBridge completes. On failure the log shows
        /// whichever office, user and URL values were copied before the error, which are empty
        /// after the reset.
        /// </summary>
        public bool LoadSOInfo()
        {
            bool flgLoaded = false;
            try
            {
                ResetSOInfo();
                if (!flgLoaded)
                {
                    flgLoaded = LoadSOInfoFromSOBridge();
                }

                if (!flgLoaded)
                {
                    Util.LogMessage(string.Format("\r\nUnable to load SmartOffice information.\r\n OfficeId = {0}\r\n UserId = {1}\r\n SmartOfficeURL = {2}\r\n",
                                        _OfficeID, _UserID, _Url));
                }
            }
            catch(Exception exp)
            {
                Util.LogException(exp);
            }

            return flgLoaded;
        }

        /// <summary>
        /// Asks the helper directly; no cached field is read or changed.
        /// </summary>
        public bool CheckSession()
        {
            return _SBDXOLinkHelper.CheckSession();
        }

        public string GetCurrentContactId()
        {
            string contactId = string.Empty;
            return contactId;
        }

        public string GetCurrentContextId()
        {
            string currentContextId = string.Empty;
            return currentContextId;
        }

        /// <summary>
        /// Fetches the named configuration block from the helper and returns it reformatted. When
        /// ReformatXML yields empty, because the input was empty or failed to parse, the raw text
        /// is returned instead. If the helper throws, the result is empty.
        /// </summary>
        public string GetSOConfigInfo(string NodeName)
        {
            string cfgInfo = string.Empty;
            try
            {
                cfgInfo = _SBDXOLinkHelper.GetSOConfigInfo(NodeName);
                string refmtCfgInfo = ReformatXML(cfgInfo);
                if (!string.IsNullOrEmpty(refmtCfgInfo))
                {
                    cfgInfo = refmtCfgInfo;
                }
            }
            catch(Exception exp)
            {
                Util.LogException(exp);
            }

            return cfgInfo;
        }

        /// <summary>
        /// Reads every identity value from the helper, then the SmartMail configuration.
        /// GetSOConfigInfo and ParseConfigInfo catch and log their own exceptions, so only an
        /// exception from the identity getters makes this return false.
        /// </summary>
        private bool LoadSOInfoFromSOBridge()
        {
            bool flgLoaded = false;
            try
            {
                _OfficeID = _SBDXOLinkHelper.GetOfficeID();
                // LinkOfficeID starts as the helper's office id and can be replaced later through
                // its setter.
                _LinkOfficeID = _SBDXOLinkHelper.GetOfficeID();
                _OfficeName = _SBDXOLinkHelper.GetOfficeName();
                _UserID = _SBDXOLinkHelper.GetUserID();
                _UserName = _SBDXOLinkHelper.GetUserName();
                _Url = _SBDXOLinkHelper.GetSOURL();

                ParseConfigInfo(GetSOConfigInfo(Constants.CONFIG_NODE_SMARTMAIL));

                flgLoaded = true;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return flgLoaded;
        }

        /// <summary>
        /// Flattens configuration XML into a tree built from dotted leaf names under a return root.
        /// Wrapping the text in root lets several top-level elements parse as one document. For
        /// example, "&lt;a.b&gt;1&lt;/a.b&gt;&lt;a.c&gt;2&lt;/a.c&gt;&lt;d&gt;3&lt;/d&gt;" becomes
        /// "&lt;return&gt;&lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;c&gt;2&lt;/c&gt;&lt;/a&gt;&lt;d&gt;3&lt;/d&gt;&lt;/return&gt;".
        /// Empty input returns empty, and a parse failure is logged and also returns empty.
        /// </summary>
        private string ReformatXML(string input)
        {
            string output = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(input))
                    return output;

                input = string.Format("<root>{0}</root>", input);
                XmlDocument node = new XmlDocument();
                node.LoadXml("<return></return>");

                XmlDocument mytree = new XmlDocument();
                mytree.LoadXml(input);
                foreach (XmlNode sub in mytree.FirstChild.ChildNodes)
                {
                    FormatNode(node.FirstChild, sub, sub.InnerText);
                }

                output = node.OuterXml;
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }

            return output;
        }

        /// <summary>
        /// Walks down to leaf elements. When the first child is an element, it recurses into every
        /// child; otherwise it hands the node's own name and the given text to the string overload.
        /// Source nesting is dropped, so "&lt;cfg&gt;&lt;x&gt;1&lt;/x&gt;&lt;/cfg&gt;" yields just
        /// "&lt;x&gt;1&lt;/x&gt;". nodevalue is used only at a leaf.
        /// </summary>
        private void FormatNode(XmlNode outnode, XmlNode innode, string nodevalue)
        {
            try
            {
                if (innode.HasChildNodes && innode.FirstChild.NodeType == XmlNodeType.Element)
                {
                    foreach (XmlNode node in innode)
                    {
                        FormatNode(outnode, node, node.InnerText);
                    }
                }
                else
                {
                    FormatNode(outnode, innode.Name, nodevalue);
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Splits the name at its first dot. The part before the dot selects or creates a child of
        /// node, and the rest recurses beneath it, so "mail.size" with "5" yields mail/size = 5 and
        /// later "mail.…" names join the same mail element. A name without a dot always appends a
        /// new element, so repeated leaf names become siblings.
        /// </summary>
        private void FormatNode(XmlNode node, string nodename, string nodevalue)
        {
            try
            {
                int idx = nodename.IndexOf(".");
                if (idx < 0)
                {
                    XmlNode newnode = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodename, "");
                    newnode.InnerText = nodevalue;
                    node.AppendChild(newnode);
                }
                else
                {
                    string nodeName = nodename.Substring(0, idx);
                    string subNodeName = nodename.Substring(idx + 1);
                    // The relative path searches only node's direct children, so a same-named
                    // element deeper down is not reused.
                    XmlNode subnode = node.SelectSingleNode(nodeName);
                    if (subnode != null)
                    {
                        FormatNode(subnode, subNodeName, nodevalue);
                    }
                    else
                    {
                        XmlNode newnode = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodeName, "");
                        node.AppendChild(newnode);
                        FormatNode(newnode, subNodeName, nodevalue);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }

        /// <summary>
        /// Reads the posting size and the add-email flag from the reformatted XML; null or empty
        /// input leaves both values as they were. The size is read first, so a non-numeric size
        /// makes Convert.ToInt32 throw, the flag stays unread, and the exception is logged.
        /// </summary>
        private void ParseConfigInfo(string nodeconfig)
        {
            try
            {
                if (!string.IsNullOrEmpty(nodeconfig))
                {
                    XmlDocument configxml = new XmlDocument();
                    configxml.LoadXml(nodeconfig);

                    string tmpval = Util.GetNodeValue(ref configxml, Constants.CONFIG_NODE_MULTIPLE_MAIL_SIZE);
                    if (!string.IsNullOrEmpty(tmpval))
                    {
                        // A value that parses is taken as is, including zero or a negative number.
                        _MultipleEmailPostingSize = Convert.ToInt32(tmpval);
                    }

                    tmpval = Util.GetNodeValue(ref configxml, Constants.CONFIG_NODE_DISABLE_ADD_EMAIL);
                    if (!string.IsNullOrEmpty(tmpval))
                    {
                        _DisableAddEmailToSOContact = Util.ToBool(tmpval);
                    }
                }
            }
            catch (Exception err)
            {
                Util.LogException(err);
            }
        }
    }

    /// <summary>
    /// Sequential layout keeps the native MAPI address entry's field order. rgPropVals points to
    /// cValues property values in unmanaged memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ADRENTRY
    {
        public uint ulReserved1;
        public uint cValues;
        public IntPtr rgPropVals;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ADRLIST
    {
        /// <summary>
        /// Holds the entry count and, inline, the first entry; any further entries follow it in
        /// native memory.
        /// </summary>
        public uint cEntries;
        public ADRENTRY aEntries;
    }

    /// <summary>
    /// IUnknown-based, so calls go through the native vtable and the method order here must match
    /// it exactly.
    /// </summary>
    [Guid("00020303-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(false)]
    [ComImport]
    internal interface IMAPIProp
    {
        int GetLastError(int hResult, uint ulFlags, out IntPtr lppMAPIError);

        int SaveChanges(uint ulFlags);

        int GetProps(IntPtr lpPropTagArray, uint ulFlags, out uint lpcValues, out IntPtr lppPropArray);

        int GetPropList(uint ulFlags, out IntPtr lppPropTagArray);

        int OpenProperty(uint ulPropTag, ref Guid lpiid, uint ulInterfaceOptions, uint ulFlags, out IntPtr lppUnk);

        int SetProps(uint cValues, IntPtr lpPropArray, out IntPtr lppProblems);

        int DeleteProps(IntPtr lpPropTagArray, out IntPtr lppProblems);

        int CopyTo(uint ciidExclude, ref Guid rgiidExclude, IntPtr lpExcludeProps, uint ulUIParam, IntPtr lpProgress, ref Guid lpInterface, IntPtr lpDestObj, uint ulFlags, out IntPtr lppProblems);

        int CopyProps(IntPtr lpIncludeProps, uint ulUIParam, IntPtr lpProgress, ref Guid lpInterface, IntPtr lpDestObj, uint ulFlags, out IntPtr lppProblems);

        int GetNamesFromIDs(out IntPtr lppPropTags, ref Guid lpPropSetGuid, uint ulFlags, out uint lpcPropNames, out IntPtr lpppPropNames);

        int GetIDsFromNames(uint cPropNames, ref IntPtr lppPropNames, uint ulFlags, out IntPtr lppPropTags);
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct MAPINAMEID
    {
        /// <summary>
        /// lpguid points to the property set's GUID, and ulKind tells native code whether the name
        /// is a numeric id or the string at lpwstrName.
        /// </summary>
        public IntPtr lpguid;
        public uint ulKind;
        public IntPtr lpwstrName;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SPropValue
    {
        /// <summary>
        /// The field order must match the native property value that the pointers above refer to.
        /// </summary>
        public uint ulPropTag;
        public uint dwAlignPad;
        public uint Value;
    }

    /// <summary>
    /// Only the first member is assigned, so the values run from 0 to 6 in declaration order.
    /// </summary>
    internal enum eBarPosition : int
    {
        POSITION_LEFT = 0,
        POSITION_TOP,
        POSITION_ROWINDEX,
        POSITION_HEIGHT,
        POSITION_WIDTH,
        POSITION_BARPOS,
        POSITION_VISBLE
    }

    /// <summary>
    /// Powers of two, so searches combine with bitwise OR; CONTACT_SEARCH | POLICY_SEARCH is 5.
    /// </summary>
    public enum eContextSearch : int
    {
        CONTACT_SEARCH = 1,
        OPPORTUNITY_SEARCH = 1 << 1,
        POLICY_SEARCH = 1 << 2
    }

    internal enum eMailComposeType : int
    {
        /// <summary>
        /// The later members continue from 1, giving REPLY 2, REPLYALL 3 and FORWARD 4.
        /// </summary>
        NEW = 1,
        REPLY,
        REPLYALL,
        FORWARD
    }

    public enum eSORights : int
    {
        /// <summary>
        /// Separate bits, so rights combine in one int; OUTLOOK_EMAIL | CONTACT_ADD is 9.
        /// </summary>
        OUTLOOK_EMAIL = 1,
        LOTUS_EMAIL = 1 << 1,
        SMARTPAD_ADD = 1 << 2,
        CONTACT_ADD = 1 << 3,
        ACTIVITY_ADD = 1 << 4
    }

    internal enum eSOTableIds : int
    {
        HOLDING_TABLE = 23
    }

    /// <summary>
    /// Each option is its own bit, from 1 up to 1 &lt;&lt; 10 = 1024, so any set of options fits in
    /// one int; all eleven together equal 2047.
    /// </summary>
    public enum eUIOption: int
    {
        DISABLE_PCM_BTN = 1,
        DISABLE_POLICY_BTN = 1 << 1,
        DISABLE_INVESTMENT_BTN  = 1 << 2,
        DISABLE_ACCTMASTER_BTN = 1 << 3,
        DISABLE_OPPORTUNITY_BTN = 1 << 4,
        ENABLE_MAKEZIP  = 1 << 5,
        ENABLE_LINKONLY  = 1 << 6,
        ENABLE_FILE_TOOLBAR  = 1 << 7,
        TAG_CONTACTS  = 1 << 8,
        CONFIRMATION_MSG = 1 << 9,
        ADDEMAILTO_SOCONTACT = 1 << 10
    }
}
