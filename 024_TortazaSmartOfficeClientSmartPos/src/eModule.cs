namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Module numbers of FormPostFile's link buttons; the same numbers as ModuleProperties.
	/// </summary>
	internal enum eModule : int
	{
		UNKNOWN			= 0,
		PCM				= ModuleProperties.PendingCases,
		POLICY			= ModuleProperties.Policy,
		INVESTMENT		= ModuleProperties.Investment,
		ACCTMASTER		= ModuleProperties.AcctMaster,
		OPPORTUNITY		= ModuleProperties.Opportunity,
		ACTIVITYPAL		= ModuleProperties.Activities,
		CHANGEMGMT		= ModuleProperties.ChangeMgmtTkt,
		SERVICEREQUEST	= ModuleProperties.ServiceRequest
	}
}
