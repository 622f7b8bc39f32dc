/*
 * Two plain data types: DolAdvice pairs an ID and name with a boolean value, and AdviceLinkInfo
 * ties a link ID to an advice ID and name; every string starts null.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public class DolAdvice
    {
        public string DolAdviceId { get; set; }
        public string DolAdviceName { get; set; }
        public bool DolAdviceVal { get; set; }
    }
    public class AdviceLinkInfo
    {
        public string DolAdviceLinkId { get; set; }
        public string DolAdviceName { get; set; }
        public string DolAdviceId { get; set; }
    }
}
