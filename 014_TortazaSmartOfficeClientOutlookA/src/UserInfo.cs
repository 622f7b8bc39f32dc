/*
 * Holds a user's ID, full name, user name and email address as strings, all null until set.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class UserInfo
    {
        internal string UserID { get; set; }
        internal string UserFullName { get; set; }
        internal string UserName { get; set; }
        internal string Email { get; set; }
    }
}
