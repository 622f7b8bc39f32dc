namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Server module ids whose add right is asked (the ModuleID of the user's ModuleACL records);
	/// they are the modules' table ids.
	/// </summary>
	internal enum ModuleSecurity : uint
	{
		CONTACTS		= 1,
		ACTIVITY		= 11,
		SMARTPAD		= 17,
		OPPORTUNITY		= 303,
		SERVICE_REQUEST	= 2425,
		CHANGEMGMT		= 30210
	}
}
