using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// SmartOffice Plugin for Lotus Notes
    /// Singleton class used to handle
    /// and centralize all common activities
    /// </summary>
    internal sealed class SIManager
    {
        /// <summary>
        /// Stays null if the constructor failed. Every logging method then does nothing, because
        /// each catches the resulting exception.
        /// </summary>
        LogWriter m_logwriter;

        private string m_SOSmartMailFolderID;

        /// <summary>
        /// Set only by LoadSmartOfficeInfo.
        /// </summary>
        private bool m_bSOInfoLoaded;

        private bool m_HasNewSchema;

        /// <summary>
        /// Initial Xml node to select. This is used to read xml directly from file
        /// </summary>
        private string m_ResFirstNode = string.Empty;

        /// <summary>
        /// Created before the constructor body runs. Every SO property below reads from this
        /// helper.
        /// </summary>
        private SOBridgeHelper _SOBridgeHelper = new SOBridgeHelper();

        #region Constructor
        //This is a private constructor 
        //meaning no outside class
        //can create a new instance or inherit this class  
        private SIManager()
		{
            // Failures are swallowed. If LogWriter throws, SetSIManager is never called on the
            // helper.
            try
            {
                m_logwriter = new LogWriter();
                this._SOBridgeHelper.SetSIManager(this);
            }
            catch
            {
            }
		}

	    //Static constructor is here to make sure 
        //instance will be created only when needed.
		static SIManager()
		{
		}
        #endregion

        #region Destructor
        ~SIManager()
		{
		}
        #endregion

        #region Public Static Parameters
        /// <summary>
		/// For having global access 
		/// of the Singleton class
		/// and it's functionalities
		/// </summary>
        public static SIManager Instance { get { return instance; } }
 
		#endregion

        #region LoggingWork
        /// <summary>
        /// Logs the exception message and stack trace.
        /// </summary>
        /// <param name="ex"></param>
        public void LogException(System.Exception ex)
        {
            try
            {
                // Joins message and stack trace with one space. A null exception is caught and
                // nothing is logged.
                LogException(ex.Message + " " + ex.StackTrace);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Writes the text to the log and flushes it.
        /// </summary>
        /// <param name="logtext"></param>
        public void LogException(string logtext)
        {
            // Flushes after every write. LogMessage writes without flushing.
            try
            {
                m_logwriter.WriteToLog(logtext);
                m_logwriter.Flush();
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Calls LogMessage(string logtext, bool reformatxml)
        /// with reformatxml set to false.
        /// </summary>
        /// <param name="logtext"></param>
        public void LogMessage(string logtext)
        {
            LogMessage(logtext, false);
        }

        /// <summary>
        /// Preferably, use the above one.
        /// </summary>
        /// <param name="logtext"></param>
        public void LogMessage(string logtext, bool reformatxml)
        {
            try
            {
                m_logwriter.WriteToLog(logtext, reformatxml);
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region SO Common Methods
        /// <summary>
        /// Combines the root path with the container path, if any.
        /// </summary>
        /// <param name="rootpath"></param>
        /// <param name="containerpath"></param>
        /// <returns></returns>
        public string GetContainerXPath(string rootpath, string containerpath)
        {
            // For example, ("SmartMail", "Templates") gives "SmartMail/Templates". A null or empty
            // container returns the root unchanged.
            if (!string.IsNullOrEmpty(containerpath))
                return rootpath + "/" + containerpath;
            return rootpath;
        }

        public bool IsServerActive
        {
            get
            {
                return this._SOBridgeHelper.IsServerActive();
            }
        }

        /// <summary>
        /// Check whether SO info is Loaded
        /// </summary>
        public bool IsSOInfoLoaded
        {
            get { return m_bSOInfoLoaded; }
        }

        public string SOOfficeId
        {
            get { return this._SOBridgeHelper.OfficeID; }
        }

        public string SOUserIdStr
        {
            get { return this._SOBridgeHelper.UserIDStr; }
        }

        public string SOUserIdInt
        {
            get { return this._SOBridgeHelper.UserID; }
        }

        public string SOUserName
        {
            get { return this._SOBridgeHelper.UserName; }
        }

        public string SOURL
        {
            get { return this._SOBridgeHelper.Url; }
        }

        public bool HasNewSchema
        {
            get { return m_HasNewSchema; }
        }

        public string SOLinkOfficeId
        {
            get { return this._SOBridgeHelper.LinkOfficeID; }
            set { this._SOBridgeHelper.LinkOfficeID = value; }
        }

        public int MultipleEmailPostingSize
        {
            get { return this._SOBridgeHelper.MultipleEmailPostingSize; }
        }

        public bool DisableAddEmailToSOContact
        {
            get { return this._SOBridgeHelper.DisableAddEmailToSOContact; }
        }

        public string ResFirstNode
        {
            get { return m_ResFirstNode; }
            set { m_ResFirstNode = value; }
        }

        private void ResetSOInfo()
        {
            m_bSOInfoLoaded = false;
            m_SOSmartMailFolderID = string.Empty;
            m_HasNewSchema = false;
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// This will be called 
        /// for the *first time*
        /// to retrieve global pieces of information and config data from SmartOffice
        /// </summary>
        public bool LoadSmartOfficeInfo()
        {
            // Load the information & return the result to the caller
            m_bSOInfoLoaded = this._SOBridgeHelper.LoadSOInfo();
            
            // Overwritten on every call, so a failed reload marks the info as not loaded.
            return m_bSOInfoLoaded;
        }

        /// <summary>
        /// Gets the SO Version if exists
        /// </summary>
        /// <returns></returns>
        public string GetSOVersion()
        {
            // Stays empty if the version is not found or any step fails. Setting uses this value
            // in the per-user defaults path.
            string version = string.Empty;
            try
            {
                string xml = this._SOBridgeHelper.GetSOConfigInfo(Constants.NODE_SOCONFIG_VERSIONINFO);
                XmlDocument xmlSOVInfo = new XmlDocument();
                // LoadXml throws on null, empty or malformed config text. The exception is logged
                // and "" is returned.
                xmlSOVInfo.LoadXml(xml);
                // Takes the first matching element anywhere in the config document.
                XmlNodeList infoList = xmlSOVInfo.GetElementsByTagName(Constants.NODE_SMARTOFFICEVERSION);
                if (infoList != null && infoList.Count > 0)
                    version = infoList[0].InnerText;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return version;
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Instantiate SIManager Singleton Class
        /// </summary>
        private readonly static SIManager instance = new SIManager();
        #endregion

    }
}
