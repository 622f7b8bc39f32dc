namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for eContactSearchType.
	/// </summary>
	internal enum eContactSearchType : int {
		/// <summary>
		/// Zero, the default for the enum, is BOTH, so an unset value searches both contacts and
		/// businesses.
		/// </summary>
		BOTH        = 0,		
		CONTACT     = 1,
		BUSINESS    = 2,
        POLICY      = 3,
        ADVISOR     = 4,
	}
}
