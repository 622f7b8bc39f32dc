/*
 * Lookup ids held as strings, so they can be written into request text without numeric conversion.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class LookUpIds
    {
        public LookUpIds() { }

        public static readonly string KEYWORDS = "353";
        public static readonly string PURPOSE = "370";
        public static readonly string CATEGORY = "456";
        public static readonly string LETTERTYPE = "135";
        public static readonly string HIPAA_LETTER = "466";
    }
}
