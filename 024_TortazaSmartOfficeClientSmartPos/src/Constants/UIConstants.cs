/*
 * Holds fixed values for the client: the smallest window size and the toolbar height in
 * UIConstants, and the lookup id strings in LookUpIds. All are static readonly fields, so they are
 * set once when the class is first used and cannot be reassigned.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
    class UIConstants
    {
        public static readonly int MIN_WIDTH    = 984;
        public static readonly int MIN_HEIGHT = 550;

        public static readonly int TOOLBAR_HEIGHT = 30;
    }

    /// <summary>
    /// Every id is a string, even the numeric ones, so callers get text and need no conversion.
    /// </summary>
    class LookUpIds
    {
        public static readonly string ACTIVITYTYPE = "19";
        public static readonly string ACTIVITYSUBTYPE = "20";
        public static readonly string KEYWORDS = "353";
        public static readonly string CATEGORY = "456";
        public static readonly string CHANGEMGMT_BUGSTATUS = "20002";
        public static readonly string CHANGEMGMT_RESOLUTION = "20112";

        public static readonly string ACTIVITYREMINDER = "475";
        public static readonly string CONTACT_PRODUCT = "20100";

        public static readonly string SERVICEREQUEST_STATUS = "1612";
        public static readonly string SERVICEREQUEST_SEVERITY = "1611";

        public static readonly string USERPROFILE = "UserProfile";

        public static readonly string LICENSE = "License";
    }

}
