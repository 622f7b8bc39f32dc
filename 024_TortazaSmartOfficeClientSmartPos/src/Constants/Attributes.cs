namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Class for all Attributes used in the search / filter screens
    /// </summary>
    class Attributes
    {
        #region Attributes

        /// <summary>
        /// represents LinkedWith attribute.
        /// </summary>
        public static readonly string LINKED_WITH = "LinkedWith";

        /// <summary>
        /// represents LinkedWith attribute.
        /// </summary>
        public static readonly string LINKED_ACTIVITY = "LinkedActivity";

        /// <summary>
        /// represents Keyrelations attribute.
        /// </summary>
        public static readonly string KEYREL_RECORDS = "Keyrelations";

        /// <summary>
        /// represents PolicyStatusText attribute.
        /// </summary>
        public static readonly string PCMSEARCH_PolicyStatusText = "PolicyStatusText";

        /// <summary>
        /// represents Policy Number attribute.
        /// </summary>
        public static readonly string PCMSEARCH_PolicyNumber = "PolicyNumber";

        /// <summary>
        /// represents PolicyStatusText attribute.
        /// </summary>
        public static readonly string POLICYSEARCH_PolicyStatusText = "PolicyStatusText";

        /// <summary>
        /// represents Policy Number attribute.
        /// </summary>
        public static readonly string POLICYSEARCH_PolicyNumber = "PolicyNumber";

        /// <summary>
        /// represents POLICYID attribute.
        /// </summary>
        public static readonly string POLICYID = "PolicyID";

        /// <summary>
        /// represents InvestName attribute.
        /// </summary>
        public static readonly string INVSTSEARCH_InvestName = "InvestName";

        /// <summary>
        /// represents AcctNumber attribute.
        /// </summary>
        public static readonly string INVSTSEARCH_AcctNumber = "AcctNumber";

        /// <summary>
        /// represents AcctName attribute.
        /// </summary>
        public static readonly string ACTMASTERSEARCH_AcctName = "AcctName";

        /// <summary>
        /// represents AcctNumber attribute.
        /// </summary>
        public static readonly string ACTMASTERSEARCH_AcctNumber = "AcctNumber";
        /// <summary>
        /// represents EAO OppName attribute.
        /// </summary>
        public static readonly string OPPORTUNITYSEARCH_Name = "OpportunityName";

        /// <summary>
        /// represents EAO StatusText attribute.
        /// </summary>
        public static readonly string OPPORTUNITYSEARCH_StatusText = "StatusText";

        /// <summary>
        /// represents ContactID attribute.
        /// </summary>
        public static readonly string CONTACTID = "ContactID";

        /// <summary>
        /// represents CreatedByID attribute.
        /// </summary>
        public static readonly string CREATEDBYID = "CreatedByID";

        /// <summary>
        /// represents Date attribute.
        /// </summary>
        public static readonly string DATE = "Date";

        /// <summary>
        /// represents FULLNAME attribute.
        /// </summary>
        public static readonly string FULLNAME = "FullName";
        
        /// <summary>
        /// represents OFFICENAME attribute.
        /// </summary>
        public static readonly string OFFICENAME = "OfficeName";

        /// <summary>
        /// represents ADDRESS attribute.
        /// </summary>
        public static readonly string ADDRESS = "Address";

        /// <summary>
        /// represents CONTACTTYPE attribute.
        /// </summary>
        public static readonly string CONTACTTYPE = "ContactType";

        /// <summary>
        /// represents LICENSEID attribute.
        /// </summary>
        public static readonly string LICENSEID = "LicenseID";

        /// <summary>
        /// represents NUMBER attribute.
        /// </summary>
        public static readonly string NUMBER = "Number";

        /// <summary>
        /// represents Employer attribute.
        /// </summary>
        public static readonly string EMPLOYER = "Employer";

        /// <summary>
        /// represents Xml Container attribute.
        /// </summary>
        public static readonly string OFFICE_XMLContainer = "XMLContainer";

        /// <summary>
        /// represents Xml Container attribute.
        /// </summary>
        public static readonly string OFFICE_XMLString = "XMLString";

        /// <summary>
        /// represents Full Name attribute.
        /// </summary>
        public static readonly string OFFICE_FullName = "FullName";

        // ActivityAttributes
        /// <summary>
        /// represents SUBJECT attribute.
        /// </summary>
        public static readonly string SUBJECT = "Subject";
        /// <summary>
        /// represents TYPE attribute.
        /// </summary>
        public static readonly string TYPE = "Type";
        /// <summary>
        /// represents TODO attribute.
        /// </summary>
        public static readonly string TODO = "ToDo";
        /// <summary>
        /// represents ALLDAYEVENT attribute.
        /// </summary>
        public static readonly string ALLDAYEVENT = "AllDayEvent";
        /// <summary>
        /// represents CONTEXTID attribute.
        /// </summary>
        public static readonly string CONTEXTID = "ContextId";

        /// <summary>
        /// represents Message File Path attribute.
        /// </summary>
        public static readonly string TAG_MSG_PATH = "Message_File_Path";

        //SmartPad External Attributes
        /// <summary>
        /// represents _Source attribute.
        /// </summary>
        public static readonly string _SOURCE = "_Source";
        /// <summary>
        /// represents _LinkedWith attribute.
        /// </summary>
        public static readonly string _LINKEDWITH = "_LinkedWith";
        /// <summary>
        /// represents _UserName attribute.
        /// </summary>
        public static readonly string _USERNAME = "_UserName";
        /// <summary>
        /// represents _ContactName attribute.
        /// </summary>
        public static readonly string _CONTACTNAME = "_ContactName";
        /// <summary>
        /// represents _LinkedActivity attribute.
        /// </summary>
        public static readonly string _LINKEDACTIVITY = "_LinkedActivity";

        //EZMail Attributes
        /// <summary>
        /// represents _PostedBy attribute.
        /// </summary>
        public static readonly string _PostedBy = "_PostedBy";
        /// <summary>
        /// represents _Subject attribute.
        /// </summary>
        public static readonly string _SUBJECT = "_Subject";
        /// <summary>
        /// represents _DateReceived attribute.
        /// </summary>
        public static readonly string _DateReceived = "_DateReceived";

        //EZMailAttachment Attributes
        /// <summary>
        /// represents _FileName attribute.
        /// </summary>
        public static readonly string _FILENAME = "_FileName";
        /// <summary>
        /// represents _FileDir attribute.
        /// </summary>
        public static readonly string _FILEDIR = "_FileDir";
        /// <summary>
        /// represents _FileSize attribute.
        /// </summary>
        public static readonly string _FILESIZE = "_FileSize";
        /// <summary>
        /// represents _FileType attribute.
        /// </summary>
        public static readonly string _FILETYPE = "_FileType";
        /// <summary>
        /// represents _FileDateModified attribute.
        /// </summary>
        public static readonly string _FILEDATEMOD = "_FileDateModified";
        /// <summary>
        /// represents _FileSizeInBytes attribute.
        /// </summary>
        public static readonly string _FILESIZEINBYTES = "_FileSizeInBytes";
        /// <summary>
        /// represents _FileDescription attribute.
        /// </summary>
        public static readonly string _FILESDESCRIPTION = "_FileDescription";
        /// <summary>
        /// represents _FileKeyword attribute.
        /// </summary>
        public static readonly string _FILEKEYWORD = "_FileKeyword";

        /// <summary>
        /// represents Post attribute.
        /// </summary>        
        public static readonly string _POST = "Post";

        //Linked attachment folder Attributes
        /// <summary>
        /// represents _LinkFolderName attribute.
        /// </summary>
        public static readonly string _LINKEDFOLDERNAME = "_LinkFolderName";
        /// <summary>
        /// represents _LinkFolderPath attribute.
        /// </summary>
        public static readonly string _LINKEDFOLDERPATH = "_LinkFolderPath";
        /// <summary>
        /// represents _LinkFolderType attribute.
        /// </summary>
        public static readonly string _LINKEDFOLDERTYPE = "_LinkFolderType";
        /// <summary>
        /// represents the linked directory type.
        /// </summary>
        public static readonly string _LINKEDDIRTYPE = "File Folder";

        /// <summary>
        /// represents _DateModified attribute.
        /// </summary>
        public static readonly string _DATEMODIFY = "_DateModified";

        /// <summary>
        /// represents Keyword attribute.
        /// </summary>
        public static readonly string IMAGE_KEYWORD = "Keyword";

        /// <summary>
        /// represents Description attribute.
        /// </summary>
        public static readonly string IMAGE_DESCRIPTION = "Description";

        /// <summary>
        /// represents MimeType attribute.
        /// </summary>
        public static readonly string IMAGE_MIMETYPE = "MimeType";

        /// <summary>
        /// represents IsCompressed attribute.
        /// </summary>
        public static readonly string IMAGE_ISCOMPRESSED = "IsCompressed";

        /// <summary>
        /// represents URL attribute.
        /// </summary>
        public static readonly string IMAGE_URL = "URL";

        /// <summary>
        /// represents LinkType attribute.
        /// </summary>
        public static readonly string IMAGE_LINKTYPE = "LinkType";

        /// <summary>
        /// represents ImageData attribute.
        /// </summary>
        public static readonly string IMAGE_IMAGEDATA = "ImageData";

        /// <summary>
        /// Configuration node names read from system configuration. The strings must match the
        /// configuration keys exactly.
        /// </summary>
        public static readonly string CONFIG_NODE_FILEUPLOAD = "fileupload";
        /// <summary>
        /// Node holding the file size setting under the upload configuration.
        /// </summary>
        public static readonly string CONFIG_NODE_FILESIZE = "filesize";
        /// <summary>
        /// Default paired with the filesize node. Its unit is whatever the reader of that node
        /// applies.
        /// </summary>
        public static readonly int CONFIG_NODE_FILESIZE_DEF = 2;
        /// <summary>
        /// Configuration node that controls showing the private checkbox.
        /// </summary>
        public static readonly string CONFIG_NODE_SHOWPRIVATECHECKBOX = "showPrivateCheckbox";
        /// <summary>
        /// Configuration node that controls whether contacts may be created. Its casing differs
        /// from the other keys and must stay as stored.
        /// </summary>
        public static readonly string CONFIG_NODE_DISABLECONTACTCREATION = "DisableContactCreation";
        /// <summary>
        /// Configuration node for the attachment size ignore setting.
        /// </summary>
        public static readonly string CONFIG_NODE_ATTACHMENT_IGNORE_SIZE = "attachment_ignore_size";
        /// <summary>
        /// Configuration node holding the server product version.
        /// </summary>
        public static readonly string CONFIG_NODE_SMARTOFFICEVERSION = "smartofficeversion";
        /// <summary>
        /// Dotted configuration key for version info, read as a single name.
        /// </summary>
        public static readonly string CONFIG_NODE_SOCONFIG_VERSIONINFO = "soconfig.versioninfo";

        // Service Request Attributes
        /// <summary>
        /// Title attribute
        /// </summary>
        public static readonly string TITLE = "Title";
        /// <summary>
        ///  TicketID attribute
        /// </summary>
        public static readonly string TICKETID = "TicketID";
        /// <summary>
        /// Status attribute
        /// </summary>
        public static readonly string STATUS = "Status";
        /// <summary>
        /// Resolution attribute
        /// </summary>
        public static readonly string RESOLUTION = "Resolution";
        /// <summary>
        /// Product attribute
        /// </summary>
        public static readonly string PRODUCT = "Product";
        /// <summary>
        /// CurrentUser attribute
        /// </summary>
        public static readonly string CURRENTUSER = "CurrentUser";
        /// <summary>
        /// ContactName attribute
        /// </summary>
        public static readonly string CONTACTNAME = "ContactName";
        /// <summary>
        /// AddlParticipants attribute
        /// </summary>
        public static readonly string ADDLPARTICIPANTS = "AddlParticipants";
        /// <summary>
        /// SERVICEREQSEVERITY attribute
        /// </summary>
        public static readonly string SERVICEREQSEVERITY = "Severity";
        /// <summary>
        /// SERVICEREQNAME attribute
        /// </summary>
        public static readonly string SERVICEREQNAME = "Name";
        /// <summary>
        /// SERVICEREQCASENO attribute
        /// </summary>
        public static readonly string SERVICEREQCASENO = "CaseNO";

        /// <summary>
        /// represents the node for smartmail.enabled flag in system_configuration xml, to enable smartmail feature.
        /// </summary>
        public static readonly string CONFIG_NODE_SMARTMAIL = "smartmail";
        /// <summary>
        /// represents the node for hasproduct.enabled flag in system_configuration xml, to enable EAO product.
        /// </summary>
        public static readonly string CONFIG_NODE_HASPRODUCT = "hasproductprop";
        /// <summary>
        /// represents the node for smartmail.enabled flag in system_configuration xml, to enable smartbinder feature.
        /// </summary>
        public static readonly string CONFIG_NODE_SMARTBINDER = "smartbinder";
        /// <summary>
        ///  represents the node for newschema.enabled flag in system_configuration xml, when enabled will allow SOP to call
        ///  convertResponse method to mimic only 2.5 alpha responses with properties like _UserName. If the flag is disabled will
        ///  not change _UserName to UserName as its already the latest schema.
        /// </summary>
        public static readonly string CONFIG_NODE_NEWSCHEMA = "newschema";
        /// <summary>
        /// represents the node for soconfig.blocked_file_extensions in system_configuration xml, to enable functionality t block executable files feature.
        /// </summary>
        public static readonly string CONFIG_NODE_BLOCKEDFILEEXTENSIONS= "soconfig.blocked_file_extensions";

        /// <summary>
        /// This equals the method name in PostImage.ParentNode after the "method/" step. Keep the
        /// two in step.
        /// </summary>
        public static readonly string POST_IMAGE = "CheckPostImage";

        #endregion
    }
}
