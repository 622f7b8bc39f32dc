namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// What FormSearchContacts searches: contacts, businesses, both, advisors, or contacts and
    /// businesses in one list.
    /// </summary>
    public enum eContactSearchType
    {
        BOTH = 0,
        CONTACT = 1,
        BUSINESS = 2,
        ADVISOR = 4,
        CONTACT_AND_BUSINESS = 5
    }
}
