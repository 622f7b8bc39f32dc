namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for eCaseSearchType.
	/// </summary>
	internal enum eCaseSearchType : int
	{
		/// <summary>
		/// Zero, the default for the enum, means no case search is chosen.
		/// </summary>
		NONE                            = 0,
		POLICY_PCM_USING_CONTACT_NAME   = 1,
		POLICY_PCM_USING_POLICYNUMBER   = 2
	}
}
