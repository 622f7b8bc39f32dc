/*
 * Names for the older user profile search: the XPath to the profile's id attribute and six column
 * names, each with the same text as the matching UserProfileSearch field.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class OldUserProfileSearch
    {
        public OldUserProfileSearch() { }

        public static readonly string xpathUserProfileId = "search/object/UserProfile/@id";

        public static readonly string COL_TEMPLATEID = "TemplateID";
        public static readonly string COL_ENVELOPEID = "EnvelopeID";
        public static readonly string COL_HEADERID = "HeaderID";
        public static readonly string COL_FOOTERID = "FooterID";
        public static readonly string COL_HFP = "HFP";
        public static readonly string COL_FFP = "FFP";
    }
}
