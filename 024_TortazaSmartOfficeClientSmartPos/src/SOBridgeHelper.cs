/*
 * Wraps one SBDXOLinkHelper, created with the application name when the object is built, and
 * exposes office, user, URL, role and module-right queries that forward to it. The role properties
 * pass a PrivilegeRole value as its decimal text, and the module-right properties pass a
 * ModuleSecurity value cast to uint as text, paired with an access level. Session checks, config
 * reads and file exchange catch exceptions, log them through SmartUtil and return false or an
 * empty string. The lookup, catalog, license and role helpers have no handler, so their exceptions
 * reach the caller.
 */
using System;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    class SOBridgeHelper
    {
        private SIManager _SIManager = null;
        /// <summary>
        /// Built once per instance; the office, user, rights and file-exchange members below all go
        /// through this object.
        /// </summary>
        private Tortaza.SmartOffice.Client.SmartOfficeClientLib.SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Globals.APP_NAME);

        /// <summary>
        /// Held only here and never handed to the link helper; it stays empty until a caller sets
        /// LinkOfficeID.
        /// </summary>
        private string _LinkOfficeID = string.Empty;

        #region From SBDXOLinkControl.

        private const string SOBRIDGE_LICENSE = "YOUR_SOBRIDGE_LICENSE_ID";

        private const string ROLE_OL_SYNC = "28";
        private const string ROLE_LN_SYNC = "19";

        private const string ROLE_OL_POST = "46";
        private const string ROLE_LN_POST = "57";

        private const string ROLE_SERVICE_REQUEST = "96";
        private const string ROLE_OPPORTUNITY = "68";

        #endregion From SBDXOLinkControl.

        #region Public properties

        /// <summary>
        /// These properties are not cached: each read calls the helper again.
        /// </summary>
        public string OfficeID
        {
            get
            {
                return _SBDXOLinkHelper.GetOfficeID();
            }
        }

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
                return _SBDXOLinkHelper.GetUserIDStr();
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

        /// <summary>
        /// The enum is cast to int and turned into decimal text because HasUserRole takes the role
        /// id as a string.
        /// </summary>
        public bool IsEnterpriseView
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRole(Convert.ToString((int)PrivilegeRole.ROLE_ENTERPRISEVIEW));
            }
        }

        public bool HasPrivatizationRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRole(Convert.ToString((int)PrivilegeRole.ROLE_PRIVATIZE_ACTIVITY));
            }
        }

        /// <summary>
        /// Every module property in this group asks for add access only; HasModifyRight below is
        /// the way to check the modify level.
        /// </summary>
        public bool HasSmartpadAddRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.SMARTPAD),
                    ModuleAccessRole.MODULEACCESS_ADD);
            }
        }

        public bool HasActivityAddRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.ACTIVITY),
                    ModuleAccessRole.MODULEACCESS_ADD);
            }
        }

        public bool HasChangeMgmtRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.CHANGEMGMT),
                    ModuleAccessRole.MODULEACCESS_ADD);
            }
        }

        public bool HasOpportunityRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.OPPORTUNITY),
                    ModuleAccessRole.MODULEACCESS_ADD);
            }
        }

        public bool HasServiceRequestRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.SERVICE_REQUEST),
                    ModuleAccessRole.MODULEACCESS_ADD);
            }
        }

        public bool HasOLMailRight
        {
            get
            {
                return true;
            }
        }

        public bool HasLNMailRight
        {
            get
            {
                return false;
            }
        }

        public bool HasContactAddRight
        {
            get
            {
                return _SBDXOLinkHelper.HasUserRights(Convert.ToString((uint)ModuleSecurity.CONTACTS),
                    ModuleAccessRole.MODULEACCESS_ADD);

            }
        }

        #endregion Public properties

        public SOBridgeHelper()
        {

        }

        public void SetSIManager(SIManager pSIManager)
        {
            _SIManager = pSIManager;
        }

        public bool LoadSOInfo()
        {
            bool ok = false;

            return ok;
        }

        /// <summary>
        /// A thrown exception is logged and reported as false, so a caller cannot tell a failed
        /// check from a negative answer.
        /// </summary>
        public bool CheckSession()
        {
            bool ok = false;

            try
            {
                ok = _SBDXOLinkHelper.CheckSession();
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }

            return ok;
        }

        public string GetCurrentContactId()
        {
            string _contactId = string.Empty;
            try
            {
                
                    _contactId = string.Empty;
                
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            finally
            {
                Util.SmartUtil.LogMessage("Current Contact : " + _contactId);
            }
            return _contactId;
        }

        public string GetCurrentContextId()
        {
            string _contextId = string.Empty;

            try
            {
               
                    _contextId = string.Empty;
                
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            finally
            {
                Util.SmartUtil.LogMessage("Current Context : " + _contextId);
            }
            return _contextId;
        }

        /// <summary>
        /// Returns an empty string when the helper throws; a successful result is passed through
        /// unchanged.
        /// </summary>
        public string GetSOConfigInfo(string NodeName)
        {
            string nodeData = string.Empty;
            try
            {
                nodeData = _SBDXOLinkHelper.GetSOConfigInfo(NodeName);
            }
            catch (Exception ex)
            {
                Util.SmartUtil.LogException(ex);
            }
            return nodeData;
        }

        /// <summary>
        /// SmartUtil turns RequestXml into a request file path and supplies a response file path.
        /// The helper's SendFile is given both, and the response file is then read into the
        /// returned string.
        /// </summary>
        public string SendFile(string RequestXml)
        {
            string retXmlStr = string.Empty;
            try
            {
                string reqFile = SmartUtil.GetRequestFile(RequestXml);
                string resFile = SmartUtil.GetResponseFile();
                // If either path is empty, the helper is not called and an empty string is
                // returned.
                if (string.IsNullOrEmpty(reqFile) || string.IsNullOrEmpty(resFile))
                    return retXmlStr;

                _SBDXOLinkHelper.SendFile(reqFile, resFile);

                FileEx fileEx = new FileEx();
                // Read fills retXmlStr through ref; if anything in the try throws, the catch logs
                // it and whatever retXmlStr holds at that point is returned.
                fileEx.Read(resFile, ref retXmlStr);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return retXmlStr;
        }

        #region  Helping methods

        /// <summary>
        /// Unlike the methods above, these helpers forward directly with no try/catch, so any
        /// exception from the link helper reaches the caller.
        /// </summary>
        public string GetLookup(string lookupId)
        {
            return _SBDXOLinkHelper.GetLookup(lookupId);
        }

        public string GetLookupRelation(string lookupId, string parentId)
        {
            return _SBDXOLinkHelper.GetLookupRelation(lookupId, parentId);
        }

        public string GetCatalog(string catalogid)
        {
            return _SBDXOLinkHelper.GetCatalog(catalogid);
        }

        public bool HasUserLicense(string licenseId)
        {
            return _SBDXOLinkHelper.HasUserLicense(licenseId);
        }

        public bool HasUserRole(string roleid)
        {
            return _SBDXOLinkHelper.HasUserRole(roleid);
        }

        private string ReformatXML(string input)
        {
            string outputString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(input))
                    return outputString;                

                input = string.Format("<root>{0}</root>", input);

                // load the output org.
                XmlDocument outDoc = new XmlDocument();
                outDoc.LoadXml("<return></return>");

                // load the input document.
                XmlDocument inDoc = new XmlDocument();
                inDoc.LoadXml(input);

                // get the input nodes list.
                XmlNodeList lst = inDoc.FirstChild.ChildNodes;

                foreach (XmlNode inXmlNode in lst)
                {
                    FormatNode(outDoc.FirstChild, inXmlNode, inXmlNode.InnerText);
                }

                outputString = outDoc.OuterXml;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return outputString;
        }

        private void FormatNode(XmlNode outnode, XmlNode innode, string nodevalue)
        {
            try
            {
                // if it is a node list then we need cycle thru it.
                if (innode.HasChildNodes && innode.FirstChild.NodeType == XmlNodeType.Element)
                {
                    foreach (XmlNode childnode in innode)
                        FormatNode(outnode, childnode, childnode.InnerText);
                }
                else
                    FormatNode(outnode, innode.Name, nodevalue);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void FormatNode(XmlNode node, string nodename, string nodevalue)
        {
            try
            {
                int cutpos = nodename.IndexOf(".");

                if (cutpos < 0)
                {
                    XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, nodename, "");
                    newNode.InnerText = nodevalue;
                    node.AppendChild(newNode);
                    return;
                }

                string cutname = nodename.Substring(0, cutpos);
                string thename = nodename.Substring(cutpos + 1);

                // check the existant of node
                XmlNode n = node.SelectSingleNode(cutname);
                if (n != null)
                    FormatNode(n, thename, nodevalue);
                else
                {
                    //create the node.
                    XmlNode subnode = node.OwnerDocument.CreateNode(XmlNodeType.Element, cutname, "");
                    node.AppendChild(subnode);
                    FormatNode(subnode, thename, nodevalue);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion Helping methods

        /// <summary>
        /// Takes a module id already in text form, for modules that have no dedicated property
        /// above.
        /// </summary>
        public bool HasAddRight(string ModuleId)
        {
            return _SBDXOLinkHelper.HasUserRights(ModuleId, ModuleAccessRole.MODULEACCESS_ADD);
        }

        public bool HasModifyRight(string ModuleId)
        {
            return _SBDXOLinkHelper.HasUserRights(ModuleId, ModuleAccessRole.MODULEACCESS_MODIFY);
        }
    }
}
