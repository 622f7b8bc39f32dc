/*
 * Wraps the SmartOffice link helper in one shared instance that builds search requests, sends them
 * through request and response files, pages through results and turns response XML into
 * SmartObject arrays. Request and response templates are read from the Resources strings once,
 * when the instance is created. A caller takes a cloned request template from GetRequestXML and
 * fills it in. SendRequest then loops over pages while the response's search node reports more
 * records, and ParseResponse maps each page through the ResponseTemplate stored under the same id.
 * Catalog flags, the version string, lookups and letter metadata are cached in instance fields,
 * and page progress is raised through OnPageRequestCompleteEvent.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Reached only through Instance; the private constructor means no other instance can be
    /// created.
    /// </summary>
    class SIHelper
    {
        /// <summary>
        /// Built when the type initializes, so both template files are parsed before any member of
        /// Instance runs.
        /// </summary>
        private static readonly SIHelper instance = new SIHelper();

        /// <summary>
        /// The maps are created before the two Read calls because those calls add entries to them.
        /// An exception here is swallowed, so maps created before the failure stay in place and
        /// later ones stay null.
        /// </summary>
        private SIHelper() {
            try
            {
                _MapResquests = new Dictionary<string, XElement>();
                _MapResponses = new Dictionary<string, ResponseTemplate>();
                _MapLookUps = new Dictionary<string, SmartObjectArray>();
                _MapLetterModifiedOn = new Dictionary<string, string>();
                _MapLetterTitle = new Dictionary<string, string>();
                
                // Request templates load first; a failure while reading them is logged inside that
                // method and does not stop the response templates from loading.
                ReadRequestTemplate();
                ReadResponseTemplate();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the two catalog flags lazily on the first getter access. _IsCatalogChecked is set
        /// only after a successful catalog response, so a failed or invalid response is retried on
        /// the next access to either flag.
        /// </summary>
        private void CheckCatalog()
        {
            try
            {
                if (!_IsCatalogChecked)
                {
                    // One catalog fetch answers both column questions, since both flags are read
                    // from the same response text.
                    string CatalogResponseXml = _SBDXOLinkHelper.GetCatalog(CatalogSearch.CorrTransaction);
                    SIRequestStatus CatalogResponseStatus = new SIRequestStatus();
                    CatalogResponseStatus.ValidateResponse(CatalogResponseXml);
                    if (CatalogResponseStatus.Status == SIRequestStatus.eStatus.Success)
                    {
                        _IsSortSequenceExist = SearchCatalog(CatalogResponseXml, CatalogSearch.CorrTransaction, CatalogSearch.SortSequence);
                        _IsEmailCcExist = SearchCatalog(CatalogResponseXml, CatalogSearch.CorrTransaction, CatalogSearch.EmailCcList);
                        _IsCatalogChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
        }

        #region get XOLINK INFO

        /// <summary>
        /// Field initializers run before the constructor body, so this helper exists when the
        /// templates load and for every property below.
        /// </summary>
        private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Tortaza.SmartOffice.Client.SmartBinderPro.Constants.Globals.APP_NAME);
        public static SIHelper Instance => instance;

        public string SOOfficeId => _SBDXOLinkHelper.GetOfficeID();
        public string SOOfficeIdTxt => _SBDXOLinkHelper.GetOfficeIDStr();
        public string SOUserId => _SBDXOLinkHelper.GetUserID();
        public string SOUserIdTxt => _SBDXOLinkHelper.GetUserIDStr();
        public string SOUserName => _SBDXOLinkHelper.GetUserName();
        public string SOURL => _SBDXOLinkHelper.GetSOURL();
        /// <summary>
        /// Joins office and user ids with dots; office "12" and user "7" give "UserProfile.12.7",
        /// the value GetUserProfile searches for.
        /// </summary>
        public string SOUserProfileIdTxt => "UserProfile." + _SBDXOLinkHelper.GetOfficeID() + "." + _SBDXOLinkHelper.GetUserID();

        // Stop Correspondence
        private bool _StopCorrespondence;
        public bool StopCorrespondence { get => _StopCorrespondence; set => _StopCorrespondence = value; }

        // Stop Preview All
        private bool _StopPreviewAll;
        public bool StopPreviewAll { get => _StopPreviewAll; set => _StopPreviewAll = value; }

        //Catalog Info
        private bool _IsCatalogChecked;
        private bool _IsSortSequenceExist;
        //New emailCCList to the correspondence table
        private bool _IsEmailCcExist;

        /// <summary>
        /// The getter runs CheckCatalog first. A value assigned through the setter before the
        /// catalog has been checked successfully is replaced by the catalog result on the next
        /// read.
        /// </summary>
        public bool IsSortSequenceExist
        {
            get { CheckCatalog(); return _IsSortSequenceExist; }
            set { _IsSortSequenceExist = value; }
        }

        
        public bool IsEmailCcExist
        {
            get { CheckCatalog(); return _IsEmailCcExist; }
            set { _IsEmailCcExist = value; }
        }

        #endregion
        /// <summary>
        /// Empty means the version has not been read yet; GetSOVersion fills it once and returns
        /// the cached value afterwards.
        /// </summary>
        private string _SOVersion = string.Empty;
        public bool CheckSession()
        {
            return _SBDXOLinkHelper.CheckSession();
        }

        #region create search string
        /// <summary>
        /// Places the arguments into the markup exactly as given. For example, ("status", "open",
        /// "eq") gives &lt;expr prop="status" op="eq"&gt;&lt;v&gt;open&lt;/v&gt;&lt;/expr&gt;,
        /// while op "isnull" leaves out the &lt;v&gt; element because that test carries no value. A
        /// null Op throws when Equals is called on it.
        /// </summary>
        public string GetSIExpr(string Prop, string value, string Op)
        {
            if (!Op.Equals("isnull"))
            {
                return string.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);
            }
            else
            {
                return string.Format("<expr prop=\"{0}\" op=\"{1}\"></expr>", Prop, Op);
            }
        }

        /// <summary>
        /// Returns a fixed self-closing and element as a string, with no arguments or state
        /// involved.
        /// </summary>
        public string GetSIAnd()
        {
            return "<and/>";
        }

        /// <summary>
        /// Returns a fixed self-closing or element as a string, with no arguments or state
        /// involved.
        /// </summary>
        public string GetSIOr()
        {
            return "<or/>";
        }
        #endregion

        #region Send Request and Receive Reponse
        /// <summary>
        /// Sends a templated request page by page and merges every non-empty page into
        /// ResObjectArray. The returned status is the one from the last page sent. ResObjectArray
        /// stays null when no page returned records or when the first parse fails.
        /// </summary>
        public SIRequestStatus SendRequest(string SIRequestXml, string RequestId, ref SmartObjectArray ResObjectArray)
        {
            SIRequestStatus retStatus = new SIRequestStatus();
            // Cleared up front so a caller never sees a result from an earlier call if this one
            // fails.
            ResObjectArray = null;
            int progressPercent = 0;
            try
            {                
                int totalcount = 0;
                bool hasMoreRecords = false;
                string searchid = string.Empty;

                XDocument xDoc = XDocument.Parse(SIRequestXml);

                // Raises 0% before the first send so subscribers can reset their display.
                if (OnPageRequestCompleteEvent != null)
                {
                    OnPageRequestCompleteEvent(this, RequestId, progressPercent);
                }

                // Starts empty and stays empty until a response carries a session id. After that,
                // every later page goes out on the same session.
                string sessionid = string.Empty;
                do
                {
                    string SIResponseXml = string.Empty;
                    string quicksearchdatetime = string.Empty;

                    // Only pages after the first one have a searchid, which comes from an earlier
                    // response that contained records.
                    if (!string.IsNullOrWhiteSpace(searchid))
                    {
                        // Only a search attribute named searchid whose value is still empty gets
                        // filled. Once written, it keeps that value for all later pages.
                        XAttribute searchIdAttr = xDoc.Descendants("search").Attributes().Where(xattr => xattr.Name.LocalName.Equals("searchid") && xattr.Value.Equals("")).FirstOrDefault();
                        if (searchIdAttr != null)
                        {
                            searchIdAttr.Value = searchid;
                        }
                    }

                    // The session id is written into a fresh string built from the document each
                    // time, so xDoc itself never holds it.
                    string reqxml = Xml.WriteSOJSessionID(xDoc.ToString(), sessionid);
                    retStatus = SendRequest(reqxml
                        , ref SIResponseXml);
                    if (retStatus.Status == SIRequestStatus.eStatus.Success)
                    {
                        string somsession = Xml.ReadSOJSessionID(SIResponseXml);
                        // The first session id seen wins; later responses do not replace it.
                        if (string.IsNullOrEmpty(sessionid) && !string.IsNullOrEmpty(somsession))
                            sessionid = somsession;

                        SmartObjectArray currObjectArray = ParseResponse(SIResponseXml, RequestId);
                        // Reset before parsing so a page that yields no records ends the loop even
                        // if an earlier page reported more.
                        hasMoreRecords = false;

                        if (!SmartObjectArray.IsNullOrEmpty(currObjectArray))
                        {
                            if (SmartObjectArray.IsNullOrEmpty(ResObjectArray))
                            {
                                // The accumulated array takes its name from the first non-empty
                                // page.
                                ResObjectArray = new SmartObjectArray(currObjectArray.Name);
                            }
                            ResObjectArray.Add(currObjectArray);

                            // The paging state comes only from pages that returned records. An
                            // empty page stops paging.
                            XElement searchnode = XDocument.Parse(SIResponseXml).Descendants("search").FirstOrDefault();
                            if (searchnode != null)
                            {
                                searchid = Xml.GetNodeValue(searchnode, "@searchid");
                                string moreRecords = Xml.GetNodeValue(searchnode, "@more");
                                string recordTotal = Xml.GetNodeValue(searchnode, "@total");

                                hasMoreRecords = moreRecords.ToBool();
                                // The total is taken from the first page that reports a positive
                                // value and then kept for progress, even if later pages report
                                // something else.
                                totalcount = totalcount <= 0 ? recordTotal.ToInt() : totalcount;
                            }
                        }
                    }
                    else
                    {
                        // A failed send ends paging, and retStatus carries the failure back to the
                        // caller.
                        hasMoreRecords = false;
                    }
                    // Uses integer division. With 50 entries gathered and a total of 200, progress
                    // is 50*100/200 = 25. A positive total is only set after ResObjectArray was
                    // created, so Count is never read from null here.
                    progressPercent = (totalcount > 0 ? ResObjectArray.Count * 100 / totalcount : 0);
                    if (OnPageRequestCompleteEvent != null)
                    {
                        OnPageRequestCompleteEvent(this, RequestId, progressPercent);
                        Util.LogMessage(string.Format("Pagination progress {0}%.", progressPercent));
                    }
                } while (hasMoreRecords);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // Raises 100% whether paging ended normally, stopped on a failed page or threw, so
                // subscribers always see completion.
                if (OnPageRequestCompleteEvent != null)
                {
                    OnPageRequestCompleteEvent(this, RequestId, 100);
                    Util.LogMessage(string.Format("Pagination progress {0}%.", 100));
                }
            }
            return retStatus;
        }

        /// <summary>
        /// Sends one request through files and returns the link helper's status. A copy of the
        /// request and response, with session info removed, is written to the log. SIResponseXml is
        /// filled only when the send succeeds.
        /// </summary>
        public SIRequestStatus SendRequest(string SIRequestXml, ref string SIResponseXml)
        {
            SIRequestStatus retStatus = new SIRequestStatus();
            try
            {
                // The log copy has the session info stripped, while the request file below is
                // built from the full XML with the session included.
                string xml = Xml.RemoveSOJSessionInfo(SIRequestXml);
                StringBuilder logMsg = new StringBuilder();
                logMsg.AppendLine(string.Format("{0}{1}{2}", new string('-', 50), Environment.NewLine, xml));

                string reqFile = Util.GetRequestFile(SIRequestXml);
                string resFile = Util.GetResponseFile();

                retStatus = _SBDXOLinkHelper.SendFile(reqFile, resFile);
                if (retStatus.Status == SIRequestStatus.eStatus.Success)
                {
                    // The response file is read and formatted only on success; otherwise
                    // SIResponseXml keeps whatever the caller passed in.
                    new FileEx().Read(resFile, ref SIResponseXml);
                    Xml.FormatXML(ref SIResponseXml, null);
                }

                // Critical_Columns is applied only to this log copy, so the response handed back
                // to the caller is formatted without it.
                xml = string.IsNullOrEmpty(SIResponseXml) ? "Empty response from SI" : Xml.RemoveSOJSessionInfo(SIResponseXml);
                Xml.FormatXML(ref xml, Constants.Globals.Critical_Columns);
                logMsg.AppendLine(string.Format("{0}{1}{0}{2}", Environment.NewLine, xml, new string('-', 50)));
                // Error details are logged when either an error code above zero or an error text
                // is present.
                if (retStatus.ErrorCode > 0 || !string.IsNullOrEmpty(retStatus.ErrorText))
                {
                    logMsg.AppendLine(string.Format("SI Response Error{0}Code:{1}{0}Message:{2}", Environment.NewLine, retStatus.ErrorCode, retStatus.ErrorText));
                }
                Util.LogMessage(logMsg.ToString());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retStatus;
        }

        /// <summary>
        /// The result only shows whether the link helper call threw; the status that call returns
        /// is not looked at.
        /// </summary>
        private bool SendFile(string reqFile, string resFile)
        {
            bool retVal = true;
            try
            {
                _SBDXOLinkHelper.SendFile(reqFile, resFile);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                retVal = false;
            }
            return retVal;
        }
        #endregion

        #region Parse Response
        /// <summary>
        /// Finds the container node from the template's root and container paths, then builds one
        /// SmartObject per direct child named by recordnode. Column values come from the template's
        /// columns. Empty input, a missing container or an exception all return the array built so
        /// far, so this method never returns null once the first line of the try has run.
        /// </summary>
        public SmartObjectArray ParseResponse(string ResponseXml, string RequestResponseId)
        {
            SmartObjectArray retValue = null;
            try
            {
                retValue = new SmartObjectArray("");
                if (string.IsNullOrEmpty(ResponseXml))
                {
                    return retValue;
                }
                ResponseTemplate resTemplate = GetResponseTemplate(RequestResponseId);
                // The path is made absolute from the document root. For example, root "response"
                // and container "items" select "/response/items".
                XElement containerNode = XDocument.Parse(ResponseXml).Root.XPathSelectElement("/" + GetContainerXPath(resTemplate.rootpath, resTemplate.containerpath));
                if (containerNode == null)
                {
                    return retValue;
                }

                // The container is parsed again as its own document. Its first descendant is the
                // container element itself, and only its direct children with the record name
                // count as records.
                IEnumerable<XElement> recordNodes = XDocument.Parse(containerNode.ToString()).Descendants().FirstOrDefault().Elements(resTemplate.recordnode);
                if (recordNodes == null)
                {
                    return retValue;
                }
                int recordCount = recordNodes.Count();
                foreach (XElement recordNode in recordNodes)
                {
                    SmartObject soObject = new SmartObject();
                    // Only the first node matched by idpath is used as the object id. When nothing
                    // matches, Id is left unset.
                    var idnav = recordNode.CreateNavigator().Select(resTemplate.idpath);
                    idnav.MoveNext();
                    if (idnav.Count > 0)
                        soObject.Id = idnav.Current.Value;
                    // Columns are reached by index through the template, so they come out in the
                    // hashtable's enumeration order, not the order in the template file.
                    for (int i = 0, count = resTemplate.ColumnCount; i < count; i++)
                    {
                        ResponseColumn res = resTemplate[i];
                        string colvalue = string.Empty;
                        string colname = string.Empty;
                        // A column with neither xpath nor xattr takes the full text of the whole
                        // record element.
                        if (string.IsNullOrEmpty(res.xpath) && string.IsNullOrEmpty(res.xattr))
                        {
                            colvalue = recordNode.Value;
                            colname = res.sicolumn;
                        }
                        else
                        {
                            XElement valuenode = null;
                            XAttribute attribute = null;
                            if (!string.IsNullOrEmpty(res.xpath))
                                valuenode = recordNode.XPathSelectElement(res.xpath);
                            // The attribute is looked up on the xpath node when that node was
                            // found, and otherwise on the record itself.
                            if (!string.IsNullOrEmpty(res.xattr))
                            {
                                if (valuenode != null)
                                    attribute = valuenode.Attribute(res.xattr);
                                else
                                    attribute = recordNode.Attribute(res.xattr);
                            }
                            colname = res.sicolumn;
                            // An attribute value wins over element text. When neither the
                            // attribute nor the element is found, the column is set to an empty
                            // string instead of being skipped.
                            if (attribute != null)
                                colvalue = attribute.Value;
                            else
                                colvalue = valuenode==null ? string.Empty : valuenode.Value;
                        }
                        soObject.SetAttrValue(colname, colvalue);
                    }
                    retValue.Add(soObject);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Joins the two parts with a slash; root "a" and container "b/c" give "a/b/c", and an
        /// empty container leaves just "a".
        /// </summary>
        private string GetContainerXPath(string rootpath, string containerpath)
        {
            if (string.IsNullOrEmpty(containerpath))
            {
                return rootpath;
            }
            return rootpath + "/" + containerpath;
        }

        /// <summary>
        /// Returns null for an id that has no template. ParseResponse then fails on the null
        /// template, logs the exception and returns an empty array.
        /// </summary>
        private ResponseTemplate GetResponseTemplate(string templateId)
        {
            if (!_MapResponses.ContainsKey(templateId))
            {
                return null;
            }
            return _MapResponses[templateId];
        }
        #endregion

        #region User Profile & Look Up - Cahce
        // User Profile
        public SmartObject GetUserProfile()
        {
            // Looks up the current user's profile record, stores its email signature flag as a
            // side effect, and returns the first match or null.
            SmartObject soUserProfile = null;
            try
            {
                XmlNode requestNode = GetRequestXML(RequestId: SIRequestResponseIds.USERPROFILE_SEARCH);
                // Writes the composed profile id into the clone of the template, so the stored
                // template is left unchanged.
                Xml.SetNodeValue(requestNode, UserProfileSearch.xpathUserProfileId, SOUserProfileIdTxt);
                SmartObjectArray userProfileArray = null;
                SIRequestStatus status = this.SendRequest(requestNode.OuterXml, SIRequestResponseIds.USERPROFILE_SEARCH, ref userProfileArray);
                if (status.Status == SIRequestStatus.eStatus.Success && !SmartObjectArray.IsNullOrEmpty(userProfileArray))
                {
                    soUserProfile = userProfileArray.GetAt(0);
                    // The profile's signature value is converted to a bool and kept in
                    // _ClientEmailSignature for later reads.
                    _ClientEmailSignature = soUserProfile.GetAttrValue(UserProfileSearch.COL_EMAIL_SIGNATURE).ToBool();
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
            return soUserProfile;
        }

        /// <summary>
        /// Keyed by each SIRequest element's id attribute; filled once by ReadRequestTemplate.
        /// </summary>
        Dictionary<string, XElement> _MapResquests;
        /// <summary>
        /// Keyed by each template's requestid; the same ids are passed to SendRequest and
        /// ParseResponse to pick the parser.
        /// </summary>
        Dictionary<string, ResponseTemplate> _MapResponses;

        /// <summary>
        /// Keyed by lookup id and written each time GetLookupValues runs.
        /// </summary>
        Dictionary<string, SmartObjectArray> _MapLookUps;

        //Email Signature - In settings
        private bool _ClientEmailSignature;

        // Lookup List & Pair - Cache
        public SmartObjectArray GetLookupValues(string lookupid)
        {
            // Always fetches from the link helper, even when the id is already cached, and parses
            // the result with the shared lookup response template.
            SmartObjectArray responseArray = null;
            try
            {
                // A null or empty id returns null without touching the cache.
                if (string.IsNullOrEmpty(lookupid))
                {
                    return responseArray;
                }
                // The old entry is removed first so the Add below does not throw on a duplicate
                // key. If the fetch then fails, the id is left with no entry.
                if (_MapLookUps.ContainsKey(lookupid))
                {
                    _MapLookUps.Remove(lookupid);
                }
                string response = _SBDXOLinkHelper.GetLookup(lookupid);
                responseArray = ParseResponse(response, SIRequestResponseIds.LOOKUP_SEARCH);
                _MapLookUps.Add(lookupid, responseArray);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return responseArray;
        }

        /// <summary>
        /// Letter id to modified-on text, filled only through SetLetterModifiedOnToCache.
        /// </summary>
        private Dictionary<string, string> _MapLetterModifiedOn;
        private Dictionary<string, string> _MapLetterTitle;
        /// <summary>
        /// A miss returns an empty string, not null. A null id throws here, because this method has
        /// no catch.
        /// </summary>
        public string GetLetterModifiedOnFromCache(string letterid)
        {
            if (!_MapLetterModifiedOn.ContainsKey(letterid))
            {
                return string.Empty;
            }
            return _MapLetterModifiedOn[letterid];
        }

        /// <summary>
        /// Replaces any earlier value for the id. A null id throws inside the try and is only
        /// logged.
        /// </summary>
        public void SetLetterModifiedOnToCache(string letterid, string modifiedon)
        {
            try
            {
                if (_MapLetterModifiedOn.ContainsKey(letterid))
                    _MapLetterModifiedOn.Remove(letterid);
                _MapLetterModifiedOn[letterid] = modifiedon;
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
        }

        /// <summary>
        /// A miss returns an empty string; a null id throws to the caller.
        /// </summary>
        public string GetLetterTitleFromCache(string letterid)
        {
            if (!_MapLetterTitle.ContainsKey(letterid))
            {
                return string.Empty;
            }
            return _MapLetterTitle[letterid];
        }

        /// <summary>
        /// Same replace behaviour as the modified-on cache, keyed by letter id.
        /// </summary>
        public void SetLetterTitleToCache(string letterid, string title)
        {
            try
            {
                if (_MapLetterTitle.ContainsKey(letterid))
                    _MapLetterTitle.Remove(letterid);
                _MapLetterTitle[letterid] = title;
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
        }
        #endregion

        #region XMLHelper - SI Request & Response
        /// <summary>
        /// Keys each SIRequest element by its id attribute. A missing id or a repeated id throws,
        /// and the catch stops loading the remaining templates.
        /// </summary>
        private void ReadRequestTemplate()
        {
            try
            {
                XDocument xDoc = XDocument.Parse(Resources.RequestTemplates);
                foreach (XElement xeleQuery in xDoc.Root.Elements("SIRequest"))
                {
                    string requestId = xeleQuery.Attribute("id").Value;
                    _MapResquests.Add(requestId, xeleQuery);
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
        }

        /// <summary>
        /// Builds a ResponseTemplate per SIResponse element. A repeated requestid makes Add throw,
        /// which ends the loop, so templates after it are not registered.
        /// </summary>
        private void ReadResponseTemplate()
        {
            try
            {
                XDocument xDoc = XDocument.Parse(Resources.ResponseTemplates);
                foreach (XElement responseNode in xDoc.Root.Elements("SIResponse"))
                {
                    ResponseTemplate resTemplate = new ResponseTemplate(responseNode);
                    _MapResponses.Add(resTemplate.requestid, resTemplate);
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
        }

        /// <summary>
        /// Returns a new XmlDocument made from the first descendant element of the stored
        /// SIRequest, or null for an unknown id.
        /// </summary>
        private XmlNode GetRequestNode(string RequestId)
        {
            if (_MapResquests.ContainsKey(RequestId))
            {
                XElement eleRequest = _MapResquests[RequestId];
                // The first descendant is taken depth-first, so it is the first element nested
                // inside SIRequest, along with its children.
                return GetXmlNode(eleRequest.Descendants().FirstOrDefault());
            }
            return null;
        }

        /// <summary>
        /// Copies the element into a standalone XmlDocument by serializing and reparsing it, so
        /// changes to the result never reach the stored XElement.
        /// </summary>
        private XmlNode GetXmlNode(XElement element)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(element.ToString());
            return doc;
        }

        /// <summary>
        /// Returns a detached copy of a request template's root element for the caller to fill in.
        /// An unknown id makes the chained call throw, and the exception is logged with null
        /// returned.
        /// </summary>
        public XmlNode GetRequestXML(string RequestId)
        {
            XmlNode nodeRequest = null;
            try
            {
                // The document's first child is the element that was serialized, because that text
                // has no declaration or leading nodes.
                nodeRequest = GetRequestNode(RequestId).ChildNodes.Item(0);
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
            // Cloning gives the caller a node it can edit; the null-conditional keeps a failed
            // lookup returning null.
            return nodeRequest?.Clone();
        }
        #endregion

        /// <summary>
        /// Reads the version once and caches it. Because only a non-empty value counts as cached,
        /// an empty or failed read is tried again on the next call.
        /// </summary>
        public string GetSOVersion()
        {
            try
            {
                if (!string.IsNullOrEmpty(_SOVersion))
                {
                    return _SOVersion;
                }
                string versionInfo = GetSOConfigInfo(SOConfigTags.SOCONFIG_VERSIONINFO);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(versionInfo);
                // Takes the inner text of the first element with the version tag, wherever it sits
                // in the config document.
                XmlNodeList nodes = doc.GetElementsByTagName(SOConfigTags.SMARTOFFICEVERSION);

                if (nodes != null && nodes.Count > 0)
                {
                    _SOVersion = nodes[0].InnerText;
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
            return _SOVersion;
        }

        /// <summary>
        /// Passes the tag name to the link helper; any exception becomes an empty string, which
        /// makes LoadXml in GetSOVersion throw and land in its catch.
        /// </summary>
        public string GetSOConfigInfo(string nodename)
        {
            string strRetVal = string.Empty;
            try
            {
                strRetVal = _SBDXOLinkHelper.GetSOConfigInfo(nodename);
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
            return strRetVal;
        }

        /// <summary>
        /// Returns true only when the first element named TableName has a direct prop child whose
        /// name attribute equals Column. An empty response, a missing table or a parse error all
        /// give false.
        /// </summary>
        public bool SearchCatalog(string Catalogresponse, string TableName, string Column)
        {
            bool exists = false;
            try
            {
                if (!string.IsNullOrEmpty(Catalogresponse))
                {
                    XElement xTable = XDocument.Parse(Catalogresponse).Descendants(TableName).FirstOrDefault();
                    if (xTable != null)
                    {
                        // Prop elements without a name attribute are skipped, and the comparison
                        // is an exact, case-sensitive string match.
                        if (xTable.Elements("prop").Where(ele => ele.Attribute("name") != null && ele.Attribute("name").Value == Column).FirstOrDefault() != null)
                        {
                            Util.LogMessage(string.Format("Column {0} found in table {1}", Column, TableName));
                            exists = true;
                        }
                        else
                        {
                            Util.LogMessage(string.Format("Column {0} not found in table {1}", Column, TableName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException( ex);
            }
            return exists;
        }

        #region PreviewAll Events

        /// <summary>
        /// processedPercent runs from 0, raised before the first page, to 100, raised once paging
        /// ends.
        /// </summary>
        public delegate void PageRequestCompleteEvent(object sender, string requestid, int processedPercent);
        public event PageRequestCompleteEvent OnPageRequestCompleteEvent;

        #endregion
    }

    #region ResponseTemplate
    /// <summary>
    /// Describes how to read one response kind: where the records sit (rootpath, containerpath,
    /// recordnode), where each record's id is (idpath), and a set of ResponseColumn mappings keyed
    /// by sicol.
    /// </summary>
    class ResponseTemplate
    {
        private string m_requestid;
        private string m_idpath;
        private string m_xattr;
        private string m_rootpath;
        private string m_recordnode;
        private string m_containerpath;
        /// <summary>
        /// Keyed by each column's sicol. A Hashtable keeps no insertion order, so the indexer's
        /// order is the enumeration order.
        /// </summary>
        private System.Collections.Hashtable m_HTableResponseColumn;
        public static readonly string RES_ATTR_REQUESTID = "requestid";
        public static readonly string RES_ATTR_IDPATH = "idpath";
        public static readonly string RES_ATTR_XATTR = "xattr";
        public static readonly string RES_ATTR_ROOTPATH = "rootpath";
        public static readonly string RES_ATTR_RECORDNODE = "recordnode";
        public static readonly string RES_ATTR_CONTAINERPATH = "containerpath";

        public int ColumnCount
        {
            get { return m_HTableResponseColumn.Count; }
        }

        public string requestid
        {
            get { return m_requestid; }
        }

        public string idpath
        {
            get { return m_idpath; }
        }

        public string xattr
        {
            get { return m_xattr; }
        }

        public string rootpath
        {
            get { return m_rootpath; }
        }

        public string recordnode
        {
            get { return m_recordnode; }
        }

        public string containerpath
        {
            get { return m_containerpath; }
        }

        /// <summary>
        /// Defaults are set before Read so any attribute that is absent, or a Read that fails
        /// partway, leaves empty strings rather than nulls.
        /// </summary>
        public ResponseTemplate(XmlNode nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new System.Collections.Hashtable();
            Read(nodemain);
        }

        public ResponseTemplate(XElement nodemain)
        {
            m_requestid = string.Empty;
            m_idpath = string.Empty;
            m_xattr = string.Empty;
            m_rootpath = string.Empty;
            m_containerpath = string.Empty;
            m_recordnode = string.Empty;
            m_HTableResponseColumn = new System.Collections.Hashtable();
            Read(nodemain);
        }

        /// <summary>
        /// Attributes are read only when the node has at least one. Failures are swallowed, so a
        /// partly read template keeps whatever was read before the error.
        /// </summary>
        private void Read(XmlNode nodemain)
        {
            try
            {
                if (nodemain.Attributes.Count > 0)
                {
                    XmlAttribute attribute = nodemain.Attributes[RES_ATTR_REQUESTID];
                    m_requestid = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attributes[RES_ATTR_IDPATH];
                    m_idpath = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attributes[RES_ATTR_ROOTPATH];
                    m_rootpath = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attributes[RES_ATTR_RECORDNODE];
                    m_recordnode = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attributes[RES_ATTR_CONTAINERPATH];
                    m_containerpath = attribute != null ? attribute.Value : string.Empty;
                }

                int count = nodemain.ChildNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    // Text, comment and whitespace children are skipped; only element children
                    // become columns.
                    if (nodemain.ChildNodes[i].NodeType != XmlNodeType.Element)
                        continue;
                    ResponseColumn resCol = new ResponseColumn(nodemain.ChildNodes[i]);
                    // A repeated sicol makes Add throw, and the catch ends the loop, so later
                    // columns are dropped.
                    m_HTableResponseColumn.Add(resCol.sicolumn, resCol);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same reading as the XmlNode overload. Elements() already returns only element children,
        /// so no type check is needed.
        /// </summary>
        private void Read(XElement nodemain)
        {
            try
            {
                if (nodemain.HasAttributes)
                {
                    XAttribute attribute = nodemain.Attribute(RES_ATTR_REQUESTID);
                    m_requestid = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attribute(RES_ATTR_IDPATH);
                    m_idpath = attribute != null ? attribute.Value : string.Empty;
                    attribute = nodemain.Attribute(RES_ATTR_XATTR);
                    m_xattr = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attribute(RES_ATTR_ROOTPATH);
                    m_rootpath = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attribute(RES_ATTR_RECORDNODE);
                    m_recordnode = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodemain.Attribute(RES_ATTR_CONTAINERPATH);
                    m_containerpath = attribute != null ? attribute.Value : string.Empty;
                }

                foreach (XElement element in nodemain.Elements())
                {
                    ResponseColumn resCol = new ResponseColumn(element);
                    // A child with no sicol is stored under an empty key; a second one like it
                    // throws on Add and ends the loop.
                    m_HTableResponseColumn.Add(resCol.sicolumn, resCol);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Looks a column up by its sicol and returns null when it is absent.
        /// </summary>
        public ResponseColumn GetColumn(string SIColumn)
        {
            if (m_HTableResponseColumn.ContainsKey(SIColumn))
            {
                return (ResponseColumn)m_HTableResponseColumn[SIColumn];
            }
            return null;
        }

        /// <summary>
        /// Maps an index to a column by walking the hashtable enumerator from the start. Index 0
        /// takes one MoveNext, and index n takes n+1. An index outside 0..Count-1 returns null.
        /// </summary>
        public ResponseColumn this[int nIndex]
        {
            get
            {
                ResponseColumn column = null;
                try
                {
                    if (nIndex >= 0 && nIndex < m_HTableResponseColumn.Count)
                    {
                        IDictionaryEnumerator enm = m_HTableResponseColumn.GetEnumerator();
                        // Each access restarts the walk, so reading all n columns in order costs
                        // n(n+1)/2 steps.
                        for (; nIndex >= 0; nIndex--)
                        {
                            enm.MoveNext();
                        }
                        column = (ResponseColumn)enm.Value;
                    }
                }
                catch (Exception ex)
                {
                    Util.LogException(ex);
                }
                return column;
            }
        }
    }

    /// <summary>
    /// One column mapping: sicolumn names the SmartObject attribute, xpath selects a node inside
    /// the record, and xattr names an attribute on that node or on the record.
    /// </summary>
    class ResponseColumn
    {
        private string m_sicolumn;
        private string m_xpath;
        private string m_xattr;
        private string m_pkey;

        public static readonly string RES_COLUMN_ATTR_SICOL = "sicol";
        public static readonly string RES_COLUMN_ATTR_XPATH = "xpath";
        public static readonly string RES_COLUMN_ATTR_XATTR = "xattr";
        public static readonly string RES_COLUMN_ATTR_PKEY = "pkey";

        public string sicolumn 
        {
            get { return m_sicolumn; }
        }

        public string xpath
        {
            get { return m_xpath; }
        }

        public string xattr
        {
            get { return m_xattr; }
        }

        public string pkey
        {
            get { return m_pkey; }
        }

        /// <summary>
        /// All fields start empty, so a node without attributes leaves pkey empty rather than "0".
        /// </summary>
        public ResponseColumn(XmlNode nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            Read(nodecolumn);
        }

        public ResponseColumn(XElement nodecolumn)
        {
            m_sicolumn = string.Empty;
            m_xpath = string.Empty;
            m_xattr = string.Empty;
            m_pkey = string.Empty;
            Read(nodecolumn);
        }

        /// <summary>
        /// Attributes are read only when at least one exists. Any exception is swallowed, leaving
        /// the defaults for whatever was not reached.
        /// </summary>
        private void Read(XmlNode nodecolumn)
        {
            try
            {
                if (nodecolumn.Attributes.Count > 0)
                {
                    XmlAttribute attribute = nodecolumn.Attributes[RES_COLUMN_ATTR_SICOL];
                    m_sicolumn = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attributes[RES_COLUMN_ATTR_XPATH];
                    m_xpath = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attributes[RES_COLUMN_ATTR_XATTR];
                    m_xattr = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attributes[RES_COLUMN_ATTR_PKEY];
                    // When the node has attributes but no pkey, the value becomes "0". Only a node
                    // with no attributes at all leaves it empty.
                    m_pkey = attribute != null ? attribute.Value : "0";
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Mirrors the XmlNode overload attribute for attribute, including the "0" default for
        /// pkey.
        /// </summary>
        private void Read(XElement nodecolumn)
        {
            try
            {
                if (nodecolumn.HasAttributes)
                {
                    XAttribute attribute = nodecolumn.Attribute(RES_COLUMN_ATTR_SICOL);
                    m_sicolumn = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attribute(RES_COLUMN_ATTR_XPATH);
                    m_xpath = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attribute(RES_COLUMN_ATTR_XATTR);
                    m_xattr = attribute != null ? attribute.Value : string.Empty;

                    attribute = nodecolumn.Attribute(RES_COLUMN_ATTR_PKEY);
                    m_pkey = attribute != null ? attribute.Value : "0";
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
    #endregion
}
