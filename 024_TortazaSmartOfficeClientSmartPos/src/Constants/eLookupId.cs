/*
 * Lookup ids as int values; the declaration order does not follow the numbers, so ACTIVITYPRIORITY
 * is 21 though it is listed after 20112.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eLookupId.
	/// </summary>
	public enum eLookupId : int
    {
        ACTIVITYTYPE            = 19,
        ACTIVITYSUBTYPE         = 20,
        KEYWORDS                = 353,
        CATEGORY                = 456,
        ACTIVITYREMINDER        = 475,

        SERVICEREQUEST_SEVERITY = 1611,
        SERVICEREQUEST_STATUS   = 1612,

        CHANGEMGMT_BUGSTATUS    = 20002,
        CONTACT_PRODUCT         = 20100,
        CHANGEMGMT_RESOLUTION   = 20112,

        ACTIVITYSTATUS          = 22,
        ACTIVITYPRIORITY        = 21,

        /// <summary>
        /// Casting an int outside these values still compiles and runs, but Enum.IsDefined reports
        /// false for it.
        /// </summary>
        USERSTATUS              = 27,
        USERROLE                = 28
    }
}
