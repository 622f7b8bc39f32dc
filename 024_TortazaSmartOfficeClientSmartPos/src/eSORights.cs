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
		ACTIVITY_ADD		= 16,
		// The names HasPostingRights reads, for the same bits.
		SR_NONE				= 0,
		SR_OUTLOOKMAIL		= OUTLOOK_EMAIL,
		SR_LOTUSNOTESMAIL	= LOTUS_EMAIL,
		SR_POSTING			= SMARTPAD_ADD,
		SR_ADD_CONTACTS		= CONTACT_ADD,
		SR_ADD_ACTIVITY		= ACTIVITY_ADD
	}
}
