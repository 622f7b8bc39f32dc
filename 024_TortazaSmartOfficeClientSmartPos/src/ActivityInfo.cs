/*
 * Holds one activity's details and turns stored display values into the codes that other code
 * reads back through the getters. The constructor chooses which lookup tables to load from
 * SIManager. In mail posting mode it loads only the reminder table; otherwise it loads the
 * activity type and sub type tables. Reminder, ActivityType and ActivitySubType store a key as
 * given and look it up in the matching table when read, while Status maps four fixed names in
 * code. Getters that read a table that was not loaded either fall back to an empty or default
 * value or throw, as noted on each one.
 */
using System;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class ActivityInfo
    {
        private bool m_IsConfirm;
        private string m_Reminder;
        private string m_Status;

        private string m_ActType;
        private string m_ActSubType;
        private string m_ContactID;
        private string m_FullName;

        private DateTime m_StartTime;
        private DateTime m_EndTime;

        private System.Collections.Hashtable m_ActTypeMap;
        private System.Collections.Hashtable m_ActSubTypeMap;
        /// <summary>
        /// Reminder key to value table. The constructor creates it empty, so Reminder still reads
        /// from a table when loading fails or is skipped.
        /// </summary>
        private System.Collections.Hashtable m_ActReminderMap;
        /// <summary>
        /// Created empty and exposed through ActivityIndexMap; nothing in this class fills it.
        /// </summary>
        private System.Collections.Hashtable m_ActIndexMap;
        /// <summary>
        /// Starts at 1, not 0; this class only stores and returns it.
        /// </summary>
        private Int32 m_LastSelectedTypeIndex;
        private string m_Priority;
        private bool m_UntimedActivity;
        private bool m_AllDayEvent;
        public ActivityInfo()
        {
            m_IsConfirm = false;
            m_Status = string.Empty;
            m_ActType = string.Empty;
            m_FullName = string.Empty;
            m_Reminder = string.Empty;
            m_ContactID = string.Empty;
            m_ActSubType = string.Empty;

            m_ActReminderMap = new System.Collections.Hashtable();
            m_ActIndexMap = new System.Collections.Hashtable();
            m_LastSelectedTypeIndex = 1;

            m_Priority = string.Empty;
            m_UntimedActivity = false;
            m_AllDayEvent = false;

            // Only one branch runs. In mail posting mode the type and sub type tables stay null
            // unless a caller assigns them through ActivityTypeMap or ActivitySubTypeMap; in the
            // other mode the reminder table stays empty.
            if (ConfigManager.Instance.MailPosting)
                PopulateReminderMap();
            else
            {
                PopulateActivityTypeMap();
                PopulateActivitySubTypeMap();
            }
        }

        public bool IsConfirm
        {
            get { return m_IsConfirm; }
            set { m_IsConfirm = value; }
        }

        public string Reminder
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(m_Reminder))
                        return string.Empty;

                    // The stored value is a key. For a key missing from the table the Hashtable
                    // indexer returns null and ToString on null throws, so the catch turns that,
                    // and any other failure, into an empty string.
                    return m_ActReminderMap[m_Reminder].ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set { m_Reminder = value; }
        }

        public string Status
        {
            get
            {
                string text = string.Empty;
                // Only these four exact, case-sensitive names map to a code. For example "Out of
                // Office" gives "4", while "busy", an empty string or null give an empty string.
                switch (m_Status)
                {
                    case "Busy":
                        text = "3";
                        break;
                    case "Free":
                        text = "1";
                        break;
                    case "Out of Office":
                        text = "4";
                        break;
                    case "Tentative":
                        text = "2";
                        break;
                }
                return text;
            }
            set { m_Status = value; }
        }

        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        public System.Collections.Hashtable ActivityTypeMap
        {
            get { return m_ActTypeMap; }
            set { m_ActTypeMap = value; }
        }

        public System.Collections.Hashtable ActivitySubTypeMap
        {
            get { return m_ActSubTypeMap; }
            set { m_ActSubTypeMap = value; }
        }

        public System.Collections.Hashtable ActivityIndexMap
        {
            get { return m_ActIndexMap; }
            set { m_ActIndexMap = value; }
        }

        public string ActivityType
        {
            // There is no guard here. The type table must be loaded and must hold the stored key;
            // otherwise the indexer's null result makes ToString throw NullReferenceException to
            // the caller.
            get { return m_ActTypeMap[m_ActType].ToString(); }
            set { m_ActType = value; }
        }

        public Int32 LastSelectedTypeIndex
        {
            get { return m_LastSelectedTypeIndex; }
            set { m_LastSelectedTypeIndex = value; }
        }

        public string ActivitySubType
        {
            get
            {
                // An unset sub type reads as "0" without touching the table. A set value must be a
                // key in the sub type table, as with ActivityType, or the getter throws.
                if (string.IsNullOrEmpty(m_ActSubType))
                    return "0";
                else
                    return m_ActSubTypeMap[m_ActSubType].ToString();
            }
            set { m_ActSubType = value; }
        }

        public string PrimaryContactID
        {
            get { return m_ContactID; }
            set { m_ContactID = value; }
        }

        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public bool IsUntimedActivity
        {
            get { return m_UntimedActivity; }
            set { m_UntimedActivity = value; }
        }

        public bool IsAllDayEvent
        {
            get { return m_AllDayEvent; }
            set { m_AllDayEvent = value; }
        }

        public string Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// Turns a minute count into a reminder label, and only the listed counts have one. Any
        /// other count, such as 45 or a negative number, gives an empty string. Counts up to 660
        /// read as minutes or hours, 720 reads as "0.5 Days" rather than "12 Hours", and 1080 as
        /// "18 Hours". Larger counts read as days or weeks, for example 10080 = 7 × 1440 gives "1
        /// Week".
        /// </summary>
        public string GetReminderFromMinutes(int minutes)
        {
            string reminder = string.Empty;
            try
            {
                switch (minutes)
                {
                    case 0:
                        reminder = "0 Minutes";
                        break;
                    case 5:
                        reminder = "5 Minutes";
                        break;
                    case 10:
                        reminder = "10 Minutes";
                        break;
                    case 15:
                        reminder = "15 Minutes";
                        break;
                    case 30:
                        reminder = "30 Minutes";
                        break;
                    case 60:
                        reminder = "1 Hour";
                        break;
                    case 120:
                        reminder = "2 Hours";
                        break;
                    case 180:
                        reminder = "3 Hours";
                        break;
                    case 240:
                        reminder = "4 Hours";
                        break;
                    case 300:
                        reminder = "5 Hours";
                        break;
                    case 360:
                        reminder = "6 Hours";
                        break;
                    case 420:
                        reminder = "7 Hours";
                        break;
                    case 480:
                        reminder = "8 Hours";
                        break;
                    case 540:
                        reminder = "9 Hours";
                        break;
                    case 600:
                        reminder = "10 Hours";
                        break;
                    case 660:
                        reminder = "11 Hours";
                        break;
                    case 720:
                        reminder = "0.5 Days";
                        break;
                    case 1080:
                        reminder = "18 Hours";
                        break;
                    case 1440:
                        reminder = "1 Day";
                        break;
                    case 2880:
                        reminder = "2 Days";
                        break;
                    case 4320:
                        reminder = "3 Days";
                        break;
                    case 5760:
                        reminder = "4 Days";
                        break;
                    case 10080:
                        reminder = "1 Week";
                        break;
                    case 20160:
                        reminder = "2 Weeks";
                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return reminder;
        }

        private void PopulateReminderMap()
        {
            SIManager _SIManager = SIManager.Instance;

            try
            {
                // If loading fails, the exception is logged and the empty table from the
                // constructor stays in place.
                m_ActReminderMap = _SIManager.GetLookupValues(eLookupId.ACTIVITYREMINDER, false);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void PopulateActivityTypeMap()
        {
            SIManager _SIManager = SIManager.Instance;
            try
            {
                // If loading fails, the type table stays null, so a later ActivityType read
                // throws.
                m_ActTypeMap = SIManager.Instance.GetLookupValues(eLookupId.ACTIVITYTYPE, false);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void PopulateActivitySubTypeMap()
        {
            SIManager _SIManager = SIManager.Instance;

            try
            {
                // If loading fails, the sub type table stays null, so reading a non-empty
                // ActivitySubType throws.
                m_ActSubTypeMap = SIManager.Instance.GetLookupValues(eLookupId.ACTIVITYSUBTYPE, false);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
