/*
 * Reads five profile settings once, during construction, from the first SmartObject returned by
 * SIManager.Instance.GetSOUserProfile, trims them and keeps them as strings. All of them are
 * read-only afterwards except TimeActDefType, which callers can overwrite.
 */
using System;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    class UserProfile
    {
        private string m_AlarmBeforeAppt;
        private string m_AlarmBeforeCall;
        private string m_TimeActDefType;

        private string m_DefActDuration;

        private string m_InitialStartTime;
        
        /// <summary>
        /// The fields are set to empty before the read, so a missing profile or a logged failure
        /// leaves them empty rather than null. Every construction queries SIManager.Instance again.
        /// </summary>
        public UserProfile()
        {
            m_AlarmBeforeAppt = string.Empty;
            m_AlarmBeforeCall = string.Empty;
            m_DefActDuration = string.Empty;
            m_InitialStartTime = string.Empty;
            m_TimeActDefType = string.Empty;

            GetSOUserProfile();
        }

        public string AlarmBeforeAppt
        {
            get
            {
                return m_AlarmBeforeAppt;
            }
        }

        public string AlarmBeforeCall
        {
            get
            {
                return m_AlarmBeforeCall;
            }
        }

        public string DefActDuration
        {
            get
            {
                return m_DefActDuration;
            }
        }

        public string TimeActDefType
        {
            get
            {
                return m_TimeActDefType;
            }
            set
            {
                m_TimeActDefType = value;
            }
        }

        public string InitialStartTime
        {
            get
            {
                return m_InitialStartTime;
            }
        }

        private void GetSOUserProfile()
        {
            try
            {
                SmartObjectArray smartObjectArray = SIManager.Instance.GetSOUserProfile();
                // A null or empty array skips all assignments; otherwise only the element at index
                // 0 is used and any further elements are ignored.
                if (!SmartObjectArray.IsNullOrEmpty(smartObjectArray))
                {
                    SmartObject smartObj = smartObjectArray.GetAt(0);
                    
                    // Values are assigned one at a time, so an exception partway through, for
                    // example from Trim on a null value, keeps the settings already read and
                    // leaves the rest empty.
                    string tmpStr = smartObj.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.Constants.UserProfileSearch.AlarmBeforeAppt);
                    m_AlarmBeforeAppt = tmpStr.Trim();

                    tmpStr = smartObj.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.Constants.UserProfileSearch.AlarmBeforeCall);
                    m_AlarmBeforeCall = tmpStr.Trim();

                    tmpStr = smartObj.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.Constants.UserProfileSearch.DefActDuration);
                    m_DefActDuration = tmpStr.Trim();

                    tmpStr = smartObj.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.Constants.UserProfileSearch.InitialStartTime);
                    m_InitialStartTime = tmpStr.Trim();

                    tmpStr = smartObj.GetAttrValue(Tortaza.SmartOffice.Client.SmartPost.Constants.UserProfileSearch.TimeActDefType);
                    m_TimeActDefType = tmpStr.Trim();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
