/*
 * Holds a recurrence rule entirely as strings, from pattern, weekday and date parts to frequency,
 * end-by option and occurrence count; nothing is parsed, every value starts null, and
 * ActivityInfo.RecurrenceDetails carries it.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class Recurrence
    {
        #region "properties"
        internal string Pattern { get; set; }
        internal string SubPattern { get; set; }
        internal string Weekday { get; set; }
        internal string WeekdayPattern { get; set; }
        internal string BeginDate { get; set; }
        internal string EndDate { get; set; }
        internal string RecDate { get; set; }
        internal string RecMonth { get; set; }
        internal string Frequency { get; set; }
        internal string EndByOption { get; set; }
        internal string Occurrences { get; set; }
        #endregion
    }
}
