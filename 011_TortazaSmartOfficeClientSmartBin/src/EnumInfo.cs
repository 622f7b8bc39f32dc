/*
 * Groups the enumerations shared by the binder code inside one class. The class and every nested
 * enum are marked ComVisible(false), so COM clients do not see them.
 */
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    [ComVisible(false)]
    public class EnumInfo
    {
        // Nested Types
        [ComVisible(false)]
        public enum FileExtension
        {
            RTF,
            TXT,
            HTM,
            HTML
        }

        [ComVisible(false)]
        public enum eComposeType
        {
            NONE,
            NEW,
            REPLY,
            REPLY_ALL,
            FORWARD
        }

        [ComVisible(false)]
        public enum eDirectoryType
        {
            CACHE,
            DOWNLOAD,
            EXPORT,
            MASTER_ENVELOPE,
            MASTER_FOOTER,
            MASTER_HEADER,
            MASTER_LABEL,
            MASTER_LETTER,
            MASTER_SIGNATURE,
            PREVIEWALL,
            PRINTJOBS,
            PRINTQUEUE,
            TEMP,
            UPLOAD,
            ATTACHMENT
        }

        [ComVisible(false)]
        public enum eEmailOption
        {
            /// <summary>
            /// Values are 1, 3 and 4 with no member for 2, so casting 2 gives an unnamed value.
            /// </summary>
            OUTLOOK = 1,
            SMTP = 3,
            SERVER = 4
        }

        [ComVisible(false)]
        public enum eImportEncoding
        {
            ASCII,
            UNICODE,
            UTF8,
            UTF16,
            SJIS
        }

        [ComVisible(false)]
        public enum eLetterFormat
        {
            /// <summary>
            /// Numbering starts at 1, so HTML is 2, RTF is 3 and TXT is 4; a value of 0 matches no
            /// member.
            /// </summary>
            MSWORD = 1,
            HTML,
            RTF,
            TXT
        }

        [ComVisible(false)]
        public enum eLetterSentMethod
        {
            POSTAL,
            FAX,
            EMAIL,
            SMS,
            LABEL,
            ENVELOPE,
            PREFERREDCOM,
            NOMETHOD
        }

        [ComVisible(false)]
        public enum eLetterType
        {
            /// <summary>
            /// Numbering starts at 1 and each member adds one, ending with LAYOUT at 9.
            /// </summary>
            LETTER = 1,
            FORM_LETTER,
            ENVELOPE,
            LABEL,
            TEMPLATE,
            HEADER_FOOTER,
            SMSTEMPLATE,
            MERGE,
            LAYOUT
        }

        [ComVisible(false)]
        public enum eMailMergeDocType
        {
            NOTAMERGEDOCUMENT = -1,
            FORMLETTERS,
            MAILINGLABELS,
            ENVELOPES,
            DIRECTORY,
            /// <summary>
            /// Members after the -1 continue from 0, so DIRECTORY is 3, and CATALOG is also set to
            /// 3, giving two names for one value. EMAIL and FAX follow as 4 and 5.
            /// </summary>
            CATALOG = 3,
            EMAIL,
            FAX
        }

        [ComVisible(false)]
        public enum eModule
        {
            /// <summary>
            /// CONTACT is 1 and each later member adds one, ending with PRESALEACTPROPOSALS at 15.
            /// </summary>
            CONTACT = 1,
            HOUSEHOLD,
            POLICY,
            PENDINGCASE,
            INVESTMENT,
            UNDERWRITINGREQ,
            ADVISOR,
            ADVLICENSE,
            ADVCONTRACTING,
            ADVAPPOINTMENT,
            ILLUSTRATION,
            AGENDA,
            OPPORTUNITY,
            CARRIER,
            PRESALEACTPROPOSALS
        }

        [ComVisible(false)]
        public enum eSOTableIds
        {
            CONTACT_TABLE = 1,
            /// <summary>
            /// The hex values are 23 for HOLDING_TABLE and 303 for OPPORTUNITY_TABLE.
            /// </summary>
            HOLDING_TABLE = 0x17,
            ACCMASTER_TABLE = 40,
            OPPORTUNITY_TABLE = 0x12f
        }

        [ComVisible(false)]
        public enum eTransactionStatus
        {
            NONE,
            PROCESSING,
            DONE,
            CANCEL,
            PARTIALDONE,
            INVALID
        }
    }
}
