/*
 * Records named usage events for the Outlook add-in through one shared Application Insights
 * TelemetryClient. Initialize must run first: it builds the client only when given a usable key,
 * attaches user, office, application and site context properties, and sets the flag that the
 * tracking and flush methods check. The one-argument TrackEvent also requires an active SIManager
 * session and counts calls, flushing when the counter reaches the threshold; the three-argument
 * overload skips both. Every method logs exceptions through SIManager instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class TelemetryHelper
    {
        #region "Events"
        /// <summary>
        /// Each string is passed to TrackEvent and becomes the event name shown in Application
        /// Insights, so changing one splits that event's history under a new name.
        /// </summary>
        internal static string Track_OpenSmartpad = "SmartPad – Open";
        internal static string Track_EditSmartpad = "SmartPad – Edit";
        internal static string Track_DeleteSmartpad = "SmartPad – Delete";
        internal static string Track_AddSmartpad = "SmartPad – Add";

        internal static string Track_OpenActivityNote = "ActivityNote – Open";
        internal static string Track_EditActivityNote = "ActivityNote – Edit";
        internal static string Track_DeleteActivityNote = "ActivityNote – Delete";
        internal static string Track_AddActivityNote = "ActivityNote – Add";

        internal static string Track_EditActivity = "Activity – Edit";
        internal static string Track_DeleteActivity = "Activity – Delete";
        internal static string Track_AddActivity = "Activity – Add";
        internal static string Track_ActivityMarkDone = "Activity – Mark Done";
        internal static string Track_TaskAdd = "Task - Add";


        internal static string Track_AddDocument = "Documents – Add";
        internal static string Track_EditDocument = "Documents – Edit";
        internal static string Track_DeleteDocument = "Documents – Delete";
        internal static string Track_EmailDocument = "Documents – Email";

        internal static string Track_OpenLetter = "Letter – Open";
        internal static string Track_AddLetter = "Letter – Add";


        internal static string Track_Policy_ViewDetails = "Policy – View Details";
        internal static string Track_Policy_EmailCaseMgr = "Policy – Email Case Manager";
        internal static string Track_Policy_ViewRequirements = "Policy – View Underwriting Requirements";
        internal static string Track_Policy_ViewPOSRequirements = "Policy – View POS Requirements";
        internal static string Track_GrpPolicy_ViewRequirements = "GroupPolicy – View Requirements";
        internal static string Track_GrpPolicy_ViewDetails = "Group Policy – View Details";

        internal static string Track_AddKeyRel = "Key Relation – Add Personal Relation";
        internal static string Track_AddBusinessRel = "Key Relation – Add Business Relation";
        #endregion

        /// <summary>
        /// Static and shared by all callers; it starts at 1 and goes back to 1 after each flush.
        /// The increment runs after each tracked event, so the 49th event lifts it from 49 to 50
        /// and triggers a flush, giving one flush per 49 session-checked events.
        /// </summary>
        internal  static int Counter = 1;

        #region "Telemetry Helper Instance... private constructor"

        /// <summary>
        /// Instance field read against the static Counter; with the single instance the two behave
        /// as one setting.
        /// </summary>
        int MaxEventsForFlushing = 50;//Max Events To Send with every request to Application Insights.


        private TelemetryHelper() { }
        /// <summary>
        /// Built eagerly when the class is first used; the private constructor makes this the only
        /// instance, reached through Instance.
        /// </summary>
        private static readonly TelemetryHelper instance = new TelemetryHelper();

        internal static TelemetryHelper Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        private TelemetryClient _telemetry;
        /// <summary>
        /// Stays false until Initialize finishes, so tracking or flushing before Initialize, or
        /// with no usable key, does nothing.
        /// </summary>
        bool _useTelemetry = false;

        #region "Track Events"
        internal void Initialize(string InstrumentationKey)
        {
            try
            {
                // Empty keys and the literal text "null" in any casing are treated as no key,
                // leaving telemetry off.
                if (!string.IsNullOrEmpty(InstrumentationKey) && !string.Equals(InstrumentationKey, "null", StringComparison.OrdinalIgnoreCase))
                {
                    SIManager.Instance.LogMessage("Insights Key found. Hence Initializing Telemetry");
                    _telemetry = new TelemetryClient();
                    _telemetry.InstrumentationKey = InstrumentationKey;
                    // These properties are added to the client's context, so they travel with
                    // every event it sends. If SiteName, OfficeName or SOUserName is null, ToUpper
                    // throws, the catch logs it, and _useTelemetry stays false.
                    _telemetry.Context.Properties.Add("User Name", SIManager.Instance.SiteName.ToUpper() + "_" + SIManager.Instance.OfficeName.ToUpper() + "_" + SIManager.Instance.SOUserName.ToUpper());
                    _telemetry.Context.Properties.Add("Office Name", SIManager.Instance.SiteName.ToUpper() + "_" + SIManager.Instance.OfficeName.ToUpper());
                    _telemetry.Context.Properties.Add("Application Name", "SmartOffice Contact Plugin for Microsoft Office Outlook");
                    _telemetry.Context.Properties.Add("Site Name", SIManager.Instance.SiteName.ToUpper());
                    // Repeats the key test on the value read back from the client; it runs only
                    // after all four properties are added.
                    _useTelemetry = !string.IsNullOrEmpty(_telemetry.InstrumentationKey) && !string.Equals(_telemetry.InstrumentationKey, "null", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        internal void TrackEvent(string eventName)
        {
            try
            {
                // CheckSession must be true, so events raised without an active session are
                // dropped and not counted.
                if (_useTelemetry && _telemetry != null && SIManager.Instance.CheckSession)
                {
                    _telemetry.TrackEvent(eventName, null, null);

                    Counter++;
                    if (Counter >= MaxEventsForFlushing)
                    {
                        Counter = 1;
                        SIManager.Instance.LogMessage("Counter Exceeded.... Hence flushing to Insights");
                        TelemetryFlush();
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        internal void TrackEvent(string eventName, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {
            try
            {
                // This overload has no session check and does not advance Counter, so its events
                // only go out on a later flush or through the client's own sending.
                if (_useTelemetry && _telemetry != null)
                {
                    _telemetry.TrackEvent(eventName, properties, measurements);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        internal void TelemetryFlush()
        {
            try
            {
                if (_useTelemetry && _telemetry != null)
                {
                    // Sends whatever the client has buffered. It runs when the counter threshold
                    // is hit and whenever a caller invokes TelemetryFlush directly.
                    _telemetry.Flush();
                    SIManager.Instance.LogMessage("Flushed to Insights");
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        #endregion
    }
}
