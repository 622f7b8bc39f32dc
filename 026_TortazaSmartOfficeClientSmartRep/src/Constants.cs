/*
 * Holds the string and numeric constants that the report client's helpers share: the application
 * name, folder and registry names, lookup ids, request ids, and the XPath expressions and
 * attribute or column names used to build requests and read responses. DataHelper passes the
 * RequestResponseID values both to fetch a request template and to parse the matching response. It
 * uses the nested classes' XPath and column names to fill ids into those templates and to read
 * attributes from the returned objects. The class has no behaviour of its own apart from the two
 * static lists and the dictionary, which are mutable static collections.
 */
using System.Collections.Generic;


namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class Constants
    {
        /// <summary>
        /// Application name used by the client itself. The request name and caption below are
        /// separate values.
        /// </summary>
        internal const string APP_NAME = "SmartReportPro";
        internal const string REQUEST_APP_NAME = "SmartBridgeDXO";
        internal const string APP_NAME_CAPTION = "SmartOffice Report";

        // Directory locations
        internal const string DIR_ROOT_NAME = @"Tortaza Inc\SmartReportPro";
        /// <summary>
        /// These are bare folder and file names, not paths; they are combined with a root
        /// elsewhere.
        /// </summary>
        internal const string DIR_LOG_NAME = "Logs";
        internal const string LOGFILE_NAME = "SmartReportPro.log";
        /// <summary>
        /// Name of the scratch folder, kept beside the log folder name under the same root.
        /// </summary>
        internal const string DIR_TEMP_NAME = "TempFolder";

        // Registry
        internal const string RegPath_SODI = @"Software\Tortaza Inc\SODI";
        /// <summary>
        /// Value name read under the registry subkey path above. The path names no hive, so the
        /// hive is chosen by the code that opens it.
        /// </summary>
        internal const string RegKey_Enable_SmartReportPro = "Enable_SmartReportPro";

        /// <summary>
        /// Lookup ids are kept as strings because they are inserted into request XML as text.
        /// </summary>
        internal const string LOOKUPID_INTERESTPARTYROLE = "36";
        internal const string LOOKUPID_POLICYSTAGE = "72";
        internal const string LOOKUPID_HOLDINGTYPE = "33";

        /// <summary>
        /// String lookup id for letter categories, in the same form as the ids above.
        /// </summary>
        internal const string LOOKUP_Letter_Category = "456";

        /// <summary>
        /// Unlike the string lookup ids above, these are ints. A role int becomes condition text
        /// through ToString, as GetPlcyGroupByRole does.
        /// </summary>
        internal const int LOOKUPID_INTERESTPARTYROLE_PrimaryContact = 1;
        internal const int LOOKUPID_INTERESTPARTYROLE_PrimaryInsured = 2;
        internal const int LOOKUPID_INTERESTPARTYROLE_Owner = 3;

        /// <summary>
        /// Starts as an empty array and is replaced as a whole rather than appended to, since
        /// arrays have fixed length.
        /// </summary>
        internal static string[] Critical_Columns = new string[] { };

        internal class XMLTags
        {
            /// <summary>
            /// Element or attribute name; its value is the same word as the constant's name.
            /// </summary>
            internal const string Text = "Text";
        }

        /// <summary>
        /// Each value equals its constant name. DataHelper uses the same string as the template key
        /// for GetRequestXML and as the response key for SendRequest or ParseResponse, so both
        /// sides must stay identical.
        /// </summary>
        public class RequestResponseID
        {
            /// <summary>
            /// To get list of all the contacts
            /// </summary>
            internal const string SEARCH_CONTACT_LIST = "SEARCH_CONTACT_LIST";
            /// <summary>
            /// To get list of all the contacts
            /// </summary>
            internal const string SEARCH_CONTACTS = "SEARCH_CONTACTS";
            /// <summary>
            /// To get all letters in system
            /// </summary>
            internal const string LETTER_SEARCH_ALL = "LETTER_SEARCH_ALL";
            /// <summary>
            /// TO get stored data of a letter
            /// </summary>
            internal const string LETTER_SEARCH = "LETTER_SEARCH";
            /// <summary>
            /// To get list all policies
            /// </summary>
            internal const string POLICY_SEARCH_ALL = "POLICY_SEARCH_ALL";
            /// <summary>
            /// To get list of policy with role
            /// </summary>
            internal const string INTERESTPARTY_SEARCH_BY_ROLE = "INTERESTPARTY_SEARCH_BY_ROLE";
            /// <summary>
            /// To get contingent beneficiary of the policy
            /// </summary>
            internal const string POLICY_SEARCH_CONTINGETNT_BENEFICIARY = "POLICY_SEARCH_CONTINGETNT_BENEFICIARY";
            /// <summary>
            /// To get merge code value with context
            /// </summary>
            internal const string MERGECODE_VALUE_SEARCH = "MERGECODE_VALUE_SEARCH";

            /// <summary>
            /// To get Contact merge code value with context
            /// </summary>
            internal const string MERGECODE_CONTACTVALUE_SEARCH = "MERGECODE_CONTACTVALUE_SEARCH";
            /// <summary>
            /// To get household members
            /// </summary>
            internal const string SEARCH_HOUSEHOLD_MEMBERS = "SEARCH_HOUSEHOLD_MEMBERS";
        }

        /// <summary>
        /// Used to Search Contacts
        /// </summary>
        public class Search_Contacts
        {
            /// <summary>
            /// Path of the condition element in a contact search template.
            /// </summary>
            public static readonly string SearchExpr = "search/condition";
        }


        /// <summary>
        /// Used to Search Letter
        /// </summary>
        public class Letter
        {
            /// <summary>
            /// DataHelper's GetLetterById sets the ATTR_ID attribute on the element at this path to
            /// pick the letter to fetch.
            /// </summary>
            internal const string xpathLetterId = "search/object/Letter";
            internal const string xpathSearchCondition = "search/condition";
            internal const string ATTR_ID = "id";

            /// <summary>
            /// Attribute names read from each returned letter object. GetLetterById reads
            /// Compressed, Data, Title, Private and Format.
            /// </summary>
            internal const string COL_CATEGORY = "Category";
            internal const string COL_CATEGORYTEXT = "CategoryText";
            internal const string COL_COMPRESSED = "Compressed";
            internal const string COL_CREATEDON = "CreatedOn";
            /// <summary>
            /// Holds the letter body as Base64 text, which GetLetterById decodes before writing it
            /// to a file.
            /// </summary>
            internal const string COL_DATA = "Data";
            /// <summary>
            /// Stored as numeric text. It is converted to int and cast to EnumInfo.eLetterFormat,
            /// so "3" becomes RTF.
            /// </summary>
            internal const string COL_FORMAT = "Format";
            internal const string COL_KEYWORD = "Keyword";
            internal const string COL_MERGECODES = "MergeCodes";
            internal const string COL_MODIFIEDON = "ModifiedOn";
            internal const string COL_ORIGINALID = "OriginalID";
            internal const string COL_PRIVATE = "Private";
            internal const string COL_PURPOSE = "Purpose";
            internal const string COL_TITLE = "Title";
            internal const string COL_TYPE = "Type";
            internal const string COL_CREATEDBYID = "CreatedByID";
            internal const string COL_USEPRINTEDITOR = "UsePrintEditor";
            internal const string COL_TYPETEXT = "TypeText";
            internal const string COL_CREATEDBYTEXT = "CreatedByText";
            internal const string COL_MODIFIEDBYTEXT = "ModifiedByText";
            internal const string COL_NODELETE = "NoDelete";
            internal const string COL_EMAILSUBJECT = "EmailSubject";
            internal const string COL_EXPIRESON = "ExpiresOn";
            internal const string COL_HIPAA_PROTECTED = "HIPAA_Protected";
            internal const string COL_PURPOSETEXT = "PurposeText";
            internal const string COL_SOLOCITATION = "Solicitation";
            internal const string COL_NUMOFLABELS = "NumOfLabels";
            /// <summary>
            /// A table name, unlike the column names above it.
            /// </summary>
            internal const string TBL_NAME_LETTERSYSTEM = "LetterSystem";
        }

        /// <summary>
        /// Contact Table Column Name
        /// </summary>
        public class Contact
        {
            /// <summary>
            /// Attribute and column names for contact rows. They are attribute names only, not
            /// XPath expressions.
            /// </summary>
            internal const string ATTR_ID = "id";
            internal const string COL_LASTNAME = "LastName";
            internal const string COL_FIRSTNAME = "FirstName";
            internal const string COL_FULLNAME = "FullName";
            internal const string COL_GENDER = "Gender";
            internal const string COL_PHONE = "Phone";
            internal const string COL_EMAIL = "Email";
            internal const string COL_CONTACTTYPE = "ContactType";
            internal const string COL_CLIENTTYPE = "ClientType";
        }

        /// <summary>
        /// Policy columns and XPath. This xpathPolicyId ("get/Policy") differs from
        /// MCValueSearch.xpathPolicyId, so the two must not be swapped.
        /// </summary>
        public class Policy
        {
            internal const string ATTR_ID = "id";
            internal const string xpathPolicyId = "get/Policy";
            /// <summary>
            /// Used bare in GetPolicies ("in" list) and GetPlcyGroupByRole ("eq"). Stage and
            /// HoldingType, by contrast, are prefixed with "Policy." there.
            /// </summary>
            internal const string COL_PARTYROLE = "PartyRole";
            internal const string COL_HOLDINGCONTACTID = "HoldingContactID";
            internal const string COL_POLICYNUMBER = "PolicyNumber";
            internal const string COL_PLANNAME = "PlanName";
            internal const string COL_HOLDINGTYPE = "HoldingType";
            internal const string COL_HOLDINGTYPETEXT = "HoldingTypeText";
            /// <summary>
            /// GetPolicies prefixes this and HoldingType with "Policy." when building its
            /// condition, giving "Policy.Stage".
            /// </summary>
            internal const string COL_STAGE = "Stage";
            internal const string COL_POLICYSTATUS = "PolicyStatus";
            /// <summary>
            /// Used unprefixed as the first term of every GetPolicies condition.
            /// </summary>
            internal const string COL_CONTACTID = "ContactID";
        }

        public class MCValueSearch
        {
            internal const string ATTR_ID = "id";
            /// <summary>
            /// GetMergeCodeValues always sets the id on the Contact element. It sets the id on the
            /// Policy element only when a policy id is given, and otherwise removes every element
            /// named Policy.
            /// </summary>
            internal const string xpathContactId = "mnemonic/object/Contact";
            internal const string xpathPolicyId = "mnemonic/object/Policy";
            /// <summary>
            /// Path of the element that GetMergeCodeValues replaces with its generated list of code
            /// elements.
            /// </summary>
            internal const string xpathCodes = "mnemonic/codes";

            /// <summary>
            /// Mergecode from request
            /// </summary>
            internal const string COL_MERGECODE = "MergeCode";
            /// <summary>
            /// Per-row result attributes. GetMergeCodeValues copies MergeCodeValue into its
            /// dictionary under the MergeCode key.
            /// </summary>
            internal const string COL_MERGECODEVALUE = "MergeCodeValue";
            internal const string COL_ERROR = "Error";
        }

        public class InterestParty
        {
            /// <summary>
            /// Name is read by GetContingentBeneficiaryName and ContactID by GetPlcyGroupByRole, in
            /// both cases from the first returned row only.
            /// </summary>
            internal const string COL_Name = "Name";
            internal const string COL_CONTACTID = "ContactID";
        }

        public class HouseHoldMember
        {
            /// <summary>
            /// GetHouseHoldMembers collects this attribute from every returned row.
            /// </summary>
            internal const string COL_CONTACTID = "ContactID";
        }

        /// <summary>
        /// Maps holding type ids 1 through 15 to display names, for example 3 to "Annuity". Looking
        /// up any other key with the indexer throws KeyNotFoundException.
        /// </summary>
        internal static Dictionary<int, string> HOLDING_TYPES = new Dictionary<int, string>{{1,"Life"},{2,"DI"},{3,"Annuity"},{4,"LTC"},{5,"Medical"},{6,"Homeowner"},
                    {7,"Auto"},{8,"Umbrella"},{9,"Other"},{10,"Critical Illness"},{11,"Life - Variable"},{12,"Annuity - Variable"},{13,"Property Casualty"},{14,"Dental"},{15,"Vision"}};

        /// <summary>
        /// Merge codes with string return type
        /// </summary>
        internal static List<string> STRING_VALUE_MERGECODE = new List<string>{
            "F_PLCY_NO",
            "PolicyNumber",
            "F_LTC_BENIFITLENGTH"
        };

        /// <summary>
        /// Merge codes with percent return type
        /// </summary>
        internal static List<string> STRING_PERCENT_MERGECODE = new List<string>{
            "F_ANNUITY_ANNRATE"
        };
    }
}
