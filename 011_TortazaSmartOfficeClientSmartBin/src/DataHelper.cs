/*
 * Wraps calls to a remote request service behind one method per query or update, all going through
 * the shared SIHelper.Instance singleton. Each method follows the same steps: get a request XML
 * template by its SIRequestResponseIds value, write values or child markup into nodes chosen by
 * XPath constants, send the OuterXml, and read either the status alone or the SmartObjectArray the
 * response was parsed into. Exceptions thrown inside each method's try block are logged with
 * Util.LogException and turned into a null, empty, false or zero result. Letter title and
 * modified-on lookups check a cache held on SIHelper before sending anything, and UploadLetterDocx
 * relies on the modified-on lookup. The mail-address methods split ids by prefix and pack many
 * sub-requests into one transaction envelope.
 */
#region name space
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
#endregion namespace

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// This class implements all the web service methods in SmartIntegrator
    /// </summary>
    class DataHelper
    {
        /// <summary>
        /// Raised only by SIHelper_OnPageRequestCompleteEvent, which is attached to SIHelper only
        /// while GetTransactionPrimaryDetail is running, so subscribers receive progress only for
        /// that request.
        /// </summary>
        public event PageRequestCompleteEvent OnPageRequestCompleteEvent;

        #region Functions for Transactions
        /// <summary>
        /// Function to Set Transaction Setting Status
        /// </summary>
        /// <param name="transSettingId"></param>
        /// <param name="status"></param>
        /// <param name="selectedPrinter"></param>
        /// <returns></returns>
        public bool SetTransactionSettingStatus(string transSettingId, EnumInfo.eTransactionStatus status, string selectedPrinter)
        {
            // Starts as false, so an exception or any status other than kOk makes the method
            // report failure.
            bool retStatus = false;
            SIHelper siHelper = SIHelper.Instance;

            try
            {
                // The update template is filled in place: the id and status are always written,
                // and the printer is written only when one is given.
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANS_SETTINGS_STATUS_UPDATE);

                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransSettings.xpathUpdateCondCorrTransSettingsId, transSettingId);
                // The enum is sent as its integer value, so a member whose value is 2 goes into
                // the request as the text "2".
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransSettings.xpathUpdateCondCorrTransSettingStatus, ((int)status).ToString());
                // When no printer is given, that node keeps whatever the template holds and may be
                // dropped by the next step.
                if (!string.IsNullOrEmpty(selectedPrinter))
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransSettings.xpathUpdateCondCorrTransSettingSelectedPrinter, selectedPrinter); 

                // Elements still empty after filling are stripped, so optional fields that were
                // not set do not reach the service as blank values.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveEmptyElements(nodeRequest);
               
                // This SendRequest overload returns the response text through the ref argument;
                // only the Status of the result is used here.
                string strNotUsed = string.Empty;

                retStatus = (siHelper.SendRequest(nodeRequest.OuterXml, ref strNotUsed).Status == SIRequestStatus.eStatus.kOk);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retStatus;
        }

        /// <summary>
        /// Function to Get Transaction Setting Ids
        /// </summary>
        /// <returns></returns>
        public List<string> GetTransactionSettingIDs(List<string> transactionIds)
        {
            // The caller always gets a list back, and it is empty on failure or when nothing
            // matches.
            List<string> transIDList = new List<string>();
            SIHelper siHelper = SIHelper.Instance;

            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANS_SETTINGS_ID_SEARCH);
                string transactionIdsXml = string.Empty;
                // Each id is wrapped in a "v" element and the elements are joined, so ids "5" and
                // "9" become "<v>5</v><v>9</v>"; the values go into the markup exactly as given.
                foreach (string transactionId in transactionIds)
                {
                    transactionIdsXml += string.Format("<{0}>{1}</{0}>", "v", transactionId);
                }

                // The joined elements replace the inner XML of the condition node instead of
                // setting a text value, so they arrive as child elements.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeInnerXml(nodeRequest, Constants.CorrTransSettings.xpathSearchCondTransactionSettingIds, transactionIdsXml);

                // SendRequest fills this array through the ref parameter when the response is
                // parsed under the same request id.
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.CORRTRANS_SETTINGS_ID_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        for (int i = 0; i < responseArray.Count; i++)
                        {
                            // Only the Id of each returned object is kept; the cast is needed
                            // because GetAt is read here through SmartObject.
                            string transactionId = ((SmartObject)responseArray.GetAt(i)).Id;

                            // Duplicate ids are skipped while order of first appearance is kept,
                            // so responses with ids A, B, A give the list A, B.
                            if (!transIDList.Contains(transactionId))
                            {
                                transIDList.Add(transactionId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return transIDList;
        }

        /// <summary>
        /// Function to Get Transaction Setting
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public SmartObject GetTransactionSetting(string transactionId)
        {
            // Stays null when the request fails, nothing matches, or an exception is logged.
            SmartObject transactionSetting = null;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANS_SETTINGS_SEARCH);

                // Only the single transaction setting id is written; the rest of the condition
                // comes from the template.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransSettings.xpathSearchCondTransactionSettingId, transactionId);
                               
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.CORRTRANS_SETTINGS_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // If the service returns several objects, only the first is used.
                        transactionSetting = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return transactionSetting;
        }

        /// <summary>
        /// Function to Get Transaction Primary Detail
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public SmartObjectArray GetTransactionPrimaryDetail(string transactionId)
        {
            // Returns null, not an empty array, when the request fails or returns no rows.
            SmartObjectArray oTransactionPrimaryInfos = null;
            SIHelper siHelper = SIHelper.Instance;
            // Attached before sending so that progress reported by SIHelper during a paged request
            // is relayed through this class's event; this line runs outside the try block.
            siHelper.OnPageRequestCompleteEvent += new SIHelper.PageRequestCompleteEvent(SIHelper_OnPageRequestCompleteEvent);
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANSACTION_SEARCH);
                       
                // When SIHelper reports no sort sequence, the node at the CatalogSearch
                // sort-sequence XPath is removed from the template before it is sent.
                if (!siHelper.IsSortSequenceExist)
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CatalogSearch.xpathSortSequence);

                // The id is written with the CorrTransSettings setting-id XPath, the same constant
                // GetTransactionSetting uses.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransSettings.xpathSearchCondTransactionSettingId, transactionId);
               
                SmartObjectArray responseArray = new SmartObjectArray("");
                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.CORRTRANSACTION_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // The whole array is returned, so a search that matches many rows gives
                        // all of them to the caller.
                        oTransactionPrimaryInfos = responseArray;
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            finally
            {
                // Detached in finally so it happens on success and on failure. A new delegate
                // built from the same target and method compares equal, so this removes the
                // handler added above; without it, each call would add another handler to the
                // singleton and every progress report would be relayed once for each earlier call.
                siHelper.OnPageRequestCompleteEvent -= new SIHelper.PageRequestCompleteEvent(SIHelper_OnPageRequestCompleteEvent);
            }
            return oTransactionPrimaryInfos;
        }

        private void SIHelper_OnPageRequestCompleteEvent(object sender, string requestid, int progressPercent)
        {
            // Forwards SIHelper's request id and percentage unchanged, but gives this DataHelper
            // as the sender; nothing is raised when no one has subscribed.
            if (OnPageRequestCompleteEvent != null)
            {
                OnPageRequestCompleteEvent(this, requestid, progressPercent);
            }
        }
        /// <summary>
        /// Function to Get Transaction Detail
        /// </summary>
        /// <param name="corrtransactionId"></param>
        /// <returns></returns>
        public SmartObject GetTransactionDetail(string corrtransactionId)
        {
            // Null means no match, a failed request, or an exception that was logged.
            SmartObject oTransactionInfo = null;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANSACTION_SEARCH_DETAIL);

                // When SIHelper reports no CC support, both the CC and BCC list nodes are removed
                // from the detail request before it is sent.
                if (!siHelper.IsEmailCcExist)
                {
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CatalogSearch.xpathEmailCcList);
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CatalogSearch.xpathEmailBccList);
                }
                               
                // The correspondence transaction id is the only value written into the search
                // condition.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransaction.xpathSearchCondCorrTransactionId, corrtransactionId);
                
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.CORRTRANSACTION_SEARCH_DETAIL, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // Only the first returned object is used as the transaction detail.
                        oTransactionInfo = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return oTransactionInfo;
        }

        /// <summary>
        /// Function to Get Transaction's Contact Detail
        /// </summary>
        /// <param name="corrtransactionId"></param>
        /// <returns></returns>
        public SmartObject GetTransactionContactDetail(string corrtransactionId)
        {
            // Uses the same steps as GetTransactionDetail, including the CC/BCC node removal, but
            // sends the contact-detail request id and so gets a different set of columns back.
            SmartObject oTransactionInfo = null;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANSACTION_SEARCH_CONTACT_DETAIL);

                if (!siHelper.IsEmailCcExist)
                {
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CatalogSearch.xpathEmailCcList);
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Tortaza.SmartOffice.Client.SmartBinderPro.Constants.CatalogSearch.xpathEmailBccList);
                }
                               
                // The same correspondence transaction id XPath as the detail search is filled.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransaction.xpathSearchCondCorrTransactionId, corrtransactionId);
               
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.CORRTRANSACTION_SEARCH_CONTACT_DETAIL, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // The first row is the result; any further rows are ignored.
                        oTransactionInfo = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return oTransactionInfo;
        }
        #endregion 

        #region Functions for Letter
        /// <summary>
        /// Function to Get Letter Tile By Id
        /// </summary>
        /// <param name="LetterId"></param>
        /// <returns></returns>
        public string GetLetterTileById(string LetterId)
        {
            // An empty title is returned for a missing id, a failed request, or an exception.
            string title = string.Empty;
            SIHelper siHelper = SIHelper.Instance;

            try
            {
                // A null or empty id returns at once without touching the cache or the service.
                if (string.IsNullOrEmpty(LetterId))
                {
                    return title;
                }

                // The cache is checked first. An empty value counts as a miss, so a letter whose
                // title really is empty is asked for again on every call.
                title = siHelper.GetLetterTitleFromCache(LetterId);
                if (string.IsNullOrEmpty(title))
                {
                    XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_TITLE_SEARCH);

                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterSearch.xpathLetterId, LetterId);
                   
                    SmartObjectArray responseArray = new SmartObjectArray("");

                    if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTER_TITLE_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                    {
                        if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                        {
                            title = responseArray.GetAt(0).GetAttrValue(LetterSearch.COL_TITLE);
                            // The fetched title is cached so later calls skip the request: the
                            // first call for an id sends a search and stores, for example,
                            // "Report", and the second call returns "Report" straight from the
                            // cache.
                            siHelper.SetLetterTitleToCache(LetterId, title);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return title;
        }

        /// <summary>
        /// Function to Get Letter Modified On
        /// </summary>
        /// <param name="LetterId"></param>
        /// <returns></returns>
        public string GetModifiedOnLetterById(string LetterId)
        {
            // Works like GetLetterTileById but against the modified-on cache and request;
            // UploadLetterDocx uses its result.
            string modifiedOn = string.Empty;
            SIHelper siHelper = SIHelper.Instance;

            try
            {
                // A null or empty id returns an empty string without a cache lookup or request.
                if (string.IsNullOrEmpty(LetterId))
                {
                    return modifiedOn;
                }

                // An empty cached value is treated as a miss and leads to a server request.
                modifiedOn = siHelper.GetLetterModifiedOnFromCache(LetterId);
                if (string.IsNullOrEmpty(modifiedOn))
                {
                    XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_SEARCH_MODIFIED);

                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterSearch.xpathLetterId, LetterId);
                   
                    SmartObjectArray responseArray = new SmartObjectArray("");

                    if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTER_SEARCH_MODIFIED, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                    {
                        if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                        {
                            modifiedOn = responseArray.GetAt(0).GetAttrValue(LetterSearch.COL_MODIFIEDON);
                            // The value is cached only after a kOk response with at least one row,
                            // so failures are retried on the next call.
                            siHelper.SetLetterModifiedOnToCache(LetterId, modifiedOn);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return modifiedOn;
        }

        /// <summary>
        /// Function to Download Letter By Id
        /// </summary>
        /// <param name="letterid"></param>
        /// <param name="lettertype"></param>
        /// <returns></returns>
        public SmartObject DownloadLetterById(string letterid, EnumInfo.eLetterType lettertype)
        {
            // The letter content is fetched, written to a local file, and described by a new
            // SmartObject holding the file path and metadata; null when nothing is found or any
            // step throws.
            SIHelper siHelper = SIHelper.Instance;

            SmartObject result = null;

            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_SEARCH);

                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterSearch.xpathLetterId, letterid);

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTER_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        SmartObject letter = responseArray.GetAt(0);
                        // The compressed flag is read from the response and tells GetFileFromBytes
                        // whether the decoded bytes still need decompressing.
                        bool isCompressed = TortazaExtensions.ToBool(letter.GetAttrValue(LetterSearch.COL_COMPRESSED));
                        // This server-side type is copied into the result, while the lettertype
                        // parameter is what controls how the file is written below.
                        string letterType = letter.GetAttrValue(LetterSearch.COL_TYPE);
                        string base64EncodedText = letter.GetAttrValue(LetterSearch.COL_DATA);
                        string letterTitle = letter.GetAttrValue(LetterSearch.COL_TITLE);
                        string isPrivate = letter.GetAttrValue(LetterSearch.COL_PRIVATE);
                        string letterFormat = letter.GetAttrValue(LetterSearch.COL_FORMAT);
                        string emailSubject = letter.GetAttrValue(LetterSearch.COL_EMAILSUBJECT);
                        string filePath = string.Empty;

                        // The Base64 column is decoded with Util.Base64ToString and then written
                        // to a file named from the title. The format text is parsed with ToInt and
                        // cast to eLetterFormat, so a format value of the MSWORD member's number
                        // selects that format.
                        filePath = SmartUtil.GetFileFromBytes(Util.Base64ToString(base64EncodedText), letterTitle, isCompressed, lettertype, (EnumInfo.eLetterFormat)letterFormat.ToInt());
                        //to avoid duplication of content in docx
                        if (letterFormat.ToInt() == (int)EnumInfo.eLetterFormat.MSWORD)
                        {
                            // Only files whose format equals MSWORD are passed through
                            // CorrectDocxContent after being written.
                            SmartUtil.CorrectDocxContent(filePath);
                        }

                        // The result carries the file path plus attributes copied from the
                        // response under Globals attribute names, so callers do not need the raw
                        // response columns.
                        result = new SmartObject();
                        result.SetAttrValue(Globals.ATTR_FILEPATH, filePath);
                        result.SetAttrValue(Globals.ATTR_TYPE, letterType);
                        result.SetAttrValue(Globals.ATTR_TITLE, letterTitle);
                        result.SetAttrValue(Globals.ATTR_PRIVATE, isPrivate);
                        result.SetAttrValue(Globals.ATTR_FORMAT, letterFormat);
                        result.SetAttrValue(Globals.ATTR_EMAILSUBJECT, emailSubject);
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }

            return result;
        }

        /// <summary>
        /// Function to Get Merge Code Values
        /// </summary>
        /// <param name="oMergeCodes"></param>
        /// <param name="ContactId"></param>
        /// <param name="ContextId"></param>
        /// <returns></returns>
        public bool GetMergeCodeValues(ref SmartObjectArray oMergeCodes, string ContactId, string ContextId)
        {
            // Starts true and becomes false only when an exception is caught; a non-kOk response
            // still returns true and leaves the merge codes without values.
            bool result = true;
            SIHelper siHelper = SIHelper.Instance;

            try
            {
                string codes = string.Empty;

                // Each input code becomes one empty element with its name as an attribute, so
                // codes FirstName and PolicyNo give two code elements in input order.
                for (int i = 0; i < oMergeCodes.Count; i++)
                {
                    string mergecode = oMergeCodes.GetAt(i).GetAttrValue(MCValueSearch.COL_MERGECODE);
                    codes += string.Format("<code name=\"{0}\"/>", mergecode);
                }

                XmlNode nodeRequest;
                // A non-empty ContextId selects the value-search template and later fills the
                // policy id; without one, the contact-only template is used.
                if (!string.IsNullOrEmpty(ContextId))
                {
                    nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.MERGECODE_VALUE_SEARCH);
                }
                else
                {
                    nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.MERGECODE_CONTACTVALUE_SEARCH);
                }

                // The contact id is written in both branches.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.MCValueSearch.xpathContactId, ContactId);

                if (!string.IsNullOrEmpty(ContextId))
                {
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.MCValueSearch.xpathPolicyId, ContextId);
                }
                
                // The built code elements replace the children of the codes node.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeInnerXml(nodeRequest, Constants.MCValueSearch.xpathCodes, codes);

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.MERGECODE_VALUE_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        for (int i = 0; i < responseArray.Count; i++)
                        {
                            SmartObject response = responseArray.GetAt(i);
                            string mergecode = response.GetAttrValue(MCValueSearch.COL_MERGECODE);
                            string mergecodevalue = response.GetAttrValue(MCValueSearch.COL_MERGECODEVALUE);
                            string error = response.GetAttrValue(MCValueSearch.COL_ERROR);
                            // Each response row is matched back to the caller's entry by
                            // merge-code name; rows whose code is not in the input are ignored.
                            SmartObject code = oMergeCodes.GetByAttrValue(MCValueSearch.COL_MERGECODE, mergecode);
                            if (!SmartObject.IsNull(code))
                            {
                                // The value and error are written onto the caller's objects in
                                // place, so the array passed by ref carries the results when the
                                // method returns.
                                code.SetAttrValue(MCValueSearch.COL_MERGECODEVALUE, mergecodevalue);
                                code.SetAttrValue(MCValueSearch.COL_ERROR, error);
                            }
                        }
                    }
                }
                // Runs after every send, including failed ones, and inside the try block, so an
                // exception here also makes the method return false.
                SmartUtil.ConvertOrdinalDate(ref oMergeCodes);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Function to UploadUpdated doc or email of COrresspondence transaction 
        /// </summary>
        /// <param name="corrtransactionId"></param>
        /// <param name="updateDocFilePath"></param>
        /// <param name="updateEmailFilePath"></param>
        /// <returns></returns>
        public bool UploadUpdatedDoc(string corrtransactionId, string updateDocFilePath, string updateEmailFilePath)
        {
            // False unless the update request is sent and returns kOk.
            bool retStatus = false;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                // Returns false without sending when neither path points at an existing file; if
                // either one exists the update goes ahead.
                if (!System.IO.File.Exists(updateDocFilePath) && !System.IO.File.Exists(updateEmailFilePath))
                {
                    return retStatus;
                }

                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.CORRTRANSACTION_UPDATE);

                // The correspondence transaction id is always set before the optional document and
                // email data.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransaction.xpathUpdateCondCorrTransactionId, corrtransactionId);

                // The document data is added only when its file exists; otherwise its node is left
                // as the template had it.
                if (System.IO.File.Exists(updateDocFilePath))
                {
                    // The file's raw bytes are read and sent as Base64.
                    string data = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(updateDocFilePath));
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransaction.xpathUpdateCondTransCntLetterDocUpdated, data);
                }

                if (System.IO.File.Exists(updateEmailFilePath))
                {
                    // The email file is handled like the document: the whole file is read into
                    // memory and Base64-encoded into its own node.
                    string data1 = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(updateEmailFilePath));
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.CorrTransaction.xpathUpdateCondTransCntLetterEmailUpdated, data1);
                }

                // Elements still empty are removed, so a file that was not found adds nothing to
                // the request.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveEmptyElements(nodeRequest);
                
                string strNotUsed = string.Empty;
                // Only the status matters; the response text is discarded.
                retStatus = (siHelper.SendRequest(nodeRequest.OuterXml, ref strNotUsed).Status == SIRequestStatus.eStatus.kOk);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return retStatus;
        }

        /// <summary>
        /// Function to Upload Updated .docx version for the letter specified by LetterId
        /// </summary>
        /// <param name="LetterId"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool UploadLetterDocx(string LetterId, string filePath)
        {
            // False when the file is missing, the request fails, or an exception is logged.
            bool retStatus = false;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                // No request is sent when the file does not exist.
                if (System.IO.File.Exists(filePath))
                {
                    // The whole file is loaded into memory and Base64-encoded in a single step.
                    string data = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(filePath));

                    XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_UPDATE);
                       
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathLetterId, LetterId);
                               
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathData, data);
                    // Marked as not compressed because the raw file bytes are sent as they are.
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathCompressed, "0");
                    // The size sent is the length of the Base64 text, not the file's byte count,
                    // so a 3000-byte file gives a size of 4000.
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathLetterSize, data.Length.ToString());
                    // The format is always set to MSWORD's integer value, whatever the file
                    // actually contains.
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathLetterFormat, ((int)EnumInfo.eLetterFormat.MSWORD).ToString());

                    // May send its own search request when the value is not cached yet, before the
                    // update itself is sent.
                    string lettermodifiedon = GetModifiedOnLetterById(LetterId);
                    if (!string.IsNullOrEmpty(lettermodifiedon))
                    {
                        // A known modified-on value is sent with the update.
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterUpdate.xpathLetterModifiedOn, lettermodifiedon);
                    }
                    else
                    {
                        // When no modified-on value is known, the node is removed so it is not
                        // sent at all.
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeRequest, Constants.LetterUpdate.xpathLetterModifiedOn);
                    }
                    
                    string strNotUsed = string.Empty;
                    retStatus = (siHelper.SendRequest(nodeRequest.OuterXml, ref strNotUsed).Status == SIRequestStatus.eStatus.kOk);                    
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return retStatus;
        }
        #endregion

        #region Functions for Getting Mailing Addresses
        /// <summary>
        /// Function to Get EMail Address
        /// </summary>
        /// <param name="DisplayNames"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetEMailAddress(Dictionary<string, string> DisplayNames, List<string> ids)
        {
            // Keys are the Id of each returned row, and values are formatted mail addresses; the
            // dictionary is empty on failure or when no ids match a prefix.
            Dictionary<string, string> recs = new Dictionary<string, string>();
            #region
            try
            {
                List<string> contactids = new List<string>();
                List<string> webaddressids = new List<string>();

                // Ids are sorted by their text prefix; an id starting with neither "Contact." nor
                // "WebAddress." is ignored, so "Contact.12" goes to the contact list and "Other.3"
                // is dropped.
                foreach (string id in ids)
                {
                    if (id.StartsWith("Contact."))
                    {
                        contactids.Add(id);
                    }
                    else if (id.StartsWith("WebAddress."))
                    {
                        webaddressids.Add(id);
                    }
                }

                Dictionary<string, string> recs1 = new Dictionary<string, string>();
                Dictionary<string, string> recs2 = new Dictionary<string, string>();

                // Each lookup runs only when its list has ids, so no empty request is sent.
                if (contactids.Count > 0)
                {
                    recs1 = GetPreferredMailAddress(DisplayNames, contactids);
                }

                if (webaddressids.Count > 0)
                {
                    recs2 = GetMailAddress(DisplayNames, webaddressids);
                }

                // Contact results are merged first and web-address results second; when both share
                // a key, the contact entry is kept.
                if (recs1.Count > 0)
                {
                    foreach (string id in recs1.Keys)
                    {
                        if (!recs.ContainsKey(id))
                        {
                            recs.Add(id, recs1[id]);
                        }
                    }
                }

                if (recs2.Count > 0)
                {
                    foreach (string id in recs2.Keys)
                    {
                        if (!recs.ContainsKey(id))
                        {
                            recs.Add(id, recs2[id]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            #endregion
            return recs;
        }

        /// <summary>
        /// Function to Get Preffered Mail Address
        /// </summary>
        /// <param name="DisplayNames"></param>
        /// <param name="contactids"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPreferredMailAddress(Dictionary<string, string> DisplayNames, List<string> contactids)
        {
            // All contact ids are looked up in one request: one preferred-address search per
            // contact is placed inside a single transaction envelope.
            Dictionary<string, string> recs = new Dictionary<string, string>();
            SIHelper siHelper = SIHelper.Instance;
            #region
            try
            {
                // This template is only the envelope; its "transaction" child receives the
                // sub-requests below.
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.TRANSACTION);

               // Create child nodes for Primary.Party.Contacts
                string strPartyContacts = string.Empty;
               
                foreach (string contactid in contactids)
                {
                    // A fresh template is taken for each contact so each sub-request carries its
                    // own contact id.
                    XmlNode nodeRequest2 = siHelper.GetRequestXML(SIRequestResponseIds.PREFERRED_WEBADDRESS_SEARCH);

                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest2, Constants.WebaddressSearch.xpathContactId, contactid);
                   
                    strPartyContacts += nodeRequest2.OuterXml;
                }

                // The sub-requests replace the envelope's children. If the template has no
                // "transaction" child, the exception is logged and an empty dictionary is
                // returned.
                nodeRequest.SelectSingleNode("transaction").InnerXml = strPartyContacts;

                SmartObjectArray responseArray = new SmartObjectArray("");

                // The combined response is parsed under the preferred-address request id, giving
                // one row per returned address.
                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.PREFERRED_WEBADDRESS_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        for (int i = 0; i < responseArray.Count; i++)
                        {
                            SmartObject webaddress = responseArray.GetAt(i);
                            
                            // A row with an Id already in the dictionary replaces the earlier
                            // entry, so the last row wins and Add below never meets a duplicate
                            // key.
                            if (recs.ContainsKey(webaddress.Id))
                            {
                                recs.Remove(webaddress.Id);
                            }
                            string email = webaddress.GetAttrValue(Constants.WebaddressSearch.COL_WEBADDRES);
                            
                            // When the preferred address is empty, the row's own Id is passed to
                            // GetWebAddress; if that finds nothing too, the email stays empty and
                            // the result has empty angle brackets.
                            if (string.IsNullOrEmpty(email))
                            {
                                // Get the address for default email type in there is no preferred
                                SmartObject webaddress1 = GetWebAddress(webaddress.Id);
                                if (webaddress1 != null)
                                {
                                    email = webaddress1.GetAttrValue(Constants.WebaddressSearch.COL_WEBADDRES);
                                }
                            }

                            // Get displayname
                            string displayname = string.Empty;
                            // A display name supplied by the caller for this Id wins over the full
                            // name from the response.
                            if (DisplayNames != null && DisplayNames.ContainsKey(webaddress.Id))
                            {
                                displayname = DisplayNames[webaddress.Id].ToString();
                            }
                            else
                            {
                                displayname = webaddress.GetAttrValue(Constants.WebaddressSearch.COL_FULLNAME);
                            }
                                
                            // Commas and semicolons are taken out of the name, and the pieces are
                            // joined with spaces, so "Doe, John" becomes "Doe  John" with two
                            // spaces because the space after the comma is kept.
                            string[] names = displayname.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            displayname = string.Join(" ", names);

                            // Final format for sent and receipient
                            string mailaddress = string.Format("\"{0}\"<{1}>", displayname, email);
                            
                            recs.Add(webaddress.Id, mailaddress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            #endregion
            return recs;
        }

        /// <summary>
        /// Function to Get Mail Address
        /// </summary>
        /// <param name="DisplayNames"></param>
        /// <param name="webaddressids"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetMailAddress(Dictionary<string, string> DisplayNames, List<string> webaddressids)
        {
            // Builds the same kind of envelope as GetPreferredMailAddress, but looks up web
            // address records directly by id and has no fallback when an address is empty.
            Dictionary<string, string> recs = new Dictionary<string, string>();
            SIHelper siHelper = SIHelper.Instance;
            #region
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.TRANSACTION);

                // Create child nodes for Primary.Party.Contacts
                string childNodes = string.Empty;
              
                foreach (string webAddressId in webaddressids)
                {
                    // One sub-request per web address id, each on its own copy of the template.
                    XmlNode nodeRequest2 = siHelper.GetRequestXML(SIRequestResponseIds.WEBADDRESS_SEARCH2);  // get email address from webaddress table based on id                    
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue( nodeRequest2, Constants.WebaddressSearch.xpathWebAddressId, webAddressId);                   
                    childNodes += nodeRequest2.OuterXml;
                }

                // All sub-requests go into the envelope's "transaction" node so a single call
                // covers every id.
                nodeRequest.SelectSingleNode("transaction").InnerXml = childNodes;

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.WEBADDRESS_SEARCH2, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        for (int i = 0; i < responseArray.Count; i++)
                        {
                            SmartObject webaddress = responseArray.GetAt(i);
                            // A repeated Id replaces the earlier entry so the later row is kept
                            // and Add does not throw.
                            if (recs.ContainsKey(webaddress.Id))
                            {
                                recs.Remove(webaddress.Id);
                            }
                            string email = webaddress.GetAttrValue(Constants.WebaddressSearch.COL_WEBADDRES);
                                
                            // Get displayname
                            string displayname = string.Empty;

                            // The caller's display name for this Id is preferred; otherwise the
                            // full-name column is used.
                            if (DisplayNames != null && DisplayNames.ContainsKey(webaddress.Id))
                            {
                                displayname = DisplayNames[webaddress.Id].ToString();
                            }
                            else
                            {
                                    displayname = webaddress.GetAttrValue(Constants.WebaddressSearch.COL_FULLNAME);
                            }                           
                                
                            // Commas and semicolons are removed from the name the same way as for
                            // preferred addresses.
                            string[] names = displayname.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            displayname = string.Join(" ", names);

                            // Final format for sent and receipient
                            string mailaddress = string.Format("\"{0}\"<{1}>", displayname, email);
                            
                            recs.Add(webaddress.Id, mailaddress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            #endregion
            return recs;
        }

        /// <summary>
        /// Function to GetWebAddress By ContactId
        /// </summary>
        /// <param name="ContactId"></param>
        /// <returns></returns>
        private SmartObject GetWebAddress(string ContactId)
        {
            // Returns the first web address of type "1" for the given id, or null when the id is
            // rejected, nothing matches, or an exception is logged.
            SmartObject oWebAddress = null;
            #region
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                // Returns null without a request when the id is empty, or when the segment
                // GetSubStrByIndex returns for "." and index -1 is empty or equal to "0".
                if (string.IsNullOrEmpty(ContactId) || string.IsNullOrEmpty(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(ContactId, ".", -1)) || string.Equals(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSubStrByIndex(ContactId, ".", -1),"0"))
                {
                    return oWebAddress;
                }
                   
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.WEBADDRESS_SEARCH);

                // Two equality expressions are joined, one on the contact id column and one on the
                // web-address type column, and together they form the search condition.
                string expr = siHelper.GetSIExpr(WebaddressSearch.COL_CONTACTID, ContactId, "eq");

                expr += siHelper.GetSIExpr(WebaddressSearch.COL_WEBADDRESSTYPE, "1", "eq");
                
                // The expression text replaces the condition node's children.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeInnerXml(nodeRequest, Constants.WebaddressSearch.xpathSearchCondition, expr);
                
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.WEBADDRESS_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // Only the first match is returned, even when several rows come back.
                        oWebAddress = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            #endregion
            return oWebAddress;
        }

        /// <summary>
        /// Function to Get Letter Contact By Id
        /// </summary>
        /// <param name="LetterContactId"></param>
        /// <returns></returns>
        public SmartObject GetLetterContactById(string LetterContactId)
        {
            // Null when the lookup fails or returns no rows.
            SmartObject oLetterContact = null;
            SIHelper siHelper = SIHelper.Instance;
            #region
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTERCONTACT_SEARCH);

                // Only the letter contact id is written into the search condition.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterContactSearch.xpathSearchCondLetterContactId, LetterContactId);

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTERCONTACT_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // The first matching letter contact is returned.
                        oLetterContact = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            #endregion
            return oLetterContact;
        }
        #endregion

        #region New STGP Specific methods

        /// <summary>
        /// Function to Update if the corr transactions are currently running SB
        /// </summary>
        /// <param name="runningStatus"></param>
        /// <returns></returns>
        public bool UpdateAppUserCorrRunning(bool runningStatus)
        {
            // False unless the update returns kOk.
            bool retStatus = false;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.USER_CORRRUNNING_UPDATE);
                // The user id comes from SIHelper's SOUserIdTxt, so the update always applies to
                // the user held by the singleton.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.APPUSER.xpathUpdateUserId, siHelper.SOUserIdTxt);
                // The flag is sent as "1" for true and "0" for false.
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.APPUSER.xpathUpdateCorrRunning, runningStatus ? "1" : "0");

                string strNotUsed = string.Empty;
                retStatus = (siHelper.SendRequest(nodeRequest.OuterXml, ref strNotUsed).Status == SIRequestStatus.eStatus.kOk);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return retStatus;
        }

        /// <summary>
        /// Function to Get Letter Document By Id
        /// </summary>
        /// <param name="letterId"></param>
        /// <returns></returns>
        public SmartObject GetLetterDoc(string letterId)
        {
            // Returns the first raw response row with no decoding or file writing, unlike
            // DownloadLetterById.
            SmartObject oLetter = null;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                // Uses the letter-data search request, which is different from the one
                // DownloadLetterById sends.
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_DATA_SEARCH);
               
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterSearch.xpathLetterId, letterId);
                              
                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTER_DATA_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        oLetter = responseArray.GetAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return oLetter;
        }
   #endregion


        /// <summary>
        /// Fetches an image record, writes its decoded content to a file, and moves that file into
        /// a new randomly named folder under the attachment temp directory; returns the new path,
        /// or an empty string when nothing is found or any step throws.
        /// </summary>
        public string GetAttachmentByImageID(string imageid)
        {
            string attachmentfilepath = string.Empty;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.IMAGE_SEARCH);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.Image.xpathSearchImageId, imageid);

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.IMAGE_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        SmartObject image = responseArray.GetAt(0);
                        // The compressed flag tells GetFileFromBytes whether to decompress the
                        // bytes before writing them.
                        bool isCompressed = TortazaExtensions.ToBool(image.GetAttrValue(Constants.Image.COL_ISCOMPRESSED));
                        string mimetype = image.GetAttrValue(Constants.Image.COL_MIMETYPE);
                        string base64EncodedText = image.GetAttrValue(Constants.Image.COL_IMAGEDATA);
                        string url = image.GetAttrValue(Constants.Image.COL_URL);
                        string description = image.GetAttrValue(Constants.Image.COL_DESCRIPTION);
                        string link = image.GetAttrValue(Constants.Image.COL_LINK);
                        string linktype = image.GetAttrValue(Constants.Image.COL_LINKTYPE);

                        // The description is stored Base64-encoded and is decoded before it is
                        // used to build the file name.
                        description = Util.Base64ToString(description);
                        // The file name is derived from the URL, MIME type and decoded description
                        // together.
                        string filename = Util.GetFileName(url, mimetype, description);

                        // Invalid Base64 throws a FormatException here; it is logged and the empty
                        // path is returned.
                        byte[] bytesContent = Convert.FromBase64String(base64EncodedText);
                        // The byte array is passed by ref, so GetFileFromBytes works on this same
                        // array variable.
                        string filepath = SmartUtil.GetFileFromBytes(ref bytesContent, filename, isCompressed);

                        // Create temp folder and move files to it
                        string folder = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(8);
                        // An 8-character unique folder name keeps attachments with the same file
                        // name from different calls from overwriting each other.
                        string sDestFolder = System.IO.Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.ATTACHMENT), folder);
                        if (!System.IO.Directory.Exists(sDestFolder))
                        {
                            System.IO.Directory.CreateDirectory(sDestFolder);
                        }

                        System.IO.FileInfo oFile = new System.IO.FileInfo(filepath);
                        // The path is joined with a backslash, so it follows Windows path syntax.
                        string sDestFile = sDestFolder + "\\" + oFile.Name;
                        // The file is copied over any existing one and then the original is
                        // deleted, which together move it into the new folder.
                        oFile.CopyTo(sDestFile, true);
                        oFile.Delete();

                        // Returns from inside the try block, so the empty default path is only
                        // reached on failure or when nothing matches.
                        return sDestFile;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return attachmentfilepath;
        }

        /// <summary>
        /// Follows the same steps as GetAttachmentByImageID, but for a binary-data record whose
        /// file name is stored Base64-encoded.
        /// </summary>
        public string GetAttachmentByBinaryID(string Binaryid)
        {
            string attachmentfilepath = string.Empty;
            SIHelper siHelper = SIHelper.Instance;
            try
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.BINARYDATA_SEARCH);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.BinaryData.xpathSearchBinaryDataId, Binaryid);

                SmartObjectArray responseArray = new SmartObjectArray("");

                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.BINARYDATA_SEARCH, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        SmartObject binarydata = responseArray.GetAt(0);
                        // The compressed flag comes from the binary record and controls
                        // decompression when the file is written.
                        bool isCompressed = TortazaExtensions.ToBool(binarydata.GetAttrValue(Constants.BinaryData.COL_ISCOMPRESSED));
                        string contenttype = binarydata.GetAttrValue(Constants.BinaryData.COL_CONTENTTYPE);
                        string base64EncodedText = binarydata.GetAttrValue(Constants.BinaryData.COL_BLOBDATA);
                        // Decoded from Base64 before use; the content type read above is not part
                        // of the file name.
                        string filename = Util.Base64ToString(binarydata.GetAttrValue(Constants.BinaryData.COL_FILENAME));

                        // Malformed Base64 data throws here, and the exception is logged so an
                        // empty path is returned.
                        byte[] bytesContent = Convert.FromBase64String(base64EncodedText);
                        string filepath = SmartUtil.GetFileFromBytes(ref bytesContent, filename, isCompressed);

                        // Create temp folder and move files to it
                        string folder = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(8);
                        // A unique subfolder under the attachment temp directory isolates this
                        // file from others with the same name.
                        string sDestFolder = System.IO.Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.ATTACHMENT), folder);
                        if (!System.IO.Directory.Exists(sDestFolder))
                        {
                            System.IO.Directory.CreateDirectory(sDestFolder);
                        }

                        System.IO.FileInfo oFile = new System.IO.FileInfo(filepath);
                        string sDestFile = sDestFolder + "\\" + oFile.Name;
                        // The copy overwrites any file of the same name, and the source is deleted
                        // afterwards so only the moved copy remains.
                        oFile.CopyTo(sDestFile, true);
                        oFile.Delete();

                        return sDestFile;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return attachmentfilepath;
        }
    #region function to Set status for a Corr transaction
    /// <summary>
    /// Function to Call processcorrdata method 
    /// </summary>
    /// <param name="transactionId"></param>
    /// <param name="corrtransactionId"></param>
    /// <param name="isCleanupRequired"></param>
    /// <returns></returns>
    public bool CallProcessCorrTransData(string transactionId, long corrtransactionId, bool isCleanupRequired)
    {
        // Convenience overload for callers that do not need the failure flag; the local value is
        // discarded.
        bool procCallFailed = false;
        return CallProcessCorrTransData(transactionId, corrtransactionId, isCleanupRequired, ref procCallFailed);
    }

    /// <summary>
    /// Function to Call processcorrdata method 
    /// </summary>
    /// <param name="transactionId"></param>
    /// <param name="corrtransactionId"></param>
    /// <param name="isCleanupRequired"></param>
    /// <param name="procCallFailed"></param>
    /// <returns></returns>
    public bool CallProcessCorrTransData(string transactionId, long corrtransactionId, bool isCleanupRequired, ref bool procCallFailed)
    {
        // Returns true only for a kOk status; the ref flag is reported separately.
        bool retStatus = false;
        SIHelper siHelper = SIHelper.Instance;
        try
        {
            XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.METHOD_PROCESSCORRTRANSDATA);

            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.Method_ProcessCorrTransData.xpathTransactionId, transactionId);
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.Method_ProcessCorrTransData.xpathCorrTransactionID, corrtransactionId.ToString());
            // bool.ToString produces "True" or "False", and that text is what the service
            // receives.
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.Method_ProcessCorrTransData.xpathIsCleanupRequired, isCleanupRequired.ToString());

            string strNotUsed = string.Empty;
            // The full status is kept, not just compared, because its error code and text are
            // checked next.
            SIRequestStatus results = siHelper.SendRequest(nodeRequest.OuterXml, ref strNotUsed);
            retStatus = (results.Status == SIRequestStatus.eStatus.kOk);
            // The flag does not depend on the status check: it is true when the error code is 7002
            // or the error text contains the given phrase. If an exception is thrown before this
            // line, the caller's value is left unchanged.
            procCallFailed = (results.ErrorCode == 7002 || results.ErrorText.Contains("ProcessCorrTransData failed"));
        }
        catch (Exception ex)
        {
            Util.LogException(ex);
        }
        return retStatus;
    }
    #endregion

    /// <summary>
    /// Reads the labels-per-page count from a letter record; 0 means no id was given, nothing was
    /// found, or an exception was logged.
    /// </summary>
    public int GetNoOfLabelsPerPage(string LetterId)
    {
        int noOfLabelsPerPage = 0;
        SIHelper siHelper = SIHelper.Instance;

        try
        {
            // An empty id skips the request and leaves the count at 0.
            if (!string.IsNullOrEmpty(LetterId))
            {
                XmlNode nodeRequest = siHelper.GetRequestXML(SIRequestResponseIds.LETTER_SEARCH_LABELCOUNT);

                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.SetNodeValue(nodeRequest, Constants.LetterSearch.xpathLetterId, LetterId);
                
                SmartObjectArray responseArray = new SmartObjectArray("");
                if (siHelper.SendRequest(nodeRequest.OuterXml, SIRequestResponseIds.LETTER_SEARCH_LABELCOUNT, ref responseArray).Status == SIRequestStatus.eStatus.kOk)
                {
                    if (!SmartObjectArray.IsNullOrEmpty(responseArray))
                    {
                        // The first row's count column is converted with ToInt before it is
                        // returned.
                        noOfLabelsPerPage = responseArray.GetAt(0).GetAttrValue(LetterSearch.COL_NUMOFLABELS).ToInt();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Util.LogException(ex);
        }

        return noOfLabelsPerPage;

    }

    /// <summary>
    /// Signature of OnPageRequestCompleteEvent; SIHelper uses its own delegate type of the same
    /// name, which is why the handler above is wrapped in SIHelper.PageRequestCompleteEvent.
    /// </summary>
    public delegate void PageRequestCompleteEvent(object sender, string requestid, int progressPercent);
    
    }
}
