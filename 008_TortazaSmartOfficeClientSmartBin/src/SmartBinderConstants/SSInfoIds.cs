/*
 * Four section names whose values equal their field names, so SSInfoIds.Letters is the string
 * Letters.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants
{
    class SSInfoIds
    {
        public SSInfoIds() { }
               
        public static readonly string Letters         = "Letters";
        public static readonly string HeaderFooter    = "HeaderFooter";
        public static readonly string Policies        = "Policies";
        public static readonly string Contacts        = "Contacts";
    }
}
