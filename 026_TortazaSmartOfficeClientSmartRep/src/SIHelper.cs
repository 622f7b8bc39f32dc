/*
 * Acts as the single shared gateway for SI requests. The private constructor loads the request and
 * response templates from resources into two maps keyed by id. GetRequestXML hands out a copy of a
 * request template, and GetSIExpr, GetSIAnd and GetSIOr produce criteria fragments as text.
 * SendRequest sends the XML through the SBDXO link as request and response files, follows
 * pagination by search id while carrying a session id forward, and turns each page into
 * SmartObjects with ParseResponse, using the response template registered under the same id. Most
 * failures are logged and come back as empty or default results rather than exceptions.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class SIHelper
    {
        /// <summary>
        /// Created once, when the class initialises. The constructor body catches and logs errors,
        /// so a template resource that fails to parse leaves its map empty or partial instead of
        /// throwing from the constructor.
        /// </summary>
        private static readonly SIHelper instance = new SIHelper();
        private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper("SmartBridgeDXO"); // Progid of SBDXOLink

        /// <summary>
        /// Maps each SIRequest id to the first descendant element of that SIRequest. Callers only
        /// ever receive copies of these elements, made by GetRequestXML.
        /// </summary>
        private Dictionary<string, XElement> _MapResquests;
        /// <summary>
        /// Maps each requestid to its ResponseTemplate. The same id links a request to the rules
        /// for parsing its response.
        /// </summary>
        private Dictionary<string, ResponseTemplate> _MapResponses;

        /// <summary>
        /// processedPercent goes from 0 at the start of SendRequest, through a percentage after
        /// each page, to a final 100 raised in the finally block.
        /// </summary>
        public delegate void PageRequestCompleteEvent(object sender, string requestid, int processedPercent);
        public event PageRequestCompleteEvent OnPageRequestCompleteEvent;

        private SIHelper()
        {
            try
            {
                _MapResquests = new Dictionary<string, XElement>();
                _MapResponses = new Dictionary<string, ResponseTemplate>();

                ReadRequestTemplate();
                ReadResponseTemplate();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        public static SIHelper Instance
        {
            get
            {
                return instance;
            }
        }
        #region Public methods...

        public bool CheckSession()
        {
            return _SBDXOLinkHelper.CheckSession();
        }

        /// <summary>
        /// Returns an empty dictionary rather than null when the lookup call or the parsing fails.
        /// </summary>
        public Dictionary<int, string> GetLookup(string lookupId)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            try
            {
                string response = _SBDXOLinkHelper.GetLookup(lookupId);
                result = ParseLookupResponse(response);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// The argument order differs from the output order: GetSIExpr("state", "CA", "eq")
        /// produces &lt;expr prop="state" op="eq"&gt;&lt;v&gt;CA&lt;/v&gt;&lt;/expr&gt;.
        /// </summary>
        public string GetSIExpr(string Prop, string value, string Op)
        {
            // Values go into the XML text as they are: callers escape user text first
            // (Util.ReplaceSpeclCharsByEntityReference).
            return string.Format(@"<expr prop=""{0}"" op=""{1}""><v>{2}</v></expr>", Prop, Op, value);
        }
        public string GetSIAnd()
        {
            return "<and/>";
        }
        public string GetSIOr()
        {
            return "<or/>";
        }
        /// <summary>
        /// Returns a copy made with the XElement copy constructor, so edits to the result leave the
        /// stored template intact. An unknown id gives null.
        /// </summary>
        public XElement GetRequestXML(string RequestId)
        {
            XElement result = null;
            try
            {
                if (_MapResquests.ContainsKey(RequestId))
                {
                    result = new XElement(_MapResquests[RequestId]);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }
        /// <summary>
        /// Sends the generic request to SI. Makes multiple calls if response indicates pagination.
        /// </summary>
        /// <param name="SIRequestXml">Actual SI request after binding the criteria</param>
        /// <param name="RequestId">Request id that has defined the response template. eg. 'policy_summary'</param>
        /// <param name="ResObjectArray">Recursively loads all the response records associated and returns SmartObjectArray</param>
        /// <returns>A SIStatus/SIRequestStatus indicating success or failure</returns>
        public SIRequestStatus SendRequest(string SIRequestXml, string RequestId, ref SmartObjectArray ResObjectArray)
        {
            // Each page replaces this status, so the value returned is the status of the last page
            // sent.
            SIRequestStatus result = new SIRequestStatus();
            // ResObjectArray is reset first and stays null when no page yields records.
            ResObjectArray = null;
            int progressPercent = 0;
            try
            {
                int totalRecords = 0;
                bool hasMore = false;
                string searchId = string.Empty;
                XDocument doc = XDocument.Parse(SIRequestXml);

                // The 0% event is raised before the first page is sent.
                if (OnPageRequestCompleteEvent != null)
                {
                    OnPageRequestCompleteEvent(this, RequestId, progressPercent);
                }

                // Empty for the first page. It is taken from the first response that carries a
                // session id, then written into every later request.
                string sojSessionID=string.Empty;
                do
                {
                    //If pagination and we have received search id from last call
                    string responseXml = string.Empty;
                    string ResponseXml = string.Empty;
                    // From the second page on, the search id returned by the previous page goes
                    // into the first searchid attribute on a search element whose value is still
                    // empty.
                    if (!string.IsNullOrWhiteSpace(searchId))
                    {
                        XAttribute att = doc.Descendants("search").Attributes().Where(xattr => xattr.Name.LocalName.Equals("searchid") && xattr.Value.Equals("")).FirstOrDefault();
                        if (att != null)
                        {
                            att.Value = searchId;
                        }
                    }
                    //Write Session ID to the Request XML
                    responseXml = Xml.WriteSOJSessionID(doc.ToString(), sojSessionID);

                    // Each page goes through the file-based overload below. A non-zero Status ends
                    // the loop.
                    result = SendRequest(responseXml, ref ResponseXml);
                    //If no error response then result is 0
                    if (result.Status == 0)
                    {
                        //Fetch Session ID from the Response XML
                        string sojSessionIDResponse = Xml.ReadSOJSessionID(ResponseXml);
                        if (string.IsNullOrEmpty(sojSessionID) && !string.IsNullOrEmpty(sojSessionIDResponse))
                        {
                            sojSessionID = sojSessionIDResponse;
                        }
                        //Parse successful, hence get the records parsed from SIResponse
                        SmartObjectArray temp = ParseResponse(ResponseXml, RequestId);
                        // An empty page ends the loop. Otherwise the page's records are appended
                        // to ResObjectArray, which takes its name from the first non-empty page.
                        if (!SmartObjectArray.IsNullOrEmpty(temp))
                        {
                            //if response array has not been initialized or is null
                            //Initialize Response Array or create its new instance
                            if (SmartObjectArray.IsNullOrEmpty(ResObjectArray))
                            {
                                ResObjectArray = new SmartObjectArray(temp.Name);
                            }

                            ResObjectArray.Add(temp);
                            //Get more info for recursive calls
                            XDocument respdoc = XDocument.Parse(ResponseXml);
                            XElement resSearch = respdoc.Descendants("search").FirstOrDefault();

                            hasMore = false;
                            if (resSearch != null)
                            {
                                // more is read with ToBool, so "1" or "true" continues the loop,
                                // while "0", a missing attribute or any other text stops it.
                                searchId = Xml.GetNodeValue(resSearch, "@searchid");
                                string more = Xml.GetNodeValue(resSearch, "@more");
                                string total = Xml.GetNodeValue(resSearch, "@total");

                                // A page without a search element ends the loop.
                                // A page with no records ends the loop.
                                hasMore = more.ToBool();
                                // totalRecords comes from the first page whose total parses to a
                                // positive number. A missing total gives 0, and an unparsable one
                                // gives int.MinValue; both still pass the <= 0 test, so a later
                                // page can supply it.
                                totalRecords = totalRecords <= 0 ? total.ToInt() : totalRecords;
                            }
                        }
                        else
                        {
                            hasMore = false;
                        }
                    }
                    else
                    {
                        hasMore = false;
                    }

                    // The percentage uses integer division. With ResObjectArray.Count at 50 and a
                    // total of 200, it is 50 * 100 / 200 = 25, and it is 0 while no total is
                    // known. ResObjectArray is never null when totalRecords is positive, because
                    // the total is only read after a page has been added.
                    progressPercent = totalRecords > 0 ? (ResObjectArray.Count * 100 / totalRecords) : 0;

                    if (OnPageRequestCompleteEvent != null)
                    {
                        OnPageRequestCompleteEvent(this, RequestId, progressPercent);
                        Util.LogMessage(string.Format("Pagination progress {0}%.", progressPercent));
                    }
                }
                while (hasMore);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // This runs even after an exception, so listeners always get a final 100%.
                if (OnPageRequestCompleteEvent != null)
                {
                    OnPageRequestCompleteEvent(this, RequestId, 100);
                    Util.LogMessage(string.Format("Pagination progress {0}%.", 100));
                }
            }
            return result;
        }

        /// <summary>
        /// Sends one request and fills SIResponseXml. The request goes to Util.GetRequestFile, a
        /// response path comes from Util.GetResponseFile, and SendFile exchanges them. On Status 0,
        /// the response file is read and formatted; otherwise SIResponseXml keeps whatever the
        /// caller passed in. Both request and response are logged between dashed lines, with an
        /// extra error line when ErrorCode is positive or ErrorText is set.
        /// </summary>
        public SIRequestStatus SendRequest(string SIRequestXml, ref string SIResponseXml)
        {
            SIRequestStatus result = new SIRequestStatus();
            try
            {
                // Session info is removed only from the logged copy; the full SIRequestXml is what
                // goes to Util.GetRequestFile.
                string requestXmlWithoutSOJ = Xml.RemoveSOJSessionInfo(SIRequestXml);
                StringBuilder log = new StringBuilder();

                log.AppendLine(string.Format("{0}{1}{2}", new string('-', 50), Environment.NewLine, requestXmlWithoutSOJ));

                string requestFile = Util.GetRequestFile(SIRequestXml);
                string responseFile = Util.GetResponseFile();

                result = _SBDXOLinkHelper.SendFile(requestFile, responseFile);
                if (result.Status == 0)
                {
                    FileEx fileex = new FileEx();
                    fileex.Read(responseFile, ref SIResponseXml);
                    Xml.FormatXML(ref SIResponseXml, null);
                }

                //Format only critical keys while logging response.
                requestXmlWithoutSOJ = string.IsNullOrEmpty(SIResponseXml) ? "Empty response from SI" : Xml.RemoveSOJSessionInfo(SIResponseXml);
                Xml.FormatXML(ref requestXmlWithoutSOJ, Constants.Critical_Columns);

                log.AppendLine(string.Format(@"{0}{1}{0}{2}", Environment.NewLine, requestXmlWithoutSOJ, new string('-', 50)));
                if (result.ErrorCode > 0 || !string.IsNullOrEmpty(result.ErrorText))
                {
                    log.AppendLine(string.Format("SI Response Error{0}Code:{1}{0}Message:{2}", Environment.NewLine, result.ErrorCode, result.ErrorText));
                }
                Util.LogMessage(log.ToString());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Turns one response into a SmartObjectArray using the response template for
        /// RequestResponseId. The container is found at "/" plus the path from GetContainerXPath.
        /// Each direct child named recordnode becomes one SmartObject: idpath sets its Id, and each
        /// template column sets one value. An empty response or a missing container returns an
        /// empty array. An unknown id leaves template null, the next line throws, and the logged
        /// exception also ends with the empty array.
        /// </summary>
        public SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
        {
            SmartObjectArray result = null;
            try
            {
                result = new SmartObjectArray("");
                if (string.IsNullOrEmpty(ResponseXml))
                {
                    return result;
                }
                ResponseTemplate template = GetResponseTemplate(RequestResponseId);
                XElement container = XDocument.Parse(ResponseXml).Root.XPathSelectElement(@"/" + GetContainerXPath(template.rootpath, template.containerpath));
                if (container == null)
                {
                    return result;
                }

                // The container is re-parsed as its own document. Its first descendant is then the
                // container element itself, so Elements(recordnode) takes only the container's
                // direct children.
                XDocument doc = XDocument.Parse(container.ToString());
                IEnumerable<XElement> recdnodes = doc.Descendants().FirstOrDefault().Elements(template.recordnode);
                if (recdnodes == null)
                {
                    return result;
                }

                int totalrecords = recdnodes.Count();
                foreach (XElement recdnode in recdnodes)
                {
                    SmartObject temp = new SmartObject();
                    //Set Id
                    XPathNodeIterator iter = recdnode.CreateNavigator().Select(template.idpath);
                    iter.MoveNext();
                    if (iter.Count > 0)
                    {
                        temp.Id = iter.Current.Value;
                    }

                    //Get Attributes
                    int columncount = template.ColumnCount;
                    for (int col = 0; col < columncount; col++)
                    {
                        // Columns are fetched by position through the template indexer, which
                        // walks the column map from its start on every call.
                        ResponseColumn column = template[col];
                        string SIValue = string.Empty;
                        string SIColumn = string.Empty;
                        // The value is chosen as follows. With no xpath and no xattr, it is the
                        // whole text of the record. xattr is read from the xpath node when that
                        // node was found, and from the record otherwise. Without a matching
                        // attribute, the xpath node's text is used, or an empty string when no
                        // node was found. For example, xpath "addr" with xattr "zip" reads the zip
                        // attribute of the record's addr child.
                        if (string.IsNullOrEmpty(column.xpath) && string.IsNullOrEmpty(column.xattr))
                        {
                            SIValue = recdnode.Value;
                            SIColumn = column.sicolumn;
                        }
                        else
                        {
                            XElement node = null;
                            XAttribute xattr = null;
                            if (!string.IsNullOrEmpty(column.xpath))
                            {
                                node = recdnode.XPathSelectElement(column.xpath);
                            }
                            if (!string.IsNullOrEmpty(column.xattr))
                            {
                                if (node != null)
                                {
                                    xattr = node.Attribute(column.xattr);
                                }
                                else
                                {
                                    xattr = recdnode.Attribute(column.xattr);
                                }
                            }
                            SIColumn = column.sicolumn;
                            if (xattr != null)
                            {
                                SIValue = xattr.Value;
                            }
                            else
                            {
                                SIValue = node == null ? string.Empty : node.Value;
                            }
                        }
                        // SetAttrValue is called for every template column, with an empty string
                        // when nothing was found.
                        temp.SetAttrValue(SIColumn, SIValue);
                    }
                    result.Add(temp);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        #endregion

        #region Private methods...
        /// <summary>
        /// Parses the lookup response for a particular lookup id.
        /// </summary>
        /// <param name="response">Response from SI</param>
        /// <returns>Object containing key-value pairs of indexand values respectively</returns>
        private Dictionary<int, string> ParseLookupResponse(string response)
        {
            // Collects every value element anywhere in the response into a map from index to text.
            // Index "3" gives key 3; an unparsable index gives int.MinValue and is skipped; an
            // empty index reads as 0. A repeated index keeps the first text. A value element
            // without an index attribute throws, and after logging, only the entries gathered
            // before it are returned.
            Dictionary<int, string> result = new Dictionary<int, string>();
            try
            {
                XDocument xresponse = XDocument.Parse(response);
                foreach (XElement xvalueNode in xresponse.Descendants("value"))
                {
                    int index = xvalueNode.Attribute("index").Value.ToInt();
                    string value = xvalueNode.Value;
                    if (index > int.MinValue && !result.ContainsKey(index))
                    {
                        result.Add(index, value);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Keys each SIRequest child of the resource root by its id attribute and maps it to its
        /// first descendant element. A repeated id keeps the first entry. An SIRequest without an
        /// id throws, which stops the loading of the rest.
        /// </summary>
        private void ReadRequestTemplate()
        {
            try
            {
                //Load templates
                XDocument reqdoc = XDocument.Parse(Resources.RequestTemplate);
                IEnumerable<XElement> reqnodes = reqdoc.Root.Elements("SIRequest");
                foreach (XElement reqnode in reqnodes)
                {
                    //Map the ID to actual Request Node content
                    string id = reqnode.Attribute("id").Value;
                    if (!_MapResquests.ContainsKey(id))
                    {
                        _MapResquests.Add(id, reqnode.Descendants().FirstOrDefault());
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void ReadResponseTemplate()
        {
            try
            {
                //Load templates
                XDocument resdoc = XDocument.Parse(Resources.ResponseTemplate);
                IEnumerable<XElement> resnodes = resdoc.Root.Elements("SIResponse");
                foreach (XElement resnode in resnodes)
                {
                    // ResponseTemplate swallows its own reading errors, so a malformed SIResponse
                    // entry does not stop the following ones from loading.
                    ResponseTemplate temp = new ResponseTemplate(resnode);
                    if (!_MapResponses.ContainsKey(temp.requestid)) //Map only if doesn't exist, else ignore
                    {
                        _MapResponses.Add(temp.requestid, temp);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Gets the container xpath from the root and container paths separation by '/'
        /// </summary>
        /// <param name="rootpath">Root path</param>
        /// <param name="containerpath">Container path</param>
        /// <returns></returns>
        private string GetContainerXPath(string rootpath, string containerpath)
        {
            // rootpath "resp" with an empty containerpath returns "resp". With containerpath
            // "list" it returns "resp/list", to which ParseResponse prepends "/".
            if (string.IsNullOrEmpty(containerpath))
            {
                return rootpath;
            }
            return rootpath + "/" + containerpath;
        }

        /// <summary>
        /// Fetch Executable template for passed request id
        /// </summary>
        /// <param name="templateId">Request id</param>
        /// <returns>Template object if found else null</returns>
        private ResponseTemplate GetResponseTemplate(string templateId)
        {
            // Returns null for an unknown id rather than throwing; ParseResponse relies on its
            // catch to handle that case.
            if (!_MapResponses.ContainsKey(templateId))
            {
                return null;
            }
            return _MapResponses[templateId];
        }
        #endregion
    }
}
