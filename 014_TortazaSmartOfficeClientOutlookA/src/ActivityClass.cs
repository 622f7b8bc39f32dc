/*
 * Holds the data the add-in passes around for calendar activities: ActivityInfo describes one
 * activity with its contact, times, location, participants and an optional Recurrence, Participant
 * describes one attendee, and ActivityOutCome records a result for a current ActivityInfo together
 * with follow-up flags, notes and keyed collections. The types only store values; they validate
 * nothing and raise no events. Collections start as empty instances so callers can add to them at
 * once, while the setters still accept any replacement, null included.
 */
using System;
using System.Collections.Generic;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Backed string properties (ActivityID, ActivityStatus, contact name and ID, Location) start
    /// as empty strings, but auto-properties such as Subject, Contact, ActivityType, Guid and
    /// OutcomeText start null, so readers should allow for both.
    /// </summary>
    class ActivityInfo
    {
        private string _ActivityID = string.Empty;
        private string _ActivityStatus = string.Empty;
        private string _ContactName = string.Empty;
        private string _ContactID = string.Empty;
        private string _Location = string.Empty;
        /// <summary>
        /// Created empty so a fresh ActivityInfo can take participants through Participants.Add
        /// without a null check.
        /// </summary>
        private List<Participant> _Participants = new List<Participant>();
        internal string ActivityID
        {
            get { return _ActivityID; }
            set{_ActivityID = value;}
        }
        internal string ActivityStatus
        {
            get { return _ActivityStatus; }
            set { _ActivityStatus = value; }
        }
        internal string ActivityContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }
        internal string ActivityContactID
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }
        private bool _Track;
        internal bool TrackOutCome
        {
            get { return _Track; }
            set { _Track = value; }
        }
        internal string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
        internal string Subject { get; set; }
        internal string Contact { get; set; }
        /// <summary>
        /// Both times default to DateTime.MinValue until set, and nothing here checks that EndTime
        /// follows StartTime.
        /// </summary>
        internal DateTime StartTime { get; set; }
        internal DateTime EndTime { get; set; }
        internal bool IsAppointmentItem { get; set; }
        internal bool IsAllDayEvent { get; set; }
        internal List<Participant> Participants
        {
            get { return _Participants; }
            set { _Participants = value; }
        }
        internal string ActivityType { get; set; }
        internal string Guid { get; set; }
        internal bool LeftMessage { get; set; }
        internal string OutcomeText { get; set; }
        /// <summary>
        /// Null unless a Recurrence is attached.
        /// </summary>
        internal Recurrence RecurrenceDetails { get; set; }
    }
    class Participant
    {
        /// <summary>
        /// Internal rather than private, so code in the same assembly can write the flag directly;
        /// it is the same storage IsPrimary reads and writes.
        /// </summary>
        internal bool _IsPrimary;
        public string UserID { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public bool IsPrimary
        {
            get { return _IsPrimary; }
            set { _IsPrimary = value; }
        }
        public string ParticipantID { get; set; }
        public string Role { get; set; }
    }
    class ActivityOutCome
    {
        /// <summary>
        /// Null until CurrentAcitivity is assigned; the outcome holds a reference to the
        /// ActivityInfo, so changes made through either side are seen by both.
        /// </summary>
        private ActivityInfo _CurrentActivity;
        internal ActivityInfo CurrentAcitivity
        {
            get { return _CurrentActivity; }
            set { _CurrentActivity = value; }
        }
        private bool _ContactMade;
        internal bool ContactMade
        {
            get { return _ContactMade; }
            set { _ContactMade = value; }
        }
        private bool _LeftMsg;
        internal bool LeftMsg
        {
            get { return _LeftMsg; }
            set { _LeftMsg = value; }
        }
        private string _Notes = string.Empty;
        internal string OutComeNotes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
        private bool _AddReferral;
        internal bool AddReferral
        {
            get { return _AddReferral; }
            set { _AddReferral = value; }
        }
        private bool _AddFactFinding;
        internal bool AddFactFinding
        {
            get { return _AddFactFinding; }
            set { _AddFactFinding = value; }
        }
        private bool _UpdateOppurtunity;
        internal bool UpdateOppurtunity
        {
            get { return _UpdateOppurtunity; }
            set { _UpdateOppurtunity = value; }
        }
        /// <summary>
        /// Keyed by string; Dictionary.Add throws on a repeated key while the indexer overwrites
        /// the earlier ActivityInfo.
        /// </summary>
        private Dictionary<string,ActivityInfo> _OutcomeActivities = new Dictionary<string,ActivityInfo>();
        internal Dictionary<string,ActivityInfo> OutcomeActivities
        {
            get { return _OutcomeActivities; }
            set { _OutcomeActivities = value; }
        }
        /// <summary>
        /// The only flag here that starts true; every other outcome flag starts false.
        /// </summary>
        private bool _AllowFurtherOutcomes = true;
        internal bool AllowFurtherOutcomes
        {
            get { return _AllowFurtherOutcomes; }
            set { _AllowFurtherOutcomes = value; }
        }
        private Dictionary<string, string> _AllowActivityAddMap = new Dictionary<string, string>();
        internal Dictionary<string, string> AllowActivityAddMap
        {
            get { return _AllowActivityAddMap; }
            set { _AllowActivityAddMap = value; }
        }
        private Dictionary<string, string> _AllowFurtherOutcomesMap = new Dictionary<string, string>();
        internal Dictionary<string, string> AllowFurtherOutComesMap
        {
            get { return _AllowFurtherOutcomesMap; }
            set { _AllowFurtherOutcomesMap = value; }
        }
    }
}
