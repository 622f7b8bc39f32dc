/*
 * Names for the user profile search and the template update: search XPaths, result column names,
 * and XPaths into an update/User request.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class UserProfileSearch
    {
        public UserProfileSearch() { }

        public static readonly string xpathUserProfileId    = "search/object/UserProfile/@id";
        public static readonly string xpathUserProfile = "search/object/UserProfile";

        public static readonly string COL_TEMPLATEID = "TemplateID";
        public static readonly string COL_ENVELOPEID = "EnvelopeID";
        public static readonly string COL_HEADERID = "HeaderID";
        public static readonly string COL_FOOTERID = "FooterID";
        public static readonly string COL_HFP = "HFP";
        public static readonly string COL_FFP = "FFP";
        public static readonly string COL_WORDEDITOR = "WordEditor";

        /// <summary>
        /// Despite the COL_ prefix, these three are XPath paths under update/User, and the profile
        /// id is an attribute on UserProfile nested inside User.
        /// </summary>
        public static readonly string COL_USER_ID = "update/User/@id";
        public static readonly string COL_USERPROFILE_ID = "update/User/UserProfile/@id";
        public static readonly string COL_UPDATE_TEMPLATEID = "update/User/UserProfile/TemplateID";
        public static readonly string COL_EMAIL_SIGNATURE = "EmailClientSignature";
        /// <summary>
        /// Literal text of an empty, self-closed element with the same name as COL_EMAIL_SIGNATURE.
        /// </summary>
        public static readonly string NODE_EMAIL_SIGNATURE = "<EmailClientSignature/>";
    }
}
