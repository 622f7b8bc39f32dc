/*
 * Wraps the SO client link helper as one shared instance that sends XML requests to the SI server
 * and turns XML responses into SmartObjectArray lists. Its constructor loads request templates
 * keyed by their id attribute and response templates keyed by request id from embedded resources.
 * Callers take a request template from GetRequestXML and pass the finished XML to the paging
 * SendRequest. That method calls the file-based SendRequest once per page, carries the session id
 * and search id between pages, and hands each response to ParseResponse. ParseResponse maps each
 * record to a SmartObject using the response template stored for the request id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    class SIHelper
    {
        /// <summary>
        /// Created the first time the class is used; the private constructor makes this the only
        /// instance, so all callers share one link helper and one set of template maps.
        /// </summary>
        private static readonly SIHelper instance = new SIHelper();
        private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Globals.APP_NAME);
        private Dictionary<string, XElement> _MapResquests;
        private Dictionary<string, ResponseTemplate> _MapResponses;
        /// <summary>
        /// Last lookup result per lookup id; GetLookupValues replaces the entry on every call
        /// rather than reading it back.
        /// </summary>
        Dictionary<string, SmartObjectArray> _MapLookUps;
        



        public static SIHelper Instance
        {
            get
            {
                return instance;
            }
        }

        private SIHelper()
        {
            try
            {
                // The maps are created before the template readers run, because both readers add
                // to them.
                _MapResquests = new Dictionary<string, XElement>();
                _MapResponses = new Dictionary<string, ResponseTemplate>();
                _MapLookUps = new Dictionary<string, SmartObjectArray>();

                //read all request templates
                ReadRequestTemplate();
                //read all response templates
                ReadResponseTemplate();
            }
            catch (Exception)
            { }
        }

        public string SOOfficeId
        {
            get { return _SBDXOLinkHelper.GetOfficeID(); }
        }

        public string SOOfficeIdTxt
        {
            get { return _SBDXOLinkHelper.GetOfficeIDStr(); }

        }

        /// <summary>
        /// Property to read current user's user id (OAppSecurity.UserId) in SO Client.
        /// </summary>
        public string SOUserId
        {
            get { return _SBDXOLinkHelper.GetUserID(); }
        }

        /// <summary>
        /// Property to read current user's user id (OAppSecurity.UserIdTxt) in SO Client. This id is 32 character long.
        /// </summary>
        public string SOUserIdTxt
        {
            get { return _SBDXOLinkHelper.GetUserIDStr(); }
        }


        public string SOUserName
        {
            get { return _SBDXOLinkHelper.GetUserName(); }
        }

        public string SOURL
        {
            get
            {
                return _SBDXOLinkHelper.GetSOURL();
            }
        }

        public string SOUserProfileIdTxt
        {
            get
            {
                // Joins the numeric office and user ids, e.g. office "12" and user "34" give
                // "UserProfile.12.34".
                return "UserProfile." + _SBDXOLinkHelper.GetOfficeID() + "." + _SBDXOLinkHelper.GetUserID();
            }
        }

        public bool CheckSession()
        {
            return _SBDXOLinkHelper.CheckSession();
        }


        /// <summary>
        ///  request to SI. does multi paging.
        /// </summary>
        public SIRequestStatus SendRequest(string SIRequestXml, string RequestId, ref SmartObjectArray ResObjectArray)
        {
            SIRequestStatus status = new SIRequestStatus();
            ResObjectArray = null;

            try
            {
                bool more = false;

                string searchid = string.Empty;

                XDocument xreq = XDocument.Parse(SIRequestXml);

                // Empty for the first request; the first non-empty session id found in a response
                // is then written into every later page's request.
                string DMSessionId = string.Empty;

                do
                {
                    string SIRequestBodyXML = string.Empty;
                    string SIResponseXml = string.Empty;

                    //in case of multi paging, we need to replace search id
                    if (!string.IsNullOrWhiteSpace(searchid))
                    {
                        // Only a searchid attribute whose value is empty is filled in, so the id
                        // written on the first follow-up page stays in place for the pages after
                        // it.
                        var searchattribute = xreq.Descendants("search").Attributes()
                            .Where(xattr => xattr.Name.LocalName.Equals("searchid") && xattr.Value.Equals(""))
                            .FirstOrDefault();
                        if (searchattribute != null)
                            searchattribute.Value = searchid;
                    }

                    SIRequestBodyXML = Xml.WriteSOJSessionID(xreq.ToString(), DMSessionId);

                    // Calls the overload that exchanges files with the SO client; a status other
                    // than OK stops paging and is returned as is.
                    status = SendRequest(SIRequestBodyXML, ref SIResponseXml);
                    if (status.Status == SIRequestStatus.eStatus.OK)
                    {
                        string tempSessionid = Xml.ReadSOJSessionID(SIResponseXml);
                        if (string.IsNullOrEmpty(DMSessionId) && !string.IsNullOrEmpty(tempSessionid))
                            DMSessionId = tempSessionid;

                        //parse response xml and create Smart object array with desired field like id and name.
                        SmartObjectArray Objlist = ParseResponse(SIResponseXml, RequestId);

                        // A page that parses to an empty list ends paging.
                        more = false;
                        if (SmartObjectArray.IsNullOrEmpty(Objlist) == false)
                        {
                            //we should merge all objects for multi paging
                            if (SmartObjectArray.IsNullOrEmpty(ResObjectArray))
                                ResObjectArray = new SmartObjectArray(Objlist.Name);

                            //merge with previous array
                            ResObjectArray.Add(Objlist);

                            //parse paging information.
                            XElement searchnode = XDocument.Parse(SIResponseXml).Descendants("search").FirstOrDefault();
                            if (searchnode != null)
                            {
                                searchid = Xml.GetNodeValue(searchnode, "@searchid");
                                Xml.GetNodeValue(searchnode, "@total");
                                // Paging continues while the response's search node says more is
                                // true; a response with no search node ends paging.
                                more = Xml.GetNodeValue(searchnode, "@more").ToBool();
                            }
                        }
                    }
                    else
                    {
                        more = false;
                    }
                } while (more == true);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return status;
        }


        /// <summary>
        /// Synchronous request to SI server.
        /// </summary>
        public SIRequestStatus SendRequest(string SIRequestXml, ref string SIResponseXml)
        {
            SIRequestStatus status = new SIRequestStatus();

            try
            {
                // This copy, passed through Xml.RemoveSOJSessionInfo, is used only for the log;
                // the request file gets SIRequestXml unchanged.
                string soapRequestBody = Xml.RemoveSOJSessionInfo(SIRequestXml);

                StringBuilder sblog = new StringBuilder();
                // Log layout is 50 dashes, a newline and the request, followed later by a newline,
                // the response, a newline and 50 dashes.
                sblog.AppendLine(String.Format("{0}{1}{2}", new string('-', 50), Environment.NewLine, soapRequestBody));

                string RequestFilepPath = Util.GetRequestFile();
                string ResponseFilepPath = Util.GetResponseFile();


                FileInfo finfo = new FileInfo(RequestFilepPath);
                // Create truncates any earlier request file before this write.
                FileStream fs = finfo.Create();

                byte[] data = System.Text.Encoding.UTF8.GetBytes(SIRequestXml);
                fs.Write(data, 0, data.Length);
                fs.Close();
                // The SO client reads the request file and writes its answer to the response file;
                // the answer is read back only when the status is OK.
                status = _SBDXOLinkHelper.SendFile(RequestFilepPath, ResponseFilepPath);

                if (status.Status == SIRequestStatus.eStatus.OK)
                {
                    FileInfo rfinfo = new FileInfo(ResponseFilepPath);
                    fs = rfinfo.OpenRead();
                    byte[] rdata = new byte[fs.Length];

                    fs.Read(rdata, 0, (int)(fs.Length));
                    fs.Close();
                    SIResponseXml = System.Text.Encoding.UTF8.GetString(rdata);
                    // The response text is passed by ref so Xml.FormatXML can reformat it before
                    // it is logged and returned.
                    Xml.FormatXML(ref SIResponseXml);
                }

                soapRequestBody = string.IsNullOrEmpty(SIResponseXml) ? "Empty response from SI" : Xml.RemoveSOJSessionInfo(SIResponseXml);
                sblog.AppendLine(String.Format("{0}{1}{0}{2}", Environment.NewLine, soapRequestBody, new string('-', 50)));

                // Error details are logged when either an error code above zero or any error text
                // is present.
                if (status.ErrorCode > 0 || !string.IsNullOrEmpty(status.ErrorText))
                {
                    sblog.AppendLine(string.Format("SI Response Error{0}Code:{1}{0}Message:{2}", Environment.NewLine, status.ErrorCode, status.ErrorText));
                }

                Util.LogMessage(sblog.ToString());

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return status;
        }

        /// <summary>
        /// Always returns an array, never null: it is empty for empty input, for a missing
        /// container node, or when an exception is logged. An unknown RequestResponseId gives a
        /// null template, and the exception this causes is caught and logged, so the array comes
        /// back empty.
        /// </summary>
        public SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
        {
            SmartObjectArray objArrayResult = null;

            try
            {
                objArrayResult = new SmartObjectArray("");

                if (string.IsNullOrEmpty(ResponseXml))
                    return objArrayResult;

                ResponseTemplate Template = GetResponseTemplate(RequestResponseId);

                //find container node using containerxpath
                XElement xcontainer = XDocument.Parse(ResponseXml).Root
                           .XPathSelectElement(@"/" + GetContainerXPath(Template.rootpath, Template.containerpath));

                if (xcontainer == null)
                    return objArrayResult;

                //single item too came with records wrapper node.
                var xrecords = XDocument.Parse(xcontainer.ToString()).Descendants()
                    .FirstOrDefault().Elements(Template.recordnode);
                if (xrecords == null)
                    return objArrayResult;

                foreach (var xrec in xrecords)
                {
                    SmartObject recobject = new SmartObject();

                    //set id attribute
                    var navid = xrec.CreateNavigator().Select(Template.idpath);
                    navid.MoveNext();
                    if (navid.Count > 0)
                        recobject.Id = navid.Current.Value;


                    int cols = Template.ColumnCount;
                    for (int i = 0; i < cols; i++)
                    {
                        ResponseColumn Column = Template[i];

                        //if xpath is blank, it assumes current xml recordnode will be used.
                        string colValue = string.Empty;
                        string colSIColumnName = string.Empty;

                        // With no xpath and no xattr the column takes the record's whole text
                        // value.
                        if (string.IsNullOrEmpty(Column.xpath) && string.IsNullOrEmpty(Column.xattr))
                        {
                            colValue = xrec.Value;
                            colSIColumnName = Column.sicolumn;
                        }
                        else
                        {
                            XElement xelem = null; XAttribute xAttri = null;

                            if (!string.IsNullOrEmpty(Column.xpath))
                                xelem = xrec.XPathSelectElement(Column.xpath);
                            // The attribute is read from the xpath element when one was found,
                            // otherwise from the record itself.
                            if (!string.IsNullOrEmpty(Column.xattr))
                            {
                                if (xelem != null)
                                    xAttri = xelem.Attribute(Column.xattr);
                                else
                                    xAttri = xrec.Attribute(Column.xattr);
                            }

                            colSIColumnName = Column.sicolumn;
                            // An attribute value wins over the element's text; when neither is
                            // found the column value is the empty string.
                            if (xAttri != null)
                                colValue = xAttri.Value;
                            else
                                colValue = xelem == null ? string.Empty : xelem.Value;
                        }

                        // Values are stored under the template's sicolumn name in column order, so
                        // later code can read them by index, as the int GetLookupValues overload
                        // does with index 0.
                        recobject.SetAttrValue(colSIColumnName, colValue);
                    }
                    objArrayResult.Add(recobject);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return objArrayResult;
        }

        /// <summary>
        /// Reads a configuration value from the SO client.
        /// </summary>
        /// <param name="nodename"></param>
        /// <returns></returns>
        public string GetSOConfigInfo(string nodename)
        {
            string Value = string.Empty;
            try
            {
                Value = _SBDXOLinkHelper.GetSOConfigInfo(nodename);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return Value;
        }

        public XmlNode GetRequestXML(string RequestId)
        {
            XmlNode nd = null;

            try
            {
                nd = GetRequestNode(RequestId).ChildNodes.Item(0);
            }
            catch (Exception ex) { Util.LogException(ex); }
            return nd == null ? null : nd.Clone();
        }

        /// <summary>
        /// get full lookup values for given lookup.
        /// </summary>
        /// <param name="lookupid"></param>
        /// <returns></returns>
        public SmartObjectArray GetLookupValues(string lookupid)
        {
            SmartObjectArray ret = null;
            try
            {
                //whenever we need lookup value, make fresh request.
                //becayse there are cases, lookup values can be added using SI.
                //Send Lookup Request.
                if (string.IsNullOrEmpty(lookupid))
                    return ret;

                // The old entry is removed first because Dictionary.Add throws on an existing key.
                if (_MapLookUps.ContainsKey(lookupid))
                    _MapLookUps.Remove(lookupid);

                string strRes = _SBDXOLinkHelper.GetLookup(lookupid);

                //parse response xml and create Smart object array with desired field like id and name.
                ret = ParseResponse(strRes, SIRequestResponseIds.LOOKUP_SEARCH);
                _MapLookUps.Add(lookupid, ret);
               
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// get lookup values in dictionary format. key is lookup code, value is lookup text.
        /// </summary>
        /// <param name="lookupid"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetLookupValues(int lookupid)
        {
            Dictionary<string, string> dicret = new Dictionary<string, string>();

            try
            {
                SmartObjectArray lookuparr = GetLookupValues(lookupid.ToString());
                if (SmartObjectArray.IsNullOrEmpty(lookuparr) == false)
                {
                    for (int i = 0; i < lookuparr.Count; i++)
                    {
                        string lkup_code = lookuparr.GetAt(i).Id;
                        string lkup_text = lookuparr.GetAt(i).GetAttrValue(0); 

                        // When a code appears twice, the later record's text replaces the earlier
                        // one.
                        if (dicret.ContainsKey(lkup_code))
                            dicret.Remove(lkup_code);

                        dicret.Add(lkup_code, lkup_text);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return dicret;
        }
        #region Private Methods

        internal bool HasUserRole(string RoleId)
        {
            return _SBDXOLinkHelper.HasUserRole(RoleId);
        }

        /// <summary>
        /// Each SIRequest element is stored whole under its id attribute; a duplicate or missing id
        /// throws, which is logged, and the elements after it are not loaded.
        /// </summary>
        private void ReadRequestTemplate()
        {
            try
            {
                string XMLRequestTemplate = Resources.RequestTemplates;

                XDocument xreqdoc = XDocument.Parse(XMLRequestTemplate);

                var reqelements = xreqdoc.Root.Elements("SIRequest");

                foreach (var e in reqelements)
                {
                    string templateId = e.Attribute("id").Value;
                    _MapResquests.Add(templateId, e);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Each SIResponse element becomes a ResponseTemplate keyed by its requestid; as with
        /// requests, a duplicate key stops loading of the rest.
        /// </summary>
        private void ReadResponseTemplate()
        {
            try
            {
                string Response = Resources.ResponseTemplates;

                XDocument xreqdoc = XDocument.Parse(Response);

                var reqelements = xreqdoc.Root.Elements("SIResponse");

                foreach (var e in reqelements)
                {
                    ResponseTemplate rt = new ResponseTemplate(e);
                    _MapResponses.Add(rt.requestid, rt);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Returns null for an unknown id; for a known one it returns a new XmlDocument built from
        /// the first descendant of the stored SIRequest element.
        /// </summary>
        private XmlNode GetRequestNode(string RequestId)
        {
            if (_MapResquests.ContainsKey(RequestId))
            {
                XElement rnode = _MapResquests[RequestId];
                return GetXmlNode(rnode.Descendants().FirstOrDefault());
            }
            return null;
        }

        /// <summary>
        /// The element is serialized and loaded into a fresh XmlDocument, so changes to the result
        /// do not touch the stored XElement.
        /// </summary>
        private XmlNode GetXmlNode(XElement element)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(element.ToString());
            return xmldoc;
        }

        private string GetContainerXPath(string rootpath, string containerpath)
        {
            if (string.IsNullOrEmpty(containerpath))
                return rootpath;

            return rootpath + @"/" + containerpath;
        }

        private ResponseTemplate GetResponseTemplate(string templateId)
        {
            if (!_MapResponses.ContainsKey(templateId))
                return null;
            return _MapResponses[templateId];
        }



        #endregion
    }
}
