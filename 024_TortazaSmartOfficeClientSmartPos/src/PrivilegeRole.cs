namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Role ids (the RoleID of the user's UserRole records) that grant a privilege.
	/// </summary>
	internal enum PrivilegeRole : int
	{
		ROLE_ENTERPRISEVIEW		= 2,
		ROLE_PRIVATIZE_ACTIVITY	= 3
	}

	/// <summary>
	/// Role ids of the change-management and service-request managers.
	/// </summary>
	internal enum eUserRole : int
	{
		ChangeManager			= 4,
		ServiceRequestManager	= 5
	}
}
