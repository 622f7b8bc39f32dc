/*
 * Holds the string, color and numeric-code constants the SmartPost client reads, grouped into
 * small holder classes, plus three plain data classes. The holder classes carry only static
 * fields, so their public constructors create objects with nothing in them, and code reads the
 * fields through the class name. Classes declared without a modifier are internal and reach only
 * this assembly, while DolAdvice, UserRole and User are public. The string fields are static
 * readonly rather than const, so they are read at run time and cannot serve as switch case labels
 * or attribute arguments.
 */
using System.Drawing;
using Tortaza.SmartOffice.Client.SmartPost;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    /// <summary>
    /// Summary description for SSInfoIds.
    /// </summary>
    class SSInfoIds
    {
        /// <summary>
        /// Each value is the same text as its field name, from Contacts through DirectoryDetail;
        /// renaming a field leaves its string as it was unless the literal is edited too.
        /// </summary>
        public SSInfoIds() {}
        public static readonly string Contacts                      = "Contacts";
        public static readonly string SOContacts                    = "SOContacts";
        public static readonly string LinkContacts                  = "LinkContacts";
        public static readonly string KeyRelations_Indv             = "KeyRelations_Indv";
        public static readonly string KeyRelations_Bus              = "KeyRelations_Bus";
        public static readonly string PendingCases                  = "PendingCases";
        public static readonly string Policy                        = "Policy";
        public static readonly string Investment                    = "Investment";
        public static readonly string AcctMaster                    = "AcctMaster";
        public static readonly string Opportunity                   = "Opportunity";
        public static readonly string AlreadyPosted                 = "AlreadyPosted";
        public static readonly string FilesDetail                   = "FilesDetail";
        public static readonly string Activity                      = "Activity";
        public static readonly string ChangeMgmt                    = "ChangeMgmt";
        public static readonly string ActivityContact               = "ActivityContact";
        public static readonly string ServiceRequest                = "ServiceRequest";
        public static readonly string MailAttachment                = "MailAttachment";
        public static readonly string Policy_PCM_Using_PNO          = "Policy_PCM_Using_PNO";
        public static readonly string Policy_PCM_Using_ContactName  = "Policy_PCM_Using_ContactName";
        public static readonly string PolicyPCMNotesUsingPNo        = "PolicyPCMNotesUsingPNo";
        public static readonly string PolicyPCMNotesUsingContact    = "PolicyPCMNotesUsingContact";
        public static readonly string BatchPost  = "BatchPost";
        public static readonly string DirectoryDetail = "DirectoryDetail";
    }

    /// <summary>
    /// Summary description for MailType.
    /// </summary>
    class MailType
    {
        public MailType() {}
        /// <summary>
        /// The codes are strings, so they match only exact text: "35" equals HasAttachment but
        /// "035" does not.
        /// </summary>
        public static readonly string HasAttachment = "35";
        public static readonly string NoAttachment  = "19";
    }
    /// <summary>
    /// Summary description for WebaddressType.
    /// </summary>
    class WebaddressType
    {
        public WebaddressType() {}
        /// <summary>
        /// Email and WebSite are the strings "1" and "2", not integers, so a comparison against a
        /// number needs a conversion first.
        /// </summary>
        public static readonly string Email   = "1";
        public static readonly string WebSite = "2";
    }

    /// <summary>
    /// Unlike the other holders, these fields are static but not readonly, so any code can reassign
    /// one and every later reader sees the new color.
    /// </summary>
    class SmartPostColor
    {
        public SmartPostColor(){}
        public static Color Blue                = Color.Blue;
        /// <summary>
        /// The system entries come from SystemColors, so they follow the Windows color scheme
        /// rather than fixed RGB values.
        /// </summary>
        public static Color RecordHighlight     = System.Drawing.SystemColors.GradientActiveCaption;
        public static Color SystemHotTrack      = System.Drawing.SystemColors.HotTrack;
        public static Color SystemWindow        = System.Drawing.SystemColors.Window;
        public static Color SystemWindowText    = System.Drawing.SystemColors.WindowText;
        public static Color SystemGrayText      = System.Drawing.SystemColors.GrayText;
        /// <summary>
        /// Transparent holds Color.Magenta, not Color.Transparent, so a test such as color ==
        /// Color.Transparent is false for it.
        /// </summary>
        public static Color Transparent         = Color.Magenta;
        public static Color Yellow              = Color.Yellow;
    }

    class Licenses
    {
        public Licenses() {}
        /// <summary>
        /// License codes are strings with no numeric order: compared as text, "22" sorts before
        /// "5".
        /// </summary>
        public static readonly string INVESTMENT    = "1";
        public static readonly string PCM           = "5";
        public static readonly string POLICY        = "22";
        public static readonly string OPPORTUNITY   = "28";
    }
    /// <summary>
    /// These are the names of the SmartPad elements; each value matches its field name except
    /// ParentNode, which is "SmartPad". ChangeMgmtSmartPad holds the same fourteen strings as
    /// separate fields, so editing one class leaves the other unchanged.
    /// </summary>
    class ActivitySmartPad
    {
        public ActivitySmartPad() {}
        public static readonly string ParentNode    = "SmartPad";
        public static readonly string OfficeID      = "OfficeID";
        public static readonly string LinkID        = "LinkID";
        public static readonly string Keywords      = "Keywords";
        public static readonly string Note          = "Note";
        public static readonly string ContactID     = "ContactID";
        public static readonly string LinkState     = "LinkState";
        public static readonly string SmartPadType  = "SmartPadType";
        public static readonly string LinkTable     = "LinkTable";
        public static readonly string ParentLinkTable = "ParentLinkTable";
        public static readonly string ParentLinkID  = "ParentLinkID";
        public static readonly string Private       = "Private";
        public static readonly string CreatedByID   = "CreatedByID";
        public static readonly string Date          = "Date";
    }
    /// <summary>
    /// Summary description for UserProfileSearch.
    /// </summary>
    class UserProfileSearch
    {
        public UserProfileSearch(){}
        public static readonly string Id                    = "search/object/UserProfile/@id";          
        public static readonly string AlarmBeforeAppt       = "AlarmBeforeAppt";            
        public static readonly string AlarmBeforeCall       = "AlarmBeforeCall";            
        public static readonly string InitialStartTime      = "InitialStartTime";           
        public static readonly string TimeActDefType       = "TimeActDefType";           
        public static readonly string DefActDuration       = "DefActDuration";           
    }
    /// <summary>
    /// Summary description for ChangeMgmtSearch.
    /// </summary>
    class ChangeMgmtSearch
    {
        public ChangeMgmtSearch() {}
        /// <summary>
        /// The same path text also appears in ServiceRequestSearch and PCMSetupPostMail as separate
        /// fields, so the three stay equal only while all three literals are kept alike.
        /// </summary>
        public static readonly string ExprContactId = "search/condition/expr/v";
    }

    /// <summary>
    /// Summary description for ServiceRequestSearch.
    /// </summary>
    class ServiceRequestSearch
    {
        public ServiceRequestSearch() {}
        public static readonly string ExprContactId = "search/condition/expr/v";
    }

    /// <summary>
    /// Summary description for PCMSetupPostMail.
    /// </summary>
    class PCMSetupPostMail
    {
        public PCMSetupPostMail() {}
        /// <summary>
        /// This one is named ExprOfficeId, while the other two classes call the identical path
        /// ExprContactId.
        /// </summary>
        public static readonly string ExprOfficeId = "search/condition/expr/v";
    }
    /// <summary>
    /// Summary description for ChangeMgmtSmartPad.
    /// </summary>
    class ChangeMgmtSmartPad
    {
        public ChangeMgmtSmartPad(){}
        public static readonly string ParentNode    = "SmartPad";
        public static readonly string OfficeID      = "OfficeID";
        public static readonly string LinkID        = "LinkID";
        public static readonly string Keywords      = "Keywords";
        public static readonly string Note          = "Note";
        public static readonly string ContactID     = "ContactID";
        public static readonly string LinkState     = "LinkState";
        public static readonly string SmartPadType  = "SmartPadType";
        public static readonly string LinkTable     = "LinkTable";
        public static readonly string ParentLinkTable = "ParentLinkTable";
        public static readonly string ParentLinkID  = "ParentLinkID";
        public static readonly string Private       = "Private";
        public static readonly string CreatedByID   = "CreatedByID";
        public static readonly string Date          = "Date";
    }
    /// <summary>
    /// Summary description for ColumnCustomization.
    /// </summary>
    class ColumnCustomization
    {
        public ColumnCustomization() {}
        /// <summary>
        /// A bare file name with no folder; a file API given it alone resolves it against the
        /// process's current directory.
        /// </summary>
        public static readonly string SETTINGS_FILE_NAME = "PostingOptions.xml";
    }
    /// <summary>
    /// Summary description for RequestType.
    /// </summary>
    class RequestType
    {
        public RequestType(){}
        /// <summary>
        /// These are the words that begin the RtReqInsert and RtReqUpdate paths.
        /// </summary>
        public static readonly string Insert = "insert";
        public static readonly string Update = "update";
    }

    /// <summary>
    /// Summary description for RtReqInsert.
    /// </summary>
    class RtReqInsert
    {
        public RtReqInsert() {}
        /// <summary>
        /// Each path runs insert, then RtReq, then the field element, as in insert/RtReq/Name.
        /// </summary>
        public static readonly string OfficeID      = "insert/RtReq/OfficeID";          
        public static readonly string Name          = "insert/RtReq/Name";            
        public static readonly string DocumentURL   = "insert/RtReq/DocumentURL";            
        public static readonly string DocMimeType   = "insert/RtReq/DocMimeType";            
        public static readonly string DocumentData  = "insert/RtReq/DocumentData";            
    }

    /// <summary>
    /// Summary description for RtReqUpdate.
    /// </summary>
    class RtReqUpdate
    {
        public RtReqUpdate() {}
        /// <summary>
        /// RtReqId addresses the id attribute of the RtReq element, a path the insert class has no
        /// entry for.
        /// </summary>
        public static readonly string RtReqId = "update/RtReq/@id";
        public static readonly string OfficeID      = "update/RtReq/OfficeID";
        public static readonly string Name          = "update/RtReq/Name";
        public static readonly string DocumentURL   = "update/RtReq/DocumentURL";
        public static readonly string DocumentData  = "update/RtReq/DocumentData";
    }

    /// <summary>
    /// Summary description for CatalogSearch.
    /// </summary>
    class CatalogSearch
    {
        public CatalogSearch() {}

        /// <summary>
        /// The field names carry a Catalog prefix but the values do not; CatalogSmartpad's value is
        /// the same "SmartPad" text as ActivitySmartPad.ParentNode.
        /// </summary>
        public static readonly string CatalogImage          = "Image";
        public static readonly string CatalogEZMail         = "EZMail";
        public static readonly string CatalogContact        = "Contact";
        public static readonly string CatalogEZMailAttachment = "EZMailAttachment";
        public static readonly string CatalogSmartpad       = "SmartPad";
    }

    /// <summary>
    /// Summary description for DOLADVICE_SEARCH.
    /// </summary>
    class DOLADVICE_SEARCH
    {
        public DOLADVICE_SEARCH(){    }
        /// <summary>
        /// search/condition is the parent of the search/condition/expr/v path held by
        /// ChangeMgmtSearch and the others.
        /// </summary>
        public static readonly string SearchCondition   = "search/condition";
    }
    /// <summary>
    /// A plain data holder with auto-properties; a new instance has both strings null and
    /// DolAdviceVal false until they are set.
    /// </summary>
    public class DolAdvice
    {
        public string DolAdviceId { get; set; }
        public string DolAdviceName { get; set; }
        public bool DolAdviceVal { get; set; }
        public DolAdvice() {
        }
    }
    public class UserRole
    {
        public UserRole() { }
        /// <summary>
        /// Holds the role code as the string "222"; inside User the simple name UserRole means
        /// User's string property, so there this field needs a qualified name.
        /// </summary>
        public static readonly string DolAdvice = "222";        
    }
    /// <summary>
    /// A data holder whose five string properties all start null; UserRole here is a string
    /// property, not the UserRole class.
    /// </summary>
    public class User
    { 
        public string id { get; set; }
        public string FullName { get; set; }
        public string Status { get; set; }
        public string UserName { get; set; }
        public string UserRole { get; set; }
    }
}
