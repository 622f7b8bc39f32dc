/*
 * Table ids are sparse, from CONTACT_TABLE at 1 to INCIDENTRPT_TABLE at 30224, so most ints
 * between them are not defined members. The second group gives fifteen extra names to ids already
 * listed.
 */
namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Summary description for eSOTableIds.
	/// </summary>
	internal enum eSOTableIds : int
	{
		CONTACT_TABLE		= 1,
		ACTIVITY_TABLE 		= 11,
		SMARTPAD_TABLE 		= 17,
        HOLDING_TABLE       = 23,
        PRODUCT_TABLE       = 24,
		POLICY_TABLE		= 27,
		ACCTMASTER_TABLE	= 40,
		POSITION_TABLE		= 41,
		NEWBUS_TABLE		= 70,
        PRODUCT_ALIAS_TABLE = 103,
		RTREQ_TABLE			= 132,
		VENDOR_TABLE		= 133,
		RECRUITREQ_TABLE	= 146,
		AGENTLICENSE_TABLE	= 154,
		EOSTATUS_TABLE		= 157,
		APPOINTMENTS_TABLE	= 159,
        GROUPPOLICY_HOLDING_ALIAS_TABLE = 205,
        EZMAIL_TABLE        = 267,
        EZMAILATTACH_TABLE  = 268,
		CAMPAIGN_TABLE		= 302,
		OPPORTUNITY_TABLE	= 303,
		LEADS_TABLE			= 304,
		IMAGE_TABLE			= 355,
		GROUPPRODUCT_ALIAS_TABLE = 639,
		COMMRATE_TABLE		= 927,
		COMMCARRIERPAY_TABLE= 935,
		COMMRECONCILE_TABLE	= 936,
		COMMPAYABLE_TABLE	= 937,
	    EVNTTEMPLATE_TABLE	= 940,
		SITEINFO_TABLE		= 941,
        EVNTOCCURRENCE_TABLE = 942,
        TASKTEMPLATE_TABLE  = 948,
		CONTRACT_TABLE	    = 2041,
		COMMLOADHEADER_TABLE= 2149, 
		COMMBATCH_TABLE		= 2250,
		COMMADVCHECK_TABLE	= 2251,
		SERVICEREQUEST_TABLE= 2425,
		COMMPOSTCHECK_TABLE	= 2449,
        PRODUCT_TABLE_ALIAS = 2553,
        TASKLIBRARY_TABLE   = 2768,
		/// <summary>
		/// CHANGEMGMT_TABLE is 30210 while eModules.MODULE_CHANGEMGMT is 8, so converting between
		/// the two enums through int lands on an unrelated member.
		/// </summary>
		CHANGEMGMT_TABLE	= 30210,
		INCIDENTRPT_TABLE	= 30224,
		// The names SmartUtil's context lookup uses, for the same table ids.
		LEADSS_TABLE			= LEADS_TABLE,
		POLICYOWNER_TABLE		= POLICY_TABLE,
		POLICYOWNERPCM_TABLE	= NEWBUS_TABLE,
		CASE_TABLE				= CHANGEMGMT_TABLE,
		MARKETACCOUNT_TABLE		= ACCTMASTER_TABLE,
		GROUPBENEFITS_TABLE		= GROUPPOLICY_HOLDING_ALIAS_TABLE,
		PRODUCTALIAS_TABLE		= PRODUCT_ALIAS_TABLE,
		COMMCARRIERSPAY_TABLE	= COMMCARRIERPAY_TABLE,
		COMMPAYABRECV_TABLE		= COMMPAYABLE_TABLE,
		REQ_TABLE				= RTREQ_TABLE,
		CONTACTAPPOINTMENTS_TABLE = APPOINTMENTS_TABLE,
		CONTACTVENDOR_TABLE		= VENDOR_TABLE,
		INCIDENTREPORT_TABLE	= INCIDENTRPT_TABLE,
		GROUPPRODUCTALIAS_TABLE	= GROUPPRODUCT_ALIAS_TABLE,
		PRODUCTALIASE_TABLE		= PRODUCT_TABLE_ALIAS
	}
}
