namespace Tortaza.SmartOffice.Client.SmartPost.Constants
{
	/// <summary>
	/// Bits of the context search option: which kinds of current SmartOffice records a mail is
	/// posted to.
	/// </summary>
	internal enum ecpostOption : int
	{
		MULTIPLE_CONTACT		= 1,
		MULTIPLE_OPPORTUNITY	= 2,
		MULTIPLE_POLICY			= 4
	}

	/// <summary>
	/// Bit of the mail posting UI option that asks for the confirmation message (CONFIRMATION_MSG).
	/// </summary>
	internal enum eMailPostingUIOption : int
	{
		SHOWCONFIRMMSG	= 512
	}
}
