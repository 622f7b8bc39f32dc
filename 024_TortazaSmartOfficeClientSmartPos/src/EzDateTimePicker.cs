/*
 * Combines a calendar date picker and a quarter-hour time dropdown into one DateTime, and works in
 * one of two modes chosen by IsStartDateTime. As a start picker, changes to the date or time raise
 * m_DateTimeHandler with the combined value, and DateAndTime can seed the control. As an end
 * picker, a caller passes the start value to UpdateDateTime, and the control moves to that start
 * plus Duration minutes (30 unless set). In that mode it also rejects calendar dates earlier than
 * the start date by restoring the last accepted date.
 */
using System;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost 
{
    public partial class EzDateTimePicker : UserControl
    {
        /// <summary>
        /// Working value shared by GetDateTime, SetInitialDateTime and UpdateDate; each of them
        /// overwrites it.
        /// </summary>
        DateTime m_CurrDateTime;
        /// <summary>
        /// Last accepted calendar date, which datePicker_ValueChanged restores when an end date
        /// falls before the start date.
        /// </summary>
        DateTime m_SelectedDate;
        bool m_IsStartDateTime;
        /// <summary>
        /// Time text in the combo's "hh:mmtt" form; SetInitialDateTime consumes it and then clears
        /// it.
        /// </summary>
        string m_InitialStartTime = string.Empty;
        DateTime m_StartDateTime;
        /// <summary>
        /// Allows the date warning to show once, and is rearmed each time the calendar drops down.
        /// </summary>
        bool m_Initial;
        int m_Duration;

        #region Event(s)
        /// <summary>
        /// Raised only in start mode, carrying the combined date and time from GetDateTime.
        /// </summary>
        public event DateTimeHandler m_DateTimeHandler;
        #endregion

        #region Constructor
        public EzDateTimePicker()
        {
            InitializeComponent();             
            m_IsStartDateTime = false;
            m_Initial = true;
            m_Duration = 30;
        }
        #endregion

        #region Property(ies)
        public DateTime DateAndTime
        {
            get { return GetDateTime(); }
            // Has no effect unless IsStartDateTime is true.
            set { SetInitialDateTime(value); }
        }

        public bool IsStartDateTime
        {
            get { return m_IsStartDateTime; }
            set { m_IsStartDateTime = value; }
        }

        public int Duration
        {
            set { m_Duration = value; }
        }

        public string InitialStartTime
        {
            set { m_InitialStartTime = value; }
        }
        #endregion

        #region Private Method(s)
        private void SetInitialDateTime(DateTime oDateTime)
        {
            try
            {
                int nTimeCount = 96;
                if (m_IsStartDateTime)
                {
                    if (string.IsNullOrEmpty(m_InitialStartTime))
                    {                        
                        for (int i = 0; i < nTimeCount; i++)
                        {
                            DateTime current = DateTime.Parse(comboBox_time.Items[i].ToString());
                            // Picks the first entry strictly later than the given time, so 09:10
                            // becomes 09:15 and 09:15 becomes 09:30; after 11:45PM nothing matches
                            // and m_CurrDateTime keeps its earlier value.
                            if (current.TimeOfDay > oDateTime.TimeOfDay)
                            {                                
                                m_CurrDateTime = new DateTime(oDateTime.Year, oDateTime.Month, 
                                                              oDateTime.Day, current.Hour, current.Minute, 0);
                                break;
                            }
                        }
                        m_InitialStartTime = m_CurrDateTime.ToString("hh:mmtt");
                    }
                    else
                        m_CurrDateTime = oDateTime;
                    // Value can be 01:00AM or 1:00AM
                    int nIdx = m_InitialStartTime.IndexOf(":");
                    string hour = m_InitialStartTime.Substring(0, nIdx).Trim();
                    // Pads a one-digit hour, e.g. "1:00AM" to "01:00AM", so it can match the combo
                    // items exactly.
                    if (hour.Length == 1)
                    {
                        string strHour = "0" + hour;
                        m_InitialStartTime = strHour + m_InitialStartTime.Substring(nIdx);                         
                    }
                    // FindStringExact gives -1 when nothing matches, and that index clears the
                    // selection.
                    int nindex = comboBox_time.FindStringExact(m_InitialStartTime);
                    comboBox_time.SelectedIndex = nindex;  
                    // Cleared so the next call computes its own time from the DateTime it is
                    // given.
                    m_InitialStartTime = string.Empty;
                    // Skips the calendar update when m_CurrDateTime was never assigned.
                    if (m_CurrDateTime > DateTime.MinValue)                    
                        datePicker.Value = m_CurrDateTime;
                }                                    
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private DateTime GetDateTime()
        {
            try
            {
                // Takes the date part and adds the time parsed from the combo text: 5/16 with
                // "02:30PM" gives 5/16 14:30. Empty combo text yields midnight.
                m_CurrDateTime = datePicker.Value.Date;
                if (string.IsNullOrEmpty(comboBox_time.Text))
                    return m_CurrDateTime;
                DateTime dt = Convert.ToDateTime(comboBox_time.Text);
                m_CurrDateTime += dt.TimeOfDay;
            }
            catch (Exception e)
            {
                throw e;
            }
            return m_CurrDateTime;
        }

        public void UpdateDateTime(DateTime oDateTime)
        {
            try
            {                                
                // Only an end picker records the start and moves its calendar; both modes update
                // the time.
                if (!m_IsStartDateTime)
                {
                    m_StartDateTime = oDateTime;
                    UpdateDate(true);
                }
                UpdateTime(oDateTime);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Update calendar date according to start date
        private void UpdateDate(bool bUpdate)
        {
            try
            {
                if (bUpdate)
                {
                    // The duration can roll the date over: a start of 11:45PM plus 30 minutes
                    // gives 12:15AM on the next day. Setting datePicker.Value runs
                    // datePicker_ValueChanged, and m_StartDateTime is already set when it does.
                    m_CurrDateTime = m_StartDateTime.AddMinutes(m_Duration);
                    datePicker.Value = m_CurrDateTime;                    
                    m_SelectedDate = datePicker.Value;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        // Update input time according to start time
        private void UpdateTime(DateTime oDateTime)
        {
            try
            {
                // A start of 09:00AM gives "09:30AM". A start that is not on a quarter hour finds
                // no item and clears the selection.
                oDateTime = oDateTime.AddMinutes(m_Duration);
                string strTime = oDateTime.ToString("hh:mmtt");
                int nindex = comboBox_time.FindStringExact(strTime);
                comboBox_time.SelectedIndex = nindex;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void ShowTimeField(bool bShow)
        {
            try
            {
                comboBox_time.Visible = bShow;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region Event(s)

        private void comboBox_time_Leave(object sender, EventArgs e)
        {
            try
            {                
                // In end mode, UpdateDate(false) does nothing, so leaving the time field only
                // notifies listeners in start mode.
                if (m_IsStartDateTime)
                {
                    if (m_DateTimeHandler != null)
                        m_DateTimeHandler(GetDateTime());
                }
                else
                    UpdateDate(false);     
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void comboBox_time_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
               // Same rule as comboBox_time_Leave, applied when the user commits a new item.
               if (m_IsStartDateTime)
               {
                    if (m_DateTimeHandler != null)
                        m_DateTimeHandler(GetDateTime());
               }
               else
                    UpdateDate(false);   
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void datePicker_DropDown(object sender, EventArgs e)
        {
            // Saves the date shown before the user picks, so it can be restored later, and rearms
            // the warning.
            m_SelectedDate = datePicker.Value;
            m_Initial = true;
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            try
            {                
                // Check start date boundary, if date is altered by invoke close
                if (!m_IsStartDateTime)
                {
                    // m_StartDateTime stays DateTime.MinValue until UpdateDateTime runs, which is
                    // below MinDate, so checks are skipped until a start is known.
                    if (m_StartDateTime < datePicker.MinDate || m_StartDateTime > this.datePicker.MaxDate)
                        return;

                    // Calendar date earlier then the start date
                    int result;
                    // Compares dates only; a positive result means the chosen date is earlier than
                    // the start date.
                    result = m_StartDateTime.Date.CompareTo(datePicker.Value.Date);
                    if (result > 0)
                    {
                        if (m_Initial)
                        {
                            m_Initial = false;
                            // Util.ProgressBar.End is called before the modal message box is
                            // shown.
                            Util.ProgressBar.End();
                            // Display an OK box with an exclamation
                            EzMessageBox.ShowMessage(ResourceHelper.MSG_DATE_OCCURANCE, 
                                                     ConfigManager.Instance.AppName, MessageBoxButtons.OK, 
                                                     MessageBoxIcon.Exclamation);
                        }
                        // Restoring the date runs this handler again. With m_Initial now false,
                        // the warning is not repeated.
                        datePicker.Value = m_SelectedDate;
                    }
                }
                else
                {
                    // In start mode, every date change is passed on with the current time.
                    if (m_DateTimeHandler != null)
                        m_DateTimeHandler(GetDateTime());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
      
    }
}
