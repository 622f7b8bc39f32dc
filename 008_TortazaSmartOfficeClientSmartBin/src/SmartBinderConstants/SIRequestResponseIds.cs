/*
 * String ids naming each request and its response, one per operation, written in upper case with
 * underscores. Newer variants carry a V710 suffix and older ones an _OLD suffix, kept as separate
 * fields beside the base ids. Field names do not always match the text: MCValueSearch holds
 * MERGECODE_VALUE_SEARCH, and LetterMFContactSearch holds LETTERCONTACT_MF_SEARCH. Default string
 * equality is ordinal and case-sensitive, so lowercase text would match none of them.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class SIRequestResponseIds
    {
        public SIRequestResponseIds() { }

        public static readonly string SessionCheck = "SESSION_CHECK";
        /// <summary>
        /// Inside this class, the simple name LetterSearch binds to this field, not to the class of
        /// the same name in this namespace; the same holds for PolicySearch, LookupSearch and
        /// MCSearchAll. Code elsewhere reaches the field as SIRequestResponseIds.LetterSearch.
        /// </summary>
        public static readonly string LetterSearchAll = "LETTER_SEARCH_ALL";
        public static readonly string LetterSearch = "LETTER_SEARCH";
        public static readonly string LetterInsert = "LETTER_INSERT";
        public static readonly string LetterInsertV710 = "LETTER_INSERT_V710";
        public static readonly string LetterUpdate = "LETTER_UPDATE";
        public static readonly string LetterUpdateV710 = "LETTER_UPDATE_V710";
        public static readonly string LetterContactSearch = "LETTERCONTACT_SEARCH";
        public static readonly string LetterContactInsert = "LETTERCONTACT_INSERT";
        public static readonly string LetterContactUpdate = "LETTERCONTACT_UPDATE";
        public static readonly string LetterMFContactSearch = "LETTERCONTACT_MF_SEARCH";
        public static readonly string LetterMFContactInsert = "LETTERCONTACT_MF_INSERT";
        public static readonly string LetterSystemSearch = "LETTERSYSTEM_SEARCH";
        public static readonly string PolicySearch = "POLICY_SEARCH";
        public static readonly string LookupSearch = "LOOKUP_SEARCH";
        public static readonly string MCValueSearch = "MERGECODE_VALUE_SEARCH";
        public static readonly string MCContactValueSearch = "MERGECODE_CONTACTVALUE_SEARCH";
        public static readonly string MCSearchAll = "MERGECODE_SEARCH_ALL";
        public static readonly string UserProfileSearch = "USERPROFILE_SEARCH";
        public static readonly string ContactSearch = "CONTACT_SEARCH";
        public static readonly string WebAddressSearch = "WEBADDRESS_SEARCH";
        public static readonly string Transaction = "TRANSACTION";
        public static readonly string OfficeSearch = "OFFICE_SEARCH";
        public static readonly string LetterSearchModified = "LETTER_SEARCH_MODIFIED";
        public static readonly string CatalogLetterContact = "CATALOG_LETTERCONTACT";
        public static readonly string CatalogLetter = "CATALOG_LETTER";
        public static readonly string CatalogSearch = "CATALOG_SEARCH";
        public static readonly string UpdateUserTemplate = "UPDATE_USER_TEMPLATE";
        /// <summary>
        /// From here on, some field names equal their values exactly, as SEARCHCONTACTS and
        /// LETTER_UPDATE_RTF2DOCX do.
        /// </summary>
        public static readonly string SEARCHCONTACTS = "SEARCHCONTACTS";
        public static readonly string LETTER_DETAILS = "LETTER_DETAILS";
        public static readonly string PreferredEmailSearch = "PREFERRED_WEBADDRESS_SEARCH";
        public static readonly string LETTER_UPDATE_RTF2DOCX = "LETTER_UPDATE_RTF2DOCX";
        public static readonly string LETTER_SEARCH_MODIFIEDON = "LETTER_SEARCH_MODIFIEDON";
        /// <summary>
        /// The _OLD ids match the Old classes of this namespace by name; for example,
        /// OldLetterInsert holds LETTER_INSERT_OLD.
        /// </summary>
        public static readonly string OldUserProfileSearch = "USERPROFILE_SEARCH_OLD";
        public static readonly string OldLetterContactSearch = "LETTERCONTACT_SEARCH_OLD";
        public static readonly string OldLetterInsert = "LETTER_INSERT_OLD";
        public static readonly string OldLetterUpdate = "LETTER_UPDATE_OLD";
        public static readonly string OldLetterContactInsert = "LETTERCONTACT_INSERT_OLD";
        public static readonly string OldLetterMFContactSearch = "LETTERCONTACT_MF_SEARCH_OLD";
        public static readonly string OldLetterMFContactInsert = "LETTERCONTACT_MF_INSERT_OLD";
    }
}
