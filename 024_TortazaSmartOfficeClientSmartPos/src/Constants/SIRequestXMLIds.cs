namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// SIRequestXMLIds class holds the XML nodes of RevereseXML for SIRequest table the fields of all requests type.
    /// As and when a new request is introduced in SIRequests the Id needs to be stored here,Then the Id will be used by the SIRequestXmlHelper to construct
    /// the corresponding methods for access.Then new methods will be exposed for the designers to use.
    /// </summary>
    class SIRequestXMLIds
    {
        /// <summary>
        /// Represents top Parent XML node in the RequestXML.
        /// </summary>
        public static readonly string ParentNode = "SIRequests/SIRequest";
        /// <summary>
        /// Represents XML node of ContactsFromEMailId request type.
        /// </summary>
        public static readonly string ContactsFromEMailId = GetXPath("CONTACTSFROM_EMAILID");
        /// <summary>
        /// Represents XML node of IsPostImage request type.
        /// </summary>
        public static readonly string PostImage = GetXPath("POST_IMAGE");
        /// <summary>
        /// Represents XML node of Transaction request type which has multiple requests.
        /// </summary>
        public static readonly string Transaction = GetXPath("TRANSACTION");
        /// <summary>
        /// Represents XML node of UserSearch request type.
        /// </summary>
        public static readonly string UserSearch = GetXPath("USER_SEARCH");
        /// <summary>
        /// Represents XML node of WebaddressSearch request type.
        /// </summary>
        public static readonly string WebaddressSearch = GetXPath("WEBADDRESS_SEARCH");
        /// <summary>
        /// Represents XML node of SmartpadSearch request type.
        /// </summary>
        public static readonly string SmartpadSearch = GetXPath("SMARTPAD_SEARCH");
        /// <summary>
        /// Represents XML node of EZMailSearch request type.
        /// </summary>
        public static readonly string EZMailSearch = GetXPath("EZMAIL_SEARCH");
        /// <summary>
        /// Represents XML node of EZMailAttachSearch request type.
        /// </summary>
        public static readonly string EZMailAttachSearch = GetXPath("EZATTACHMENT_SEARCH");
        /// <summary>
        /// Represents XML node of EZMail POST request type.
        /// </summary>
        public static readonly string EZMail = GetXPath("EZMAIL");
        /// <summary>
        /// Represents XML node of EZAttachments POST request type.
        /// </summary>
        public static readonly string EZAttachments = GetXPath("EZATTACHMENTS");
        /// <summary>
        /// Represents XML node of EZAttachment POST request type.
        /// </summary>
        public static readonly string EZAttachment = GetXPath("EZATTACHMENT");
        /// <summary>
        /// Represents XML node of ContactSmartPad POST request type.
        /// </summary>
        public static readonly string ContactSmartPad = GetXPath("CONTACT_SMARTPAD");
        /// <summary>
        /// Represents XML node of ActivitySmartPad POST request type.
        /// </summary>
        public static readonly string ActivitySmartPad = GetXPath("ACTIVITY_SMARTPAD");
        /// <summary>
        /// Represents XML node of ContactSmartPadUnlinked POST request type.
        /// </summary>
        public static readonly string ContactSmartPadUnlinked = GetXPath("CONTACT_SMARTPAD_UNLINKED");
        /// <summary>
        /// Represents XML node of PCMSmartPad POST request type.
        /// </summary>
        public static readonly string PCMSmartPad = GetXPath("PCM_SMARTPAD");
        /// <summary>
        /// Represents XML node of InsertRequest request type.
        /// </summary>
        public static readonly string InsertRequest = GetXPath("INSERT_REQUEST");
        /// <summary>
        /// Represents XML node of SIRequest request type.
        /// </summary>
        public static readonly string SIRequest = GetXPath("SIREQUEST");
        /// <summary>
        /// Represents XML node of PolicySmartPad request type.
        /// </summary>
        public static readonly string PolicySmartPad = GetXPath("POLICY_SMARTPAD");
        /// <summary>
        /// Represents XML node of PCMSearch request type.
        /// </summary>
        public static readonly string PCMSearch = GetXPath("PCM_SEARCH");
        /// <summary>
        /// Search-by-contact variant of PCM search. The id string must match an SIRequest id
        /// exactly, as the XPath compares it literally.
        /// </summary>
        public static readonly string PCMSearchUsingContact = GetXPath("PCM_SEARCH_USING_CONTACT");
        /// <summary>
        /// Search-by-policy-number variant of PCM search. It resolves to a different SIRequest row
        /// than PCMSearch and PCMSearchUsingContact.
        /// </summary>
        public static readonly string PCMSearchUsingPNo = GetXPath("PCM_SEARCH_USING_PNO");
        /// <summary>
        /// Represents XML node of PolicySearch request type.
        /// </summary>
        public static readonly string PolicySearch = GetXPath("POLICY_SEARCH");
        /// <summary>
        /// Policy search keyed by policy number. Like every GetXPath field here, it depends on
        /// ParentNode already being set.
        /// </summary>
        public static readonly string PolicySearchUsingPNo = GetXPath("POLICY_SEARCH_USING_PNO");
        /// <summary>
        /// Policy search keyed by contact. Its id differs from PolicySearchUsingPNo only in the
        /// suffix, so keep the two distinct when editing.
        /// </summary>
        public static readonly string PolicySearchUsingContact = GetXPath("POLICY_SEARCH_USING_CONTACT");
        /// <summary>
        /// Represents XML node of InvestmentSearch request type.
        /// </summary>
        public static readonly string InvestmentSearch = GetXPath("INVESTMENT_SEARCH");
        /// <summary>
        /// Represents XML node of AcctMasterSearch request type.
        /// </summary>
        public static readonly string AcctMasterSearch = GetXPath("ACCTMASTER_SEARCH");
        /// <summary>
        /// Represents XML node of OpportunitySearch request type.
        /// </summary>
        public static readonly string OpportunitySearch = GetXPath("OPPORTUNITY_SEARCH");
        /// <summary>
        /// Represents XML node of OpportunitySearchById request type.
        /// </summary>
        public static readonly string OpportunitySearchById = GetXPath("OPPORTUNITY_SEARCH_BY_ID");
        /// <summary>
        /// Represents XML node of EZMailFolderInsert request type.
        /// </summary>
        public static readonly string EZMailFolderInsert = GetXPath("EZMAILFOLDER_INSERT");
        /// <summary>
        /// Represents XML node of EZMailFolderSearch request type.
        /// </summary>
        public static readonly string EZMailFolderSearch = GetXPath("EZMAILFOLDER_SEARCH");
        /// <summary>
        /// Represents XML node of OfficeDetailSearch request type.
        /// </summary>
        public static readonly string OfficeDetailSearch = GetXPath("OFFICE_DETAIL");
        /// <summary>
        /// Represents XML node of PolicySearchById request type.
        /// </summary>
        public static readonly string PolicySearchById = GetXPath("POLICYPCM_SEARCH_BY_ID");
        /// <summary>
        /// Represents XML node of KeyRelSearch request type.
        /// </summary>
        public static readonly string KeyRelSearchIndv = GetXPath("KEYRELSEARCH_INDV");
        /// <summary>
        /// Represents XML node of KeyRelSearchCoprorate request type.
        /// </summary>
        public static readonly string KeyRelSearchBusiness = GetXPath("KEYRELSEARCH_BUSINESS");
        /// <summary>
        /// Represents XML node of SearchContacts request type.
        /// </summary>
        public static readonly string SearchContacts = GetXPath("SEARCHCONTACTS");
        /// <summary>
        /// Represents XML node of ImageInsert request type.
        /// </summary>
        public static readonly string ImageInsert = GetXPath("IMAGE_INSERT");
        /// <summary>
        /// Represents XML node of ImageSearch request type.
        /// </summary>
        public static readonly string ImageSearch = GetXPath("IMAGE_SEARCH");
        /// <summary>
        /// Represents XML node of ImageAttach request type.
        /// </summary>
        public static readonly string ImageAttach = GetXPath("IMAGE_ATTACH");
        /// <summary>
        /// Represents XML node of ImageAttachUnlinked request type.
        /// </summary>
        public static readonly string ImageAttachUnlinked = GetXPath("IMAGE_ATTACH_UNLINKED");
        /// <summary>
        /// Represents XML node of LookupSearch request type.
        /// </summary>
        public static readonly string LookupSearch = GetXPath("LOOKUP_SEARCH");
        /// <summary>
        /// Unfiltered lookup request. It sits beside LookupSearch but selects a separate SIRequest
        /// entry.
        /// </summary>
        public static readonly string LookupSearchAll = GetXPath("LOOKUP_SEARCH_ALL");
        /// <summary>
        /// Represents XML node of LicenseSearch request type.
        /// </summary>
        public static readonly string LicenseSearch = GetXPath("LICENSE_SEARCH");
        /// <summary>
        /// Represents XML node of ActivityInsert request type.
        /// </summary>
        public static readonly string ActivityInsert = GetXPath("ACTIVITY_INSERT");
        /// <summary>
        /// Represents XML node of ActivityContactInsert request type.
        /// </summary>
        public static readonly string ActivityContactInsert = GetXPath("ACTIVITY_CONTACT_INSERT");
        /// <summary>
        /// Represents XML node of ActivityImageInsert request type.
        /// </summary>
        public static readonly string ActivityImageInsert = GetXPath("ACTIVITY_IMAGE_INSERT");
        /// <summary>
        /// Represents XML node of ActivitySearch request type.
        /// </summary>
        public static readonly string ActivitySearch = GetXPath("ACTIVITY_SEARCH");
        /// <summary>
        /// Represents XML node of UserProfileSearch request type.
        /// </summary>
        public static readonly string UserProfileSearch = GetXPath("USERPROFILE_SEARCH");
        /// <summary>
        /// Represents XML node of ChangeMgmt request type.
        /// </summary>
        public static readonly string ChangeMgmtSearch = GetXPath("CHANGEMGMT_SEARCH");
        /// <summary>
        /// SmartPad post request for change management, the counterpart of ChangeMgmtSearch.
        /// </summary>
        public static readonly string ChangeMgmtSmartPad = GetXPath("CHANGEMGMT_SMARTPAD");

        /// <summary>
        /// Represents XML node of ServiceRequestSearch request type.
        /// </summary>
        public static readonly string ServiceRequestSearch = GetXPath("SERVICEREQUEST_SEARCH");
        /// <summary>
        /// Represents XML node of ServiceReqSmartPad request type.
        /// </summary>
        public static readonly string ServiceReqSmartPad = GetXPath("SERVICEREQ_SMARTPAD");
        /// <summary>
        /// Represents XML node of CatalogSearch request type.
        /// </summary>
        public static readonly string CatalogSearch = GetXPath("CATALOG_ALL");
        /// <summary>
        /// Represents XML node of Request request type.
        /// </summary>
        public static readonly string REQUEST = GetXPath("REQUEST");
        /// <summary>
        /// Represents XML node of RTREQ_INSERT request type.
        /// </summary>
        public static readonly string RTREQ_INSERT = GetXPath("RTREQ_INSERT");
        /// <summary>
        /// Represents XML node of RTREQ_UPDATE request type.
        /// </summary>
        public static readonly string RTREQ_UPDATE = GetXPath("RTREQ_UPDATE");
        /// <summary>
        /// Represents XML node of RTREQ_SEARCH request type.
        /// </summary>
        public static readonly string RTREQ_SEARCH = GetXPath("RTREQ_SEARCH");
        /// <summary>
        /// Represents XML node of EZMailSearch2 request type.
        /// </summary>
        public static readonly string EZMailSearch2 = GetXPath("EZMAIL_SEARCH2");

        public static readonly string PCMContactSearch = GetXPath("PCM_CONTACT_SEARCH");

        /// <summary>
        /// Contact update request XPath.
        /// </summary>
        public static readonly string UpdateContact = GetXPath("UPDATE_CONTACT");

        /// <summary>
        /// Contact insert request XPath.
        /// </summary>
        public static readonly string InsertContact = GetXPath("INSERT_CONTACT");

        /// <summary>
        /// Single-contact search request XPath. It is a separate id from SEARCHCONTACTS.
        /// </summary>
        public static readonly string SearchContact = GetXPath("SEARCH_CONTACT");

        /// <summary>
        /// Plain id, not built through GetXPath, so it holds no SIRequests/SIRequest prefix.
        /// Callers get the bare string "CATALOG_CONTACT_SUBOBJECTS".
        /// </summary>
        public static readonly string CatalogContact = "CATALOG_CONTACT_SUBOBJECTS";

        /// <summary>
        /// Bare catalog id like CatalogContact. Passing it where an XPath is expected would match
        /// nothing.
        /// </summary>
        public static readonly string CatalogEZMail = "CATALOG_EZMAIL_SEARCH";

        /// <summary>
        /// Bare catalog id for mail attachment search, with no XPath wrapper.
        /// </summary>
        public static readonly string CatalogEZMailAttachment = "CATALOG_EZMAILATTACHMENT_SEARCH";

        /// <summary>
        /// Bare catalog id for image search, with no XPath wrapper.
        /// </summary>
        public static readonly string CatalogImage = "CATALOG_IMAGE_SEARCH";

        /// <summary>
        /// Request XPath for setting up a PCM post of an e-mail.
        /// </summary>
        public static readonly string PCMSetupPostMail = GetXPath("PCMSETUP_POSTEMAIL");


        /// <summary>
        /// Builds the XPath that selects one SIRequest by its id attribute. Static readonly fields
        /// initialise in textual order, so ParentNode must stay declared above every field that
        /// calls this. Otherwise it reads null here and the prefix drops out, because string.Format
        /// writes null as empty.
        /// </summary>
        public static string GetXPath(string stringNode)
        {
            // For example, GetXPath("USER_SEARCH") gives SIRequests/SIRequest[@id="USER_SEARCH"].
            // An id containing a double quote would break the predicate.
            return string.Format("{0}[@id=\"{1}\"]", ParentNode, stringNode);
        }

        /// <summary>
        /// These fields are declared after GetXPath but still after ParentNode, so they initialise
        /// with the full prefix.
        /// </summary>
        public static readonly string DolAdvice_Search = GetXPath("DOLADVICE_SEARCH");
        /// <summary>
        /// The id reads INSERT_DOLADVICELINK, with the verb first, unlike the field name's order.
        /// </summary>
        public static readonly string DolAdviceLink_Insert = GetXPath("INSERT_DOLADVICELINK");
        /// <summary>
        /// Request XPath for the advice configuration info.
        /// </summary>
        public static readonly string DolAdviceConfigInfo= GetXPath("DOLADVICECONFIGINFO");
        /// <summary>
        /// Request XPath for the advice license lookup.
        /// </summary>
        public static readonly string DolAdviceLicense = GetXPath("DOLADVICELICENSE");

        /// <summary>
        /// These ids are mixed-case, unlike most ids in this class. The attribute comparison is
        /// case-sensitive, so the case must match the stored id.
        /// </summary>
        public static readonly string UserList_SuperUser = GetXPath("UserList_SuperUser");
        /// <summary>
        /// User list request for users who are not super users.
        /// </summary>
        public static readonly string UserList_NonSuperUser = GetXPath("UserList_NonSuperUser");
        /// <summary>
        /// Request XPath for the user type lookup.
        /// </summary>
        public static readonly string UserType = GetXPath("UserType");
        /// <summary>
        /// Separate user list request id for non super users, alongside UserList_NonSuperUser.
        /// </summary>
        public static readonly string UserList_NonSuperUserNew = GetXPath("UserList_NonSuperUserNew");
        
        /// <summary>
        /// Request XPath for another user list id; the case must match the stored id.
        /// </summary>
        public static readonly string UserList3= GetXPath("UserList3");
    }
}
