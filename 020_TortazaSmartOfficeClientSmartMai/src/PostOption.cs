namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// How a mail is posted, as stored in the SENT_FROM_* options (Setting.ePostingOption).
    /// </summary>
    internal enum PostOption
    {
        Prompt = 1,
        Auto = 2,
        Manual = 4
    }

    /// <summary>
    /// UI option bits handed to SmartPost.exe (eUIOption TAG_CONTACTS, CONFIRMATION_MSG,
    /// ADDEMAILTO_SOCONTACT).
    /// </summary>
    internal enum PostOptionAttribute
    {
        None = 0,
        ShowContactForm = 256,
        ShowConfirmation = 512,
        ShowBoth = 768,
        SaveToContact = 1024
    }
}
