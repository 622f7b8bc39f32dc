using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Linq;



namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// Sends stock requests either through the XML engine over HTTP or through the link library;
    /// the constructor used decides which path SendRequest takes.
    /// </summary>
    class RequestHelper
    {
        #region Members
        private bool _IsUseXmlEngine;
        private DXOInfo _dxoInfo;
        #endregion

        #region Data
        private String _xmlengine_url = String.Empty;
        private String _officeName = String.Empty;
        private String _userName = String.Empty;
        private String _password = String.Empty;
         /// <summary>
         /// Shared by all instances and filled once from the bundled template list; every read and
         /// the one-time load go through LOCK.
         /// </summary>
         private static Dictionary<string, string> _requestMap = new Dictionary<string, string>();

         private static object LOCK = new object();

        #endregion

        #region Constructor
        public RequestHelper(string XmlEngineUrl, string OfficeName, string UserName, string Password)
        {
            _IsUseXmlEngine = true;
            _xmlengine_url = XmlEngineUrl;
             _officeName = OfficeName;
            _userName = UserName;
            _password = Password;
        }

        public RequestHelper(DXOInfo dxoInfo)
        {
            _IsUseXmlEngine = false;
            // Copies the fields into a new DXOInfo so later changes to the caller's object do not
            // reach this helper.
            _dxoInfo = new DXOInfo(dxoInfo.DXO_URL, dxoInfo.DXO_SITENAME, dxoInfo.DXO_USERNAME, dxoInfo.ADP_NAME, dxoInfo.ADP_USER, dxoInfo.ADP_PWD);
        }
        #endregion

        #region Methods
        /// <summary>
        /// this is a public method which will construct and send an empty request
        /// <br> if any exception <b>false</b> is returned</br>
        /// <br> if the response contains a error message <b>false</b> is returned.</br>
        /// <br>if the response contains the OK status <b>true</b> is returned.</br>
        /// </summary>
        public bool CheckCredentials()
        {
            bool ret = false;
            try
            {
                string request = GetRequestXml(Constants.REQUESTID_EmptyRequest);
                string response = SendRequest(request);
                if (CheckResponse(response))
                {
                    ret = true;
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return ret;
        }
        /// <summary>
        /// this is a public method which will return a predefined request xml for the
        /// given request id
        /// </summary>
        public static string GetRequestXml(String RequestId)
        {
            string _requestXml = string.Empty;
            try
            {
                lock (LOCK)
                {
                    // An empty map triggers a load, so if parsing fails and nothing was added, the
                    // next call tries the load again.
                    if (_requestMap.Count == 0)
                    {
                        try
                        {
                           
                            XDocument _doc = XDocument.Parse(Resources.SiRequests);
                            var elementCollection = _doc.Descendants("SIRequest").Select(elements => elements).ToArray();
                            foreach (var _req in elementCollection)
                            {
                                String key = _req.Attribute("id").Value;
                                // When an id appears more than once, only the first template with
                                // that id is kept.
                                if (!_requestMap.ContainsKey(key))
                                {
                                    // Only the first child node of each SIRequest is stored, so
                                    // any template content after it is not used.
                                    _requestMap.Add(key, (String)_req.FirstNode.ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Util.LogException(ex);
                        }
                    }
                }
                // An unknown id yields an empty string rather than an exception, and sending that
                // string fails to parse and returns an empty response.
                if (_requestMap.ContainsKey(RequestId))
                {
                    _requestXml = _requestMap[RequestId];
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return _requestXml;
        }
        /// <summary>
        /// this method is used to verify whether the response 
        /// has a valid ok status or not.
        /// <br> If any exception occurs the method returns <b> false</b></br>
        /// <br> if the response returns an error the method returns <b>false</b></br>
        /// <br>if the response has a valid ok status the method will returns <b>true</b> </br>
        /// </summary>
        public static bool CheckResponse(String Response)
        {
            Boolean retValue = false;
            try
            {
                if (!String.IsNullOrWhiteSpace(Response))
                {
                    XDocument _doc = XDocument.Parse(Response);
                    // Only the first _status element in document order counts, and it must equal
                    // "OK" exactly, with case and spacing significant.
                    if (_doc.Descendants("_status").Any())
                    {
                        retValue = _doc.Descendants("_status").First().Value == "OK" ? true : false;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retValue;
        }

        

        /// <summary>
        /// this is a public method which will return a response xml string.
        /// <br> SendRequest(string SIRequestXml) </br>
        /// </summary>
        /// <param name="SIRequestXml">this is the input parameters to send the request to respective provider</param>
        public string SendRequest(String SIRequestXml)
        {
            string _input = string.Empty;
            try
            {
                if (_IsUseXmlEngine)
                {
                    XDocument _doc = XDocument.Parse(SIRequestXml);
                    // Single throws when the template holds zero or several request elements, and
                    // the catch below then makes the method return an empty string.
                    Util.LogMessage(_doc.Descendants("request").Single().ToString(), true);
                    // The login is written into the first header element before sending, so stored
                    // templates carry no credentials; SetElementValue adds each child if missing
                    // and replaces it if present.
                    _doc.Descendants("header").First().SetElementValue("office", _officeName);
                    _doc.Descendants("header").First().SetElementValue("user", _userName);
                    _doc.Descendants("header").First().SetElementValue("password", _password);
                    // Only the request element is sent, so anything around it in the template is
                    // dropped.
                    SIRequestXml = _doc.Descendants("request").Single().ToString();
                    HttpConnect con = new HttpConnect(_xmlengine_url);
                    _input = con.SendRequest(SIRequestXml);
                    Util.LogMessage(_input, true);
                }
                else
                {
                    // The library fills _input through the ref argument, and it stays empty when
                    // the call throws.
                    DXOHelper.Instance.SendRequest(_dxoInfo, SIRequestXml, ref _input);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            // Every failure is logged and comes back as an empty string, which CheckResponse
            // treats as not OK.
            return _input;
        }
        #endregion
    }
}
