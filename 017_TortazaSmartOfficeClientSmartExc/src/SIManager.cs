/*
 * Keeps one shared client that sends XML requests to a server through an SBDXOLinkHelper and turns
 * the XML that comes back into SmartObjectArray records. SendRequestXML calls SendFile, which
 * writes the request and reads the response file. SendFile then calls ValidateResponse, which
 * refills the error code, error text, search id and "more" flag. Callers read those fields through
 * IsResponseStatusOK, GetLastErrorMessage, HasMore and SearchId after each request, and each new
 * response overwrites them. ParseResponse and ParseResponseChilds map records to columns using
 * response templates from ConfigManager. Column maps from a resource are loaded once at
 * construction, and the lookup methods build id/description dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.IO;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Singleton: the private constructor and the static Instance property mean every caller shares
    /// the same error state, search state, column map and helper.
    /// </summary>
    internal sealed class SIManager
    {
        /// <summary>
        /// Created eagerly with the type, so ReadColumnMap runs once, before the first use of
        /// Instance.
        /// </summary>
        private static readonly SIManager instance = new SIManager();

        /// <summary>
        /// Every server call, session check, lookup and user or office property goes through this
        /// helper, which is built with Globals.APPNAME.
        /// </summary>
        private SBDXOLinkHelper _SBDXOLinkHelper = new SBDXOLinkHelper(Globals.APPNAME);

        /// <summary>
        /// These four fields describe the most recent response only; ValidateResponse and
        /// ResetRequestData clear them together before any are set again.
        /// </summary>
        private string _LastErrorText = string.Empty;
        private string _LastErrorCode = string.Empty;
        private bool _HasMore = false;
        private string _SearchId = string.Empty;

        private string _LastAccessOfficeID = string.Empty;
        private string _filterData = string.Empty;
        /// <summary>
        /// Starts as true and is only read or written through ForceUpdateCache.
        /// </summary>
        private bool _forceUpdateCahce = true; 

        /// <summary>
        /// Keyed by the map's name attribute, then by each Column's Id, as filled by ReadColumnMap.
        /// </summary>
        private Dictionary<string, Dictionary<int, Column>> _ColumnMap = new Dictionary<string, Dictionary<int, Column>>();
        private Dictionary<string, int> _dictFavourite = new Dictionary<string, int>();

        /// <summary>
        /// Both flags are cleared by ResetSOInfo; HasNewSchema exposes the second one.
        /// </summary>
        private bool _bSOInfoLoaded = false;
        private bool _HasNewSchema = false;
        private double _excelVersion;

        #region Constructor
        /// <summary>
        /// ReadColumnMap logs its own exceptions, so building the singleton does not fail when the
        /// column map resource is bad.
        /// </summary>
        private SIManager()
        {
            ReadColumnMap();
        }

        ~SIManager()
        {
        }
        #endregion

        #region Instance
        internal static SIManager Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region LastErrorMessage
        /// <summary>
        /// With no error code, returns the raw error text, which may itself be empty. Otherwise the
        /// code is parsed as an integer: 503 gives the service-unavailable message, and any other
        /// number, 2003 included, gives the invalid-session message. A code that is not numeric
        /// makes Convert.ToInt32 throw; the exception is logged and an empty string is returned.
        /// </summary>
        internal string GetLastErrorMessage()
        {
            string errmessage = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(_LastErrorCode))
                {
                    return _LastErrorText;
                }
                int errorCode = Convert.ToInt32(_LastErrorCode);
                switch (errorCode)
                {
                    case 503:
                        errmessage = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                        break;
                    case 2003:
                        errmessage = ResourceHelper.MSG_SIERROR_INVALID_SESSION;
                        break;
                    default:
                        errmessage = ResourceHelper.MSG_SIERROR_INVALID_SESSION;
                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return errmessage;
        }
        #endregion

        #region IsResponseOK
        /// <summary>
        /// True whenever no error code is stored, including before any request has been sent and
        /// after ResetRequestData.
        /// </summary>
        internal bool IsResponseStatusOK
        {
            get
            {
                return string.IsNullOrEmpty(_LastErrorCode);
            }
        }
        #endregion

        #region LastErrorCode
        internal string GetLastErrorCode
        {
            get
            {
                return _LastErrorCode;
            }
        }
        #endregion

        #region LastErrorText
        internal string LastErrorText
        {
            get
            {
                return _LastErrorText;
            }
            set
            {
                _LastErrorText = value;
            }
        }
        #endregion

        #region ValidateResponse
        /// <summary>
        /// Clears the per-response state, then fills it from the response in priority order. First
        /// comes a substring match on the service-unavailable resource text, which sets code "503".
        /// Next an &lt;error&gt; element sets the code from its code attribute and the text from
        /// its inner text. Otherwise the search and export elements set the search id and the more
        /// flag. SendFile ignores the return value, so callers see the outcome only through the
        /// fields.
        /// </summary>
        private bool ValidateResponse(string xmlresponse)
        {
            bool isvalid = true;
            try
            {
                _LastErrorCode = string.Empty;
                _LastErrorText = string.Empty;
                _HasMore = false;
                _SearchId = string.Empty;

                // The substring test runs before any parsing, so a response that is not XML can
                // still be reported as unavailable.
                if (!string.IsNullOrEmpty(xmlresponse))
                {
                    string strValue = ResourceHelper.TXT_SERVICE_UNAVAILABLE;
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        if (xmlresponse.Contains(strValue))
                        {
                            _LastErrorCode = "503";
                            _LastErrorText = ResourceHelper.ERROR_SERVICE_UNAVAILABLE;
                            return false;
                        }
                    }
                }

                // An empty or non-XML response throws here; the catch logs it and the method
                // returns true with all fields still cleared.
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(xmlresponse);

                XmlNodeList errlist = xmldoc.GetElementsByTagName(XMLTags.error);
                if (errlist.Count > 0)
                {
                    isvalid = false;
                    XmlNode errnode = errlist[0];

                    // Only the first error element counts. If it has no code attribute,
                    // GetNamedItem returns null and the access throws; isvalid is already false,
                    // but the code stays empty.
                    _LastErrorCode = errnode.Attributes.GetNamedItem(XMLTags.code).InnerText;
                    _LastErrorText = errnode.InnerText;
                }
                else
                {
                    errlist = xmldoc.GetElementsByTagName(XMLTags.search);
                    if (errlist != null && errlist.Count > 0)
                    {
                        XmlNode snode = errlist[0];

                        _SearchId = SmartUtil.GetAttributeValue(snode, "searchid");
                        _HasMore = SmartUtil.ToBool(SmartUtil.GetAttributeValue(snode, "more"));
                    }

                    // Checked after the search element, so when a response holds both, the export
                    // element's searchid and more values are the ones kept.
                    errlist = xmldoc.GetElementsByTagName(XMLTags.Export);
                    if (errlist != null && errlist.Count > 0)
                    {
                        XmlNode snode = errlist[0];

                        _SearchId = SmartUtil.GetAttributeValue(snode, "searchid");
                        _HasMore = SmartUtil.ToBool(SmartUtil.GetAttributeValue(snode, "more"));
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return isvalid;
        }
        #endregion

        #region XMLParsing LINQ

        #region ParseResponse
        /// <summary>
        /// Joins the template paths with a slash. For example, "resp" and "items" give
        /// "resp/items", while an empty containerpath gives just "resp".
        /// </summary>
        internal string GetContainerXPath(string rootpath, string containerpath)
        {
            if (!string.IsNullOrEmpty(containerpath))
            {
                return (rootpath + "/" + containerpath);
            }
            return rootpath;
        }

        /// <summary>
        /// Returns an empty array, never null, for empty input, a missing container or a parse
        /// error. An exception partway through keeps the records already added.
        /// </summary>
        internal SmartObjectArray ParseResponse(string ResponseXml, ResponseTemplate ResTemplate)
        {
            SmartObjectArray oList = new SmartObjectArray();
            try
            {
                if (string.IsNullOrEmpty(ResponseXml)) return oList;

                XElement rootNode = XDocument.Parse(ResponseXml).Root;
                // The leading slash makes the path absolute from the document root, so rootpath
                // must name the root element itself.
                XElement container = rootNode.XPathSelectElement("/" + Instance.GetContainerXPath(ResTemplate.rootpath, ResTemplate.containerpath));
                if (container == null) return oList;

                // The container is re-parsed as its own document; the first descendant of that
                // document is the container element, whose children are the records.
                XElement parent = XDocument.Parse(container.ToString()).Descendants().FirstOrDefault();

                IEnumerable<XElement> records = null;
                // With a recordnode, only children of that name are records; without one, every
                // child element is a record.
                if (!string.IsNullOrEmpty(ResTemplate.recordnode))
                {
                    records = parent.Elements(ResTemplate.recordnode);
                    if (records == null) return oList;
                }
                else
                {
                    records = parent.Elements();
                    if (records == null) return oList;
                }

                int count = 0;
                foreach (XElement record in records)
                {
                    SmartObject oSO = new SmartObject();
                    // The id is the first match of idpath evaluated relative to the record;
                    // MoveNext must run before Current is read, and a record with no match keeps
                    // its default Id.
                    XPathNodeIterator idNode = record.CreateNavigator().Select(ResTemplate.idpath);
                    idNode.MoveNext();
                    if (idNode.Count > 0)
                    {
                        oSO.Id = idNode.Current.Value;
                    }

                    int columncount = ResTemplate.ColumnCount;
                    for (int index = 0; index < columncount; index++)
                    {
                        ResponseColumn rColumn = ResTemplate[index];

                        string strValue = string.Empty;
                        string colid = string.Empty;
                        // A column with neither xpath nor xattr takes the whole record's text,
                        // stored under sicolumn plus the record's position. For example, sicolumn
                        // "name" on the third record gives the key "name2".
                        if (string.IsNullOrEmpty(rColumn.xpath) && string.IsNullOrEmpty(rColumn.xattr))
                        {
                            strValue = record.Value;
                            colid = rColumn.sicolumn + count.ToString();
                            oSO.SetAttrValue(colid, strValue);
                        }
                        else
                        {
                            XElement colNode = null;
                            if (!string.IsNullOrEmpty(rColumn.xpath))
                            {
                                // XPathSelectElement returns the first matching element or null,
                                // and a null node later yields an empty value.
                                colNode = record.XPathSelectElement(rColumn.xpath);
                            }
                            else
                            {
                                colNode = record;
                            }

                            XAttribute colAttr = null;
                            if (!string.IsNullOrEmpty(rColumn.xattr))
                            {
                                // The attribute is read from the selected node when there is one,
                                // or from the record when the xpath found nothing.
                                if (colNode != null) colAttr = colNode.Attribute(rColumn.xattr);
                                else colAttr = record.Attribute(rColumn.xattr);
                            }

                            colid = rColumn.sicolumn;

                            // Nested object columns are parsed recursively with the column's own
                            // template, and their records are appended to this record instead of
                            // being stored as an attribute.
                            if (rColumn.Type.Equals(ResponseColumn.TypeObjs))
                            {
                                if (colNode != null)
                                {
                                    SmartObjectArray oSOChildList = ParseChilds(colNode.ToString(), ref rColumn);
                                    if (!SmartObjectArray.IsNullOrEmpty(oSOChildList))
                                    {
                                        oSO.AppendSmartObjectArray(oSOChildList);
                                    }
                                }
                            }
                            else
                            {
                                // An attribute value wins over element text, so a column with both
                                // xpath and xattr reads the attribute of the selected node.
                                if (colAttr != null)
                                {
                                    strValue = colAttr.Value;
                                }
                                else
                                {
                                    strValue = (colNode == null) ? string.Empty : colNode.Value;
                                }
                                oSO.SetAttrValue(colid, strValue);
                            }
                        }
                    }
                    oList.Add(oSO);
                    count++;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oList;
        }
        #endregion

        #region ProcessRequest
        /// <summary>
        /// Returns null rather than an empty array when the response is empty or an exception
        /// occurs; otherwise it returns ParseResponse's array, which may be empty.
        /// </summary>
        internal SmartObjectArray ProcessRequest(string RequestXml, string ResponseId, ref string SOJsessionID)
        {
            SmartObjectArray oList = null;
            try
            {
                string _RESPONSEXML = SendRequestXML(RequestXml);
                string sessionid = Xml.ReadSOJSessionID(_RESPONSEXML);

                // The session id is copied to the caller only when the caller has none yet, so the
                // first id received keeps being used by later requests.
                if (string.IsNullOrEmpty(SOJsessionID) && !string.IsNullOrEmpty(sessionid))
                {
                    SOJsessionID = sessionid;
                }

                if (!string.IsNullOrEmpty(_RESPONSEXML))
                {
                    oList = ParseResponse(_RESPONSEXML, ConfigManager.Instance.GetResponseTemplate(ResponseId));
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oList;
        }
        #endregion

        #region SendRequestXML
        /// <summary>
        /// Never throws for send failures: they are logged and an empty string is returned. Both
        /// the request and the response are logged after passing through Xml.RemoveSOJSessionInfo.
        /// </summary>
        internal string SendRequestXML(string RequestXml)
        {
            SmartUtil.LogMessage(Xml.RemoveSOJSessionInfo(RequestXml), true);

            string _RESPONSEXML = string.Empty;
            try
            {
                _RESPONSEXML = SendFile(RequestXml);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                _RESPONSEXML = string.Empty;
            }
            finally
            {
                // Runs in finally, so a line is logged for every request, either the response or a
                // fixed message when nothing came back.
                SmartUtil.LogMessage(string.IsNullOrEmpty(_RESPONSEXML) ? "Empty response from SI" : Xml.RemoveSOJSessionInfo(_RESPONSEXML), true);
            }
            return _RESPONSEXML;
        }
        #endregion

        #region Set node value
        /// <summary>
        /// Only the first node matching XPath is changed. InnerText stores Value as plain text, so
        /// markup characters in Value are escaped rather than parsed.
        /// </summary>
        internal void SetNodeValue(XmlNode oXMLNode, string XPath, string Value)
        {
            try
            {
                XmlNodeList oXMLNodeList = oXMLNode.SelectNodes(XPath);
                if (oXMLNodeList != null && oXMLNodeList.Count > 0)
                {
                    oXMLNodeList.Item(0).InnerText = Value;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region Set child node value
        /// <summary>
        /// Unlike SetNodeValue, this sets InnerXml, so Value is parsed as markup; malformed markup
        /// throws, the error is logged and the node is left unchanged.
        /// </summary>
        internal void SetChldNode(XmlNode oXMLNode, string XPath, string Value)
        {
            try
            {
                XmlNodeList oXMLNodeList = oXMLNode.SelectNodes(XPath);
                if (oXMLNodeList != null && oXMLNodeList.Count > 0)
                {
                    oXMLNodeList.Item(0).InnerXml = Value;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region LoadXMLTemplate
        /// <summary>
        /// RequestXmlId is used as an XPath over the SIRequests resource, and the first child of
        /// the first match is returned as the request template. The result is still attached to a
        /// freshly loaded document, so callers can edit it with SetNodeValue or SetChldNode without
        /// touching other calls' copies. It returns null when nothing matches or the resource does
        /// not load.
        /// </summary>
        internal XmlNode LoadXMLTemplate(string RequestXmlId)
        {
            XmlNode request = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(SmartReportResource.SIRequests);

                XmlNodeList oXMLNodeList = doc.SelectNodes(RequestXmlId);
                if (oXMLNodeList.Count > 0)
                {
                    request = oXMLNodeList.Item(0).ChildNodes.Item(0);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return request;
        }
        #endregion

        #region ParseChilds
        /// <summary>
        /// Looks up the template named by the column's ResponseId and parses the nested XML with
        /// it. A failure is logged and returns null, which the callers test with
        /// SmartObjectArray.IsNullOrEmpty.
        /// </summary>
        private SmartObjectArray ParseChilds(string ResponseXml, ref ResponseColumn oColumn)
        {
            SmartObjectArray oList = null;
            try
            {
                oList = ParseResponseChilds(ResponseXml, ConfigManager.Instance.GetResponseTemplate(oColumn.ResponseId));
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oList;
        }
        #endregion

        #region ParseResponse
        /// <summary>
        /// The XmlDocument counterpart of ParseResponse, used for nested object columns. The
        /// array's Name is set to the template's containerpath even when there is nothing to parse,
        /// and a null template gives an empty array.
        /// </summary>
        private SmartObjectArray ParseResponseChilds(string ResponseXml, ResponseTemplate ResTemplate)
        {
            SmartObjectArray oList = new SmartObjectArray();
            if (ResTemplate != null) oList.Name = ResTemplate.containerpath;
            if (string.IsNullOrEmpty(ResponseXml) || ResTemplate == null) return oList;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(ResponseXml);

                // The path has no leading slash, but SelectSingleNode on the document node still
                // resolves it from the root, so rootpath again names the root element.
                XmlNode container = doc.SelectSingleNode(GetContainerXPath(ResTemplate.rootpath, ResTemplate.containerpath));
                if (container == null) return oList;

                XmlDocument parent = new XmlDocument();
                parent.LoadXml(container.OuterXml);

                // recordnode is used directly as an XPath relative to the container. An empty
                // recordnode is not a valid expression, so it throws and the catch returns an
                // empty array.
                XmlNodeList nodelist = parent.ChildNodes.Item(0).SelectNodes(ResTemplate.recordnode);
                if (nodelist == null) return oList;

                int recordCount = nodelist.Count;
                for (int cnt = 0; cnt < recordCount; cnt++)
                {
                    XmlNode node = nodelist[cnt];
                    if (node != null)
                    {
                        SmartObject oSO = new SmartObject();

                        XmlNode idNode = node.SelectSingleNode(ResTemplate.idpath);
                        if (idNode != null)
                        {
                            oSO.Id = idNode.InnerText;
                        }

                        int columncount = ResTemplate.ColumnCount;
                        for (int index = 0; index < columncount; index++)
                        {
                            ResponseColumn rColumn = ResTemplate[index];

                            string strValue = string.Empty;
                            string colid = string.Empty;
                            // Here only xpath decides the case and xattr is not read, so a column
                            // with only xattr takes the record's whole text under sicolumn plus
                            // the record index.
                            if (string.IsNullOrEmpty(rColumn.xpath))
                            {
                                strValue = node.InnerText;
                                colid = rColumn.sicolumn + cnt.ToString();
                            }
                            else
                            {
                                XmlNode colNode = null;
                                if (!string.IsNullOrEmpty(rColumn.xpath))
                                {
                                    colNode = node.SelectSingleNode(rColumn.xpath);
                                }
                                else
                                {
                                    colNode = node;
                                }

                                colid = rColumn.sicolumn;

                                // Nested object columns recurse through ParseChilds with the
                                // selected node's outer XML, as in ParseResponse.
                                if (rColumn.Type.Equals(ResponseColumn.TypeObjs))
                                {
                                    if (colNode != null)
                                    {
                                        SmartObjectArray oSOChildList = ParseChilds(colNode.OuterXml, ref rColumn);
                                        if (!SmartObjectArray.IsNullOrEmpty(oSOChildList))
                                        {
                                            oSO.AppendSmartObjectArray(oSOChildList);
                                        }
                                    }
                                }
                                else
                                {
                                    strValue = (colNode == null) ? string.Empty : colNode.InnerText;
                                    oSO.SetAttrValue(colid, strValue);
                                }
                            }
                            // Runs for every column after the branch. A plain column is written
                            // again with the same value, and an object column also gets an
                            // empty-string attribute under its sicolumn.
                            oSO.SetAttrValue(colid, strValue);
                        }
                        oList.Add(oSO);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oList;
        }
        #endregion
        #endregion XMLParsing

        /// <summary>
        /// Clears the two schema flags together.
        /// </summary>
        private void ResetSOInfo()
        {
            _bSOInfoLoaded = false;
            _HasNewSchema = false;
        }

        /// <summary>
        /// Clears the same four per-response fields that ValidateResponse resets, for callers that
        /// need a clean state without sending a request.
        /// </summary>
        internal void ResetRequestData()
        {
            _LastErrorCode = string.Empty;
            _LastErrorText = string.Empty;
            _HasMore = false;
            _SearchId = string.Empty;
        }

        /// <summary>
        /// Delegates to the helper on every read; nothing is cached here.
        /// </summary>
        internal bool CheckSession
        {
            get
            {
                return _SBDXOLinkHelper.CheckSession();
            }
        }

        #region SendFile
        /// <summary>
        /// The helper exchanges data through files: SmartUtil.GetRequestFile gives the request file
        /// path and GetResponseFile gives the response path. If either path is empty, it returns an
        /// empty string without validating, so the previous response's error and search state stay
        /// in place.
        /// </summary>
        private string SendFile(string RequestXml)
        {
            string ResponseData = string.Empty;
            try
            {
                string reqFile = SmartUtil.GetRequestFile(RequestXml);
                string resFile = SmartUtil.GetResponseFile();
                if (string.IsNullOrEmpty(reqFile) || string.IsNullOrEmpty(resFile)) return ResponseData;

                _SBDXOLinkHelper.SendFile(reqFile, resFile);

                // The whole response file is read in one call and decoded as UTF-8.
                FileStream fs = new FileStream(resFile, FileMode.Open, FileAccess.Read);
                if (fs.CanRead)
                {
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, (int)fs.Length);
                    ResponseData = Encoding.UTF8.GetString(buffer);
                }
                fs.Close();

                // Runs only on the success path, so the error, search id and more fields describe
                // this response before it is returned.
                ValidateResponse(ResponseData);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                ResponseData = string.Empty;
            }
            return ResponseData;
        }
        #endregion

        #region Lookups
        /// <summary>
        /// With Index_Value_Map true, returns id to description as LoadMap builds it. With false,
        /// the map is inverted to description to id: empty descriptions are skipped, and when two
        /// ids share a description, the first one met during enumeration is kept. For example,
        /// {"1":"Open","2":"Closed"} becomes {"Open":"1","Closed":"2"}.
        /// </summary>
        internal Dictionary<string, string> GetLookupValues(eLookupId lookupid, bool Index_Value_Map)
        {
            Dictionary<string, string> oResponseMap = new Dictionary<string, string>();
            try
            {
                int iLkId = (int)lookupid;
                string lookupxml = _SBDXOLinkHelper.GetLookup(iLkId.ToString());
                oResponseMap = LoadMap(lookupxml);
                if (!Index_Value_Map)
                {
                    Dictionary<string, string> oRevIDDic = new Dictionary<string, string>();
                    foreach (string key in oResponseMap.Keys)
                    {
                        string Value = oResponseMap[key];
                        if (!string.IsNullOrEmpty(Value) && !oRevIDDic.ContainsKey(Value))
                        {
                            oRevIDDic.Add(Value, key);
                        }
                    }
                    oResponseMap.Clear();
                    oResponseMap = oRevIDDic;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oResponseMap;
        }

        /// <summary>
        /// Same as the enum overload, but it takes the numeric lookup id directly.
        /// </summary>
        internal Dictionary<string, string> GetLookupValues(int nlookupid, bool Index_Value_Map)
        {
            Dictionary<string, string> oResponseMap = new Dictionary<string, string>();
            try
            {
                string lookupxml = _SBDXOLinkHelper.GetLookup(nlookupid.ToString());
                oResponseMap = LoadMap(lookupxml);
                if (!Index_Value_Map)
                {
                    Dictionary<string, string> oRevIDDic = new Dictionary<string, string>();
                    foreach (string key in oResponseMap.Keys)
                    {
                        string Value = oResponseMap[key];
                        if (!string.IsNullOrEmpty(Value) && !oRevIDDic.ContainsKey(Value))
                        {
                            oRevIDDic.Add(Value, key);
                        }
                    }
                    oResponseMap.Clear();
                    oResponseMap = oRevIDDic;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oResponseMap;
        }

        /// <summary>
        /// Asks the helper for the lookup entries related to nParentIndex, then maps or inverts
        /// them the same way as GetLookupValues.
        /// </summary>
        internal Dictionary<string, string> GetLookupRelationValues(eLookupId lookupid, int nParentIndex, bool Index_Value_Map)
        {
            Dictionary<string, string> oResponseMap = new Dictionary<string, string>();
            try
            {
                int iLkId = (int)lookupid;
                string lookupxml = _SBDXOLinkHelper.GetLookupRelation(iLkId.ToString(), nParentIndex.ToString());
                oResponseMap = LoadMap(lookupxml);
                if (!Index_Value_Map)
                {
                    Dictionary<string, string> oRevIDDic = new Dictionary<string, string>();
                    foreach (string key in oResponseMap.Keys)
                    {
                        string Value = oResponseMap[key];
                        if (!string.IsNullOrEmpty(Value) && !oRevIDDic.ContainsKey(Value))
                        {
                            oRevIDDic.Add(Value, key);
                        }
                    }
                    oResponseMap.Clear();
                    oResponseMap = oRevIDDic;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oResponseMap;
        }

        /// <summary>
        /// Parses every &lt;lookup&gt; element with the LOOKUP_SEARCH_ALL template, mapping each
        /// record's Id to its first attribute value. Malformed XML gives an empty map, and an
        /// exception partway through returns the entries read so far.
        /// </summary>
        private Dictionary<string, string> LoadMap(string lookups)
        {
            Dictionary<string, string> oResponseMap = new Dictionary<string, string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(lookups);

                XmlNodeList lookuplist = doc.GetElementsByTagName("lookup");
                foreach (XmlNode lk in lookuplist)
                {
                    string lookupid = SmartUtil.GetAttributeValue(lk, "id");
                    // The guard compares the lookup element's id attribute with keys that hold
                    // record ids gathered from earlier lookup elements.
                    if (!oResponseMap.ContainsKey(lookupid))
                    {
                        SmartObjectArray oList = ParseResponse(lk.OuterXml, ConfigManager.Instance.GetResponseTemplate("LOOKUP_SEARCH_ALL"));

                        if (!SmartObjectArray.IsNullOrEmpty(oList))
                        {
                            for (int i = 0; i < oList.Count; i++)
                            {
                                string id = oList.GetAt(i).Id;
                                string desc = oList.GetAt(i).GetAttrValue(0);
                                // A repeated record id replaces the earlier description, so the
                                // last occurrence wins.
                                if (oResponseMap.ContainsKey(id))
                                    oResponseMap.Remove(id);
                                oResponseMap.Add(id, desc);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return oResponseMap;
        }
        #endregion

        #region ReadColumnMap
        /// <summary>
        /// Fills _ColumnMap from the ColumnMap resource, one inner dictionary per &lt;map&gt;
        /// element, keyed by each child Column's Id. A duplicate column Id within a map, or a map
        /// with no name attribute, throws. The catch then stops loading, so that map and every
        /// later map are left out. When two maps share a name, the first one is kept.
        /// </summary>
        private void ReadColumnMap()
        {
            try
            {
                XDocument doc = XDocument.Parse(SmartReportResource.ColumnMap);
                XElement rootNode = doc.Root;

                foreach (XElement map in rootNode.Descendants("map"))
                {
                    Dictionary<int, Column> maptemplate = new Dictionary<int, Column>();
                    String maptemplatename = map.Attribute("name").Value;
                    foreach (XElement column in map.Elements())
                    {
                        Column col = new Column();
                        col.ReadColumns(column);
                        maptemplate.Add(col.Id, col);
                    }

                    if (!_ColumnMap.ContainsKey(maptemplatename))
                    {
                        _ColumnMap.Add(maptemplatename, maptemplate);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region ColumnMap
        /// <summary>
        /// Returns the live dictionary, so changes made by callers are seen by every other user of
        /// the singleton.
        /// </summary>
        internal Dictionary<string, Dictionary<int, Column>> ColumnMap
        {
            get
            {
                return _ColumnMap;
            }
        }
        internal Dictionary<string, int> Favourite
        {
            get
            {
                return _dictFavourite;
            }
            set
            {
                _dictFavourite = value;
            }
        }
        #endregion

        #region HasMore
        /// <summary>
        /// Reflects only the more attribute of the most recent response's search or export element;
        /// false after an error or reset.
        /// </summary>
        internal bool HasMore
        {
            get
            {
                return _HasMore;
            }
        }
        #endregion

        #region SearchId
        /// <summary>
        /// The searchid of the most recent response, cleared at the start of each validation.
        /// </summary>
        internal string SearchId
        {
            get
            {
                return _SearchId;
            }
        }
        #endregion

        #region SOOfficeId
        /// <summary>
        /// This and the other SO properties below ask the helper on every read rather than storing
        /// the value.
        /// </summary>
        internal string SOOfficeId
        {
            get
            {
                return _SBDXOLinkHelper.GetOfficeID();
            }
        }
        #endregion

        #region SOUserId
        internal string SOUserIdStr
        {
            get
            {
                return _SBDXOLinkHelper.GetUserIDStr();
            }
        }

        internal string SOUserIdInt
        {
            get
            {
                return _SBDXOLinkHelper.GetUserID();
            }
        }
        #endregion

        #region SOUserName
        internal string SOUserName
        {
            get
            {
                return _SBDXOLinkHelper.GetUserName();
            }
        }
        #endregion

        #region SOOfficeName
        internal string SOOfficeName
        {
            get
            {
                return _SBDXOLinkHelper.GetOfficeName();
            }
        }
        #endregion

        #region SOURL
        internal string SOURL
        {
            get
            {
                return _SBDXOLinkHelper.GetSOURL();
            }
        }
        #endregion

        #region HasNewSchema
        internal bool HasNewSchema
        {
            get
            {
                return _HasNewSchema;
            }
        }
        #endregion

        #region LastAccessOfficeId
        internal string LastAccessOfficeId
        {
            get
            {
                return _LastAccessOfficeID;
            }
            set
            {
                _LastAccessOfficeID = value;
            }
        }
        #endregion


        #region FilterData
        /// <summary>
        /// Holds filter XML as a string; SetFilterValue reads it.
        /// </summary>
        internal string FilterData
        {
            get
            {
                return _filterData;
            }
            set
            {
                _filterData = value;
            }
        }
        #endregion

        #region ForceUpdateCache
        internal bool ForceUpdateCache
        {
            get
            {
                return _forceUpdateCahce;
            }
            set
            {
                _forceUpdateCahce = value;
            }
        }

        internal double ExcelVersion
        {
            get
            {
                return _excelVersion;
            }
            set
            {
                _excelVersion = value;
            }
        }
        #endregion

        #region SetFilterValue
        /// <summary>
        /// Returns without doing anything when no filter XML is stored; filter XML that does not
        /// parse is logged rather than thrown.
        /// </summary>
        internal void SetFilterValue(string filterKey, string filterValue)
        {
            try
            {
                if (string.IsNullOrEmpty(_filterData)) return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(_filterData);

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        #endregion

        #region HasUserRole
        internal bool HasUserRole(string RoleId)
        {
            return _SBDXOLinkHelper.HasUserRole(RoleId);
        }
        #endregion

        #region GetSIExpr
        /// <summary>
        /// Builds one expression element, and the operator "isnull" omits the &lt;v&gt; child. For
        /// example, ("status","eq","1") gives &lt;expr prop="status"
        /// op="eq"&gt;&lt;v&gt;1&lt;/v&gt;&lt;/expr&gt;. The comparison is case-sensitive, so
        /// "ISNULL" still gets a &lt;v&gt; child, and a null Op throws because nothing here catches
        /// it.
        /// </summary>
        internal string GetSIExpr(string Prop, string value, string Op)
        {
            string _SIExpr = string.Empty;
            if (Op.Equals("isnull"))
            {
                _SIExpr = string.Format("<expr prop=\"{0}\" op=\"{1}\"></expr>", Prop, Op);
            }
            else
            {
                _SIExpr = string.Format("<expr prop=\"{0}\" op=\"{1}\"><v>{2}</v></expr>", Prop, Op, value);
            }
            return _SIExpr;
        }
        #endregion

        #region GetSIAnd
        /// <summary>
        /// Always returns the same empty &lt;and/&gt; element.
        /// </summary>
        internal string GetSIAnd()
        {
            return "<and/>";
        }
        #endregion

        #region GetSIOr
        /// <summary>
        /// Always returns the same empty &lt;or/&gt; element.
        /// </summary>
        internal string GetSIOr()
        {
            return "<or/>";
        }
        #endregion
    }
}
