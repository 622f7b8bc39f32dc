namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Bits of the mail posting UI option that FormContacts reads (the same bits as the mail
	/// add-ins' eUIOption: DISABLE_PCM_BTN, DISABLE_OPPORTUNITY_BTN, ADDEMAILTO_SOCONTACT).
	/// </summary>
	internal enum eToolbar_ViewOption : int
	{
		PCM			= 1,
		OPPORTUNITY	= 16,
		New			= 1024
	}

	/// <summary>
	/// Bit of the UI option that pre-selects resolved contacts not posted to before (TAG_CONTACTS).
	/// </summary>
	internal enum eContactFormUIOption : int
	{
		SaveHistory	= 256
	}
}
