/*
 * Holds one opportunity as strings only, including Potential, ActualSell, Probability and
 * CloseDate, so parsing is left to callers; every property is null until set.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class OpportunityInfo
    {
        internal string OpportunityID { get; set; }
        internal string OpportunityName { get; set; }
        internal string CurrentStage { get; set; }
        internal string Potential { get; set; }
        internal string ActualSell { get; set; }
        internal string CloseDate { get; set; }
        internal string CurrentStageID { get; set; }
        internal string OpportunityTypeID { get; set; }
        internal string Probability { get; set; }
    }
}
