/*
 * Gives the Outlook add-in one shared object for reading SmartOffice session, user, office and URL
 * values. Each of those properties forwards to a single SOBridgeHelper that the object holds for
 * its whole lifetime. On construction the object passes itself to that helper, so the helper can
 * call back into it. Values are fetched from the helper on every access and are not cached here.
 */
using System;
using System.Configuration;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using ezRibbon = ZENRELIX.SmartOffice.Interop.EZRibbon;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    sealed class SIManager
    {
        /// <summary>
        /// Created once when the type is first used, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly SIManager instance = new SIManager();
        /// <summary>
        /// Field initializers run before the constructor body, so this helper already exists when
        /// SetSIManager is called.
        /// </summary>
        private SOBridgeHelper _SOBridgeHelper = new SOBridgeHelper();

        SIManager()
        {
            try
            {
                //Setting SIManager reference in SOBridge.
                _SOBridgeHelper.SetSIManager(this);
            }
            catch(Exception)
            {
                //do nothing
            }
        }

        ~SIManager()
        {
        }

        public static SIManager Instance
        {
            get
            {
                return instance;
            }
        }

        string m_SOSmartMailFolderID;

        public string ResFirstNode
        {
            get { return m_ResFirstNode; }
            set { m_ResFirstNode = value; }
        }
        string m_ResFirstNode = string.Empty;

        /// <summary>
        /// A slash is added only when a container path is given: ("Root", "Item") gives
        /// "Root/Item", while a null or empty containerpath returns rootpath unchanged.
        /// </summary>
        public string GetContainerXPath(string rootpath, string containerpath)
        {
            if (!string.IsNullOrEmpty(containerpath))
                return rootpath + "/" + containerpath;
            return rootpath;
        }

        #region Populate SmartOffice Variables

        public bool CheckSession
        {
            get { return _SOBridgeHelper.CheckSession(); }
        }

        public bool IsServerActive
        {
            get { return _SOBridgeHelper.CheckSession(); }
        }

        public String SOOfficeId
        {
            get
            {
                return _SOBridgeHelper.OfficeID;
            }
        }

        public String SOUserIdStr
        {
            get
            {
                return _SOBridgeHelper.UserIDStr;
            }
        }

        public String SOUserIdInt
        {
            get
            {
                return _SOBridgeHelper.UserID;
            }
        }

        public String SOUserName
        {
            get
            {
                return _SOBridgeHelper.UserName;
            }
        }

        public String SOURL
        {
            get
            {
                return _SOBridgeHelper.Url;
            }
        }

        /// <summary>
        /// The only property that writes through to the helper; the others just read from it.
        /// </summary>
        public string SOLinkOfficeId
        {
            get
            {
                return _SOBridgeHelper.LinkOfficeID;
            }
            set
            {
                _SOBridgeHelper.LinkOfficeID = value;
            }
        }

        public int MultipleEmailPostingSize
        {
            get
            {
                return _SOBridgeHelper.MultipleEmailPostingSize;
            }
        }

        public Boolean DisableAddEmailToSOContact
        {
            get
            {
                return _SOBridgeHelper.DisableAddEmailToSOContact;
            }
        }

        public string GetSOCurContactId()
        {
            return string.Empty;
        }

        public string GetSOCurContextId()
        {
            return string.Empty;
        }

        private void ResetSOInfo()
        {
            m_SOSmartMailFolderID = string.Empty;
        }

        /// <summary>
        /// Passes the helper's LoadSOInfo result through unchanged, and nothing is loaded or stored
        /// in this class itself.
        /// </summary>
        public bool LoadSmartOfficeInfo()
        {
            return _SOBridgeHelper.LoadSOInfo();
        }
        #endregion
    }
}
