/*
 * Loads and exposes SmartOffice session details for the mail plugin through an SBDXOLinkHelper
 * created in the constructor. LoadSOInfo clears the cached fields, reads the office, user and URL
 * values from the link helper, then fetches the plugin's configuration node. ReformatXML and the
 * two FormatNode overloads turn that node's XML into a single <return> document before
 * ParseConfigInfo reads the posting size and the add-email setting. SetSIManager must be called
 * before any other method, because every catch block logs through _SIManager. The enums below are
 * flag and code sets used alongside the helper.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    internal class SOBridgeHelper
    {
        #region local vars

        //license details
        const string SOBRIDGE_LICENSE = "YOUR_SOBRIDGE_LICENSE_KEY";

        //role category
        const string ROLE_OL_SYNC = "28";
        const string ROLE_LN_SYNC = "19";
        const string ROLE_OL_POST = "46";
        const string ROLE_LN_POST = "57";
        const string ROLE_SERVICE_REQUEST = "96";
        const string ROLE_OPPORTUNITY = "68";

        #endregion


        #region Properties & Init

        /// <summary>
        /// Logger for all caught exceptions and load failures; it stays null until SetSIManager is
        /// called.
        /// </summary>
        private SIManager _SIManager = null;
        private Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper _SBDXOLinkHelper = null;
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
        /// Defaults to 1 and changes only when the configuration supplies a value; ResetSOInfo does
        /// not touch it, so a value from an earlier load stays if a later configuration omits the
        /// node.
        /// </summary>
        private int _MultipleEmailPostingSize = 1;
        private bool _DisableAddEmailToSOContact = Constants.DefVal_DisableAddEmailToSOContact;

        public SOBridgeHelper()
        {
            _SBDXOLinkHelper = new Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper(Constants.APP_NAME);
        }

        public void SetSIManager(SIManager pSIManager)
        {
            _SIManager = pSIManager;
        }

        #endregion

        #region Load, refresh and authentication

        //reset all the property values.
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

        //load all the sbdx information.
        public bool LoadSOInfo()
        {
            bool bRet = false;

            try
            {
                // Clearing first means a failed reload does not leave the previous session's
                // office and user values in the fields.
                ResetSOInfo();

                if (!bRet) bRet = LoadSOInfoFromSOBridge();

                // This branch runs only when LoadSOInfoFromSOBridge returned false, which happens
                // only if one of the link helper getters threw. The message shows whichever fields
                // were filled before the failure.
                if (!bRet)
                {
                    string sError = string.Format("\r\nUnable to load SmartOffice information.\r\n OfficeId = {0}\r\n UserId = {1}\r\n SmartOfficeURL = {2}\r\n", _OfficeID, _UserID, _Url);
                    _SIManager.LogMessage(sError);
                }
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }

            return bRet;
        }

        //check whether the smartoffice server is active.
        public bool IsServerActive()
        {
            bool bRet = false;

            try
            {
                // The CheckSession result is turned into a string and then into a bool by
                // Util.ToBool. Any exception is logged and reported as an inactive server.
                bRet = Util.ToBool(_SBDXOLinkHelper.CheckSession().ToString());   
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);                
            }

            return bRet;
        }

        //get smartoffice configuration info
        public string GetSOConfigInfo(string NodeName)
        {
            string sConfigInfo = string.Empty;

            try
            {
                sConfigInfo = _SBDXOLinkHelper.GetSOConfigInfo(NodeName);

                // If reformatting yields an empty string, for example on empty input or a parse
                // error, the raw text from the link helper is returned unchanged.
                string sInfo = ReformatXML(sConfigInfo);
                if (!string.IsNullOrEmpty(sInfo))
                    sConfigInfo = sInfo;            
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);                
            }

            return sConfigInfo;
        }

        //load SO info via SOBridge commands.
        private bool LoadSOInfoFromSOBridge()
        {
            bool bRet = false;

            try
            {
                //load basic information.
                _OfficeID = _SBDXOLinkHelper.GetOfficeID();
                _LinkOfficeID = _SBDXOLinkHelper.GetOfficeID();
                _OfficeName = _SBDXOLinkHelper.GetOfficeName();
                _UserID = _SBDXOLinkHelper.GetUserID();
                _UserName = _SBDXOLinkHelper.GetUserName();
                _Url = _SBDXOLinkHelper.GetSOURL();

                //load plugin config.
                ParseConfigInfo(GetSOConfigInfo(Constants.CONFIG_NODE_SMARTMAIL));
                bRet = true;          
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }

            return bRet;
        }

        //small util which puts the root element - used to reprocess the xml string into XML.
        private string ReformatXML(string input)
        {
            string sInfo = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(input))
                    return sInfo;

                // The wrapper root lets a string holding several sibling elements load as one XML
                // document.
                input = string.Format("<root>{0}</root>", input);                
                
                System.Xml.XmlDocument xdocInfo = new System.Xml.XmlDocument();
                // FirstChild of this document is the <return> element, because the string has no
                // declaration. It collects the flattened output.
                xdocInfo.LoadXml("<return></return>");

                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                xdoc.LoadXml(input);
                
                System.Xml.XmlNodeList nodelist = xdoc.FirstChild.ChildNodes;
                foreach (System.Xml.XmlNode node in nodelist)
                {
                    // Example: "<a.b>1</a.b><c>2</c>" becomes
                    // "<return><a><b>1</b></a><c>2</c></return>". Exceptions inside FormatNode are
                    // logged per node, so one bad node does not stop its siblings.
                    FormatNode(xdocInfo.FirstChild, node, node.InnerText);
                }

                sInfo = xdocInfo.OuterXml;
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }

            return sInfo;
        }

        //walks the input node down to its leaf nodes and copies each leaf into the output node.
        private void FormatNode(System.Xml.XmlNode outnode, System.Xml.XmlNode innode, string nodevalue)
        {
            try
            {
                // A node whose first child is an element is treated as a container. Its own name
                // is dropped and only its descendants are copied. For example, <x><y>3</y></x>
                // yields <y>3</y> directly under <return>. A node with no children counts as a
                // leaf with an empty value.
                if (innode.HasChildNodes && innode.FirstChild.NodeType == System.Xml.XmlNodeType.Element)
                {
                    foreach (System.Xml.XmlNode node in innode)
                        FormatNode(outnode, node, node.InnerText);
                }
                else
                    FormatNode(outnode, innode.Name, nodevalue);
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }
        }

        //splits a dotted node name into nested child elements and sets the value on the last one.
        private void FormatNode(System.Xml.XmlNode node, string nodename, string nodevalue)
        {
            try
            {
                // The name is split at its first dot only; the remainder is handled by recursion.
                // For example, "a.b.c" gives parent "a", then "b", then the leaf "c".
                int nPos = nodename.IndexOf(".");
                if (nPos < 0)
                {
                    System.Xml.XmlNode outnode = node.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element, nodename, "");
                    outnode.InnerText = nodevalue;
                    node.AppendChild(outnode);
                    return;
                }

                string parentname = nodename.Substring(0, nPos);
                string childname = nodename.Substring(nPos + 1);

                // Reusing an existing parent merges dotted names with the same prefix. For
                // example, "a.b" and "a.d" both end up under one <a> element instead of two.
                System.Xml.XmlNode xpNode = node.SelectSingleNode(parentname);
                if (xpNode != null)
                    FormatNode(xpNode, childname, nodevalue);
                else
                {
                    System.Xml.XmlNode outnode = node.OwnerDocument.CreateNode(System.Xml.XmlNodeType.Element, parentname, "");
                    node.AppendChild(outnode);
                    FormatNode(outnode, childname, nodevalue);
                }
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }
        }

        //parses all the plugin configuration info..
        private void ParseConfigInfo(string nodeconfig)
        {
            try
            {
                if (!string.IsNullOrEmpty(nodeconfig))
                {
                    System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                    // The input is normally the <return> document from ReformatXML. If
                    // reformatting failed, the raw text arrives here, and a load error is logged
                    // instead.
                    xdoc.LoadXml(nodeconfig);

                    string sNodeValue = Util.GetNodeValue(ref xdoc, Constants.CONFIG_NODE_MULTIPLE_MAIL_SIZE);
                    if (!string.IsNullOrEmpty(sNodeValue))
                        _MultipleEmailPostingSize = System.Convert.ToInt32(sNodeValue);

                    sNodeValue = Util.GetNodeValue(ref xdoc, Constants.CONFIG_NODE_DISABLE_ADD_EMAIL);
                    if (!string.IsNullOrEmpty(sNodeValue))
                        _DisableAddEmailToSOContact = Util.ToBool(sNodeValue);
                }
            }
            catch (Exception exc)
            {
                _SIManager.LogException(exc);
            }
        }

        #endregion

        #region Properities
        public string OfficeID
        {
            // Reads the office ID live from the link helper on each call instead of using the
            // field filled by LoadSOInfo. The other identity properties below do the same, except
            // LinkOfficeID.
            get { return _SBDXOLinkHelper.GetOfficeID(); }
        }

        public string LinkOfficeID
        {
            get { return _LinkOfficeID; }
            // This is the only settable property, so callers can replace the value loaded from the
            // link helper.
            set { _LinkOfficeID = value; }
        }

        public string OfficeName
        {
            get { return _SBDXOLinkHelper.GetOfficeName(); }
        }

        public string UserID
        {
            get { return _SBDXOLinkHelper.GetUserID(); }
        }

        public string UserIDStr
        {
            // Builds the key from live values. For example, office "12" and user "34" give
            // "User.12.34".
            get { return "User." + _SBDXOLinkHelper.GetOfficeID() + "." + _SBDXOLinkHelper.GetUserID(); }
        }

        public string UserName
        {
            get { return _SBDXOLinkHelper.GetUserName(); }
        }

        public string Url
        {
            get { return _SBDXOLinkHelper.GetSOURL(); }
        }

        public bool IsEnterpriseView
        {
            get { return _IsEnterpriseView; }
        }

        public bool HasPrivatizationRight
        {
            get { return _HasPrivatizationRight; }
        }

        public bool HasSmartpadAddRight
        {
            get { return _HasSmartpadAddRight; }
        }

        public bool HasActivityAddRight
        {
            get { return _HasActivityAddRight; }
        }

        public bool HasChangeMgmtRight
        {
            get { return _HasChangeMgmtRight; }
        }

        public bool HasOpportunityRight
        {
            get { return _HasOpportunityRight; }
        }

        public bool HasServiceRequestRight
        {
            get { return _HasServiceRequestRight; }
        }

        public bool HasOLMailRight
        {
            get { return _HasOLMailRight; }
        }

        public bool HasLNMailRight
        {
            get { return _HasLNMailRight; }
        }

        public bool HasContactAddRight
        {
            get { return _HasContactAddRight; }
        }

        public int MultipleEmailPostingSize
        {
            get { return _MultipleEmailPostingSize; }
        }

        public bool DisableAddEmailToSOContact
        {
            get { return _DisableAddEmailToSOContact; }
        }
        #endregion
    }

    //Context search options used in SO.
    public enum eContextSearch
    {
        /// <summary>
        /// NONE is 0 so it can stand for an empty combination. The other values are single bits, so
        /// CONTACT_SEARCH | POLICY_SEARCH = 1 + 4 = 5.
        /// </summary>
        NONE = 0,
        CONTACT_SEARCH = 1 << 0,
        OPPORTUNITY_SEARCH = 1 << 1,
        POLICY_SEARCH = 1 << 2
    }

    //UI option flags.
    public enum eUIOption
    {
        /// <summary>
        /// Each option is a distinct bit from 1 up to ADDEMAILTO_SOCONTACT = 1 &lt;&lt; 10 = 1024,
        /// so several options fit in one int and can be tested with a bitwise AND.
        /// </summary>
        DISABLE_PCM_BTN = 1 << 0,
        DISABLE_POLICY_BTN = 1 << 1,
        DISABLE_INVESTMENT_BTN = 1 << 2,
        DISABLE_ACCTMASTER_BTN = 1 << 3,
        DISABLE_OPPORTUNITY_BTN = 1 << 4,
        ENABLE_MAKEZIP = 1 << 5,
        ENABLE_LINKONLY = 1 << 6,
        ENABLE_FILE_TOOLBAR = 1 << 7,
        TAG_CONTACTS = 1 << 8,
        CONFIRMATION_MSG = 1 << 9,
        ADDEMAILTO_SOCONTACT = 1 << 10
    }

    //Rights flags used in SO.
    public enum eSORights
    {
        /// <summary>
        /// Each right is its own bit, so OUTLOOK_EMAIL | CONTACT_ADD = 1 + 8 = 9 carries both
        /// rights in one value.
        /// </summary>
        OUTLOOK_EMAIL = 1 << 0,
        LOTUS_EMAIL = 1 << 1,
        SMARTPAD_ADD = 1 << 2,
        CONTACT_ADD = 1 << 3,
        ACTIVITY_ADD = 1 << 4
    }

    internal enum eSOTableIds
    {
        HOLDING_TABLE = 23
    }

    internal enum eMailComposeType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no compose type.
        /// </summary>
        NEW = 1,
        REPLY = 2,
        REPLYALL = 3,
        FORWARD = 4
    }

    internal enum ADDRESSTYPE
    {
        /// <summary>
        /// The members take implicit values 0, 1 and 2, so TO is the default.
        /// </summary>
        TO,
        CC,
        BCC
    }
}
