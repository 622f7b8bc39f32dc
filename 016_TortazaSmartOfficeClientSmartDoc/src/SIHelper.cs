using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Sends the viewer's requests to the server through the signed-in session (SBDXOLinkHelper)
    /// and turns the answers into SmartObjects, following the templates in Resources.SIRequests
    /// and Resources.SIResponseTemplates. Shaped after SmartBinder's SIHelper.
    /// </summary>
    internal sealed class SIHelper
    {
        private static readonly SIHelper instance = new SIHelper();
        public static SIHelper Instance { get { return instance; } }

        private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Constants.APPNAME);
        private Hashtable _HTableRequests = new Hashtable();
        private Hashtable _HTableResponses = new Hashtable();
        private string _LastErrorText = string.Empty;
        private string _LastErrorCode = string.Empty;
        private string _SOVersion = string.Empty;
        private List<string> _FileTypesToTrack = new List<string>();
        private double _UploadFileSize = -1;

        private SIHelper()
        {
            try
            {
                foreach (XElement template in XDocument.Parse(Resources.SIRequests).Root.Elements("SIRequest"))
                    _HTableRequests.Add(template.Attribute("id").Value, template);
                foreach (XElement template in XDocument.Parse(Resources.SIResponseTemplates).Root.Elements("SIResponse"))
                    _HTableResponses.Add(template.Attribute("requestid").Value, template);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public bool IsServerActive
        {
            get { return _SBDXOLinkHelper.CheckSession(); }
        }

        public bool IsResponseStatusOK
        {
            get { return string.IsNullOrEmpty(_LastErrorCode) && string.IsNullOrEmpty(_LastErrorText); }
        }

        public string GetLastErrorMessage()
        {
            return _LastErrorText;
        }

        /// <summary>
        /// Extensions (lower case, no dot) whose documents are watched; empty means all.
        /// </summary>
        public List<string> FileTypesToTrack
        {
            get { return _FileTypesToTrack; }
        }

        /// <summary>
        /// Largest upload in MB; -1 means no limit.
        /// </summary>
        public double UploadFileSize
        {
            get { return _UploadFileSize; }
        }

        /// <summary>
        /// Reads the upload limit and the tracked file types from the server configuration of the
        /// session (fileupload.filesize in MB, smartdocumentviewer.filetypestotrack comma list).
        /// </summary>
        public bool LoadSmartOfficeInfo()
        {
            bool loaded = false;
            try
            {
                loaded = _SBDXOLinkHelper.CheckSession();
                if (loaded)
                {
                    string size = GetConfigValue("fileupload", "filesize");
                    if (!string.IsNullOrEmpty(size))
                        _UploadFileSize = Convert.ToDouble(size, System.Globalization.CultureInfo.InvariantCulture);

                    string types = GetConfigValue("smartdocumentviewer", "filetypestotrack");
                    _FileTypesToTrack = types.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                             .Select(t => t.Trim().TrimStart('.').ToLower()).ToList();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return loaded;
        }

        /// <summary>
        /// The server's major version ("10" for 10.2.0), or empty when it is not known.
        /// </summary>
        public string GetSOVersion()
        {
            try
            {
                if (string.IsNullOrEmpty(_SOVersion))
                    _SOVersion = GetConfigValue("soconfig.versioninfo", "smartofficeversion").Split('.')[0];
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return _SOVersion;
        }

        private string GetConfigValue(string node, string tag)
        {
            string config = _SBDXOLinkHelper.GetSOConfigInfo(node);
            if (string.IsNullOrEmpty(config))
                return string.Empty;
            XElement element = XDocument.Parse(config).Descendants(tag).FirstOrDefault();
            return element == null ? string.Empty : element.Value;
        }

        /// <summary>
        /// A copy of the request template with the given id.
        /// </summary>
        public XmlNode GetRequestXML(string RequestId)
        {
            XElement template = (XElement)_HTableRequests[RequestId];
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(template.Elements().First().ToString());
            return doc.DocumentElement;
        }

        /// <summary>
        /// Sets the text of the first node the XPath finds; no match leaves the request as it is.
        /// </summary>
        public void SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
        {
            XmlNode node = oXMLNode.SelectSingleNode(XPath);
            if (node != null)
                node.InnerText = Value;
        }

        /// <summary>
        /// Sends the request; with a response id the answer's records come back as SmartObjects,
        /// else null. A server error leaves IsResponseStatusOK false and returns null.
        /// </summary>
        public SmartObjectArray ProcessRequest(XmlNode requestnode, string RequestResponseId)
        {
            string ResponseXml = string.Empty;
            try
            {
                _LastErrorCode = string.Empty;
                _LastErrorText = string.Empty;

                Util.LogMessage(requestnode.OuterXml, true);
                string requestFile = Util.SmartUtil.GetRequestFile(requestnode.OuterXml);
                string responseFile = Util.SmartUtil.GetResponseFile(true);

                SIRequestStatus status = _SBDXOLinkHelper.SendFile(requestFile, responseFile);
                new FileEx().Read(responseFile, ref ResponseXml);
                Util.LogMessage(ResponseXml, true);

                if (status.Status != SIRequestStatus.eStatus.OK)
                {
                    _LastErrorCode = status.ErrorCode.ToString();
                    _LastErrorText = string.IsNullOrEmpty(status.ErrorText) ? ResourceHelper.MSG_SIERROR_INTERNAL_ERROR : status.ErrorText;
                    return null;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                _LastErrorCode = "-1";
                _LastErrorText = ResourceHelper.MSG_SIERROR_INTERNAL_ERROR;
                return null;
            }

            return string.IsNullOrEmpty(RequestResponseId) ? null : ParseResponse(ResponseXml, RequestResponseId);
        }

        /// <summary>
        /// One SmartObject per record under rootpath/containerpath named recordnode; each col of
        /// the template sets attribute sicol from the record's xpath (empty xpath: its text).
        /// </summary>
        private SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
        {
            SmartObjectArray result = new SmartObjectArray();
            try
            {
                XElement template = (XElement)_HTableResponses[RequestResponseId];
                if (template == null || string.IsNullOrEmpty(ResponseXml))
                    return result;

                string containerpath = (string)template.Attribute("rootpath");
                if (!string.IsNullOrEmpty((string)template.Attribute("containerpath")))
                    containerpath += "/" + (string)template.Attribute("containerpath");

                XElement container = XDocument.Parse(ResponseXml).XPathSelectElement("/" + containerpath);
                if (container == null)
                    return result;

                foreach (XElement record in container.Elements((string)template.Attribute("recordnode")))
                {
                    SmartObject so = new SmartObject();
                    so.Id = (string)record.Attribute("id") ?? string.Empty;
                    foreach (XElement col in template.Elements())
                    {
                        string xpath = (string)col.Attribute("xpath");
                        XElement value = string.IsNullOrEmpty(xpath) ? record : record.XPathSelectElement(xpath);
                        so.SetAttrValue((string)col.Attribute("sicol"), value == null ? string.Empty : value.Value);
                    }
                    result.Add(so);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }
    }
}
