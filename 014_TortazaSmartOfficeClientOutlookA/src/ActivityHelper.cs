/*
 * Fetches an activity's notes and history from the server as DataTables, and matches an Outlook
 * item to its server activity record. Each fetch method clears its cached table and flag, fills
 * one shared RequestInfo and hands it to Util.GetDataFromResponse. It then reshapes the returned
 * table through FormatColumns, where coded values become lookup text and note dates become local
 * time. Callers run GetActivityNotes or GetActivityHistory first, then read the matching Has flag
 * and table property. GetActivityID fills a request template, parses the XML reply into the given
 * ActivityInfo and stores the result in SIManager's ActivityMap under the item's Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    // Gets the saved notes and history of an activity from the server
    class ActivityHelper
    {
        private TimeZoneInfo Timezoneinfo = TimeZoneInfo.Local;
        string str_Response = string.Empty;
        /// <summary>
        /// Holds the result of the last GetActivityNotes call. Rely on it only while
        /// _HasActivityNotes is true.
        /// </summary>
        private DataTable _DtActivityNotes;
        private DataTable _DtActivityHistory;
        bool _HasActivityNotes = false, _HasActivityhistory = false, _IsAllDayActivity = false;
        SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// Both fetch methods reuse this one request object. Each call overwrites Request, Args,
        /// TableName, HeaderTextNode and DeleteID before sending, and reads the rows back from its
        /// dt field.
        /// </summary>
        RequestInfo _oRequestInfo = new RequestInfo();

        public ActivityHelper() { }
        /// <summary>
        /// The caller sets this before GetActivityID. When it is true, the request sends dates at a
        /// fixed noon time instead of converting start and end to UTC.
        /// </summary>
        internal bool IsAllDayEvent
        {
            set
            {
                this._IsAllDayActivity = value;
            }
            get
            {
                return this._IsAllDayActivity;
            }
        }
        internal void GetActivityNotes(string ActivityID)
        {

            // An empty ID returns before the reset below, so the results of the previous call stay
            // readable.
            if (string.IsNullOrEmpty(ActivityID))
                return;
            str_Response = string.Empty;
            _DtActivityNotes = null;
            _HasActivityNotes = false;

            try
            {
                // Run Query and get results
                object[] param = null;
                param = new object[] { ActivityID };

                _oRequestInfo.Request = Constants.ActivityNotes;
                _oRequestInfo.Args = param;
                _oRequestInfo.TableName = "SmartPad";
                _oRequestInfo.HeaderTextNode = Constants.SMARTPAD + "/";
                _oRequestInfo.DeleteID = false;

                // When the server does not expose the SmartPadIsDolAdvice column, the response
                // node SmartPadDolAdviceNotes is named for removal before parsing.
                if (!_SIManager.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice"))
                    _oRequestInfo.NodeToRemove = "SmartPadDolAdviceNotes";

                Util.GetDataFromResponse(_oRequestInfo);
                _DtActivityNotes = _oRequestInfo.dt;

                if (_DtActivityNotes != null && _DtActivityNotes.Rows.Count > 0)
                {
                    // Sorting only the DefaultView does not reorder the table's Rows. Copying the
                    // view with ToTable gives a new table whose rows run newest first.
                    _DtActivityNotes.DefaultView.Sort = ResourceHelper.COL_SP_DATE + " desc";
                    _DtActivityNotes = _DtActivityNotes.DefaultView.ToTable();
                    // HTMLNotes and the time column start empty, and FormatColumns fills both for
                    // each row. The time column is moved to position 1 so it sits right after the
                    // first column.
                    DataColumn oColumnNotes = new DataColumn("HTMLNotes", Type.GetType("System.String"));
                    DataColumn oTimeColumn = new DataColumn(ResourceHelper.COL_SP_TIME, Type.GetType("System.DateTime"));
                    _DtActivityNotes.Columns.Add(oColumnNotes);
                    _DtActivityNotes.Columns.Add(oTimeColumn);
                    _DtActivityNotes.Columns[ResourceHelper.COL_SP_TIME].SetOrdinal(1);
                    FormatColumns(ref _DtActivityNotes, "SmartPad");
                    // Each user-ID column goes through Util.PopulateUserNames, and the table that
                    // call returns replaces the current one.
                    _DtActivityNotes = Util.PopulateUserNames(_DtActivityNotes, ResourceHelper.COL_SP_MODIFIEDBY);
                    _DtActivityNotes = Util.PopulateUserNames(_DtActivityNotes, ResourceHelper.COL_SP_CREATEDBY);
                    // The flag becomes true only after every step above succeeds. If a step
                    // throws, the flag stays false even though _DtActivityNotes may already hold a
                    // table.
                    _HasActivityNotes = true;
                }
                else
                {
                    _HasActivityNotes = false;
                    _DtActivityNotes = null;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a caller learns of a failure only
                // through HasActivityNotes being false.
                _SIManager.LogException(ex);
            }
        }

        internal void GetActivityHistory(string ActivityID)
        {
            if (string.IsNullOrEmpty(ActivityID))
                return;
            // As in GetActivityNotes, the previous history table and flag are reset first.
            str_Response = string.Empty;
            _DtActivityHistory = null;
            _HasActivityhistory = false;
          
            try
            {
                  // Unlike the notes request, this one sets DeleteID to true and lists the
                  // ActivityHistory and Contact tables in TablestoMerge.
                  List<string> _TablestoMerge =new List<string>();
                _TablestoMerge.Add("ActivityHistory");
                _TablestoMerge.Add("Contact");
                _oRequestInfo.Request = Constants.ActivityHistory;
                _oRequestInfo.Args = new object[] { ActivityID };
                _oRequestInfo.TableName = "ActivityHistory";
                _oRequestInfo.HeaderTextNode = Constants.ActivityHistory + "/";
                _oRequestInfo.DeleteID = true;
                _oRequestInfo.TablestoMerge=_TablestoMerge;
                Util.GetDataFromResponse(_oRequestInfo);

                _DtActivityHistory = _oRequestInfo.dt;

                // Only the outcome column is reformatted for history rows. An empty result sets
                // the table to null so that HasActivityHistory and ActivityHistory agree.
                if (_DtActivityHistory != null && _DtActivityHistory.Rows.Count > 0)
                {
                    FormatColumns(ref _DtActivityHistory, "ActivityHistory");
                    _HasActivityhistory = true;
                }
                else
                {

                    _HasActivityhistory = false;
                    _DtActivityHistory = null;
                    return;
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }

        internal DataTable ActivityNotes
        {
            get
            {
                return this._DtActivityNotes;
            }
        }

        internal bool HasActivityNotes
        {
            get
            {
                return this._HasActivityNotes;
            }
        }

        internal DataTable ActivityHistory
        {
            get
            {
                return this._DtActivityHistory;
            }
        }

        internal bool HasActivityHistory
        {
            get
            {
                return this._HasActivityhistory;
            }
        }

        /// <summary>
        /// Function to Get Outlook Activity ID
        /// </summary>
        /// <param name="OInfo">Activity Info.</param> 
        /// <returns>Activity Info</returns>
        internal ActivityInfo GetActivityID(ActivityInfo OInfo)
        {
            // Response starts as the caller's object. When the reply has no usable Activity
            // element, or parsing throws, that same object comes back, with any fields set before
            // the failure.
            ActivityInfo Response = OInfo;
            try
            {
                XmlNode retrieveActivity =SIManager.Instance.GetRequestxml(Constants.CalendarRMA);
                object[] param = null;

                //IsAllDay events will be in locally saved as well as Standard Time same goes for IsMeeting event they are also in Standard Time 
                if (OInfo.IsAppointmentItem && !this.IsAllDayEvent && !OInfo.IsAllDayEvent)// the second condition keeps all-day events as they are
                {
                    // Timed appointments send start and end converted to UTC in
                    // Constants.UTCDBDateFormat. The subject is XML-escaped because the values are
                    // inserted into the template's inner XML by string.Format.
                    param = new object[] { OInfo.Guid, System.Security.SecurityElement.Escape(OInfo.Subject), OInfo.StartTime.ToUniversalTime().ToString(Constants.UTCDBDateFormat), OInfo.EndTime.ToUniversalTime().ToString(Constants.UTCDBDateFormat), _SIManager.SOUserIdStr };
                }
                else
                {
                    // All-day items, items flagged through IsAllDayEvent and non-appointment items
                    // format their dates with Constants.ShortDBDateformat plus a fixed 12:00:00
                    // time, with no UTC conversion.
                    param = new object[] { OInfo.Guid, System.Security.SecurityElement.Escape(OInfo.Subject), string.Format(Constants.ShortDBDateformat + " 12:00:00", OInfo.StartTime), string.Format(Constants.ShortDBDateformat + " 12:00:00", OInfo.EndTime), _SIManager.SOUserIdStr };
                }

                string posval = SIManager.Instance.SendFile(string.Format(retrieveActivity.InnerXml, param));

                // Takes the first element named Activity that is a child of any element in the
                // reply. The result is null when the reply has none.
                var OlAppActivityID = XDocument.Parse(posval).Descendants().Elements("Activity").FirstOrDefault();//Passing xml file and Should give the Element "Activity"  

                // A missing id attribute throws here and is logged by the catch. An empty id
                // leaves Response untouched.
                if (OlAppActivityID != null && !string.IsNullOrEmpty(OlAppActivityID.Attribute("id").Value))
                {
                    Response.ActivityID = OlAppActivityID.Attribute("id").Value;

                    // ActivityStatus, Track and ActivityType are read with First(), so a reply
                    // that lacks any of them throws before the activity is stored in ActivityMap.
                    // ContactID, ContactName and Place are read only when present.
                    Response.ActivityStatus = OlAppActivityID.Descendants("ActivityStatus").First().Value;

                    if (OlAppActivityID.Descendants("ContactID").Any())
                        Response.ActivityContactID = OlAppActivityID.Descendants("ContactID").First().Value;

                    if (OlAppActivityID.Descendants("ContactName").Any())
                        Response.ActivityContactName = OlAppActivityID.Descendants("ContactName").First().Value;

                    Response.TrackOutCome = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(OlAppActivityID.Descendants("Track").First().Value);

                    Response.ActivityType = OlAppActivityID.Descendants("ActivityType").First().Value;

                    if (OlAppActivityID.Descendants("Place").Any())
                        Response.Location = OlAppActivityID.Descendants("Place").First().Value;

                    if (OlAppActivityID.Descendants("Participants").Any())
                    {

                        // Each Participant under Participants is appended to
                        // Response.Participants. Every one needs UserID, UserName,
                        // ParticipantRole, a User/UserProfile/EMail path and an id attribute, or
                        // the loop throws.
                        foreach (XElement participant in OlAppActivityID.Descendants("Participants").Descendants("Participant"))
                        {
                            Participant _pa = new Participant();
                            _pa.UserID = participant.Descendants("UserID").First().Value;
                            _pa.Name = participant.Descendants("UserName").First().Value;
                            // A ParticipantRole of "0" marks the primary participant, and any
                            // other value gives false.
                            _pa.IsPrimary = participant.Descendants("ParticipantRole").First().Value == "0" ? true : false;
                            _pa.Email = participant.Descendants("User").Descendants("UserProfile").Descendants("EMail").First().Value;
                            _pa.ParticipantID = participant.Attribute("id").Value;
                            Response.Participants.Add(_pa);
                        }
                    }

                    // The map keeps one entry per Outlook item Guid. An existing entry is
                    // replaced, otherwise one is added, and Response is then read back from that
                    // entry.
                    if (_SIManager.ActivityMap.ContainsKey(OInfo.Guid))
                    {
                        _SIManager.ActivityMap[OInfo.Guid] = Response;
                    }
                    else
                    {
                        _SIManager.ActivityMap.Add(OInfo.Guid, Response);
                    }
                    Response = _SIManager.ActivityMap[OInfo.Guid];
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
            return Response;
        }

        /// <summary>
        /// Rewrites cell values in place, row by row, according to TableName, and any other table
        /// name leaves the rows unchanged. Its own catch logs errors, so a failure part-way leaves
        /// earlier rows converted and later ones not, without reaching the caller's catch.
        /// </summary>
        void FormatColumns(ref DataTable dt, string TableName)
        {
            try
            {
                foreach (DataRow myrow in dt.Rows)
                {
                    switch (TableName)
                    {
                        case "SmartPad":
                            if (myrow[ResourceHelper.COL_SP_DATE] != DBNull.Value)
                            {
                                // The value is turned into a string and parsed back, which gives a
                                // DateTime of unspecified kind. ToLocalTime treats that kind as
                                // UTC, and the local value is then copied into the time column
                                // that GetActivityNotes added.
                                myrow[ResourceHelper.COL_SP_DATE] = Convert.ToDateTime(myrow[ResourceHelper.COL_SP_DATE].ToString()).ToLocalTime();// the date is converted from UTC to local date time
                                myrow[ResourceHelper.COL_SP_TIME] = myrow[ResourceHelper.COL_SP_DATE];
                            }
                            // A null note becomes an empty string in HTMLNotes rather than DBNull.
                            myrow["HTMLNotes"] = myrow[ResourceHelper.COL_SP_NOTES] == DBNull.Value ? "" : myrow[ResourceHelper.COL_SP_NOTES].ToString();
                            // The stored calendar-type code is replaced by its text from the
                            // SMARTPADTYPE lookup.
                            myrow[ResourceHelper.COL_CALENDAR_TYPE] = Util.GetLookupstringvalues(myrow[ResourceHelper.COL_CALENDAR_TYPE].ToString(), Constants.eLookupId.SMARTPADTYPE);
                            break;

                        case "ActivityHistory":
                            if (myrow[ResourceHelper.COL_ACTHISTORY_OUTCOME] != DBNull.Value)
                            {
                                // Null outcomes stay as they are, and other outcome codes become
                                // their text from the ACTIVITYOUTCOME lookup.
                                myrow[ResourceHelper.COL_ACTHISTORY_OUTCOME] = Util.GetLookupstringvalues(myrow[ResourceHelper.COL_ACTHISTORY_OUTCOME].ToString(), Constants.eLookupId.ACTIVITYOUTCOME);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _SIManager.LogException(ex);
            }
        }
    }
}
