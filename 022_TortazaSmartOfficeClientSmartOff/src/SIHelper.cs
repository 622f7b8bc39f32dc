/*
 * Singleton front for an SBDXOLinkHelper. It exposes the logged-in office, user and server
 * details, checks the session, and exchanges request and response files. SendFile passes the two
 * paths to the link helper and then reads the response file back as UTF-8 text.
 * IsAnalyzerSettingChecked uses that path to ask for the office's analyzer setting and stores the
 * answer in a private flag. The constructor loads the request templates from the SiRequests
 * resource into a dictionary keyed by id.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;


namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    class SIHelper
    {
        #region Private Members
        /// <summary>
        /// Request templates keyed by their id attribute; filled only in the constructor.
        /// </summary>
        private Dictionary<string, XElement> _MapResquests;
        private readonly SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Constants.APP_NAME);
        /// <summary>
        /// Written only by IsAnalyzerSettingChecked, and false until that call reads a true value.
        /// </summary>
        private bool _SASetting = false;
        #endregion Private Members

        #region Implement Singleton Pattern
        /// <summary>
        /// Created during type initialization; the constructor's catch swallows errors from the
        /// template setup.
        /// </summary>
        private static readonly SIHelper instance = new SIHelper();

        private SIHelper()
        {
            try
            {
                _MapResquests = new Dictionary<string, XElement>();
                ReadRequestTemplate();
            }
            catch (Exception)
            {
            }
        }

        public static SIHelper Instance { get { return instance; } }
        #endregion Implement Singleton Pattern

        #region Public Methods and Properites
        /// <summary>
        /// These properties read from the link helper on each access; nothing is cached here.
        /// </summary>
        public string SOOfficeId
        {
            get { return _SBDXOLinkHelper.GetOfficeID(); }//* Integer value
        }
        public string SOOfficeIdTxt
        {
            get { return _SBDXOLinkHelper.GetOfficeIDStr(); } //GUID
        }

        public string SOUserId
        {
            get { return _SBDXOLinkHelper.GetUserID(); } // Int
        }
        public string SOUserIdTxt
        {
            get { return _SBDXOLinkHelper.GetUserIDStr(); } //GUID
        }

        public string SOUserName
        {
            get { return _SBDXOLinkHelper.GetUserName(); } //Text
        }
        public string SOOfficeName
        {
            get { return _SBDXOLinkHelper.GetOfficeName(); } //Text
        }
        public string SOUrl
        {
            get { return _SBDXOLinkHelper.GetSOURL(); }
        }

        internal bool IsSASettingChecked
        {
            get { return _SASetting; }
        }

        public bool CheckSession()
        {
            return _SBDXOLinkHelper.CheckSession();
        }

        /// <summary>
        /// If resFile is null or empty, a new response path is taken from Util.GetResponseFile. The
        /// response file is read whole in one Read call and decoded as UTF-8, and any error yields
        /// an empty string.
        /// </summary>
        public string SendFile(string reqFile, string resFile)
        {
            string strResponse = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(resFile))
                {
                    resFile = Util.GetResponseFile();
                }
                //Call To SBDXOLinkHelper sending the file...
                _SBDXOLinkHelper.SendFile(reqFile, resFile);

                FileStream fs = new FileStream(resFile, FileMode.Open, FileAccess.Read);
                if (fs.CanRead)
                {
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    strResponse = Encoding.UTF8.GetString(bytes);
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                strResponse = string.Empty;
            }
            return strResponse;
        }

        /// <summary>
        /// Returns the link helper's raw text for the node, or an empty string on error;
        /// CloudHelper parses this text as XML.
        /// </summary>
        public string GetSOConfigInfo(string nodename)
        {
            string strResponse = string.Empty;
            try
            {
                strResponse = _SBDXOLinkHelper.GetSOConfigInfo(nodename);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strResponse;
        }

        internal bool IsAnalyzerSettingChecked()
        {
            bool ischeckedfromoffice = false;
            try
            {
                // The template for REQUESTID_SEARCH_OFFICE_SETTING is a format string, and its {0}
                // receives the office id string.
                string reqxml = string.Format(Util.GetRequestByID(Constants.REQUESTID_SEARCH_OFFICE_SETTING), Instance.SOOfficeIdTxt);
                Util.LogMessage(reqxml, true);

                string reqFile = Util.GetRequestFile(reqxml);

                string resFile = Util.GetResponseFile();
                string strResponse = SendFile(reqFile, resFile);

                // Session details are stripped from the response before it is logged.
                Util.LogMessage(Xml.RemoveSOJSessionInfo(strResponse), true);

                if (Util.CheckResponse(strResponse))
                {
                    XDocument doc = XDocument.Parse(strResponse);
                    // Reads the node at the given path under the root and converts it with
                    // Converter.ToBool. If CheckResponse fails, _SASetting keeps its previous
                    // value.
                    _SASetting = Converter.ToBool(Xml.GetNodeValue(doc.Root, "search//Office//SmartAnalyzerSetting"));
                }
                Util.LogMessage("Setting Checked ::" + _SASetting.ToString());

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return ischeckedfromoffice;
        }
        #endregion Public Methods and Properites

        #region Private Methods
        private void ReadRequestTemplate()
        {
            try
            {
                XDocument mapDoc = XDocument.Parse(Resources.SiRequests);
                // A duplicate id makes Dictionary.Add throw; the catch logs it, and templates
                // after that one are not loaded.
                foreach (XElement element in mapDoc.Root.Elements("SIRequest"))
                {
                    string requestid = element.Attribute("id").Value;
                    _MapResquests.Add(requestid, element);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion Private Methods
    }
}
