/*
 * UI option bits, each a distinct power of two, combined with bitwise OR: DISABLE_PCM_BTN |
 * ENABLE_MAKEZIP is 33. Without a Flags attribute, ToString on 33 gives "33", not the member
 * names.
 */
namespace Tortaza.SmartOffice.Client.SmartPost
{
	/// <summary>
	/// Summary description for UIOption.
	/// </summary>
	public enum eUIOption : int 
	{
		DISABLE_PCM_BTN			= 1,
		DISABLE_POLICY_BTN		= 2,
		DISABLE_INVESTMENT_BTN	= 4,
		DISABLE_ACCTMASTER_BTN	= 8,
		DISABLE_OPPORTUNITY_BTN	= 16,
		ENABLE_MAKEZIP			= 32,
		ENABLE_LINKONLY			= 64,
		ENABLE_FILE_TOOLBAR		= 128,
		TAG_CONTACTS			= 256,
        CONFIRMATION_MSG        = 512,
        ADDEMAILTO_SOCONTACT    = 1024,
        // The names the file posting form reads, for the same bits.
        NONE                    = 0,
        SUPPRESS_PCM            = DISABLE_PCM_BTN,
        SUPPRESS_POLICY         = DISABLE_POLICY_BTN,
        SUPPRESS_INVESTMENT     = DISABLE_INVESTMENT_BTN,
        SUPPRESS_ACCOUNTMASTER  = DISABLE_ACCTMASTER_BTN,
        SUPPRESS_OPPORTUNITY    = DISABLE_OPPORTUNITY_BTN,
        SHOW_FILE_COMPRESS      = ENABLE_MAKEZIP,
        SHOW_FILE_LINK          = ENABLE_LINKONLY,
        SHOW_FILE_DRAG          = ENABLE_FILE_TOOLBAR,
        SELECT_ALL_CONTACTS     = TAG_CONTACTS
    }
}
