/*
 * Reads the recurrence pattern of the Outlook appointment or task shown in this form region and
 * turns it into a Recurrence object of string codes, stored on oActivityInfo.RecurrenceDetails.
 * ReadRecurrence picks the item type, returns early for non-recurring items, maps Outlook's
 * recurrence type, day mask, dates, instance and interval to those codes, then releases the COM
 * pattern object. Exceptions are logged through _siManager instead of being rethrown. Dispose
 * releases the designer components before the base form region.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using SWF = System.Windows.Forms;

using Microsoft.Office.Tools.Outlook;
using System.Runtime.Versioning;


namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class SOClientTask : FormRegionBase
    {
        /// <summary>
        /// Task_GetRecurrence
        /// </summary>
        private void ReadRecurrence()
        {
            try
            {
                // Declared dynamic so the members used below (IsRecurring, GetRecurrencePattern,
                // AllDayEvent) resolve at runtime on whichever item type was found.
                dynamic ReveivedItem = null;
                if (this.OutlookItem is AppointmentItem)
                {
                    ReveivedItem = (AppointmentItem)this.OutlookItem;
                }
                else if (this.OutlookItem is TaskItem)
                {
                    ReveivedItem = (TaskItem)this.OutlookItem;
                }

                // If the item is neither an appointment nor a task, it stays null and
                // oActivityInfo is left untouched.
                if (ReveivedItem != null)
                {
                    if (ReveivedItem.IsRecurring == false)
                        return;

                    Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.Recurrence recurrences = new Recurrence();

                    Microsoft.Office.Interop.Outlook.RecurrencePattern recurrence = ReveivedItem.GetRecurrencePattern();
                    int occurances = recurrence.Occurrences;

                    OlRecurrenceType rType = OlRecurrenceType.olRecursDaily;
                    string recpattern = string.Empty;
                    rType = recurrence.RecurrenceType;
                    // Codes: daily "2", weekly "3", monthly and month-Nth "4", yearly and year-Nth
                    // "5", and any other type "1".
                    switch (rType)
                    {
                        case OlRecurrenceType.olRecursDaily:
                            recpattern = "2";
                            break;
                        case OlRecurrenceType.olRecursMonthly:
                        case OlRecurrenceType.olRecursMonthNth:
                            recpattern = "4";
                            break;
                        case OlRecurrenceType.olRecursWeekly:
                            recpattern = "3";
                            break;
                        case OlRecurrenceType.olRecursYearly:
                        case OlRecurrenceType.olRecursYearNth:
                            recpattern = "5";
                            break;
                        default:
                            recpattern = "1";
                            break;
                    }

                    recurrences.Pattern = recpattern;
                    int subPattern = 1;
                    // SubPattern "2" marks the Nth-weekday forms, such as the second Tuesday of a
                    // month. "1" marks every other form.
                    if (rType == OlRecurrenceType.olRecursMonthNth || rType == OlRecurrenceType.olRecursYearNth)
                        subPattern = 2;
                    else
                        subPattern = 1;

                    recurrences.SubPattern = subPattern.ToString();
                    string weekDayMask = string.Empty;
                    if (!(rType == OlRecurrenceType.olRecursMonthNth || rType == OlRecurrenceType.olRecursYearNth))
                    {
                        // Starts from the numeric mask, so a mask with several days passes through
                        // as its sum. For example, Monday plus Wednesday is 2 + 8 = "10". The
                        // switch only matches when exactly one day is set.
                        int mask = (int)recurrence.DayOfWeekMask;
                        weekDayMask = mask.ToString();
                        switch (recurrence.DayOfWeekMask)
                        {
                            case OlDaysOfWeek.olSunday:
                                weekDayMask = "1";
                                break;
                            case OlDaysOfWeek.olMonday:
                                weekDayMask = "2";
                                break;
                            case OlDaysOfWeek.olTuesday:
                                weekDayMask = "4";
                                break;
                            case OlDaysOfWeek.olWednesday:
                                weekDayMask = "8";
                                break;
                            case OlDaysOfWeek.olThursday:
                                weekDayMask = "16";
                                break;
                            case OlDaysOfWeek.olFriday:
                                weekDayMask = "32";
                                break;
                            case OlDaysOfWeek.olSaturday:
                                weekDayMask = "64";
                                break;
                        }
                        // 62 is Monday through Friday (2+4+8+16+32). A weekly pattern on every
                        // weekday is re-encoded as Pattern "2", SubPattern "2" and WeekdayPattern
                        // "0", overriding the values set above.
                        if (weekDayMask.Equals("62") && recurrence.RecurrenceType == OlRecurrenceType.olRecursWeekly)
                        {
                            recurrences.Pattern = "2";
                            recurrences.SubPattern = "2";
                            recurrences.WeekdayPattern = "0";
                        }
                        else
                        {
                            recurrences.WeekdayPattern = weekDayMask.ToString();
                        }
                    }
                    else
                    {
                        // Nth patterns carry no weekday mask here. Their single day is stored in
                        // Weekday further down.
                        recurrences.WeekdayPattern = string.Empty;
                    }

                    recurrences.Occurrences = occurances.ToString();

                    string strStartDate = string.Empty;
                    // For a TaskItem the first test is true, so || short-circuits and AllDayEvent
                    // is never read on it. Tasks and all-day events are stamped at 12:00 and
                    // formatted without ToUniversalTime. Timed appointments combine the pattern
                    // start date with StartTime and convert to UTC, so 09:30 local at UTC+2
                    // becomes 07:30.
                    if ((ReveivedItem != null && ReveivedItem is TaskItem) || (ReveivedItem != null && ReveivedItem.AllDayEvent))
                    {
                        DateTime objNoon = new DateTime(recurrence.PatternStartDate.Year, recurrence.PatternStartDate.Month, recurrence.PatternStartDate.Day, 12, 0, 0);
                        strStartDate = objNoon.ToString(Constants.UTCDBDateFormat);
                    }
                    else
                    {
                        DateTime dtstart = new DateTime(recurrence.PatternStartDate.Year, recurrence.PatternStartDate.Month, recurrence.PatternStartDate.Day, recurrence.StartTime.Hour, recurrence.StartTime.Minute, recurrence.StartTime.Second);
                        strStartDate = dtstart.ToUniversalTime().ToString(Constants.UTCDBDateFormat);
                    }
                    recurrences.BeginDate = strStartDate;

                    // The end value is built even when NoEndDate is true. EndByOption below tells
                    // the receiver whether it applies.
                    DateTime dtEndDate = recurrence.PatternEndDate;
                    bool noEndDate = recurrence.NoEndDate;
                    string strEndDate = string.Empty;
                    // Uses the same split as the start date. The occurrence's EndTime is used for
                    // timed appointments and noon for tasks and all-day events.
                    if ((ReveivedItem != null && ReveivedItem is TaskItem) || (ReveivedItem != null && ReveivedItem.AllDayEvent))
                    {
                        DateTime objNoon = new DateTime(dtEndDate.Year, dtEndDate.Month, dtEndDate.Day, 12, 0, 0);
                        strEndDate = objNoon.ToString(Constants.UTCDBDateFormat);
                    }
                    else
                    {
                        DateTime dtend = new DateTime(dtEndDate.Year, dtEndDate.Month, dtEndDate.Day, recurrence.EndTime.Hour, recurrence.EndTime.Minute, recurrence.EndTime.Second);
                        strEndDate = dtend.ToUniversalTime().ToString(Constants.UTCDBDateFormat);
                    }
                    recurrences.EndDate = strEndDate;
                    recurrences.RecMonth = recurrence.MonthOfYear.ToString();
                    if (rType == OlRecurrenceType.olRecursMonthNth || rType == OlRecurrenceType.olRecursYearNth)
                    {
                        // Instance 1–4 is passed on as is. A value of 5 or more becomes "255", so
                        // "last Friday" yields RecDate "255".
                        string strDate = recurrence.Instance >= 5 ? "255" : recurrence.Instance.ToString();
                        recurrences.RecDate = strDate;
                    }
                    else
                        recurrences.RecDate = recurrence.DayOfMonth.ToString();

                    if (rType == OlRecurrenceType.olRecursMonthNth || rType == OlRecurrenceType.olRecursYearNth)
                    {
                        string strDay = string.Empty;
                        // Here the day is an ordinal from 1 (Sunday) to 7 (Saturday), not a bit
                        // value. A mask with several days matches no case and leaves Weekday
                        // empty.
                        switch (recurrence.DayOfWeekMask)
                        {
                            case OlDaysOfWeek.olSunday:
                                strDay = "1";
                                break;
                            case OlDaysOfWeek.olMonday:
                                strDay = "2";
                                break;
                            case OlDaysOfWeek.olTuesday:
                                strDay = "3";
                                break;
                            case OlDaysOfWeek.olWednesday:
                                strDay = "4";
                                break;
                            case OlDaysOfWeek.olThursday:
                                strDay = "5";
                                break;
                            case OlDaysOfWeek.olFriday:
                                strDay = "6";
                                break;
                            case OlDaysOfWeek.olSaturday:
                                strDay = "7";
                                break;
                        }
                        recurrences.Weekday = strDay;
                    }

                    int interval = recurrence.Interval;
                    // For yearly patterns Outlook's Interval counts months, so 12 becomes
                    // frequency "1" and 24 becomes "2". Other types pass the interval unchanged.
                    if (recurrence.RecurrenceType == OlRecurrenceType.olRecursYearly || recurrence.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                    {
                        interval = interval / 12;
                    }
                    recurrences.Frequency = interval.ToString();
                    // "1" means no end date and "2" means an end date is set. Occurrences is sent
                    // separately.
                    string endOption = noEndDate ? "1" : "2";
                    recurrences.EndByOption = endOption;

                    oActivityInfo.RecurrenceDetails = recurrences;
                    // Releases the COM reference to the pattern before leaving. It is not reached
                    // if an exception occurs earlier in the block.
                    if (recurrence != null)
                    {
                        Marshal.ReleaseComObject(recurrence);
                        recurrence = null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and swallowed, leaving oActivityInfo.RecurrenceDetails
                // as it was before the call.
                _siManager.LogException(ex);
            }
        }

        #region  Component Designer generated code

        /// <summary>
        /// Managed components are disposed only when disposing is true, not from a finalizer path.
        /// The base class then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
