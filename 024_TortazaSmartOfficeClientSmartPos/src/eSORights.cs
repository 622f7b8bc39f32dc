namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for eSORights.
	/// </summary>
	public enum eSORights : int
	{
		/// <summary>
		/// The rights are single-bit flags, so a rights mask is tested with bitwise AND.
		/// </summary>
		OUTLOOK_EMAIL		= 1,
		LOTUS_EMAIL			= 2,
		SMARTPAD_ADD		= 4,
		CONTACT_ADD 		= 8,
		ACTIVITY_ADD		= 16
	}
}
