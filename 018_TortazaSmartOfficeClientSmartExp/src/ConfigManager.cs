using System;
using System.Collections;
using System.Linq;
using System.Xml;
using System.IO;


namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// Class which Manages Forms and appname and reading from Xml
    /// </summary>
    internal sealed class ConfigManager
    {
        #region Local Variables

        private string m_AppName;
        private Hashtable m_HTableFormInfo;

        #endregion

        #region Public Methods

        /// <summary>
        /// Function to get the Instance of the configmanager class
        /// </summary>
        public static ConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Function to get and set the application name
        /// </summary>
        public string AppName
        {
            set
            {
                m_AppName = value;
            }
            get
            {
                return m_AppName;
            }
        }

        #endregion

        #region Private Methods and Constructor

        /// <summary>
        /// Private constructor to avoid multiple instantiation.
        /// </summary>
        ConfigManager()
        {
            // The table must exist before ReadDefaultXml fills it.
            m_HTableFormInfo = new Hashtable();
            m_AppName = Resources.APPNAME;
            ReadDefaultXml();
        }

        /// <summary>
        /// Function to read from Default Xml
        /// </summary>
        private void ReadDefaultXml()
        {
            try
            {
                // The definition comes from the embedded resource text, not from a file on disk.
                XmlTextReader oXmlTextReader = new XmlTextReader(new StringReader(Resources.SmartExportDefault)); 
                // The reader may already be on an SS element when this test runs, so it is checked
                // first and Read is skipped in that case.
                while ((oXmlTextReader.Name.CompareTo("SS") == 0) || oXmlTextReader.Read())
                {
                    // Only SS elements that have attributes become sheet entries; other nodes are
                    // passed over.
                    if ((oXmlTextReader.NodeType == XmlNodeType.Element)
                        && (oXmlTextReader.AttributeCount > 0) && (oXmlTextReader.Name.CompareTo("SS") == 0))
                    {
                        SSInfo oSSInfo = new SSInfo();
                        oSSInfo.ReadFormXml(oXmlTextReader);
                        // Hashtable.Add throws on a repeated sheet id; the catch then logs it and
                        // the remaining sheets are not read.
                        m_HTableFormInfo.Add(oSSInfo.Id, oSSInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

        }

        /// <summary>
        /// Function to Get the Form Information corresponding to the Spreadsheet
        /// </summary>
        public SSInfo GetFormInfo(string SSId)
        {
            if (!m_HTableFormInfo.ContainsKey(SSId))
            {
                return null;
            }
            else
            {
                return (SSInfo)m_HTableFormInfo[SSId];
            }
        }

        /// <summary>
        /// Built once when the class is first used, so the XML is read a single time for the whole
        /// application.
        /// </summary>
        private static readonly ConfigManager instance = new ConfigManager(); 
        
        #endregion
    }
}
