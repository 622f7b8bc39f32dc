/*
 * Lists UI option flags, each a distinct bit from 0x01 to 0x200, so several combine into one value
 * with bitwise OR and are tested with AND.
 */
namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    /// <summary>
    /// list of UI options
    /// </summary>
    public enum eUIOption
    {
        DISABLE_PCM_BTN = 0x01,
        DISABLE_POLICY_BTN = 0x02,
        DISABLE_INVESTMENT_BTN = 0x04,
        DISABLE_ACCTMASTER_BTN = 0x08,
        DISABLE_OPPORTUNITY_BTN = 0x10,
        ENABLE_MAKEZIP = 0x20,
        ENABLE_LINKONLY = 0x40,
        ENABLE_FILE_TOOLBAR = 0x80,
        TAG_CONTACTS = 0x100,
        CONFIRMATION_MSG = 0x200
    }
}
