/*
 * Builds and posts DXO requests, and reads fixed proxy and adapter settings from an embedded XML
 * resource. One shared instance is created when the class is first used, and its constructor
 * parses the resource into six read-only strings. SendRequest adds empty office, user and password
 * elements to the header of an SI request and wraps the request in a template with site and user
 * names from a DXOInfo. It then posts the result through HttpConnect with the DXOInfo adapter
 * values, logs both request and response, and pulls out the response element. Errors on either
 * path are logged instead of thrown.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// DXOHelper  for SmartBridge DXO Module
    /// 
    /// </summary>
    internal class DXOHelper
    {
        /// <summary>
        /// The static initializer runs the private constructor, so Load has already run before
        /// Instance first returns.
        /// </summary>
        private static readonly DXOHelper _instance = new DXOHelper();
        /// <summary>
        /// Each of these six fields stays empty when its element or attribute is missing, or when
        /// Load fails before reaching it.
        /// </summary>
        private string _adapter_adpName = string.Empty;
        private string _adapter_adpUser = string.Empty;
        private string _adapter_adpPassword = string.Empty;

        private string _proxy_adpName = string.Empty;
        private string _proxy_adpUser = string.Empty;
        private string _proxy_adpPassword = string.Empty;

        private DXOHelper()
        {
            Load();
        }


        public static DXOHelper Instance
        {
            get
            {
                return _instance;
            }
        }


        public string Adapter_AdpName
        {
            get { return _adapter_adpName; }
        }

        public string Adapter_AdpUser
        {
            get { return _adapter_adpUser; }
        }

        public string Adapter_AdpPassword
        {
            get { return _adapter_adpPassword; }
        }

        public string Proxy_AdpName
        {
            get { return _proxy_adpName; }
        }

        public string Proxy_AdpUser
        {
            get { return _proxy_adpUser; }
        }

        public string Proxy_AdpPassword
        {
            get { return _proxy_adpPassword; }
        }
        

        private void Load()
        {
            try
            {
                // Only the first proxy_detail and the first adapter_detail element are read. A
                // parse failure jumps to the catch and leaves all six fields empty.
                XDocument xDoc = XDocument.Parse(Resources.DXOHelper);
                XElement elem = xDoc.Descendants("proxy_detail").FirstOrDefault();
                if (elem != null)
                {
                    _proxy_adpName = Xml.GetAttributeValue(elem, string.Empty, "adp_name");
                    _proxy_adpUser = Xml.GetAttributeValue(elem, string.Empty, "adp_user");
                    _proxy_adpPassword = Xml.GetAttributeValue(elem, string.Empty, "adp_password");

                }
                elem = xDoc.Descendants("adapter_detail").FirstOrDefault();
                if (elem != null)
                {
                    _adapter_adpName = Xml.GetAttributeValue(elem, string.Empty, "adp_name");
                    _adapter_adpUser = Xml.GetAttributeValue(elem, string.Empty, "adp_user");
                    _adapter_adpPassword = Xml.GetAttributeValue(elem, string.Empty, "adp_password");

                }
             

            }
            catch (Exception e13)
            {
                // Failures are only logged here, so the singleton is still created with whatever
                // fields were set before the exception.
                Util.LogException(e13);
            }
        }


        /// <summary>
        /// Sends the request.
        /// </summary>
        /// <param name="DxoInfo">The DXO info.</param>
        /// <param name="SIRequestXml">The SI request XML.</param>
        /// <param name="ResponseXml">The response XML.</param>
        /// <returns></returns>
        public bool SendRequest(DXOInfo DxoInfo, string SIRequestXml, ref string ResponseXml)
        {
            bool result = false;
            try
            {
                var strBuilder = new StringBuilder();

                XDocument xSIRequestDoc = XDocument.Parse(SIRequestXml);

                // With no header element, xRTHeader is null, so the Add call throws and the method
                // logs the exception and returns false.
                var xRTHeader = xSIRequestDoc.Descendants("header").FirstOrDefault();

                xRTHeader.Add(new XElement("office", string.Empty));
                xRTHeader.Add(new XElement("user", string.Empty));
                xRTHeader.Add(new XElement("password", string.Empty));

                // The request is serialized again so the added header elements are carried into
                // the copy that is wrapped below.
                SIRequestXml = xSIRequestDoc.ToString();



                // The SI document becomes a child of siData, and siteName and DXOUserName are
                // filled from DxoInfo. A template that lacks any of these three elements throws,
                // and the method returns false.
                XDocument xRequestDoc = XDocument.Parse(RequestHelper.GetRequestXml(Constants.REQUESTID_DXO_TEMPLATE));


                xRequestDoc.Descendants("siData").FirstOrDefault().Add(XElement.Parse(SIRequestXml));
                xRequestDoc.Descendants("siteName").FirstOrDefault().Value = DxoInfo.DXO_SITENAME;
                xRequestDoc.Descendants("DXOUserName").FirstOrDefault().Value = DxoInfo.DXO_USERNAME;


                SIRequestXml = xRequestDoc.ToString();

                string requestContent = SIRequestXml;

                // FormatXML only changes requestContent, which is used for logging. SIRequestXml
                // is a separate string variable, so the text that is posted stays as it was built.
                Xml.FormatXML(ref requestContent, Constants.Critical_Columns);
                // The log message is a 50-dash line, then the request, then the response, then
                // another 50-dash line, all written as one entry.
                strBuilder.AppendLine(string.Format("{0}{1}{2}", new string('-', 50), Environment.NewLine, requestContent));

                HttpConnect httpConnect = new HttpConnect(DxoInfo.DXO_URL);

                string responseContent = httpConnect.SendRequestDXO(SIRequestXml, true, DxoInfo.ADP_NAME, DxoInfo.ADP_USER, DxoInfo.ADP_PWD);

                

                requestContent = responseContent;
                Xml.FormatXML(ref requestContent, Constants.Critical_Columns);

                strBuilder.AppendLine(string.Format("{0}{1}{0}{2}", Environment.NewLine, requestContent, new string('-', 50)));

                Util.LogMessage(strBuilder.ToString());

                if (!string.IsNullOrEmpty(responseContent))
                {
                    var xDocResponse = XDocument.Parse(responseContent);
                    string dxoProxyXmlCmt = string.Empty;

                    // Only comments whose direct parent is dxoproxy-response are used. If there
                    // are several, the last one wins, prefixed with "DxoProxy ".
                    foreach (var xComment in xDocResponse.DescendantNodes().OfType<XComment>())
                    {
                        if (xComment.Parent.Name == "dxoproxy-response")
                        {
                            dxoProxyXmlCmt = "DxoProxy " + xComment.Value;
                        }

                    }

                   

                    // Only the first response element is returned, with the proxy comment added as
                    // its last child.
                    var xResponseElem = xDocResponse.Descendants("response").FirstOrDefault();
                    if (xResponseElem != null)
                    {
                        if (!string.IsNullOrEmpty(dxoProxyXmlCmt))
                        {
                            xResponseElem.Add(new XComment(dxoProxyXmlCmt));
                        }
                        // ResponseXml keeps the caller's value when the response has no
                        // response element, yet the result is still true.
                        ResponseXml = xResponseElem.ToString();
                    }
                }
                // True means an answer came back (HttpConnect gives an empty one when the post
                // fails), not that a response element was found.
                result = !string.IsNullOrEmpty(responseContent);
            }
            catch (Exception e12)
            {
                // Any exception, including a non-empty but unparsable response, skips the result
                // assignment, so the method returns false.
                Util.LogException(e12);
            }
            return result;
        }

      
    }
}
