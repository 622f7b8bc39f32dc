/*
 * Moves letter templates, merge-code values and related records between this client and the SI
 * layer, pairing the requests with the dialogs that let the user choose or save a document. Nearly
 * every call follows one pattern. It gets a request XML node from the SIHelper singleton by
 * request id, fills nodes by xpath and sends it with ProcessRequest. It then checks
 * IsResponseStatusOK and reads the first or every returned SmartObject. Downloads turn a base64
 * payload into a local file, and uploads run the other way through GetFileData and then
 * InsertUpdateLetter. Except GetFileData, which rethrows, the methods catch and log exceptions and
 * return an empty, null or failed value, and several start or end the shared ProgressBar around
 * dialogs and requests.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using System.Xml;
using ProgressBar = Tortaza.SmartOffice.Client.SmartBinder.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Class DataHelper : This class access the SI layer to obtain the data required
    /// </summary>
    class DataHelper
    {
        #region MergeCodes
        public bool GetMergeCodeValues(ref SmartObjectArray oMergeCodes, string ContactId, string ContextId)
        {
            // Fills the value and error attributes of each merge code in oMergeCodes from one SI
            // request. Returns false only when an exception is caught and logged. An empty or
            // failed response still returns true and leaves the codes unchanged, apart from the
            // date conversion at the end.
            bool boStatus = true;
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                // Collects one code element per merge code, so codes Name and City give <code
                // name="Name"/><code name="City"/>. Escape turns characters such as & or a quote
                // inside a code name into entities, so they stay part of the attribute value.
                string sConditionExpr = string.Empty;

                for (int i = 0; i < oMergeCodes.Count; i++)
                {
                    SmartObject oMergeCode = oMergeCodes.GetAt(i);
                    string sCodeName = oMergeCode.GetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODE);
                    sConditionExpr += string.Format("<code name=\"{0}\"/>", System.Security.SecurityElement.Escape(sCodeName));
                }

                // A ContextId selects the policy-scoped MCValueSearch template; without one, the
                // contact-only MCContactValueSearch template is used.
                var node = !string.IsNullOrEmpty(ContextId)
                    ? oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.MCValueSearch)
                    : oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.MCContactValueSearch);
                // The contact id is written to both request shapes, but the policy id node is
                // written only when a context is given, matching the template chosen above.
                oSIHelper.SetNodeInnerXml(node, SmartBinderConstants.MCValueSearch.xpathContactId, ContactId);
                if (!string.IsNullOrEmpty(ContextId))
                    oSIHelper.SetNodeInnerXml(node, SmartBinderConstants.MCValueSearch.xpathPolicyId, ContextId);
                // The code list is markup, so it goes in through SetNodeInnerXml rather than the
                // SetNodeValue used for plain ids in this class.
                oSIHelper.SetNodeInnerXml(node, SmartBinderConstants.MCValueSearch.xpathCodes, sConditionExpr);

                // Both request shapes are processed under the MCValueSearch response id.
                SmartObjectArray oResults = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.MCValueSearch, true);
                if (!SmartObjectArray.IsNullOrEmpty(oResults))
                {
                    for (int i = 0; i < oResults.Count; i++)
                    {
                        SmartObject oResult = oResults.GetAt(i);
                        string sCodeName = oResult.GetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODE);
                        string sCodeValue = oResult.GetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODEVALUE);
                        string sCodeError = oResult.GetAttrValue(SmartBinderConstants.MCValueSearch.COL_ERROR);

                        // Each result is matched back to the caller's merge code by name. A
                        // returned name with no matching code is skipped, and codes the response
                        // leaves out keep whatever value and error they already had.
                        SmartObject oMergeCode = oMergeCodes.GetByAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODE, sCodeName);
                        if (!SmartObject.IsNull(oMergeCode))
                        {
                            oMergeCode.SetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODEVALUE, sCodeValue);
                            oMergeCode.SetAttrValue(SmartBinderConstants.MCValueSearch.COL_ERROR, sCodeError);
                        }
                    }
                }

                // Runs after the merge, so the ordinal-date conversion sees the newly returned
                // values; it runs even when nothing came back.
                SmartUtil.ConvertOrdinalDate(ref oMergeCodes);
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
                boStatus = false;
            }

            return boStatus;
        }

        /// <summary>
        /// Get user input values to replace the corresponding mergecodes in the Word template.
        /// </summary>
        /// <param name="oMergeCodes">All the mergecodes.</param>
        /// <returns>Returns the success status.</returns>
        public bool GetUserMergeCodeValues(ref SmartObjectArray oMergeCodes)
        {
            bool boStatus = true;
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                // One dialog instance is reused for every prompt. Each marked code is shown in
                // turn, and its value is read back after the modal dialog closes.
                FormUserInput oFUserInput = new FormUserInput();
                for (int i = 0; i < oMergeCodes.Count; i++)
                {
                    SmartObject oMergeCode = oMergeCodes.GetAt(i);
                    string sCodeName = oMergeCode.GetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODE);
                    // A case-sensitive substring test, so the USERINPUT marker may appear anywhere
                    // in the code name; codes without it are left untouched.
                    if (sCodeName.Contains(SmartBinderConstants.Constants.USERINPUT))
                    {
                        oFUserInput.SetUserInputPrompt = sCodeName;
                        oFUserInput.ShowDialog();
                        // The value is read back however the dialog was closed, so closing it
                        // without entering anything still assigns whatever the dialog returns.
                        string sCodeValue = oFUserInput.GetUserInputValue;
                        oMergeCode.SetAttrValue(SmartBinderConstants.MCValueSearch.COL_MERGECODEVALUE, sCodeValue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Codes prompted before an error keep the values already entered for them.
                oSIHelper.LogException(ex);
            }

            return boStatus;
        }

        #endregion

        #region Letters

        /// <summary>
        /// Download the letter and place it in the local Path.
        /// </summary>
        /// <param name="modeinsert">Load to insert mode?or update mode</param>
        /// <returns>returns the downloaded letter</returns>
        public SmartObject DownloadLetter(bool modeinsert, bool IsDownloadNeeded, bool isReportLetter = false)
        {
            // Runs the whole pick-a-letter flow. A search dialog builds the condition,
            // LetterSearchAll lists the matches, and a selection dialog picks one. The picked
            // record is returned, carrying its local file path when IsDownloadNeeded. Returns null
            // on cancel, on a failed request, on an empty result or after a logged exception.
            SIHelper oSIHelper = SIHelper.Instance;
            SmartObject smartLetter = null;
            try
            {
                FormSearchFormLetters oFSearchFrmLetters = new FormSearchFormLetters();
                // ModeInsert and ReportLetter shape the search dialog; cancelling it returns null
                // before any progress bar starts.
                oFSearchFrmLetters.ModeInsert = modeinsert;
                oFSearchFrmLetters.ReportLetter = isReportLetter;

                //Search Criteria
                if (oFSearchFrmLetters.ShowDialog() != DialogResult.OK)
                    return smartLetter;

                // Started only after the search dialog closes with OK. Each early return below
                // that shows a message ends the bar first.
                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                #region Search Letters

                // Search the letters based on search criteria
                string sSearchCondition = oFSearchFrmLetters.SearchExpression;

                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSearchAll);
                oSIHelper.SetNodeInnerXml(node, SmartBinderConstants.LetterSearch.xpathSearchCondition,
                    sSearchCondition);
                SmartObjectArray oLetterRecords =
                    oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSearchAll, true);
                // A failed status and an empty result are told apart: the first shows the last
                // error from SIHelper, the second an information message.
                if (!oSIHelper.IsResponseStatusOK)
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return smartLetter;
                }

                if (SmartObjectArray.IsNullOrEmpty(oLetterRecords))
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_RECORD_FOUND, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return smartLetter;
                }

                #endregion

                #region Select Letter

                // Let user select the letter
                FormSelectFormLetter oFSelectFrmLetter = new FormSelectFormLetter();
                // Loads the Letters SSInfo id into the selection form; SelectHeaderFooter loads
                // the HeaderFooter id into the same form.
                oFSelectFrmLetter.SSInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.Letters);
                oFSelectFrmLetter.Records = oLetterRecords;
                // The mark-as-default option is offered only when the letter will also be
                // downloaded.
                oFSelectFrmLetter.MarkDefaultVisible = IsDownloadNeeded;
                oFSelectFrmLetter.ShowDialog();


                if (oFSelectFrmLetter.DialogResult != DialogResult.OK)
                    return smartLetter;

                // The open-new-document attribute written below always gets this fixed value.
                var sDefaultTemplateCheckbox = "0";

                // A null selected record leaves the result null even though the dialog returned
                // OK.
                SmartObject oSelRecord = oFSelectFrmLetter.SelectedRecord;
                if (!SmartObject.IsNull(oSelRecord))
                {
                    // Choosing default in the dialog stores the picked letter as the user's
                    // default before any download starts.
                    if (oFSelectFrmLetter.DefaultTemplate)
                        oSIHelper.UpdateUserDefaultTemplate(oSelRecord.Id);
                    ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                    #endregion

                    #region Get Letter Data

                    string sLetterId = oSelRecord.Id;
                    string sLetterFile = string.Empty;

                    oSIHelper.LogMessage(
                        "IsDownloadNeeded for a letter(" + sLetterId + ") :: " + IsDownloadNeeded.ToString());

                    if (IsDownloadNeeded)
                    {
                        // Fetches the content with a second request by id. If that returns null,
                        // the file path attribute is set to an empty string rather than left
                        // unset.
                        SmartObject oLetter = DownloadLetterById(sLetterId, 2);
                        if (oLetter != null)
                            sLetterFile = oLetter.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);

                        oSelRecord.SetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH, sLetterFile);
                        oSelRecord.SetAttrValue(SmartBinderConstants.Constants.ATTR_OPEN_NEW_DOC,
                            sDefaultTemplateCheckbox);
                    }


                    // check if person have update rights
                    CheckReadOnlyRight(ref oSelRecord);

                    // The returned object is the selected grid row itself, now carrying the added
                    // file path, open-new-document and do-not-update attributes.
                    smartLetter = oSelRecord;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return smartLetter;
        }

        public string GetModifiedOn4LetterById(string letterid)
        {
            // Returns the modified-on column of the first record found for letterid, or an empty
            // string when the request fails, nothing matches or an exception is logged. The id is
            // sent as given, while GetLetterNameById rewrites its id first.
            SIHelper oSIHelper = SIHelper.Instance;
            string modifiedOn = string.Empty;
            try
            {
                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSearchModified);
                oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterSearch.xpathLetterId, letterid);
                SmartObjectArray oLetterRecords =
                    oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSearchModified, true);
                if (!oSIHelper.IsResponseStatusOK)
                {
                    // Ends the shared bar even though this method never starts it, so a bar the
                    // caller started is closed before the error box appears.
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return modifiedOn;
                }

                // If the records array were null, Count would throw and the catch would log it,
                // still returning an empty string.
                if (oLetterRecords.Count > 0)
                {
                    modifiedOn = oLetterRecords.GetAt(0).GetAttrValue(SmartBinderConstants.LetterSearch.COL_MODIFIEDON);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return modifiedOn;
        }

        public string GetLetterNameById(string letterid)
        {
            SIHelper oSIHelper = SIHelper.Instance;
            string modifiedOn = string.Empty;
            try
            {
                // Turns a short id into the dotted form the search expects: "12_3" becomes
                // "Letter.12.3". A null letterid throws here, is logged, and an empty string is
                // returned.
                string sLetterId = "Letter." + letterid.Replace("_", ".");
                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSearchModified);
                oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterSearch.xpathLetterId, sLetterId);
                SmartObjectArray oLetterRecords =
                    oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSearchModified, true);
                if (!oSIHelper.IsResponseStatusOK)
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return modifiedOn;
                }

                if (oLetterRecords.Count > 0)
                {
                    // Uses the same LetterSearchModified request as GetModifiedOn4LetterById but
                    // reads the title column of the first record.
                    modifiedOn = oLetterRecords.GetAt(0).GetAttrValue(SmartBinderConstants.LetterSearch.COL_TITLE);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return modifiedOn;
        }

        public SmartObject DownloadLetterById(string letterid, int lettertype)
        {
            // Fetches one letter by id and writes its content to a local file. Returns a new
            // SmartObject with file path, type, title and private flag, or null on a failed
            // request, no record or a logged exception. The lettertype argument only goes to the
            // file writer; the returned type attribute comes from the record.
            SIHelper oSIHelper = SIHelper.Instance;
            SmartObject oLetter = null;

            #region "Local Constants"

            // Copies the column and attribute names to locals, so each read below pairs a record
            // column with the attribute it fills.
            var xpathLetterSearchLetterId = SmartBinderConstants.LetterSearch.xpathLetterId;
            var colCompressed = SmartBinderConstants.LetterSearch.COL_COMPRESSED;
            var colType = SmartBinderConstants.LetterSearch.COL_TYPE;
            var colData = SmartBinderConstants.LetterSearch.COL_DATA;
            var colTitle = SmartBinderConstants.LetterSearch.COL_TITLE;
            var colPrivate = SmartBinderConstants.LetterSearch.COL_PRIVATE;
            var attribFilepath = SmartBinderConstants.Constants.ATTR_FILEPATH;
            var attribType = SmartBinderConstants.Constants.ATTR_TYPE;
            var attribTitle = SmartBinderConstants.Constants.ATTR_TITLE;
            var attribprivate = SmartBinderConstants.Constants.ATTR_PRIVATE;

            #endregion
            try
            {
                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSearch);
                oSIHelper.SetNodeValue(node, xpathLetterSearchLetterId, letterid);
                SmartObjectArray oLetterRecords =
                    oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSearch, true);
                if (!oSIHelper.IsResponseStatusOK)
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return oLetter;
                }

                if (!SmartObjectArray.IsNullOrEmpty(oLetterRecords))
                {
                    // Only the first record is read. Its compressed flag tells GetFileFromBytes
                    // how to treat the decoded bytes.
                    var isCompressed = SmartUtil.ToBool(oLetterRecords.GetAt(0).GetAttrValue(colCompressed));
                    var lettertype1 = oLetterRecords.GetAt(0).GetAttrValue(colType);
                    var lettercontent = oLetterRecords.GetAt(0).GetAttrValue(colData);
                    var titleoftheletter = oLetterRecords.GetAt(0).GetAttrValue(colTitle);
                    var coltype = oLetterRecords.GetAt(0).GetAttrValue(colPrivate);

                    var lfile = string.Empty;
                    // The data column is base64 text. A malformed or null value throws here, is
                    // logged, and null is returned.
                    var bytes = Convert.FromBase64String(lettercontent);

                    // The byte array is passed by ref, so the writer may replace it. The returned
                    // string is the local path stored as the file path attribute.
                    lfile = SmartUtil.GetFileFromBytes(ref bytes, titleoftheletter, isCompressed, lettertype, letterid);
                    oLetter = new SmartObject();
                    oLetter.SetAttrValue(attribFilepath, lfile);
                    oLetter.SetAttrValue(attribType, lettertype1);
                    oLetter.SetAttrValue(attribTitle, titleoftheletter);
                    oLetter.SetAttrValue(attribprivate, coltype);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return oLetter;
        }
        /// <summary>
        /// Download the header or footer and place it in the local Path.
        /// </summary>
        /// <param name="LetterId">Letter whose preferred header or footer is used</param>
        /// <param name="IsDownloadNeeded">Whether the file has to be downloaded</param>
        /// <returns>returns the downloaded header or footer</returns>
        public SmartObject DownloadHeaderFooter(string LetterId, bool IsDownloadNeeded)
        {
            // Finds the header or footer for a letter: first the one linked to the letter's
            // contact record, otherwise one the user picks. When IsDownloadNeeded is false, a bare
            // SmartObject carrying only its Id is returned. Otherwise the file is downloaded and
            // the result's Id is set to the chosen id. Returns null when no id is found or the
            // user cancels.
            SIHelper oSIHelper = SIHelper.Instance;
            SmartObject smartLetter = null;
            try
            {
                // The inner catch logs errors, and the outer finally ends the progress bar on
                // every path, including the early return.
                try
                {
                    string sLetterId = GetPreferredHeaderFooter(LetterId);

                    // An empty preferred id falls back to the selection dialog. A missing letter
                    // or a logged lookup error also gives an empty id.
                    if (string.IsNullOrEmpty(sLetterId))
                        sLetterId = SelectHeaderFooter();

                    if (!IsDownloadNeeded && !string.IsNullOrEmpty(sLetterId))
                    {
                        smartLetter = new SmartObject();
                        smartLetter.Id = sLetterId;
                        return smartLetter;
                    }

                    if (!string.IsNullOrEmpty(sLetterId))
                    {
                        ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                        // Downloads with the same lettertype value that DownloadLetter passes. The
                        // Id is set afterwards because DownloadLetterById builds its result
                        // without one.
                        smartLetter = DownloadLetterById(sLetterId, 2);
                        smartLetter.Id = sLetterId;
                    }
                }
                catch (Exception ex)
                {
                    oSIHelper.LogException(ex);
                }

            }
            finally
            {
                ProgressBar.End();
            }
            return smartLetter;
        }

        private string GetPreferredHeaderFooter(string LetterId)
        {
            // Looks up the letter-contact record for LetterId and returns its linked header id. An
            // empty LetterId sends no request. When no record is found, reading the attribute from
            // the null record throws, which is logged and gives an empty string.
            SIHelper oSIHelper = SIHelper.Instance;
            string sHeaderFooterId = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(LetterId))
                    return sHeaderFooterId;

                SmartObject oLetterContact = GetLetterContactById(LetterId);
                sHeaderFooterId = oLetterContact.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKHEADERID);
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return sHeaderFooterId;
        }
        /// <summary>
        /// Select header footer - Returns the selected id
        /// </summary>
        /// <returns>Header footer id Header footer id</returns>
        private string SelectHeaderFooter()
        {
            SIHelper oSIHelper = SIHelper.Instance;
            string sHeaderFooterId = string.Empty;

            try
            {
                // Builds a condition of three parts joined by SI AND: original id is null, private
                // is less than 2, and type equals the HEADERFOOTER enum value written as its
                // integer string.
                string sSearchCondition = string.Empty;
                sSearchCondition = oSIHelper.GetSIExpr(SmartBinderConstants.LetterSearch.COL_ORIGINALID, string.Empty, "isnull");
                sSearchCondition += oSIHelper.GetSIAnd();
                sSearchCondition += oSIHelper.GetSIExpr(SmartBinderConstants.LetterSearch.COL_PRIVATE, "2", "lt");
                sSearchCondition += oSIHelper.GetSIAnd();
                sSearchCondition += oSIHelper.GetSIExpr(SmartBinderConstants.LetterSearch.COL_TYPE, Convert.ToString((int)SmartBinderConstants.Constants.LetterTypes.HEADERFOOTER)
                                        , "eq");

                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSearchAll);
                oSIHelper.SetNodeInnerXml(node, SmartBinderConstants.LetterSearch.xpathSearchCondition, sSearchCondition);
                // Sent with only two arguments, unlike the other searches in this class, which
                // pass true as a third.
                SmartObjectArray oLetterRecords = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSearchAll);
                if (!oSIHelper.IsResponseStatusOK)
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return sHeaderFooterId;
                }

                // No matching records gets its own information message. Both early returns end a
                // progress bar the caller may have started.
                if (SmartObjectArray.IsNullOrEmpty(oLetterRecords))
                {
                    ProgressBar.End();
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_NO_HEADERFOOTER_FOUND, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return sHeaderFooterId;
                }

                // Let user select the letter
                FormSelectFormLetter oFSelectFrmLetter = new FormSelectFormLetter();
                oFSelectFrmLetter.SSInfo = UIHelper.Instance.GetSSInfo(SmartBinderConstants.SSInfoIds.HeaderFooter);
                // The mark-as-default option is hidden because this pick only supplies an id.
                oFSelectFrmLetter.MarkDefaultVisible = false;
                oFSelectFrmLetter.Records = oLetterRecords;
                oFSelectFrmLetter.ShowDialog();
                if (oFSelectFrmLetter.DialogResult != DialogResult.OK)
                    return sHeaderFooterId;

                SmartObject oSelRecord = oFSelectFrmLetter.SelectedRecord;
                // Only the id of the chosen row is kept; closing without a selection gives an
                // empty string.
                if (!SmartObject.IsNull(oSelRecord))
                    sHeaderFooterId = oSelRecord.Id;
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return sHeaderFooterId;
        }

        /// <summary>
        /// Gets letter contact using letter contact id
        /// </summary>
        /// <param name="LetterContactId"></param>
        /// <returns></returns>
        public SmartObject GetLetterContactById(string LetterContactId)
        {
            // Returns the first letter-contact record for the id, or null when nothing matches or
            // an exception is logged. Callers that read attributes straight from the result rely
            // on their own catch blocks for the null case.
            SmartObject oLetterContact = null;

            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterContactSearch);
                oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactSearch.xpathSearchCondLetterContactId, LetterContactId);
                SmartObjectArray oLetterContacts = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterContactSearch, true);
                if (!SmartObjectArray.IsNullOrEmpty(oLetterContacts))
                    oLetterContact = oLetterContacts.GetAt(0);
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }

            return oLetterContact;
        }

        /// <summary>
        /// returns whether the SEC WORM is compliant
        /// </summary>
        /// <returns></returns>
        public bool GetSECWORMCompliance()
        {
            // Reads the compliance column of the current office's record. Only an exact "1" gives
            // true; "01", " 1", an empty value, a missing office or a logged error all give false.
            SIHelper oSIHelper = SIHelper.Instance;
            bool isSECWORMComp = false;

            try
            {

                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.OfficeSearch);
                // The office is looked up by SOOfficeIdTxt, while CheckReadOnlyRight and the link
                // fields compare with SOOfficeId.
                oSIHelper.SetNodeValue(node, SmartBinderConstants.OfficeSearch.xpathOfficeId, oSIHelper.SOOfficeIdTxt);
                SmartObjectArray oOffices = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.OfficeSearch);
                if (!SmartObjectArray.IsNullOrEmpty(oOffices))
                {
                    string secwormcomp = oOffices.GetAt(0).GetAttrValue(SmartBinderConstants.OfficeSearch.COL_SECWORMCOMP);
                    if (!string.IsNullOrEmpty(secwormcomp) && secwormcomp.Equals("1")) //1=SEC compliant
                        isSECWORMComp = true;
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }

            return isSECWORMComp;
        }

        /// <summary>
        /// Upload word document to the database
        /// </summary>
        /// <param name="letterobject">letter object</param>
        /// <returns>status</returns>
        public SmartBinder.Util.SmartBinderResult UploadLetter(ref SmartObject letterobject)
        {
            // Entry point for saving the active document. It reads the letter object's attributes,
            // checks that the file can be read, and hands off to InsertUpdateLetter. That save is
            // a new letter when there is no letter id and an update otherwise. The result starts
            // as FAILED, so an exception from any step is logged and reported as FAILED.
            SmartBinder.Util.SmartBinderResult retStatus = SmartBinderResult.FAILED;
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                var sLetterId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LETTERID);
                var sContactId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_CONTACTID);
                var sType = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE);
                var sFilePath = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                var sMergeCodes = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_CSMERGECODES);
                var sLabelsCount = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LABELSCOUNT);
                var sLinkId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LINKID);
                var sLinkTable = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LINKTABLE);
                var sPrivate = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_PRIVATE);

                var lettercontent = string.Empty;
                var lettersize = string.Empty;
                // GetFileData rethrows on error, so a missing or locked file ends the upload here
                // before any dialog opens. InsertUpdateLetter reads the file again when it builds
                // its request.
                GetFileData(sFilePath, ref lettercontent, ref lettersize);
                // Ends the bar before InsertUpdateLetter can show its save dialog.
                ProgressBar.End();


                if (string.IsNullOrEmpty(sLetterId))
                {
                    retStatus = InsertUpdateLetter(letterobject, true);
                }
                else
                {
                    // Restarted for the contact lookup below; InsertUpdateLetter ends it again
                    // before its dialog opens.
                    ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                    // if the letter is a letter then give contact id to update
                    if (Convert.ToInt32(sType) == (int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                    {
                        // For a plain letter the stored id is a letter-contact id, which is
                        // resolved here to its linked form-letter id. InsertUpdateLetter repeats
                        // this resolution on its own copy of the id.
                        SmartObject oLetterContact = GetLetterContactById(sLetterId);
                        string sLinkFormLetterId =
                            oLetterContact.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKFORMLETTERID);
                        if (!string.IsNullOrEmpty(sLinkFormLetterId))
                            sLetterId = sLinkFormLetterId;
                    }
                    retStatus = InsertUpdateLetter(letterobject, false);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            finally
            {
                // Ends the bar on every path, including the CANCELED and FAILED results from
                // InsertUpdateLetter.
                ProgressBar.End();
            }

            return retStatus;
        }
        private string GetContactNameById(string ContactId)
        {
            // Returns the name column of the first contact found for the id. An empty id sends no
            // request; it, no match and a logged error all give an empty string.
            string ContactName = string.Empty;
            SIHelper oSIHelper = SIHelper.Instance;
            try
            {
                if (!string.IsNullOrEmpty(ContactId))
                {
                    var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.ContactSearch);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.ContactSearch.xpathContactId, ContactId);
                    SmartObjectArray oContactRecords = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.ContactSearch, true);
                    if (!SmartObjectArray.IsNullOrEmpty(oContactRecords))
                    {
                        ContactName = oContactRecords.GetAt(0).GetAttrValue(SmartBinderConstants.ContactSearch.COL_NAME);
                    }
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return ContactName;
        }

        private void SetMergeCodePrompt(ref XmlNode requestnode, string mergecodes, string letterid)
        {
            // Writes a user-input prompt into requestnode for every merge code carrying the
            // USERINPUT marker. The codes arrive base64 encoded as a comma-separated list. For an
            // existing letter, prompts already stored on its system record take priority over the
            // raw code text.
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                bool newletter = String.IsNullOrEmpty(letterid);

                // Decodes the list. An empty result, or one without the marker anywhere, needs no
                // prompts, so the method returns with requestnode unchanged.
                string clearmc = SmartUtil.Base64ToString(mergecodes);
                if (string.IsNullOrEmpty(clearmc) || !clearmc.Contains(SmartBinderConstants.Constants.USERINPUT))
                    return;

                //Remove quotes from mergecodes list
                clearmc = clearmc.Replace("\"", "");

                // Quotes are stripped before splitting, so "A","B",, becomes A,B,, and splits into
                // A and B, with the empty entries from doubled commas dropped.
                string[] mergecodelist = clearmc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                int mergecodecount = mergecodelist.Length;

                SmartObject letter = null;
                if (!newletter)
                {
                    // An empty letterid means a new letter, which has no stored prompts, so the
                    // system search is skipped.
                    XmlNode node = null;
                    node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterSystemSearch);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterSystemSearch.xpathLetterId, letterid);
                    SmartObjectArray letterarray = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterSystemSearch);

                    if (!SmartObjectArray.IsNullOrEmpty(letterarray))
                        letter = letterarray.GetAt(0);
                }

                foreach (string mergecode in mergecodelist)
                {
                    if (!mergecode.Contains(SmartBinderConstants.Constants.USERINPUT))
                        continue;

                    // Removing the marker gives the bare code, which names both the stored prompt
                    // attribute and the xpath suffix: a code made of the marker followed by Name
                    // gives Name.
                    string actual_mergcode = mergecode.Replace(SmartBinderConstants.Constants.USERINPUT, "");

                    // Without a stored prompt, the full code, marker included, becomes the prompt
                    // text.
                    string prompt = mergecode;
                    if (letter != null)
                    {
                        string prompt_insystem = letter.GetAttrValue(SmartBinderConstants.Constants.USERINPUTPROMPT + actual_mergcode);
                        if (!string.IsNullOrEmpty(prompt_insystem))
                            prompt = prompt_insystem;
                    }

                    // Insert and update requests keep prompts under different xpath prefixes, so
                    // the prefix follows whether the letter is new.
                    string xpathup = newletter ? SmartBinderConstants.LetterInsert.xpathUserInputPrompt : SmartBinderConstants.LetterUpdate.xpathUserInputPrompt;
                    xpathup = xpathup + actual_mergcode;

                    // A code listed twice writes the same xpath twice with the same prompt.
                    oSIHelper.SetNodeValue(requestnode, xpathup, prompt);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Get file data and size for a letter.
        /// </summary>
        /// <param name="FilePath">Local file path</param>
        /// <param name="FileData">File data</param>
        /// <param name="FileSize">File size</param>
        private void GetFileData(string FilePath, ref string FileData, ref string FileSize)
        {
            // Produces the base64 payload and size string for a letter request. A .docx file,
            // matched regardless of case, is sent as its raw bytes. Any other file is zipped first
            // and the zip bytes are sent, but the size is still the original file's length. Errors
            // are logged and rethrown.
            try
            {
                if (FilePath.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    FileStream oStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    int iSize = (int)oStream.Length;

                    byte[] bytes = new byte[iSize];

                    oStream.Read(bytes, 0, iSize);
                    oStream.Close();

                    // For .docx the size is the stream length, so a 48213-byte file gives "48213".
                    FileSize = Convert.ToString(iSize);
                    FileData = Convert.ToBase64String(bytes);
                }
                else
                {
                    ZipHelper oZipHelper = new ZipHelper();
                    string sFilePathZip = oZipHelper.MakeZip(FilePath);

                    FileStream oStream = new FileStream(sFilePathZip, FileMode.Open, FileAccess.Read);
                    int iSize = (int)oStream.Length;

                    byte[] bytes = new byte[iSize];

                    oStream.Read(bytes, 0, iSize);
                    oStream.Close();

                    // The size is the uncompressed file's length, read again from disk, while the
                    // data is the zip's bytes.
                    FileSize = Convert.ToString(File.ReadAllBytes(FilePath).Length);
                    FileData = Convert.ToBase64String(bytes);

                    //delete the zip file created for transmission of doc file
                    FileInfo oFileInfo = new FileInfo(sFilePathZip);
                    // Removes the temporary zip once its bytes are held in memory.
                    oFileInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
                // Rethrown, unlike the other helpers here, so UploadLetter and InsertUpdateLetter
                // end in their own catch blocks with FAILED.
                throw;
            }
        }


        /// <summary>
        /// Get Policy Details
        /// </summary>
        /// <param name="ContactId"></param>
        /// <returns></returns>
        public string GetPolicy(string ContactId)
        {
            // Returns the contact's policy id. With several policies the user picks one in a
            // dialog, with one it is used directly, and with none an empty string is returned.
            string sPolicyId = string.Empty;
            SIHelper oSIHelper = SIHelper.Instance;
            try
            {
                var node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.PolicySearch);
                oSIHelper.SetNodeValue(node, SmartBinderConstants.PolicySearch.xpathSearchCondContactId, ContactId);
                SmartObjectArray oPolicyRecords = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.PolicySearch);

                // If the records array is null, Count throws and the logged error yields an empty
                // string.
                if (oPolicyRecords.Count > 1)
                {
                    FormSelectPolicy oFSelectPolicy = new FormSelectPolicy();
                    oFSelectPolicy.Records = oPolicyRecords;
                    oFSelectPolicy.ShowDialog();

                    // If the dialog closes with SelectedRecord null, reading Id throws and an
                    // empty string is returned after logging.
                    SmartObject oSelRecord = oFSelectPolicy.SelectedRecord;
                    sPolicyId = oSelRecord.Id;
                }
                else if (oPolicyRecords.Count == 1)
                {
                    sPolicyId = oPolicyRecords.GetAt(0).Id;
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return sPolicyId;
        }


        private void CheckReadOnlyRight(ref SmartObject oLetter)
        {
            // Marks a letter read-only unless it belongs to the current office. The office id is
            // the second dot-separated segment of the letter id, so "L.7.42" gives "7", compared
            // with SOOfficeId by exact string match. An id with fewer than two segments throws, is
            // logged, and leaves the attribute unset.
            SIHelper oSIHelper = SIHelper.Instance;
            try
            {
                string[] strOriginalIDList = oLetter.Id.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                string sOriginalOfficeId = strOriginalIDList[1];
                if (sOriginalOfficeId.Equals(oSIHelper.SOOfficeId))
                    oLetter.SetAttrValue(SmartBinderConstants.Constants.ATTR_DONOT_UPDATE, "0");
                else
                    oLetter.SetAttrValue(SmartBinderConstants.Constants.ATTR_DONOT_UPDATE, "1"); // Letter is readonly
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Get the id of the table that is linked to the letter. Send in run time id if integer for all ids
        /// Maintained for backward compatibility. 23 -QuoteId, 303 - CompanyId
        /// 1- Client, 40 - Office, 41 - Quotes - in case of Letter, 303 - CompanyId
        /// </summary>
        /// <param name="linktable"></param>
        /// <returns></returns>
        private int GetLinkTableID(string linktable)
        {
            // Maps the four listed link-table codes to LinkTables enum values and passes any other
            // numeric string through as its integer, so "57" returns 57. A null value converts to
            // 0, and a non-numeric one throws, is logged and also gives 0.
            int retLinkTable = 0;
            SIHelper oSIHelper = SIHelper.Instance;
            try
            {
                switch (linktable)
                {
                    case "1":
                        retLinkTable = (int)SmartBinderConstants.Constants.LinkTables.ClientId;
                        break;
                    case "40":
                        retLinkTable = (int)SmartBinderConstants.Constants.LinkTables.OfficeId;
                        break;
                    case "41":
                        retLinkTable = (int)SmartBinderConstants.Constants.LinkTables.QuotesId;
                        break;
                    case "303":
                        retLinkTable = (int)SmartBinderConstants.Constants.LinkTables.CompanyID;
                        break;
                    default:
                        retLinkTable = Convert.ToInt32(linktable);
                        break;
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }

            return retLinkTable;
        }

        public SmartObject GetLetterDetails(string sLetterType, string sLetterId)
        {
            // Loads the full letter record used to prefill the save dialog. For a plain letter the
            // given id is a letter-contact id, which is first swapped for its linked form-letter
            // id; other types are looked up directly.
            SmartObject oLetterRecord = null;
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                // A non-numeric type throws here, and null is returned after logging.
                int sletttertype = Convert.ToInt32(sLetterType);
                if (sletttertype == (int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                {
                    // The contact record is held in the result variable. For a plain letter it is
                    // what gets returned when the details request fails or finds no rows.
                    oLetterRecord = GetLetterContactById(sLetterId);
                    string sLinkFormLetterId =
                        oLetterRecord.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKFORMLETTERID);
                    if (!string.IsNullOrEmpty(sLinkFormLetterId))
                        sLetterId = sLinkFormLetterId;
                }

                var nodeRequest = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LETTER_DETAILS);
                oSIHelper.SetNodeValue(nodeRequest, SmartBinderConstants.LetterSearch.xpathLetterId, sLetterId);
                SmartObjectArray oLetterRecords = oSIHelper.ProcessRequest(nodeRequest,
                    SmartBinderConstants.SIRequestResponseIds.LETTER_DETAILS);
                if (SIHelper.Instance.IsResponseStatusOK)
                {
                    if (oLetterRecords.Count > 0)
                        oLetterRecord = oLetterRecords.GetAt(0);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
            return oLetterRecord;
        }

        private SmartBinder.Util.SmartBinderResult InsertUpdateLetter(SmartObject letterobject, bool bSaveAsNew)
        {
            // Shows the save dialog and writes the result through the SI layer, inserting when
            // bSaveAsNew and updating otherwise. Plain letters need two requests: one for the
            // letter and one for the letter-contact row that ties it to a contact. On success the
            // type and read-only flag are written back into letterobject, and on insert also the
            // new id and title. Returns CANCELED when the dialog is dismissed, FAILED on a failed
            // request or caught exception, and SUCCESS otherwise.
            SmartObjectArray oResult = null;

            SIHelper oSIHelper = SIHelper.Instance;

            SmartBinderResult retStatus = SmartBinderResult.FAILED;
            try
            {
                var sLetterId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LETTERID);
                var sType = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE);
                var sContactId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_CONTACTID);
                var sFilePath = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                var sMergeCodes = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_CSMERGECODES);
                var sLabelsCount = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LABELSCOUNT);
                var sLinkId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LINKID);
                var sLinkTable = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LINKTABLE);
                var sPrivate = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_PRIVATE);
                var sCallingButton = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_CALLING_BUTTON);
                var sMethod = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_METHOD);


                var sLetterSize = string.Empty;
                var sLetterData = string.Empty;

                // Reads and encodes the file before any dialog opens. GetFileData rethrows, and
                // the catch below turns that into FAILED.
                GetFileData(sFilePath, ref sLetterData, ref sLetterSize);

                // The calling-button attribute must be numeric; it decides whether a contact is
                // required and is passed on to the dialog.
                int iSaveStatus = Convert.ToInt32(sCallingButton);

                // Saves started from the CONTACT or LINKTABLE button need a contact. If the letter
                // has none and none is found or chosen, the method returns FAILED without showing
                // the save dialog.
                if (string.IsNullOrEmpty(sContactId) &&
                    (iSaveStatus == (int)SaveStatusType.CONTACT || iSaveStatus == (int)SaveStatusType.LINKTABLE))
                {
                    sContactId = GetContactID();
                    if (string.IsNullOrEmpty(sContactId))
                        return retStatus;
                }

                // Writes the resolved contact id back, so later calls on the same letter object
                // see it.
                letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_CONTACTID, sContactId);

                string sContactName = GetContactNameById(sContactId);

                #region Letter Details

                // Ends the bar before the modal save dialog opens.
                ProgressBar.End();

                IDocumentSave oDocSave;
                // REPORT and SIGNATURE types get their own save forms, and an empty or any other
                // type gets the general form. Each must also be a Form, because it is cast to one
                // to be shown.
                if (!string.IsNullOrEmpty(sType) &&
                    Convert.ToInt32(sType) == (int)SmartBinderConstants.Constants.LetterTypes.REPORT)
                    oDocSave = new FormSaveReport();
                else if (!string.IsNullOrEmpty(sType) &&
                         Convert.ToInt32(sType) == (int)SmartBinderConstants.Constants.LetterTypes.SIGNATURE)
                    oDocSave = new FormSaveSignature();
                else
                    oDocSave = new FormSave();

                if (!bSaveAsNew) // Save
                {
                    // An update prefills the dialog with the stored letter details.
                    SmartObject oLetter = GetLetterDetails(sType, sLetterId);
                    oDocSave.LetterDetails = oLetter;
                }

                #endregion

                oDocSave.SaveAsNew = bSaveAsNew;
                oDocSave.CallingButton = iSaveStatus;
                oDocSave.ContactName = sContactName;
                oDocSave.LetterType = sType;
                oDocSave.MergeCodes = sMergeCodes;
                oDocSave.TemplateName = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                oDocSave.EmailSubject = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_EMAILSUBJECT);
                oDocSave.Method = sMethod;

                if (!string.IsNullOrEmpty(sPrivate))
                    oDocSave.Private = SmartUtil.ToBool(sPrivate);

                // Anything other than OK cancels the save; no save request has been sent at this
                // point.
                if (((Form)oDocSave).ShowDialog() != DialogResult.OK)
                {
                    retStatus = SmartBinderResult.CANCELED;
                    return retStatus;
                }


                // The subject edited in the dialog stays on the letter even if a later request
                // fails.
                letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_EMAILSUBJECT, oDocSave.EmailSubject);

                #region Insert or update the current letter or report

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);


                #region Create the XML doc

                XmlNode node = null;
                // The type chosen in the dialog, not the original attribute, decides whether a
                // letter-contact request follows. A non-numeric dialog type throws and ends the
                // save as FAILED.
                int iSaveType = Convert.ToInt32(oDocSave.LetterType);
                if (bSaveAsNew)
                {
                    #region "insert"

                    node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterInsertV710);

                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathData, sLetterData);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathLetterSize, sLetterSize);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathType, oDocSave.LetterType);
                    // format is always 1
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathFormat, "1");
                    // always send compressed as 0 as we do the compressing
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathCompressed, "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathTitle,
                        oDocSave.TemplateName);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathEmailSubject,
                        oDocSave.EmailSubject);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathKeyword,
                        oDocSave.Keyword);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathCategory,
                        oDocSave.Category);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathPurpose,
                        oDocSave.Purpose);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathPrivate, (oDocSave.Private)
                                      ? "1"
                                      : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathNoDelete,
                        (oDocSave.NoDelete)
                            ? "1"
                            : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathSolicitation,
                        (oDocSave.Solicitation)
                            ? "1"
                            : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathMergeCodes,
                        SmartUtil.ConvertEncoding(sMergeCodes, System.Text.Encoding.UTF8, System.Text.Encoding.Unicode));
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathExpiresOn,
                        oDocSave.ExpiresOn);

                    // An empty HIPAA value removes the node from the request instead of sending an
                    // empty element.
                    if (!string.IsNullOrEmpty(oDocSave.HipaaProtected))
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathHIPAA_Protected,
                            oDocSave.HipaaProtected);
                    else
                        oSIHelper.RemoveNode(ref node, SmartBinderConstants.LetterInsert.xpathHIPAA_Protected);


                    // The label count is sent only when the dialog's type is the label type.
                    if (oDocSave.LetterType == Convert.ToString((int)SmartBinderConstants.Constants.LetterTypes.LABLES))
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathNoOfLabels,
                            sLabelsCount);

                    // Stored user-input prompts go on every type except plain letters, and only
                    // when the dialog supplied a table.
                    if (oDocSave.LetterType != Convert.ToString((int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                        && oDocSave.UserInputPrompts != null)
                        SetUserInputPrompt(ref node, oDocSave.UserInputPrompts, bSaveAsNew);

                    // The print-editor node is sent only when SIHelper reports that column;
                    // otherwise it is removed from the request.
                    if (oSIHelper.HasCol_Letter_UsePrintEditor)
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterInsert.xpathUsePrintEditor,
                            (oDocSave.PrintUsingEditor) ? "1" : "0");
                    else
                        oSIHelper.RemoveNode(ref node, SmartBinderConstants.LetterInsert.xpathUsePrintEditor);

                    oResult = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterInsertV710);
                    // A failed insert stops here, before any letter-contact row is created.
                    if (!oSIHelper.IsResponseStatusOK)
                    {
                        ProgressBar.End();
                        oSIHelper.LogException(string.Empty);
                        UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return SmartBinderResult.FAILED;
                    }

                    #endregion

                    // Only plain letters get a second, letter-contact insert that links the new
                    // form letter to the contact.
                    if (iSaveType == (int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                    {
                        #region insert into LetterContact  table

                        // The id returned by the letter insert becomes the form-letter link. The
                        // contact row takes the dialog's title, keyword and category.
                        string letterId = oResult.GetAt(0).Id;
                        // Marking final picks a different request template, but both are processed
                        // below under the LetterContactInsert response id.
                        node = oDocSave.MarkFinal
                ? oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterMFContactInsert)
                : oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterContactInsert);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathContactId, sContactId);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathLinkFormLetterId, letterId);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathTitle, oDocSave.TemplateName);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathKeyword, oDocSave.Keyword);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathCategory, oDocSave.Category);
                        if (!string.IsNullOrEmpty(sMethod))
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathMethod,
                                sMethod);
                        // Like the print-editor node, the private node is sent only when SIHelper
                        // reports that column.
                        if (oSIHelper.HasCol_LetterContactPrivate)
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathPrivate, (oDocSave.Private)
                                                              ? "1"
                                                              : "0");
                        else
                        {
                            oSIHelper.RemoveNode(ref node,
                                SmartBinderConstants.LetterContactInsert.xpathPrivate);
                        }
                        if (oDocSave.MarkFinal)
                        {
                            // The final time is stored in UTC as yyyy-MM-dd HH:mm:ss on a 24-hour
                            // clock, so 2:05:09 PM UTC is written with the time 14:05:09.
                            DateTime finalBy = DateTime.Now;
                            finalBy = finalBy.ToUniversalTime();
                            string sFinalBy = finalBy.ToString("yyyy-MM-dd HH:mm:ss");

                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathMarkFinal,
                                (oDocSave.MarkFinal) ? "1" : "0");
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathFinalEnabledOn, sFinalBy);
                        }

                        //set link fields

                        if (!string.IsNullOrEmpty(sContactId) && !string.IsNullOrEmpty(sLinkId) &&
                            !string.IsNullOrEmpty(sLinkTable))
                        {
                            // Link fields are written only when contact, link id and link table
                            // are all present. The table code goes through GetLinkTableID, and the
                            // link office is the current office id.
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathLinkId, sLinkId);
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathLinkTable,
                                GetLinkTableID(sLinkTable).ToString());
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactInsert.xpathLinkOfficeId,
                                oSIHelper.SOOfficeId);
                        }

                        oResult = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterContactInsert);

                        #endregion
                    }
                    // Covers the letter-contact insert for plain letters and repeats the earlier
                    // insert check for other types.
                    if (!oSIHelper.IsResponseStatusOK)
                    {
                        ProgressBar.End();
                        oSIHelper.LogException(string.Empty);
                        UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return SmartBinderResult.FAILED;
                    }
                    // oResult holds the letter-contact response for plain letters and the letter
                    // response otherwise. The id written back is therefore the letter-contact id
                    // for plain letters and the form-letter id for other types.
                    if (!SmartObjectArray.IsNullOrEmpty(oResult))
                    {
                        string newletterid = oResult.GetAt(0).Id;
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_LETTERID, newletterid);
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE, oDocSave.LetterType);
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE, oDocSave.TemplateName);
                        // Read-only on the client follows the mark-final choice.
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_READONLY, (oDocSave.MarkFinal) ? "1" : "0");
                    }

                    ProgressBar.End();

                    // With the solicitation flag set, a notice is shown after the bar has been
                    // ended.
                    if (oDocSave.Solicitation)
                        UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_SAVE_SOLICITATION, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                    retStatus = SmartBinderResult.SUCCESS;
                }
                else
                {
                    #region Save
                    // As in UploadLetter, a plain letter's letter-contact id is swapped for its
                    // linked form-letter id, since the update request targets the form letter.
                    if (Convert.ToInt32(sType) == (int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                    {
                        SmartObject oLetterContact = GetLetterContactById(sLetterId);
                        string sLinkFormLetterId = oLetterContact.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKFORMLETTERID);

                        if (!string.IsNullOrEmpty(sLinkFormLetterId))
                            sLetterId = sLinkFormLetterId;
                    }

                    node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterUpdateV710);

                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathData, sLetterData);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathLetterSize, sLetterSize);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathLetterId, sLetterId);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathCompressed, "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathEmailSubject, oDocSave.EmailSubject);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathPrivate, (oDocSave.Private)
                                      ? "1"
                                      : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathNoDelete, (oDocSave.NoDelete)
                                                          ? "1"
                                                          : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathSolicitation, (oDocSave.Solicitation)
                                                          ? "1"
                                                          : "0");
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathKeyword, oDocSave.Keyword);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathCategory, oDocSave.Category);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathPurpose, oDocSave.Purpose);
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathMergeCodes, SmartUtil.ConvertEncoding(sMergeCodes, System.Text.Encoding.UTF8, System.Text.Encoding.Unicode));
                    oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathExpiresOn, oDocSave.ExpiresOn);

                    if (!string.IsNullOrEmpty(oDocSave.HipaaProtected))
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathHIPAA_Protected, oDocSave.HipaaProtected);
                    else
                        oSIHelper.RemoveNode(ref node, SmartBinderConstants.LetterUpdate.xpathHIPAA_Protected);


                    if (oSIHelper.HasCol_Letter_UsePrintEditor)
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathUsePrintEditor, (oDocSave.PrintUsingEditor) ? "1" : "0");
                    else
                        oSIHelper.RemoveNode(ref node, SmartBinderConstants.LetterUpdate.xpathUsePrintEditor);


                    // Unlike the insert, the label check here uses the type the letter had before
                    // the dialog.
                    if (sType == Convert.ToString((int)SmartBinderConstants.Constants.LetterTypes.LABLES))
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterUpdate.xpathNoOfLabels, sLabelsCount);

                    if (oDocSave.LetterType != Convert.ToString((int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                        && oDocSave.UserInputPrompts != null)
                        SetUserInputPrompt(ref node, oDocSave.UserInputPrompts, bSaveAsNew);

                    // Sent with an empty response id. A failure shows a fixed resource message
                    // rather than the last error from SIHelper.
                    oSIHelper.ProcessRequest(node, string.Empty);
                    if (!SIHelper.Instance.IsResponseStatusOK)
                    {
                        ProgressBar.End();
                        UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_ERROR_SAVING_LETTER_FAILED, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return SmartBinderResult.FAILED;
                    }
                    if (iSaveType == (int)SmartBinderConstants.Constants.LetterTypes.LETTER)
                    {
                        // The letter-contact update uses the id still stored on the letter object,
                        // which is the letter-contact id from before the swap above.
                        string sLetterContactId = letterobject.GetAttrValue(SmartBinderConstants.Constants.ATTR_LETTERID);

                        node = oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.LetterContactUpdate);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathLetterContactId, sLetterContactId);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathKeyword, oDocSave.Keyword);
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathCategory, oDocSave.Category);
                        if (oSIHelper.HasCol_LetterContactPrivate)
                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathPrivate, (oDocSave.Private)
                                                              ? "1"
                                                              : "0");
                        else
                        {
                            oSIHelper.RemoveNode(ref node,
                                SmartBinderConstants.LetterContactUpdate.xpathPrivate);
                        }
                        // Unlike the insert, mark final is always written here, as 1 or 0.
                        oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathMarkFinal,
                            (oDocSave.MarkFinal)
                                ? "1"
                                : "0");

                        //if the mark final field has been checked, then enter the time it was marked final
                        if (oDocSave.MarkFinal)
                        {
                            DateTime finalBy = DateTime.Now;
                            finalBy = finalBy.ToUniversalTime();

                            string sFinalBy = finalBy.ToString("yyyy-MM-dd HH:mm:ss");

                            oSIHelper.SetNodeValue(node, SmartBinderConstants.LetterContactUpdate.xpathFinalEnabledOn, sFinalBy);
                        }

                        oResult = oSIHelper.ProcessRequest(node, SmartBinderConstants.SIRequestResponseIds.LetterContactUpdate);
                    }
                    // For non-letter types this repeats the letter update check, and oResult stays
                    // null, so the attributes below are refreshed only for plain letters.
                    if (!oSIHelper.IsResponseStatusOK)
                    {
                        ProgressBar.End();
                        oSIHelper.LogException(string.Empty);
                        UIHelper.Instance.ShowMessageBox(oSIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return SmartBinderResult.FAILED;
                    }
                    if (!SmartObjectArray.IsNullOrEmpty(oResult))
                    {
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE, oDocSave.LetterType);
                        letterobject.SetAttrValue(SmartBinderConstants.Constants.ATTR_READONLY, (oDocSave.MarkFinal) ? "1" : "0");
                    }

                    retStatus = SmartBinderResult.SUCCESS;
                    #endregion
                }
                #endregion


                #endregion
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }

            return retStatus;
        }


        /// <summary>
        /// Insert the UserInputPrompt field.
        /// </summary>
        /// <param name="requestnode">Letter xml</param>
        /// <param name="htUserInput">User input prompt values</param>
        /// <param name="bSaveAsNew">Operation</param>
        private void SetUserInputPrompt(ref XmlNode requestnode, Hashtable htUserInput, bool bSaveAsNew)
        {
            // Writes each entry of htUserInput as a prompt value under the insert or update prompt
            // xpath followed by the key, so key Name targets the chosen prefix plus Name. A null
            // value throws on ToString and is logged, and the remaining keys are skipped.
            // Hashtable order is not fixed, so which keys were already written before such an
            // error can vary.
            SIHelper oSIHelper = SIHelper.Instance;

            try
            {
                IEnumerator oEnumKey = htUserInput.Keys.GetEnumerator();
                while (oEnumKey.MoveNext())
                {
                    string xPath = string.Empty;

                    if (bSaveAsNew)
                        xPath = SmartBinderConstants.LetterInsert.xpathUserInputPrompt;
                    else
                        xPath = SmartBinderConstants.LetterUpdate.xpathUserInputPrompt;

                    xPath = xPath + oEnumKey.Current;

                    string sUserInputValue = htUserInput[oEnumKey.Current].ToString();

                    oSIHelper.SetNodeValue(requestnode, xPath, sUserInputValue);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }
        }

        private string GetContactID()
        {
            // Returns the id from GetSOCurContactId and opens the contact search only when that id
            // is empty. The result stays empty if the search leaves nothing or an error is logged.
            SIHelper oSIHelper = SIHelper.Instance;

            string sContactId = string.Empty;

            try
            {
                sContactId = oSIHelper.GetSOCurContactId();
                if (string.IsNullOrEmpty(sContactId))
                {
                    SmartBinderConnect oSBConnect = new SmartBinderConnect();
                    // SearchContact fills sContactId by reference, and whatever it leaves there is
                    // returned.
                    oSBConnect.SearchContact(ref sContactId);
                }
            }
            catch (Exception ex)
            {
                oSIHelper.LogException(ex);
            }

            return sContactId;
        }

        #endregion

    }
}
