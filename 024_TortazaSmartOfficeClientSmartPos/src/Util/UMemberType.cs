namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
	/// <summary>
	/// Member (link table) types of a posted item. The record types are compared with the module
	/// that SmartUtil.GetCurrentContextModule/GetModuleFromName gives, so they carry the eModules
	/// numbers; the others are the link table ids sent to the server.
	/// </summary>
	internal enum UMemberType : int
	{
		PCM_POLICY					= 1,
		OPPORTUNITY					= 5,
		ACTIVITY					= 7,
		HS_CHANGEMGMT				= 8,
		CONTACT						= 9,
		SERVICEREQUEST				= 11,
		SMARTPAD					= 17,
		HO_POLICY					= 23,
		PCM_POLICYUWQUESTIONNAIRE	= 2,
		PCMSMARTPAD					= 1017,
		ACTSMARTPAD					= 1011,
		HO_CHANGEMGMTSMARTPAD		= 1030
	}
}
