/*
 * Module numbers run without gaps from MODULE_NULL at 0 to MODULE_PRODUCT_TABLE_ALIAS at 40,
 * followed by shorter names that reuse eight of those values. These are module numbers, a set
 * apart from the table ids in eSOTableIds: MODULE_ACCTMASTER is 4 while ACCTMASTER_TABLE is 40.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eModules.
	/// </summary>
	internal enum eModules : int
	{
		/// <summary>
		/// Zero is default(eModules), so an unset field or a failed Enum.TryParse reads as
		/// MODULE_NULL.
		/// </summary>
		MODULE_NULL			    = 0,
		MODULE_PCM			    = 1,
		MODULE_POLICY		    = 2,
		MODULE_INVESTMENT	    = 3,
		MODULE_ACCTMASTER	    = 4,
		MODULE_OPPORTUNITY	    = 5,
        MODULE_LEADS            = 6,
		MODULE_ACTIVITY		    = 7,
		MODULE_CHANGEMGMT	    = 8,
        MODULE_CONTACT		    = 9,
        MODULE_CONTRACT         = 10,
		MODULE_SERVICEREQUEST	= 11,
		MODULE_EVNTTEMPLATE	    = 12,
		MODULE_EVNTOCCURRENCE	= 13,
		MODULE_TASKTEMPLATE	    = 14,
		MODULE_TASKLIBRARY	    = 15,
		MODULE_CAMPAIGN		    = 16,
		MODULE_GROUPPOLICY	    = 17,
		MODULE_EOSTATUS		    = 18,
		MODULE_PRODUCT_ALIAS    = 19,
		MODULE_COMMPOSTCHECK	= 20,
		MODULE_COMMCARRIERPAY	= 21,
		MODULE_COMMPAYABLE	    = 22,
		MODULE_COMMRECONCILE	= 23,
        MODULE_COMMBATCH        = 24,
		MODULE_COMMLOADHEADER	= 25,
		MODULE_RTREQ		    = 26,
		MODULE_RECRUITREQ	    = 27,
		MODULE_AGENTLICENSE	    = 28,
		MODULE_APPOINTMENTS	    = 29,
		MODULE_COMMRATE		    = 30,
		MODULE_COMMADVCHECK	    = 31,
        MODULE_SITEINFO         = 32,
        MODULE_POLICY2          = 33,
        MODULE_OPPORTUNITY2     = 34,
        MODULE_HOLDING          = 35,
        MODULE_VENDOR           = 36,
        MODULE_PRODUCT          = 37,
        MODULE_INCIDENTRPT      = 38,
        MODULE_GROUPPRODUCT_ALIAS_TABLE     = 39,
        MODULE_PRODUCT_TABLE_ALIAS          = 40,
        // The names FormContacts' link buttons use, for the same modules.
        PCM                 = MODULE_PCM,
        /// <summary>
        /// Each short name shares its number with a MODULE_ entry, so ToString on 2 may print
        /// either Policy or MODULE_POLICY, and one switch cannot list both as cases.
        /// </summary>
        Policy              = MODULE_POLICY,
        Investment          = MODULE_INVESTMENT,
        AccountMaster       = MODULE_ACCTMASTER,
        Opportunity         = MODULE_OPPORTUNITY,
        Activity            = MODULE_ACTIVITY,
        ChangeMgmt          = MODULE_CHANGEMGMT,
        ServiceRequest      = MODULE_SERVICEREQUEST
    }
}
