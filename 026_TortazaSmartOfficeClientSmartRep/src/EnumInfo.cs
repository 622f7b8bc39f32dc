using System;
using System.Runtime.InteropServices;
 
namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Enum class for all enums
    /// </summary>
    [ComVisible(false)]
    public class EnumInfo
    {
        /// <summary>
        /// Enum used to specify directory type
        /// </summary>
        [ComVisible(false)]
        public enum eDirectoryType
        {
            CACHE = 0,
            DOWNLOAD = 1,
            TEMP = 2,
            UPLOAD = 3,
        }

        /// <summary>
        /// Letter type is an enum type which can take any one of the following values
        /// </summary>
        public enum eLetterType
        {
            LETTER = 1,
            FORM_LETTER = 2,
            ENVELOPE = 3,
            LABEL = 4,
            TEMPLATE = 5,
            HEADER_FOOTER = 6,
            SMSTEMPLATE = 7
        }

        /// <summary>
        /// Letter format is an enum type which can take any one of the following values
        /// </summary>
        public enum eLetterFormat
        {
            MSWORD = 1,
            HTML = 2,
            RTF = 3,
        }
    }
}
