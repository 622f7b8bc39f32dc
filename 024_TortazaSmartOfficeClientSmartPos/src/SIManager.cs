/*
 * Acts as the single gateway between the add-in and the server through one bridge helper, and
 * keeps the session state that the rest of the client reads. Requests are built by copying a named
 * XML template (LoadXMLTemplate) and filling its nodes (SetNodeValue), or by formatting search
 * expressions. They go out through SendRequestXML, then SendFile, then the helper. Each response
 * is checked by ValidateResponse, which overwrites the shared last-error fields. Responses are
 * turned into SmartObject trees, either by the template-driven ParseResponse2/ParseResponse3 or by
 * the XmlTextReader-based ParseResponse. LoadSmartOfficeInfo has to run before the config, catalog
 * and advice-derived properties hold server values; until then they return their field defaults.
 * Most methods catch and log their own exceptions and return a default, so a failure usually shows
 * up as an empty string, false or an empty array rather than an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Xml.XPath;
using System.Xml.Linq;
using System.IO;
using System.Data;
using static Tortaza.SmartOffice.Client.SmartOfficeClientLib.Constants;
using Tortaza.SmartOffice.Client.SmartPost;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Holds mutable state shared by every caller of Instance: flags loaded once from server
    /// config, the error code and text overwritten by each validated response, and lazily cached
    /// ids. None of this state is guarded by a lock, so interleaved requests overwrite each other's
    /// error fields.
    /// </summary>
    internal sealed class SIManager
    {
        /// <summary>
        /// Every identity, rights, lookup, catalog, config and transport call goes through this
        /// helper. The constructor hands it this instance so it can reach back into the manager.
        /// </summary>
        private SOBridgeHelper _SOBridgeHelper = new SOBridgeHelper();
        /// <summary>
        /// Cache filled by GetFolderID. Once it is non-empty, later calls return it without sending
        /// a request, until ResetSOInfo clears it.
        /// </summary>
        private string m_SOSmartMailFolderID;
        /// <summary>
        /// Set to true only as the last step of LoadSmartOfficeInfo. If any step throws past its
        /// own handler, it stays false.
        /// </summary>
        private bool m_bSOInfoLoaded;
        

      
        /// <summary>
        /// Starts at the compiled-in default and is replaced only when ParseConfigInfo finds a
        /// numeric file-size node in the upload config.
        /// </summary>
        private int m_UploadFileSize = Attributes.CONFIG_NODE_FILESIZE_DEF;
        /// <summary>
        /// Stays 0 until ParseConfigInfo2 finds the attachment-ignore-size node. ResetSOInfo puts
        /// it back to 0.
        /// </summary>
        int m_AttachmentIgnoreSize;
        
        /// <summary>
        /// UI switches the caller can set. ParseConfigInfo2 may overwrite the private-checkbox and
        /// contact-creation values when the smart-mail config contains those nodes.
        /// </summary>
        bool _ShowUI = true;
        bool _ShowPrivateCheckbox = true;
        bool _DisableContactCreation = false;
        /// <summary>
        /// One-shot setting for ParseResponse(string). When it is non-empty, the response is
        /// narrowed to the text of the first element with this name. ParseResponse clears it at the
        /// end of every call, so set it just before each call that needs it.
        /// </summary>
        string m_ResFirstNode = string.Empty;
       
        /// <summary>
        /// True when the smart-mail config says so, or when ParseContactSubObjectNames finds the
        /// product property in the contact catalog.
        /// </summary>
        private bool m_HasContactProductProp;
        /// <summary>
        /// Column-presence flags. Each one becomes true only when the matching catalog lists the
        /// property id, and each stays at its previous value when that catalog comes back empty.
        /// </summary>
        private bool m_HasLinkOfficeIDCol;
        private bool m_HasOfficeIDCol;
        private bool m_HasEzMailSizeCol;
        private bool m_HasEzMailAttachSizeCol;
        /// <summary>
        /// Error state from the most recent ValidateResponse. An empty code means the last response
        /// had no error element. Both fields are cleared at the start of each validation, so read
        /// them right after the call you care about.
        /// </summary>
        private string m_LastErrorText = string.Empty;
        string m_LastErrorCode = string.Empty;
        /// <summary>
        /// Read from the smart-binder config node by LoadSmartBinderTags through Converter.ToBool.
        /// </summary>
        private bool m_HasNewSchema;

        /// <summary>
        /// Copied into the Parent of each SmartObject built by ParseResponse(string), and compared
        /// with element names to set IsTopObject.
        /// </summary>
        string m_TopObject;
        /// <summary>
        /// Empty means "use the signed-in user's own office"; see SelectedOfficeID.
        /// </summary>
        string m_SelectedOfficeId = string.Empty;

        /// <summary>
        /// Defaults to Outlook2003 until a caller assigns the detected version.
        /// </summary>
        private Constants.eOutlookVersion m_OutlookVersion = Constants.eOutlookVersion.Outlook2003;

        /// <summary>
        /// Filled by the first successful GetSOVersion and returned from cache afterwards.
        /// </summary>
        string _SOVersion = string.Empty;
        /// <summary>
        /// Cached contact and context ids. Once one of them is non-empty, SetCurrentContact and
        /// SetCurrentContext never replace it.
        /// </summary>
        string _CurrentContact = string.Empty;
        string _CurrentContext = string.Empty;
        /// <summary>
        /// Null until LoadInValidFilesList runs. After that it is a list, possibly empty, of the
        /// configured extensions.
        /// </summary>
        private List<string> m_lstBlockedFilesExt;
        /// <summary>
        /// Advice display settings and license flag, set by GetDolAdviceConfigInfo and
        /// CheckDolLicense during LoadSmartOfficeInfo. They keep their false or empty defaults if
        /// those requests fail.
        /// </summary>
        bool _HideAdvicechkbox = false;
        bool _HideDolNotes = false;
        bool _ShowRecommendationInfo = false;
        string _CorpName = string.Empty;
        bool _HasDolLicense = false;
        /// <summary>
        /// Maps a catalog name to the raw catalog XML. It is filled during LoadSmartOfficeInfo and
        /// lazily by IsColumnExposed, and holds only non-empty documents, so an empty catalog is
        /// fetched again on each use.
        /// </summary>
        Dictionary<string, string> _CatalogMap = new Dictionary<string, string>();
        bool _HasParentLinkTable = false;
        /// <summary>
        /// Set by ChkSuperUser from the user-type response. They keep their defaults until that
        /// method finds a User element.
        /// </summary>
        bool m_IsSuperUser = false;
        string m_UserFullName = string.Empty;
        string m_UserRole = string.Empty;
        /// <summary>
        /// Set by ParseImageCatalog when the image catalog lists the image-size property.
        /// </summary>
        private bool m_HasImageSizeCol = false;


        /// <summary>
        /// Private, so the static instance field is the only way an object is created. A failure in
        /// SetSIManager is ignored and the object is still built.
        /// </summary>
        private SIManager()
        {
            try
            {
                
                _SOBridgeHelper.SetSIManager(this);
            }
            catch { 
            }
        }

        ~SIManager()
        { 
        }
        #region "Properties"
        /// <summary>
        /// True only after LoadSmartOfficeInfo has completed every step.
        /// </summary>
        public bool IsSOInfoLoaded
        {
            get
            {
                return m_bSOInfoLoaded; 
            }
        }
        /// <summary>
        /// These identity properties read the bridge helper each time they are called, so they
        /// reflect whatever the helper's LoadSOInfo last stored rather than a snapshot held here.
        /// </summary>
        public string SOOfficeId
        {
            get
            { 
                return _SOBridgeHelper.OfficeID; 
            }
        }

        public string SOOfficeName
        {
            get
            {
                return _SOBridgeHelper.OfficeName; 
            }
        }

        public string SOUserIdStr
        {
            get
            {
                return _SOBridgeHelper.UserIDStr;
            }
        }

        public string SOUserIdInt
        {
            get
            {
                return _SOBridgeHelper.UserID; 
            }
        }

        public string SOUserName
        {
            get
            {
                return _SOBridgeHelper.UserName;
            }
        }

        public string SOURL
        {
            get
            {
                return _SOBridgeHelper.Url;
            }
        }


        /// <summary>
        /// True when the user has add rights on the group-email module. HasAddRight turns any
        /// helper exception into false.
        /// </summary>
        public bool HasPostingRights
        {
            get
            {
                return this.HasAddRight(eSOModuleID.ECPGroupEmail);

            }
        }

        /// <summary>
        /// Returns true without asking the server; the same holds for HasLNMailRights.
        /// </summary>
        public bool HasOLMailRights
        {
            get
            {
                return true;

            }
        }
        public bool HasLNMailRights
        {
            get
            {
                return true;
            }
        }

        public bool IsEnterpriseView
        {
            get 
            {
                return _SOBridgeHelper.IsEnterpriseView;
            }
        }

        /// <summary>
        /// Read straight from the helper on each access.
        /// </summary>
        public bool HasPrivatizationRights
        {
            get {
                return _SOBridgeHelper.HasPrivatizationRight;  
            }
        }

        /// <summary>
        /// Add right on the activity-management module; false when the helper call throws.
        /// </summary>
        public bool HasActivityAddRights
        {
            get
            {
                return this.HasAddRight(eSOModuleID.ActivityManagement);
            }
        }
        /// <summary>
        /// Size limit from the upload config, or the compiled-in default when that config is
        /// missing or not numeric.
        /// </summary>
        public int UploadFileSize
        {
            get
            {
                return m_UploadFileSize;
            }
        }
        public int AttachmentIgnoreSize
        {
            get
            {
                return m_AttachmentIgnoreSize;
            }
        }

        /// <summary>
        /// Needs both the change-manager role and add rights on change management. The role id is
        /// the enum's integer written as a string. Because &amp;&amp; short-circuits, the add right
        /// is not queried when the role is missing. Any exception gives false.
        /// </summary>
        public bool HasChangeMgmtRight
        {
            get
            {
                try
                {
                    return (_SOBridgeHelper.HasUserRole(Convert.ToString((int)eUserRole.ChangeManager))
                    && this.HasAddRight(eSOModuleID.ChangeManagement));

                }
                catch (Exception)
                {                    
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks add rights on the module id eSOModuleID.Testing.
        /// </summary>
        public bool HasOpportunityRole
        {
            get
            {
                return this.HasAddRight(eSOModuleID.Testing); 
            }
        }

        /// <summary>
        /// Only meaningful after LoadSmartOfficeInfo has parsed the image catalog; false before
        /// that.
        /// </summary>
        public bool HasLinkOfficeIDCol
        {
            get { return m_HasLinkOfficeIDCol; }
        }

        public bool HasOfficeIDCol
        {
            get { return m_HasOfficeIDCol; }
        }

        public bool HasEzMailSizeCol
        {
            get { return m_HasEzMailSizeCol; }
        }
        /// <summary>
        /// Set from the EZMail-attachment catalog during LoadSmartOfficeInfo.
        /// </summary>
        public bool HasEzMailAttachSizeCol
        {
            get { return m_HasEzMailAttachSizeCol; }
        }
        
        public bool HasContactProductProp
        {
            get
            { 
                return m_HasContactProductProp; 
            }
        }

        /// <summary>
        /// True when the image catalog lists the parent-link-table property.
        /// </summary>
        public bool HasParentLinkTable
        {
            get { return _HasParentLinkTable; }
        }

        public Constants.eOutlookVersion OutlookVersion
        {
            get
            {
                return m_OutlookVersion; 
            }
            set
            {
                m_OutlookVersion = value; 
            }
        }

        /// <summary>
        /// Read live from the helper on each access.
        /// </summary>
        public bool HasContactAddRights
        {
            get
            {
                return _SOBridgeHelper.HasContactAddRight;
            }
        }

        /// <summary>
        /// False until ChkSuperUser has run and found a User element in its response.
        /// </summary>
        public bool IsSuperUser
        {
            get
            {
                return m_IsSuperUser;
            }            
        }

        public string UserFullName
        {
            get
            {
                return m_UserFullName;
            }
        }

        public string UserRole
        {
            get
            {
                return m_UserRole;
            }
        }

        /// <summary>
        /// Needs both the service-request-manager role and add rights on case management; false
        /// when either check fails or throws.
        /// </summary>
        public bool HasServiceRequestRight
        {
           get
           {
               try
               {
                   return (_SOBridgeHelper.HasUserRole(Convert.ToString((int)eUserRole.ServiceRequestManager))
                   && this.HasAddRight(eSOModuleID.CaseManagement));

               }
               catch (Exception )
               {
                   return false;
               }
           }
        }

        public bool HasNewSchema
        {
            get { return m_HasNewSchema; }
        }

        /// <summary>
        /// Reads from and writes to the helper directly, so a set changes what every later reader
        /// of the helper sees.
        /// </summary>
        public string SOLinkOfficeId
        {
            get
            {
                return _SOBridgeHelper.LinkOfficeID; 
            }
            set
            {
                _SOBridgeHelper.LinkOfficeID = value; 
            }
        }

        /// <summary>
        /// Set this just before calling ParseResponse(string); that call resets it to empty
        /// afterwards.
        /// </summary>
        public string ResFirstNode
        {
            get 
            {
                return m_ResFirstNode;
            }
            set
            {
                m_ResFirstNode = value;
            }
        }

        /// <summary>
        /// Caller-controlled switch. Nothing in this class reads it.
        /// </summary>
        public bool ShowUI
        {
          get
          {
              return this._ShowUI;
          }
          set
          {
              this._ShowUI = value;
          }
        }

        /// <summary>
        /// Starts true. ParseConfigInfo2 sets it from the integer in the show-private-checkbox
        /// node: 0 means false, any other integer true.
        /// </summary>
        public bool ShowPrivateCheckbox
        {
            get
            {
                return this._ShowPrivateCheckbox;
            }
            set
            {
                this._ShowPrivateCheckbox = value;
            }
        }

        /// <summary>
        /// Starts false and is replaced by Converter.ToBool of the disable-contact-creation node
        /// when that node is present.
        /// </summary>
        public bool DisableContactCreation
        {
            get
            {
                return this._DisableContactCreation;
            }
            set
            {
                this._DisableContactCreation = value;
            }
        }

        /// <summary>
        /// Null before LoadSmartOfficeInfo. After loading, it holds entries exactly as configured
        /// with spaces removed; no dot or case handling is applied here.
        /// </summary>
        public List<string> BlockedFilesExt
        {
            get
            {
                return m_lstBlockedFilesExt;
            }
        }

        /// <summary>
        /// Set from the image catalog during load.
        /// </summary>
        public bool HasImageSizeCol
        {
            get
            {
                return m_HasImageSizeCol;
            }
        }

        /// <summary>
        /// Values come from the advice configuration request sent during load.
        /// </summary>
        public bool HideAdvicechkbox
        {
            get
            {
                return _HideAdvicechkbox;
            }
        }

        public bool HideDolNotes
        {
            get
            {
                return _HideDolNotes;
            }
        }

        public bool ShowRecommendationInfo
        {
            get
            {
                return _ShowRecommendationInfo;
            }
        }

        public string CorpName
        {
            get
            {
                return _CorpName;
            }
        }

        /// <summary>
        /// True when the license search sent by CheckDolLicense reported a total greater than zero.
        /// </summary>
        public bool HasDolLicense
        {
            get
            {
                return _HasDolLicense;
            }
        }

        /// <summary>
        /// Falls back to the user's own office when nothing was selected. For example, with no
        /// selection and own office "3" it returns "3"; after setting "7" it returns "7". Setting
        /// empty or null restores the fallback.
        /// </summary>
        public string SelectedOfficeID
        {
            get
            {
                return string.IsNullOrEmpty(m_SelectedOfficeId) ? this.SOOfficeId : m_SelectedOfficeId;
            }
            set
            {
                m_SelectedOfficeId = value;
            }
        }

        /// <summary>
        /// Uses the signed-in user's id only when the selected office is the user's own office; any
        /// other office maps to the fixed admin user id. The comparison is ordinal, so "03" and "3"
        /// count as different offices.
        /// </summary>
        public string SelectedUserID
        {
            get
            {
                return this.SelectedOfficeID.Equals(this.SOOfficeId) ? this.SOUserIdInt : Globals.ADMIN_USERID;
            }
        }

        /// <summary>
        /// Builds the dotted user key from the two selected values. For example, office "3" and
        /// user "12" give "User.3.12".
        /// </summary>
        public string SelectedUserIDstr
        {
            get
            {
                return string.Format("User.{0}.{1}", this.SelectedOfficeID, this.SelectedUserID);
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Created eagerly by the static initializer, so the constructor, and with it the helper's
        /// SetSIManager, runs the first time the class is touched.
        /// </summary>
        private static readonly SIManager instance = new SIManager();
        public static SIManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Arguments are inserted verbatim, so they must already be valid XML text. For example,
        /// ("Name", "SmartLink", "eq") gives &lt;expr prop="Name"
        /// op="eq"&gt;&lt;v&gt;SmartLink&lt;/v&gt;&lt;/expr&gt;.
        /// </summary>
        public string GetSIExpr(string Prop, string value, string Op)
        {
            string Expr = string.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);
            return Expr;
        }
        /// <summary>
        /// Connector tokens placed between expr fragments by plain string concatenation, as
        /// GetFolderID does.
        /// </summary>
        public string GetSIAnd()
        {
            return "<and/>";
        }

        public string GetSIOr()
        {
            return "<or/>";
        }

        
        /// <summary>
        /// Only the file name is XML-escaped. The content must already be base64 text, and the
        /// content type is inserted as given.
        /// </summary>
        public string GetAttachmentXml(string AttachName, string AttchContent, string AttchContentType)
        {
            string Attachment = string.Format("<EZMailAttachment><Name>{0}</Name><ContentType>{1}</ContentType><Attachment xmlns:dt=\"urn:schemas-microsoft-com:datatypes\" dt:dt=\"bin.base64\">{2}</Attachment></EZMailAttachment>", System.Security.SecurityElement.Escape(AttachName), AttchContentType, AttchContent);
            return Attachment;
        }
        /// <summary>
        /// True whenever the last validated response had no error element. It is also true before
        /// any request has been sent.
        /// </summary>
        public bool IsResponseStatusOK
        {
            get
            {
                return string.IsNullOrEmpty(m_LastErrorCode);
            }
        }
        public string GetLastErrorCode
        {
            get
            {
                return m_LastErrorCode; 
            }
        }
        public string LastErrorText
        {
            get
            {
                return m_LastErrorText;
            }
            set
            {
                m_LastErrorText = value;
            }
        }
        /// <summary>
        /// A stored error text wins. Otherwise the code is mapped: 503 gives the
        /// service-unavailable message and any other number gives the generic internal-error
        /// message. An empty or non-numeric code makes Convert.ToInt32 throw; that is logged and an
        /// empty string is returned.
        /// </summary>
        public string GetLastErrorMessage()
        {
            string retval = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(this.m_LastErrorText))
                {
                    return this.m_LastErrorText;
                }
                int LastErrorCode = Convert.ToInt32(this.m_LastErrorCode);
                switch (LastErrorCode)
                {
                    case 503:
                        retval = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                        break;
                    default:
                        retval = ResourceHelper.MSG_SIERROR_INTERNAL_ERROR;
                        break;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return retval;
        }

        /// <summary>
        /// Defaults to true and only becomes false when the server explicitly answers false. The
        /// context id is expected as comma-separated parts: part 0 is the link table, and the link
        /// office is the user's own office when part 1 is empty, otherwise part 2. For example,
        /// "T,,O" sends table "T" with the own office, and "T,L,O" sends office "O".
        /// </summary>
        public bool HasPostImageRights()
        {
            bool retvalue = true;
            try
            {
                string linkTable = string.Empty, linkOfficeID = string.Empty;
                string curContext = this._SOBridgeHelper.GetCurrentContextId();
                string[] curContextArray = curContext.Split(',');
                // With fewer than three parts, for instance an empty context, no request is sent
                // and posting is allowed.
                if (curContextArray.Length < 3)
                {
                    return retvalue;
                }
                if (!string.IsNullOrEmpty(curContextArray[0]))
                    linkTable = curContextArray[0];
                if (string.IsNullOrEmpty(curContextArray[1]))
                    linkOfficeID = this._SOBridgeHelper.OfficeID;
                else
                    linkOfficeID = curContextArray[2];
                XmlNode PostImageNode = this.LoadXMLTemplate(SIRequestXMLIds.PostImage);
                this.SetNodeValue(PostImageNode, PostImage.linkTable, linkTable);
                this.SetNodeValue(PostImageNode, PostImage.linkOffId, linkOfficeID);
                string xmlResponse = this.SendRequestXML(PostImageNode.OuterXml);
                // SendFile already validated this response; validating again resets and refills
                // the same error fields and yields the bool needed here.
                if (this.ValidateResponse(xmlResponse))
                {
                    bool hasRights = false;
                    SmartObject searchObject = this.ParseResponse(xmlResponse);
                    // bool.TryParse accepts only "True" or "False", in any case. A missing or
                    // differently formatted attribute leaves the result at true.
                    if (searchObject != null && bool.TryParse(searchObject.GetAttrValue(Attributes.POST_IMAGE), out hasRights))
                        retvalue = hasRights;
                }
            }
            catch (Exception bme)
            {
                SmartUtil.LogException(bme);
            }
            return retvalue;
        }

        /// <summary>
        /// Clears both error fields, then reports failure either when the response contains the
        /// localized service-unavailable text (code "503") or when it contains an error element. An
        /// empty or unparsable response throws in XDocument.Parse; that is logged and the method
        /// returns true with empty error fields.
        /// </summary>
        public bool ValidateResponse(string xmlresponse)
        {
            bool success = true;
            try
            {
                this.m_LastErrorCode = string.Empty;
                this.m_LastErrorText = string.Empty;
                if (!string.IsNullOrEmpty(xmlresponse))
                {
                    // Checked before parsing because that response is matched as raw text and may
                    // not be XML at all.
                    string unAvailableText = ResourceHelper.TXT_SERVICE_UNAVAILABLE;
                    if (!string.IsNullOrEmpty(unAvailableText))
                    {
                        if (xmlresponse.Contains(unAvailableText))
                        {
                            this.m_LastErrorCode = "503";
                            this.m_LastErrorText = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                            return false;
                        }
                    }
                }
                XDocument doc = XDocument.Parse(xmlresponse);
                // Finds error elements that are children of any element, so an error element
                // anywhere below the root is caught, but a root element named error is not. Only
                // the first match is used.
                IEnumerable<XElement> errornode = doc.Descendants().Elements(XMLTags.error);
                if (errornode.Count() > 0)
                {
                    success = false;
                    XElement node = errornode.ElementAt(0);
                    // A missing code attribute throws here after success is already false. The
                    // method then returns false while the code stays empty, so IsResponseStatusOK
                    // still reports true.
                    this.m_LastErrorCode = node.Attribute(XMLTags.code).Value;
                    this.m_LastErrorText = node.Value;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return success;
        }

        /// <summary>
        /// Joins the two paths with a slash, or returns the root alone when the container is empty.
        /// For example, ("response/search", "Image") gives "response/search/Image".
        /// </summary>
        public string GetContainerXPath(string rootpath, string containerpath)
        {
            if (!string.IsNullOrEmpty(containerpath))
                return rootpath + "/" + containerpath;
            return rootpath;
        }

        /// <summary>
        /// Generic template-driven parser. It locates the container by an absolute path, treats its
        /// children (or only those named recordnode) as records, and builds one SmartObject per
        /// record: an Id from idpath plus one attribute per template column. Columns of type
        /// TypeObjs recurse through ParseChilds into nested arrays. An empty response or a missing
        /// container gives an empty array. On an exception the records parsed so far are returned
        /// and the rest are skipped.
        /// </summary>
        public SmartObjectArray ParseResponse2(string ResponseXml, ResponseTemplate ResTemplate)
        {
            SmartObjectArray _array = new SmartObjectArray();
            try
            {
                if (string.IsNullOrEmpty(ResponseXml))
                    return _array;
                XDocument doc = XDocument.Parse(ResponseXml);
                // The path starts with "/", so it is evaluated from the document root and rootpath
                // has to begin with the root element's name.
                XElement searchnode = doc.Root.XPathSelectElement("/" + Instance.GetContainerXPath(ResTemplate.rootpath, ResTemplate.containerpath));
                if (searchnode == null)
                    return _array;
                // Re-parsing the container's markup makes it the root of a new document, so the
                // first descendant below is the container element itself.
                XDocument _node = XDocument.Parse(searchnode.ToString());
                XElement child0 = _node.Descendants().FirstOrDefault();
                IEnumerable<XElement> Records;
                if (!string.IsNullOrEmpty(ResTemplate.recordnode))
                {
                    Records = child0.Elements(ResTemplate.recordnode);
                    if (Records == null)
                        return _array;
                }
                else
                {
                    Records = child0.Elements();
                    if (Records == null)
                        return _array;
                }
                int index = 0;
                foreach (XElement Record in Records)
                {
                    SmartObject _obj = new SmartObject();
                    XPathNavigator navigator = Record.CreateNavigator();
                    // idpath is evaluated relative to the record. MoveNext must run before Current
                    // can be read, and the Count check leaves Id unset when nothing matches.
                    XPathNodeIterator it = navigator.Select(ResTemplate.idpath);
                    it.MoveNext();
                    if (it.Count > 0)
                        _obj.Id = it.Current.Value;
                    int totalcols = ResTemplate.ColumnCount;
                    for (int i = 0; i < totalcols; i++)
                    {
                        ResponseColumn Column = ResTemplate[i];
                        string value = string.Empty;
                        string SIColumn = string.Empty;
                        // A column with neither xpath nor xattr takes the record's whole text
                        // under sicolumn plus the record index. For example, with sicolumn "v" the
                        // third record stores its text under "v2". LoadMap relies on this through
                        // GetAttrValue(0).
                        if (string.IsNullOrEmpty(Column.xpath) && string.IsNullOrEmpty(Column.xattr))
                        {
                            value = Record.Value;
                            SIColumn = Column.sicolumn + index.ToString();
                            _obj.SetAttrValue(SIColumn, value);
                        }
                        else
                        {
                            XElement element = null;
                            XAttribute _XAttribute = null;
                            if (!string.IsNullOrEmpty(Column.xpath))
                                element = Record.XPathSelectElement(Column.xpath);
                            else
                                element = Record;
                            if (!string.IsNullOrEmpty(Column.xattr))
                            {
                                if (element != null)
                                    _XAttribute = element.Attribute(Column.xattr);
                                else
                                    _XAttribute = Record.Attribute(Column.xattr);
                            }

                            SIColumn = Column.sicolumn;

                            // Nested collection column. The element's markup is parsed with the
                            // template named by the column's ResponseId, and the result is
                            // appended to this object. A missing element adds nothing.
                            if (Column.Type.Equals(ResponseColumn.TypeObjs))
                            {
                                if (element != null)
                                {
                                    SmartObjectArray childContainer = ParseChilds(element.ToString(), ref Column);
                                    if (!SmartObjectArray.IsNullOrEmpty(childContainer))
                                        _obj.AppendSmartObjectArray(childContainer);
                                }
                            }
                            else
                            {
                                // An attribute value takes precedence over element text, and a
                                // missing element gives an empty string rather than skipping the
                                // column.
                                if (_XAttribute != null)
                                    value = _XAttribute.Value;
                                else
                                    value = (element == null) ? string.Empty : element.Value;

                                _obj.SetAttrValue(SIColumn, value);
                            }
                        }
                    }
                    _array.Add(_obj);
                    index++;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            finally
            {
            }
            return _array;
        }

        /// <summary>
        /// Nested-array parser used by ParseChilds. It works like ParseResponse2, but names the
        /// array after containerpath and always filters records by recordnode.
        /// </summary>
        private SmartObjectArray ParseResponse3(string ResponseXml, ResponseTemplate ResTemplate)
        {
            SmartObjectArray _array = new SmartObjectArray();
            _array.Name = ResTemplate.containerpath;
            if (string.IsNullOrEmpty(ResponseXml) || ResTemplate == null)
                return _array;
            try
            {
                XDocument doc = XDocument.Parse(ResponseXml);
                XElement searchnode = doc.Root.XPathSelectElement("/" + Instance.GetContainerXPath(ResTemplate.rootpath, ResTemplate.containerpath));
                if (searchnode == null)
                    return _array;
                XDocument _node = XDocument.Parse(searchnode.ToString());
                XElement child0 = _node.Descendants().FirstOrDefault();
                IEnumerable<XElement> Records = child0.Elements(ResTemplate.recordnode);
                if (Records == null)
                    return _array;
                int index = 0;
                foreach (XElement Record in Records)
                {
                    SmartObject _obj = new SmartObject();
                    XPathNavigator navigator = Record.CreateNavigator();
                    XPathNodeIterator it = navigator.Select(ResTemplate.idpath);
                    it.MoveNext();
                    if (it.Count > 0)
                        _obj.Id = it.Current.Value;

                    int totalcols = ResTemplate.ColumnCount;
                    for (int i = 0; i < totalcols; i++)
                    {
                        ResponseColumn Column = ResTemplate[i];
                        string value = string.Empty;
                        string SIColumn = string.Empty;
                        if (string.IsNullOrEmpty(Column.xpath) && string.IsNullOrEmpty(Column.xattr))
                        {
                            value = Record.Value;
                            SIColumn = Column.sicolumn + index.ToString();
                            
                        }
                        else
                        {
                            XElement element;
                            XAttribute _XAttribute = null;
                            if (!string.IsNullOrEmpty(Column.xpath))
                                element = Record.XPathSelectElement(Column.xpath);
                            else
                                element = Record;
                            if (!string.IsNullOrEmpty(Column.xattr))
                            {
                                if (element != null)
                                    _XAttribute = element.Attribute(Column.xattr);
                                else
                                    _XAttribute = Record.Attribute(Column.xattr);
                            }

                            SIColumn = Column.sicolumn;

                            if (Column.Type.Equals(ResponseColumn.TypeObjs))
                            {
                                if (element != null)
                                {
                                    SmartObjectArray childContainer = ParseChilds(element.ToString(), ref Column);
                                    if (!SmartObjectArray.IsNullOrEmpty(childContainer))
                                        _obj.AppendSmartObjectArray(childContainer);
                                }
                            }
                            else
                            {
                                if (_XAttribute != null)
                                    value = _XAttribute.Value;
                                else
                                    value = (element == null) ? string.Empty : element.Value;
                                _obj.SetAttrValue(SIColumn, value);
                            }

                        }
                        // Runs for every column, TypeObjs ones included, so those also get an
                        // attribute under sicolumn holding an empty string. For other columns it
                        // repeats the write made just above.
                        _obj.SetAttrValue(SIColumn, value);
                    }
                    _array.Add(_obj);
                    index++;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _array;
        }

        /// <summary>
        /// Logs the request and the response, and logs the response even when sending failed. Since
        /// SendFile validates, the error fields describe this exchange when the method returns. A
        /// failure gives an empty string.
        /// </summary>
        public string SendRequestXML(string RequestXml)
        {
            SmartUtil.LogMessage(RequestXml, true);
            string ReponseXml = string.Empty;
            try
            {
                ReponseXml = SendFile(RequestXml);
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
                ReponseXml = string.Empty;
            }
            finally
            {
                SmartUtil.LogMessage(ReponseXml, true);
            }
            return ReponseXml;
        }

        /// <summary>
        /// Collects the id attribute of every Image element under every insert element, then sends
        /// a single advice-link request pairing the image table with those ids and the selected
        /// advice ids. Nothing is sent when either list is empty. An Image without an id, or a null
        /// advice list, throws; this is logged and nothing is sent.
        /// </summary>
        public void ProcessDolAdviceforImage(XDocument xdoc, List<string> SelectedAdviceIds)
        {
            try
            {
                //Build Image Ids collection
                List<string> imageids = new List<string>();
                if (xdoc.Descendants("insert").Any() && xdoc.Descendants("insert").Descendants("Image").Any())
                {
                    IEnumerable<XElement> records = xdoc.Descendants("insert");
                    foreach (XElement rec in records)
                    {
                        // Both branches add every Image id under this insert; the single-image
                        // branch just takes the first one directly.
                        if (rec.Descendants("Image").Any() && rec.Descendants("Image").Count() == 1)
                        {
                            imageids.Add(rec.Descendants("Image").FirstOrDefault().Attribute("id").Value);
                        }
                        else if (rec.Descendants("Image").Any() && rec.Descendants("Image").Count() > 1)
                        {
                            foreach (var Image in rec.Descendants("Image"))
                            {
                                imageids.Add(Image.Attribute("id").Value);
                            }
                        }
                    }
                }
                if (imageids.Count > 0 && SelectedAdviceIds.Count > 0)
                {
                    string xmlreq = SmartUtil.GetAdviceLinkReq(eSOTableIds.IMAGE_TABLE, imageids, SelectedAdviceIds);

                    if (!string.IsNullOrEmpty(xmlreq))
                        SIManager.instance.SendRequestXML(xmlreq);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Reader-based parser that builds a tree of SmartObjects from the response element. When
        /// m_ResFirstNode is set and found, the text of that element is itself parsed as XML, so
        /// the element must carry escaped XML as text; if it is not found, the whole content is
        /// used. Returns null only when parsing fails before the root object is created.
        /// </summary>
        public SmartObject ParseResponse(string XmlContent)
        {
            SmartObject _returnObject = null;
            try
            {
                if (m_ResFirstNode.Length > 0)
                {
                    XDocument resDoc = XDocument.Parse(XmlContent);
                    var firstNode = resDoc.Descendants(m_ResFirstNode).FirstOrDefault();
                    if (firstNode != null)
                        XmlContent = (string)firstNode;
                    else
                        m_ResFirstNode = string.Empty;
                }
                StringReader stringReader = new StringReader(XmlContent);
                XmlTextReader oXmlReader = new XmlTextReader(stringReader);
                _returnObject = new SmartObject();
                _returnObject.Parent = m_TopObject;

                // Without a first node, the reader skips forward to the first node named as the
                // response tag. If none exists, it stops at end of input and the object stays
                // empty.
                if (m_ResFirstNode.Length == 0)
                {
                    do
                    {
                        if (!oXmlReader.Read())
                            break;
                    } while (!oXmlReader.Name.Equals(XMLTags.response));
                }
                
                ReadSmartObject(oXmlReader, _returnObject);
            }
            catch (XmlException exp)
            {
                // Only XmlException is caught here, and the reset of m_ResFirstNode below runs
                // after it.
                SmartUtil.LogException(exp.Message + "\r\n" + exp.StackTrace);
            }
            m_ResFirstNode = string.Empty;
            return _returnObject;
        }

        /// <summary>
        /// Copies the current element's attributes onto the object: _type is skipped, id goes to
        /// Id, _status goes to Status, and every other attribute becomes a named value.
        /// MoveToElement puts the reader back on the element so IsEmptyElement and Read work
        /// afterwards.
        /// </summary>
        private void ReadObjectAttr(XmlTextReader oXmlReader, SmartObject oSmartObject)
        {
            try
            {
                oSmartObject.Name = oXmlReader.Name;
                int count = oXmlReader.AttributeCount;
                int j = 0;
                while (j < count)
                {
                    oXmlReader.MoveToAttribute(j);
                    if (oXmlReader.Name.Equals("_type"))
                    {
                    }
                    else if (oXmlReader.Name.Equals("id"))
                        oSmartObject.Id = oXmlReader.GetAttribute("id");
                    else if (oXmlReader.Name.Equals("_status"))
                        oSmartObject.Status = oXmlReader.GetAttribute("_status");
                    else
                        oSmartObject.SetAttrValue(oXmlReader.Name, oXmlReader.Value);

                    j++;
                }

                oXmlReader.MoveToElement();
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Recursive descent over the reader. Only child elements marked _type="obj" or "objs"
        /// become child SmartObjects; any other element is a scalar, and its next text node is
        /// stored under that element's name. Reading stops at the end tag whose name matches this
        /// element. For example, &lt;C _type="obj" id="x"&gt;&lt;N&gt;a&lt;/N&gt;&lt;/C&gt; gives a
        /// child named C with Id "x" and the value N="a".
        /// </summary>
        private void ReadSmartObject(XmlTextReader oXmlReader, SmartObject oSmartObject)
        {
            try
            {
                oSmartObject.Name = oXmlReader.Name;
                if (oXmlReader.HasAttributes)
                    ReadObjectAttr(oXmlReader, oSmartObject);

                // A self-closing element has no children or end tag, so reading it further would
                // consume the parent's content.
                if (oXmlReader.IsEmptyElement)
                    return;

                string parent = oXmlReader.Name;
                string attr_name = string.Empty;
                while (oXmlReader.Read())
                {
                    switch (oXmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                attr_name = oXmlReader.Name;
                                string _type = oXmlReader.GetAttribute("_type");

                                // Plain elements only record their name for the text that follows.
                                if (!((_type != null) && (_type.Equals("obj") || _type.Equals("objs"))))
                                    break;
                                SmartObject child = oSmartObject.AddNewSmartObject();
                                child.Parent = m_TopObject;
                                // "objs" marks the child as a collection and "obj" as a single
                                // object; the child then reads its own subtree before this loop
                                // continues.
                                child.IsArray = _type.Equals("objs") ? true : false;
                                child.IsTopObject = attr_name.Equals(m_TopObject) ? true : false;
                                ReadSmartObject(oXmlReader, child);
                                break;
                            }
                        case XmlNodeType.EndElement:
                            if (parent.Equals(oXmlReader.Name))
                                return;
                            break;
                        case XmlNodeType.Text:
                            // A scalar element named _status fills Status instead of becoming a
                            // value, matching how ReadObjectAttr treats the attribute of that
                            // name.
                            if (attr_name.Equals("_status"))
                                oSmartObject.Status = oXmlReader.Value;
                            else
                                oSmartObject.SetAttrValue(attr_name, oXmlReader.Value);
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Asks the helper on each access; nothing is cached.
        /// </summary>
        public bool CheckSession
        {
            get
            {
                return _SOBridgeHelper.CheckSession();
            }
        }

        #region "Lookup"

        /// <summary>
        /// Returns index-to-text by default. With Index_Value_Map false, the map is inverted to
        /// text-to-index, skipping empty texts and keeping only one index per text. For example,
        /// {"1":"Open","2":"Closed"} becomes {"Open":"1","Closed":"2"}. Hashtable order is
        /// unspecified, so for duplicate texts which index survives is not fixed.
        /// </summary>
        public Hashtable GetLookupValues(Constants.eLookupId lookupid, bool Index_Value_Map)
        {
            Hashtable _map = new Hashtable();
            try
            {
                int id = (int)lookupid;
                string lookups = _SOBridgeHelper.GetLookup(id.ToString());
                _map = LoadMap(lookups);
                if (!Index_Value_Map)
                {
                    Hashtable _map2 = new Hashtable();
                    foreach (object akey in _map.Keys)
                    {
                        string value = (string)_map[akey];
                        if (!string.IsNullOrEmpty(value) && !_map2.ContainsKey(value))
                            _map2.Add(value, (string)akey);
                    }
                    _map.Clear();
                    _map = _map2;
                }

            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _map;
        }

        /// <summary>
        /// Same as GetLookupValues, but asks the helper only for entries related to the given
        /// parent index.
        /// </summary>
        public Hashtable GetLookupRelationValues(Constants.eLookupId lookupid, int nParentIndex, bool Index_Value_Map)
        {
            Hashtable _map = new Hashtable();
            try
            {
                int id = (int)lookupid;
                string lookups = _SOBridgeHelper.GetLookupRelation(id.ToString(), nParentIndex.ToString());
                _map = LoadMap(lookups);
                if (!Index_Value_Map)
                {
                    Hashtable _map2 = new Hashtable();
                    foreach (object akey in _map.Keys)
                    {
                        string value = (string)_map[akey];
                        if (!string.IsNullOrEmpty(value) && !_map2.ContainsKey(value))
                            _map2.Add(value, (string)akey);
                    }
                    _map.Clear();
                    _map = _map2;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _map;
        }

        /// <summary>
        /// Parses each lookup element with the LOOKUP_SEARCH_ALL template. Each record's Id becomes
        /// the key and its first value becomes the text, and a later record with the same key
        /// replaces the earlier one. A lookup element is skipped when its id attribute is already a
        /// key in the map. Invalid XML returns whatever was gathered before the failure.
        /// </summary>
        private Hashtable LoadMap(string lookups)
        {
            Hashtable _map = new Hashtable();
            try
            {
                System.Xml.XmlDocument doc = new XmlDocument();
                doc.LoadXml(lookups);
                XmlNodeList lookupList = doc.GetElementsByTagName("lookup");
                foreach (XmlNode lookup in lookupList)
                {
                    string xid = SmartUtil.GetAttributeValue(lookup, "id");
                    if (!_map.ContainsKey(xid))
                    {
                        SmartObjectArray container = ParseResponse2(lookup.OuterXml, ConfigManager.Instance.GetResponseTemplate("LOOKUP_SEARCH_ALL"));
                        if (!SmartObjectArray.IsNullOrEmpty(container))
                        {
                            for (int index = 0; index < container.Count; index++)
                            {
                                string lookupkey = container.GetAt(index).Id;
                                string lookupValue = container.GetAt(index).GetAttrValue(0);
                                if (_map.ContainsKey(lookupkey))
                                    _map.Remove(lookupkey);
                                _map.Add(lookupkey, lookupValue);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _map;
        }

        #endregion

        /// <summary>
        /// The profile key is "UserProfile." + office + "." + user, for example "UserProfile.3.12".
        /// Returns null only when an exception occurs before parsing; an empty response gives an
        /// empty array.
        /// </summary>
        public SmartObjectArray GetSOUserProfile()
        {
            SmartObjectArray oContainer = null;
            try
            {
                
                string RequestXmlId = SIRequestXMLIds.UserProfileSearch;
                ResponseTemplate ResTemplate = ConfigManager.Instance.GetResponseTemplate("USERPROFILE_SEARCH");
                
                XmlNode oNode = LoadXMLTemplate(RequestXmlId);
                string sSearchProfileid = "UserProfile." + _SOBridgeHelper.OfficeID + "." + SOUserIdInt.ToString();
                this.SetNodeValue(oNode, UserProfileSearch.Id, sSearchProfileid);
                string reponseXML = SendRequestXML(oNode.OuterXml);
                oContainer = ParseResponse2(reponseXML, ResTemplate);
              
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return oContainer;
        }

        /// <summary>
        /// Searches EZMail by id and returns the UniqueID value of the first record. An empty id,
        /// no match or a failure gives an empty string.
        /// </summary>
        public string GetUniqueIdForMail(string ezmailId)
        {
            string retval = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(ezmailId))
                    return retval;

                SmartObjectArray oContainer = null;
                XmlNode oNode = LoadXMLTemplate(SIRequestXMLIds.EZMailSearch);
                SetNodeValue(oNode, EZMailSearch.EzmailId, ezmailId);
                string reponseXML = SendRequestXML(oNode.OuterXml);
                oContainer = ParseResponse2(reponseXML, ConfigManager.Instance.GetResponseTemplate("EZMAIL_SEARCH"));
                if (!SmartObjectArray.IsNullOrEmpty(oContainer))
                {
                    retval = oContainer.GetAt(0).GetAttrValue(EzMailXmlNodes.UniqueID);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return retval;

        }

        public bool GetUserLicenses(string licenseId)
        {
            return _SOBridgeHelper.HasUserLicense(licenseId);
        }

        /// <summary>
        /// Writes only the first node matching the XPath, relative to the given node. Setting
        /// InnerText replaces its children with escaped text. No match leaves the template
        /// unchanged without any error.
        /// </summary>
        public void SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
        {
            XmlNodeList nodelist = oXMLNode.SelectNodes(XPath);
            if ((nodelist != null) && (nodelist.Count > 0))
            {
                XmlNode outernode = nodelist.Item(0);
                outernode.InnerText = Value;
            }
        }

        /// <summary>
        /// Parses the whole request resource on every call, so each caller gets a node from a fresh
        /// document and can edit it without affecting other callers. Returns the first child of the
        /// first match, or null when nothing matches or the resource fails to parse; callers then
        /// fail inside their own try blocks.
        /// </summary>
        public XmlNode LoadXMLTemplate(string RequestXmlId)
        {
            XmlNode oNode = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(SmartPostResource.SIRequests);
                XmlNodeList nodelist = doc.SelectNodes(RequestXmlId);
                if (nodelist.Count > 0)
                {
                    XmlNode outernode = nodelist.Item(0);
                    oNode = outernode.ChildNodes.Item(0);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return oNode;
        }

        /// <summary>
        /// Inserts a folder for the selected office and user and returns the Id of the first record
        /// in the response. This Id may be a dotted key, which GetFolderID trims. Returns empty on
        /// failure.
        /// </summary>
        private string CreateSmartMailFolder()
        {
            string MailFolderId = string.Empty;
            try
            {
                XmlNode oNode = LoadXMLTemplate(SIRequestXMLIds.EZMailFolderInsert);
                this.SetNodeValue(oNode, EZMailFolderInsert.OfficeId, this.SelectedOfficeID);
                this.SetNodeValue(oNode, EZMailFolderInsert.UserId, this.SelectedUserID);
                string XmlResponse = this.SendRequestXML(oNode.OuterXml);
                SmartObjectArray Response = this.ParseResponse2(XmlResponse, ConfigManager.Instance.GetResponseTemplate("EZMAILFOLDER_INSERT"));
                if (!SmartObjectArray.IsNullOrEmpty(Response))
                {
                    SmartObject FolderInsertSmartObject = Response.GetAt(0);
                    MailFolderId = FolderInsertSmartObject.Id;
                }

            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return MailFolderId;
        }
        /// <summary>
        /// Returns the cached folder id, or searches for the folder named "SmartLink" that belongs
        /// to the selected office and user. It creates that folder when the search finds nothing or
        /// no record matches both ids. The result is cached until ResetSOInfo. On an exception the
        /// current cached value, possibly empty, is returned.
        /// </summary>
        public string GetFolderID()
        {
            try
            {                
                if (!string.IsNullOrEmpty(m_SOSmartMailFolderID))
                        return m_SOSmartMailFolderID;

                XmlNode oSmartMailContElems = LoadXMLTemplate(Constants.SIRequestXMLIds.EZMailFolderSearch);
                string exprFolder = this.GetSIExpr("OfficeID", this.SelectedOfficeID, "eq");
                exprFolder += this.GetSIAnd();
                exprFolder += this.GetSIExpr("UserID", this.SelectedUserID, "eq");
                exprFolder += this.GetSIAnd();
                exprFolder += this.GetSIExpr("Name", "SmartLink", "eq");
                XmlNode oExprNode = oSmartMailContElems.SelectSingleNode(Constants.EZMailFolderSearch.SearchCondition);
                // Replaces the template's search condition with three expr elements joined by and
                // tokens: office equals the selected office, user equals the selected user, name
                // equals SmartLink.
                oExprNode.InnerXml = exprFolder;
                string xmlResponse = this.SendRequestXML(oSmartMailContElems.OuterXml);
                SmartObjectArray resObjects = this.ParseResponse2(xmlResponse, ConfigManager.Instance.GetResponseTemplate("EZMAILFOLDER_SEARCH"));

                if (resObjects.Count == 0)
                {
                    string FolderResponseID = this.CreateSmartMailFolder();
                    // Keeps only the part SmartUtil.GetLastText extracts with "." as separator
                    // from the returned Id.
                    m_SOSmartMailFolderID = SmartUtil.GetLastText(FolderResponseID, ".");
                }
                else
                {
                    for (int j = 0; j < resObjects.Count; j++)
                    {
                        SmartObject _obj = resObjects.GetAt(j);
                        string officeId = _obj.GetAttrValue(Constants.XMLTags.OfficeID);
                        string userId = _obj.GetAttrValue(Constants.XMLTags.UserID);
                        // Exact ordinal comparison. The search already filters on these values, so
                        // this guards against records from another office or user.
                        if ((officeId == this.SelectedOfficeID) && (userId == this.SelectedUserID))
                        {
                            m_SOSmartMailFolderID = _obj.GetAttrValue(Constants.XMLTags.FolderID);
                            break;
                        }
                    }
                }
                // Covers both a creation that returned nothing and a result list where no record
                // matched. The second create attempt happens only in those cases.
                if (string.IsNullOrEmpty(m_SOSmartMailFolderID))
                {
                    string id = CreateSmartMailFolder();
                    m_SOSmartMailFolderID = SmartUtil.GetLastText(id, ".");
                }
            }
            catch (Exception )
            {

            }
            return m_SOSmartMailFolderID;
        }

        /// <summary>
        /// Priority is the cached value, then the helper's current contact, then the argument. The
        /// argument is used only when both others are empty, and an empty argument returns without
        /// touching the cache.
        /// </summary>
        public void SetCurrentContact(string currentcontact)
        {
            try
            {
                SmartUtil.LogMessage("SetCurrentContact called with value: " + currentcontact);
                if (string.IsNullOrEmpty(currentcontact))
                    return;
                if (string.IsNullOrEmpty(_CurrentContact))
                    _CurrentContact = _SOBridgeHelper.GetCurrentContactId();
                if (string.IsNullOrEmpty(_CurrentContact))
                    _CurrentContact = currentcontact;
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Same order as SetCurrentContact: cache, then helper, then argument.
        /// </summary>
        public void SetCurrentContext(string currentcontext)
        {
            try
            {
                SmartUtil.LogMessage("SetCurrentContext called with value: " + currentcontext);
                if (string.IsNullOrEmpty(currentcontext))
                    return;
                if (string.IsNullOrEmpty(_CurrentContext))
                    _CurrentContext = _SOBridgeHelper.GetCurrentContextId();
                if (string.IsNullOrEmpty(_CurrentContext))
                    _CurrentContext = currentcontext;
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Asks the helper lazily. An empty answer is not cached, so the next call asks again.
        /// </summary>
        public string GetSOCurContactId()
        {
            if (string.IsNullOrEmpty(_CurrentContact))
                _CurrentContact = _SOBridgeHelper.GetCurrentContactId();
            return _CurrentContact;
        }

        public string GetSOCurContextId()
        {
            if (string.IsNullOrEmpty(_CurrentContext))
                _CurrentContext = _SOBridgeHelper.GetCurrentContextId();
            return _CurrentContext;
        }
        public bool GetUserRole(string RoleID)
        {
            return _SOBridgeHelper.HasUserRole(RoleID);
        }

        /// <summary>
        /// Puts the load flag, cached folder id, catalog flags, error fields and size limits back
        /// to their defaults, so the next LoadSmartOfficeInfo starts from a clean state.
        /// </summary>
        private void ResetSOInfo()
        {
            m_bSOInfoLoaded = false;
            m_SOSmartMailFolderID= string.Empty;
            m_HasLinkOfficeIDCol = false;
            m_HasOfficeIDCol = false;
            m_HasEzMailSizeCol = false;
            m_HasEzMailAttachSizeCol = false;
            m_HasContactProductProp = false;
            m_HasNewSchema = false;
            _HasParentLinkTable = false;

            m_LastErrorCode = string.Empty;
            m_LastErrorText = string.Empty;
            m_UploadFileSize = Attributes.CONFIG_NODE_FILESIZE_DEF;

            m_AttachmentIgnoreSize = 0;
            
            
        }

        /// <summary>
        /// Order matters: the helper's LoadSOInfo runs first because the config and catalog reads
        /// that follow depend on it. Each parser catches its own errors, so one bad block does not
        /// stop the others. The advice and license requests run last, so afterwards the error
        /// fields describe the license check. Returns true only when every step was reached.
        /// </summary>
        public bool LoadSmartOfficeInfo()
        {
            try
            {                
                _SOBridgeHelper.LoadSOInfo();
                ParseConfigInfo(_SOBridgeHelper.GetSOConfigInfo(Attributes.CONFIG_NODE_FILEUPLOAD));
                ParseConfigInfo2(_SOBridgeHelper.GetSOConfigInfo(Attributes.CONFIG_NODE_SMARTMAIL));
                LoadSmartBinderTags(_SOBridgeHelper.GetSOConfigInfo(Attributes.CONFIG_NODE_SMARTBINDER));
                LoadInValidFilesList(_SOBridgeHelper.GetSOConfigInfo(Attributes.CONFIG_NODE_BLOCKEDFILEEXTENSIONS));
                string imageCatalog = _SOBridgeHelper.GetCatalog(CatalogSearch.CatalogImage);
                // Each catalog is parsed into column flags first and then cached raw for
                // IsColumnExposed; an empty catalog is not cached.
                ParseImageCatalog(ParseResponse2(imageCatalog, ConfigManager.Instance.GetResponseTemplate(SIRequestXMLIds.CatalogImage)));
                if(!string.IsNullOrEmpty(imageCatalog))
                    _CatalogMap[CatalogSearch.CatalogImage] = imageCatalog;
                string resEZMailCatalog = _SOBridgeHelper.GetCatalog(CatalogSearch.CatalogEZMail);
                ParseEZMailCatalog(ParseResponse2(resEZMailCatalog, ConfigManager.Instance.GetResponseTemplate(SIRequestXMLIds.CatalogEZMail)));
                if(!string.IsNullOrEmpty(resEZMailCatalog))
                    _CatalogMap[CatalogSearch.CatalogEZMail] = resEZMailCatalog;
                string resEZMailAttachCatalog = _SOBridgeHelper.GetCatalog(CatalogSearch.CatalogEZMailAttachment);
                ParseEZMailAttachCatalog(ParseResponse2(resEZMailAttachCatalog, ConfigManager.Instance.GetResponseTemplate(SIRequestXMLIds.CatalogEZMailAttachment)));
                if (!string.IsNullOrEmpty(resEZMailAttachCatalog))
                    _CatalogMap[CatalogSearch.CatalogEZMailAttachment] = resEZMailAttachCatalog;

                GetDolAdviceConfigInfo();

                CheckDolLicense();
                  
                m_bSOInfoLoaded = true;
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return m_bSOInfoLoaded;
        }

        /// <summary>
        /// Looks up an image by id. If the image has no embedded data, its URL is returned.
        /// Otherwise the base64 data is decoded and written to a temp file, and it is unzipped
        /// first when IsCompressed is "1"; the file's path is returned. An id rejected by
        /// ValidateId, no match or a failure gives an empty string.
        /// </summary>
        public string GetAttachment(string imageid)
        {
            string AttachmentLocation = string.Empty;
            try
            {
                if (!SmartUtil.ValidateId(imageid))
                    return string.Empty;

                XmlNode imageNode = LoadXMLTemplate(Constants.SIRequestXMLIds.ImageSearch);
                SetNodeValue(imageNode, Image.ImageId, imageid);
                string ReponseXml = SendRequestXML(imageNode.OuterXml);
                SmartObjectArray resObjects = ParseResponse2(ReponseXml, ConfigManager.Instance.GetResponseTemplate("IMAGE_SEARCH"));

                if (!SmartObjectArray.IsNullOrEmpty(resObjects))
                {
                    SmartObject ImageObject = resObjects.GetAt(0);
                    string IsCompressed = ImageObject.GetAttrValue(Attributes.IMAGE_ISCOMPRESSED);
                    string MimeType = ImageObject.GetAttrValue(Attributes.IMAGE_MIMETYPE);
                    string ImageData = ImageObject.GetAttrValue(Attributes.IMAGE_IMAGEDATA);
                    string URL = ImageObject.GetAttrValue(Attributes.IMAGE_URL);
                    string Description = ImageObject.GetAttrValue(Attributes.IMAGE_DESCRIPTION);
                    if (string.IsNullOrEmpty(ImageData))
                        AttachmentLocation = URL;
                    else
                    {
                        string documentname = GetFileName(URL, MimeType, Description);
                        byte[] data = Convert.FromBase64String(ImageData);
                        AttachmentLocation = GetFileFromBytes(ref data, documentname, IsCompressed.Equals("1"));
                    }

                }

            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return AttachmentLocation;
        }

        /// <summary>
        /// With a URL, the name is the URL's final path part as FileInfo sees it. Otherwise it is
        /// the description, or a generated unique number, plus "." plus the extension the registry
        /// maps to the MIME type, then made file-name-safe. For example, description "scan" with an
        /// extension of "png" gives "scan.png".
        /// </summary>
        private string GetFileName(string URL, string MIMEType, string Description)
        {
            string documentname = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(URL))
                {
                    FileInfo fi = new FileInfo(URL);
                    documentname = fi.Name;
                }
                else
                {
                    if (string.IsNullOrEmpty(Description))
                        Description = SmartOfficeClientLib.Util.GetUniqueNo();
                    string fileextn = SmartOfficeClientLib.Registry.GetExtnByMIMEType(MIMEType);
                    documentname = Description + "." + fileextn;
                    SmartUtil.MakeValidFileName(ref documentname);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return documentname;
        }

        /// <summary>
        /// Writes the data to temp\&lt;5-char unique&gt;\&lt;documentname&gt;. Zipped data is first
        /// written to temp\Image_&lt;unique&gt;.zip and unzipped, and the first top-level extracted
        /// file is moved to that path under the given name. The zip and the extract folder are then
        /// removed. Returns the stored path, or empty on any failure, including an archive with no
        /// files.
        /// </summary>
        private string GetFileFromBytes(ref byte[] data, string documentname, bool zip)
        {
            string returnString = string.Empty;
            try
            {
                string temploc = SmartUtil.GetTempFolder();
                string uniquefoldername = SmartOfficeClientLib.Util.GetUniqueString(5);
                string storagefilename = temploc + "\\" + uniquefoldername + "\\" + documentname;
                string zipfilename = temploc + "\\Image_" + uniquefoldername + ".zip";
                if (!Directory.Exists(temploc + "\\" + uniquefoldername))
                    Directory.CreateDirectory(temploc + "\\" + uniquefoldername);
                // Any existing file at the target path is deleted first, so OpenOrCreate below
                // always starts from an empty file.
                FileInfo fi = new FileInfo(zip ? zipfilename : storagefilename);
                if (fi.Exists)
                    fi.Delete();
                FileStream fs = new FileStream(zip ? zipfilename : storagefilename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Write(data, 0, data.Length);
                // The stream has to be closed before unzipping so the archive is complete on disk
                // and not held open.
                fs.Close();
                if (zip)
                {
                    ZipHelper oZipHelper = new ZipHelper();
                    string unzipfoldername = oZipHelper.UnZip(zipfilename);
                    string[] files = Directory.GetFiles(unzipfoldername, "*", SearchOption.TopDirectoryOnly);
                    {
                        fi = new FileInfo(files[0]);
                        fi.CopyTo(storagefilename);
                        fi.Delete();
                    }
                    FileInfo zippedfile = new FileInfo(zipfilename);
                    if (zippedfile.Exists)
                        zippedfile.Delete();
                    DirectoryInfo di = new DirectoryInfo(unzipfoldername);
                    di.Delete(true);
                }
                returnString = storagefilename;
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return returnString;
        }

        /// <summary>
        /// Takes the text of the first file-size element as the upload limit. A missing element or
        /// non-numeric text throws; this is logged and the previous limit is kept.
        /// </summary>
        private void ParseConfigInfo(string nodeconfig)
        {
            try
            {
                if (!string.IsNullOrEmpty(nodeconfig))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(nodeconfig);
                    XmlNodeList filesize = doc.GetElementsByTagName(Attributes.CONFIG_NODE_FILESIZE);
                    XmlNode node = filesize[0];
                    string UploadFileConfigSize = node.InnerText;
                    if (!string.IsNullOrEmpty(UploadFileConfigSize))
                    this.m_UploadFileSize = Convert.ToInt32(UploadFileConfigSize);                    
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Reads four optional nodes. The product and private-checkbox nodes must hold integers,
        /// where 0 means false and any other integer true, for example "2" gives true. The other
        /// two go through Converter.ToBool and SmartUtil.ToInt. Everything runs in one try block,
        /// so a non-integer value stops the remaining nodes from being read.
        /// </summary>
        private void ParseConfigInfo2(string nodeconfig)
        {
            try
            {
                if (!string.IsNullOrEmpty(nodeconfig))
                {

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(nodeconfig);
                    XmlNodeList HasProduct = doc.GetElementsByTagName(Attributes.CONFIG_NODE_HASPRODUCT);
                    if (HasProduct.Count > 0)
                    {
                        XmlNode node = HasProduct[0];
                        string strHasProduct = node.InnerText;
                        if (!string.IsNullOrEmpty(strHasProduct))
                            this.m_HasContactProductProp = Convert.ToBoolean(Convert.ToInt32(strHasProduct));
                    }
                    XmlNodeList private_checkbox = doc.GetElementsByTagName(Attributes.CONFIG_NODE_SHOWPRIVATECHECKBOX);
                    if (private_checkbox.Count > 0)
                    {
                        XmlNode node = private_checkbox[0];
                        string str = node.InnerText;
                        if (!string.IsNullOrEmpty(str))
                            this._ShowPrivateCheckbox = Convert.ToBoolean(Convert.ToInt32(str));
                    }

                    XmlNodeList DisableCret = doc.GetElementsByTagName(Attributes.CONFIG_NODE_DISABLECONTACTCREATION);
                    if (DisableCret.Count > 0)
                    {
                        string str = DisableCret[0].InnerText;
                        _DisableContactCreation = Converter.ToBool(str);
                    }

                    XmlNodeList AttachmentIgnoreSize = doc.GetElementsByTagName(Attributes.CONFIG_NODE_ATTACHMENT_IGNORE_SIZE);
                    if (AttachmentIgnoreSize.Count > 0)
                    {
                        string str = AttachmentIgnoreSize[0].InnerText;
                        this.m_AttachmentIgnoreSize = SmartUtil.ToInt(str);    
                    }
                        
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Sets the new-schema flag from the smart-binder config. It stays at its previous value
        /// when the config is empty.
        /// </summary>
        private void LoadSmartBinderTags(string nodeconfig)
        {
            try
            {
                if (!string.IsNullOrEmpty(nodeconfig))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(nodeconfig);
                    string str = SmartUtil.GetNodeValue(ref doc, Attributes.CONFIG_NODE_NEWSCHEMA);
                    this.m_HasNewSchema = Converter.ToBool(str);                    
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// The list is reset to empty before parsing, so after this call it is never null. The node
        /// name is the config constant with a fixed literal prefix. Spaces are removed and the
        /// value is split on commas, so "exe, bat,," gives "exe", "bat", "", "".
        /// </summary>
        private void LoadInValidFilesList(string nodeconfig)
        {
            try
            {
                m_lstBlockedFilesExt = new List<string>();
                if (!string.IsNullOrEmpty(nodeconfig))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(nodeconfig);
                    string str = SmartUtil.GetNodeValue(ref doc, "devcpp." + Attributes.CONFIG_NODE_BLOCKEDFILEEXTENSIONS);

                    if (!string.IsNullOrEmpty(str))
                    {
                        str = str.Replace(" ", string.Empty);
                        this.m_lstBlockedFilesExt = str.Split(',').ToList();
                    }
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Each catalog record's Id is a property name, so a non-null GetById means the column
        /// exists on the server. An empty catalog leaves all four flags at their previous values.
        /// </summary>
        private void ParseImageCatalog(SmartObjectArray oCatalogImageArray)
        {
            try
            {
                if (!SmartObjectArray.IsNullOrEmpty(oCatalogImageArray))
                {
                    SmartObject _object = oCatalogImageArray.GetById(Image.LinkOfficeID);
                    this.m_HasLinkOfficeIDCol = (_object != null);
                    _object = oCatalogImageArray.GetById(Image.OfficeID);
                    this.m_HasOfficeIDCol = (_object != null);
                    _object = oCatalogImageArray.GetById(Image.ImageSize);
                    this.m_HasImageSizeCol = (_object != null);
                    _object = oCatalogImageArray.GetById(Image.ParentLinkTable);
                    this._HasParentLinkTable = (_object != null);                    
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Sets only the EZMail-size flag, from the EZMail catalog.
        /// </summary>
        private void ParseEZMailCatalog(SmartObjectArray oCatalogEZmailArray)
        {
            try
            {
                if (!SmartObjectArray.IsNullOrEmpty(oCatalogEZmailArray))
                {
                    SmartObject _object = oCatalogEZmailArray.GetById(EzMailXmlNodes.EZMailSize);
                    this.m_HasEzMailSizeCol = (_object != null);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Sets only the attachment-size flag, from the EZMail-attachment catalog.
        /// </summary>
        private void ParseEZMailAttachCatalog(SmartObjectArray oCatalogEZMailAttachArray)
        {
            try
            {
                if (!SmartObjectArray.IsNullOrEmpty(oCatalogEZMailAttachArray))
                {
                    SmartObject _object = oCatalogEZMailAttachArray.GetById(EzMailAttacXmlNodes.EZMailAttachSize);
                    this.m_HasEzMailAttachSizeCol = (_object != null);
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        /// <summary>
        /// Fetches the contact catalog and sets the product flag when any record's Id equals the
        /// product property. It only ever sets the flag to true.
        /// </summary>
        private void ParseContactSubObjectNames()
        {
            try
            {
                string contactCatalog = _SOBridgeHelper.GetCatalog(CatalogSearch.CatalogContact);
                SmartObjectArray container = ParseResponse2(contactCatalog, ConfigManager.Instance.GetResponseTemplate(SIRequestXMLIds.CatalogContact));
                if (!SmartObjectArray.IsNullOrEmpty(container))
                {
                    for (int count = container.Count, i = 0; i < count; i++)
                    {
                        SmartObject _object = container.GetAt(i);
                        if (_object.Id.Equals(SearchContacts.Product))
                        {
                            this.m_HasContactProductProp = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }
        /// <summary>
        /// Flushes buffered log entries first so the zip includes them, then passes the fixed name
        /// argument to MakeZip and returns the path it gives back. Returns empty on failure.
        /// </summary>
        public string GetZipLogFilePath()
        {
            string returnValue = string.Empty;
            try
            {
                SmartUtil.LogFlush();
                returnValue = SmartLog.MakeZip("ecpdemo1"); 
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return returnValue;
        }
        #region "XML Parser"

        /// <summary>
        /// Parses one nested element's markup with the template named by the column's ResponseId.
        /// That template's rootpath is matched with the element as the document root. Returns null
        /// if the template lookup throws.
        /// </summary>
        private SmartObjectArray ParseChilds(string ResponseXml, ref ResponseColumn oColumn)
        {
            SmartObjectArray oObjectArray = null;
            try
            {                
                oObjectArray = ParseResponse3(ResponseXml, ConfigManager.Instance.GetResponseTemplate(oColumn.ResponseId));                
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return oObjectArray;
        }

        /// <summary>
        /// Single-level variant of ParseResponse2 without TypeObjs recursion. Records are still
        /// filtered by recordnode when it is set, and an xattr-only column reads the record's own
        /// attribute because element stays null.
        /// </summary>
        private SmartObjectArray ParseResponse(string ResponseXml, ResponseTemplate ResTemplate)
        {
            SmartObjectArray _array = new SmartObjectArray();
            _array.Name = ResTemplate.containerpath;
            if (string.IsNullOrEmpty(ResponseXml) || ResTemplate == null)
                return _array;
            try
            {              
                XDocument doc = XDocument.Parse(ResponseXml);
                XElement searchnode = doc.Root.XPathSelectElement("/" + Instance.GetContainerXPath(ResTemplate.rootpath, ResTemplate.containerpath));
                if (searchnode == null) 
                    return _array;
                // Casting to string takes the container's text content, not its markup, so this
                // path expects the container to hold escaped XML as text. An empty container
                // throws at First(), and the exception is logged.
                XDocument _node = XDocument.Parse((string)searchnode);                
                XElement child0 = _node.Descendants().First();                
                IEnumerable<XElement> Records;
                if (!string.IsNullOrEmpty(ResTemplate.recordnode))
                {
                    Records = child0.Elements(ResTemplate.recordnode);
                    if (Records == null)
                        return _array;
                }
                else
                {
                    Records = child0.Elements();
                    if (Records == null)
                        return _array;
                }
                int index = 0;
                int rcount = Records.Count();
                foreach (XElement Record in Records)
                {                    
                    SmartObject _obj = new SmartObject();
                    XPathNavigator navigator = Record.CreateNavigator();
                    XPathNodeIterator it = navigator.Select(ResTemplate.idpath);
                    it.MoveNext();
                    if (it.Count > 0)
                        _obj.Id = it.Current.Value;
                    int totalcols = ResTemplate.ColumnCount;
                    for (int i = 0; i < totalcols; i++)
                    {
                        ResponseColumn Column = ResTemplate[i];
                        string value=string.Empty;
                        string SIColumn=string.Empty;
                        if (string.IsNullOrEmpty(Column.xpath) && string.IsNullOrEmpty(Column.xattr))
                        {
                            value = (string)Record;
                            SIColumn = Column.sicolumn+index.ToString();
                        }
                        else
                        {
                            XElement element = null;
                            XAttribute _XAttribute = null;
                            if(!string.IsNullOrEmpty(Column.xpath))
                                element = Record.XPathSelectElement(Column.xpath);
                            if (!string.IsNullOrEmpty(Column.xattr))
                            {
                                if (element != null)
                                    _XAttribute = element.Attribute(Column.xattr);
                                else
                                    _XAttribute = Record.Attribute(Column.xattr);
                            }
                            SIColumn = Column.sicolumn;                            

                            if (_XAttribute != null)
                                value = _XAttribute.Value;
                            else
                                value = (element == null) ? string.Empty : element.Value;
                        }
                        _obj.SetAttrValue(SIColumn, value);
                    }
                    _array.Add(_obj);
                    index++;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _array;
        }
        /// <summary>
        /// Sends through the helper and validates the reply, so the error fields are refreshed by
        /// each successful send. A transport exception is logged and gives an empty string.
        /// </summary>
        private string SendFile(string RequestXml)
        {
            string ReponseXml = string.Empty;
            try
            {


                ReponseXml = _SOBridgeHelper.SendFile(RequestXml);                
                ValidateResponse(ReponseXml);
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
                ReponseXml = string.Empty;
            }
            return ReponseXml;
        }

        #endregion
        #region "Process SO8.0"
        /// <summary>
        /// Pass-through that returns the raw config XML for the named node.
        /// </summary>
        public string GetSOConfigInfo(string nodename)
        { 
            return _SOBridgeHelper.GetSOConfigInfo(nodename);    
        }

        /// <summary>
        /// Reads the version node from the version-info config once and caches it. An empty result
        /// is not cached, so a later call tries again. A missing or invalid config is logged and
        /// returns the current cached value.
        /// </summary>
        public string GetSOVersion()
        {
            try
            {
                if (string.IsNullOrEmpty(_SOVersion))
                {
                    string nodeconfig = _SOBridgeHelper.GetSOConfigInfo(Attributes.CONFIG_NODE_SOCONFIG_VERSIONINFO);                    
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(nodeconfig);                    
                    XmlNodeList nodeList = doc.GetElementsByTagName(Attributes.CONFIG_NODE_SMARTOFFICEVERSION);
                    if(nodeList != null && nodeList.Count > 0)
                        _SOVersion = nodeList[0].InnerText;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _SOVersion;
        }
        #endregion
        #region "PCM Setup"       
        /// <summary>
        /// Asks whether posting mail is enabled in the setup for the selected office. The answer is
        /// the PostEmail node under response/search/PCMSetup, read with Converter.ToBool. An empty
        /// or unparsable response, or a missing node, gives false.
        /// </summary>
        public bool GetPCMSetupRight()
        {
            bool _retVal = false;
            try
            {
                XmlNode oNode = LoadXMLTemplate(Constants.SIRequestXMLIds.PCMSetupPostMail);
                this.SetNodeValue(oNode, Constants.PCMSetupPostMail.ExprOfficeId, this.SelectedOfficeID);
                string ResponseXml = this.SendRequestXML(oNode.OuterXml);
                XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(ResponseXml);
                XmlNode PostEmailNode = doc.SelectSingleNode("response/search/PCMSetup/PostEmail");
                if (PostEmailNode != null)
                    _retVal = Converter.ToBool(PostEmailNode.InnerText);
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _retVal;
        }
        /// <summary>
        /// The module enum's integer is passed as a decimal string; for example, a value of 5 is
        /// sent as "5". Any helper exception gives false.
        /// </summary>
        public bool HasAddRight(eSOModuleID SOModuleID)
        {
            bool _retVal = false;
            try
            {
                string sSOModuleID = Convert.ToString((int)SOModuleID);
                _retVal = _SOBridgeHelper.HasAddRight(sSOModuleID);
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _retVal;
        }

        /// <summary>
        /// Same conversion as HasAddRight, but for modify rights.
        /// </summary>
        public bool HasModifyRight(eSOModuleID SOModuleID)
        {
            bool _retVal = false;
            try
            {
                string sSOModuleID = Convert.ToString((int)SOModuleID);
                _retVal = _SOBridgeHelper.HasModifyRight(sSOModuleID);
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            return _retVal;
        }
        #endregion

        #region "Doladvice Configinfo"
        /// <summary>
        /// Sends the advice-configuration template unchanged and stops when the response carries an
        /// error. The GetConfiguration element's text holds XML fragments; wrapping them in a root
        /// element lets several top-level nodes parse as one document. A missing GetConfiguration
        /// element throws; this is logged and the settings stay unchanged.
        /// </summary>
        internal void GetDolAdviceConfigInfo()
        {
            try
            {
                XmlNode request = SIManager.Instance.LoadXMLTemplate(Constants.SIRequestXMLIds.DolAdviceConfigInfo);

                string responsexml = instance.SendRequestXML(request.OuterXml);

                if(!SIManager.Instance.IsResponseStatusOK)
                    return;

                XDocument doc = XDocument.Parse(responsexml);    

                string strconfigXmlInfo = doc.Descendants("GetConfiguration").FirstOrDefault().Value;

                doc = XDocument.Parse(string.Format("<root>{0}</root>", strconfigXmlInfo));

                _HideAdvicechkbox = Converter.ToBool(Xml.GetNodeValue(doc.Root, "doladvice.hideDolCheckbox"));
                _HideDolNotes = Converter.ToBool(Xml.GetNodeValue(doc.Root, "doladvice.hideDolNotes"));
                _ShowRecommendationInfo = Converter.ToBool(Xml.GetNodeValue(doc.Root, "doladvice.showRecommendationInfo"));
                _CorpName = Xml.GetNodeValue(doc.Root, "doladvice.CorpName");


                SmartUtil.LogMessage(string.Format("HideAdvicechkbox: {0}, HideDolNotes: {1}, ShowRecommendationInfo: {2}", _HideAdvicechkbox, _HideDolNotes, _ShowRecommendationInfo));
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }

        internal void CheckDolLicense()
        {
            try
            {
                string licenceId = "67";
                // The template is used as a format string, so it must contain a {0} placeholder
                // for the license id and no other braces.
                string reqDoc = string.Format(SIManager.Instance.LoadXMLTemplate(Constants.SIRequestXMLIds.DolAdviceLicense).OuterXml, licenceId);

                string responsexml = instance.SendRequestXML(reqDoc);

                if(!SIManager.Instance.IsResponseStatusOK)
                    return;


                XDocument doc = XDocument.Parse(responsexml);
                if (doc.Descendants("search").Any())
                {
                    // A search total above zero means the license is present. A missing total
                    // attribute throws; this is logged and the flag keeps its previous value.
                    int Count = Convert.ToInt32(doc.Descendants("search").FirstOrDefault().Attribute("total").Value);
                    _HasDolLicense = (Count > 0 ? true : false);
                    SmartUtil.LogMessage("Has Dol License " + _HasDolLicense.ToString());
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
        }
        #endregion

        /// <summary>
        /// Takes the catalog from the cache or fetches it, caching only non-empty documents. The
        /// column counts as exposed when any prop element's name attribute equals it exactly,
        /// case-sensitive. A prop without a name attribute throws; this is logged and false is
        /// returned.
        /// </summary>
        internal bool IsColumnExposed(string CatalogName, string Column)
        {
            bool Exposed = false;
            try
            {
                string CatalogDoc = string.Empty;
                if (_CatalogMap.ContainsKey(CatalogName))
                    CatalogDoc = _CatalogMap[CatalogName];
                else
                {
                    CatalogDoc = _SOBridgeHelper.GetCatalog(CatalogName);
                    if (!string.IsNullOrEmpty(CatalogDoc))
                        _CatalogMap.Add(CatalogName, CatalogDoc);
                }
                if (!string.IsNullOrEmpty(CatalogDoc))
                {
                    XDocument doc = XDocument.Parse(CatalogDoc);
                    IEnumerable<XElement> records = doc.Descendants("prop");
                    XElement ele = records.Where(x => x.Attribute("name").Value == Column).FirstOrDefault();
                    Exposed = (ele != null);
                }
            }
            catch(Exception exp)
            { 
                SmartUtil.LogException(exp);
            }
            return Exposed;
        }

        internal bool ChkSuperUser()
        {
            bool _retVal = false;
            try
            {
                // The user-type template is also a format string; its {0} is filled with the
                // helper's dotted user id.
                string userSearhXmlId = SIRequestXMLIds.UserType,
                    userSearchReq = string.Format(SIManager.Instance.LoadXMLTemplate(userSearhXmlId).OuterXml, SIManager.instance.SOUserIdStr);

                string responsexml = instance.SendRequestXML(userSearchReq);

                if (!SIManager.Instance.IsResponseStatusOK)
                    return false;

                XDocument doc = XDocument.Parse(responsexml);
                // The flags change only when a User element is present. A SuperUser element is
                // then required, while FullName and UserRole fall back to empty when absent.
                if (doc.Descendants("User").Any())
                {
                    _retVal = Converter.ToBool(doc.Descendants("SuperUser").FirstOrDefault().Value);
                    m_IsSuperUser = _retVal;
                    SmartUtil.LogMessage("IsSuperUser " + _retVal.ToString());

                    m_UserFullName = doc.Descendants("FullName").Any() ? doc.Descendants("FullName").First().Value : string.Empty;
                    m_UserRole = doc.Descendants("UserRole").Any() ? doc.Descendants("UserRole").First().Value : string.Empty;
                }
            }
            catch (Exception exp)
            {
                SmartUtil.LogException(exp);
            }
            
            // Returns the value found by this call; on failure it is false, while IsSuperUser
            // keeps its previous value.
            return _retVal;
        }
        #endregion
    }
}
