/*
 * Builds the per-recipient documents of a correspondence transaction and delivers them for
 * preview, printing, label sheets or email. A shared CorrTransactionHelper holds the current
 * transaction, its settings and the confirmed recipients. Most public methods first reload a
 * transaction from the server through ParseCorrTransaction, then rebuild the letter from its
 * Base64 document, merge master header and footer files, and expand merge codes. Finished letters
 * are copied into a per-transaction print-jobs folder and their path is recorded on the recipient.
 * The email methods read the current transaction's PreviewedFilePath to build an EML file, an SMTP
 * message or a zip for server-side sending. Nearly every method catches and logs its own
 * exceptions and returns an empty string or false, so callers must check results rather than
 * expect exceptions.
 */
using System;
using System.Text;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.AsposeLibEx;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Every public method works against whatever transaction _CorrTransHelper currently holds.
    /// Calls that parse a transaction (Preview, DownloadFile, DownloadContactDetail, GetAllLabels,
    /// GetAllLetters) therefore change what later email and merge calls act on, and the order of
    /// calls matters.
    /// </summary>
    public class DocumentHelper
    {
        /// <summary>
        /// Server gateway used for transaction details, master downloads and uploads, merge-code
        /// values and label counts.
        /// </summary>
        private DataHelper _DataHelper = new DataHelper();
        /// <summary>
        /// Shared transaction state supplied by the caller. It may be null: only
        /// MergeHeaderFooter(string...) and the public ExpandMergeCodes test for null before
        /// reading LetterPrintUsingWord, and with null they fall back to the Word class.
        /// </summary>
        private CorrTransactionHelper _CorrTransHelper = null;

        /// <summary>
        /// Automation engine used instead of the Word class whenever the current transaction's
        /// LetterPrintUsingWord flag is set.
        /// </summary>
        private MSWordHelper _MSwordHelper = new MSWordHelper();

        #region Constructors
        /// <summary>
        /// The helper is stored as given and no transaction is loaded here, so callers must parse
        /// one before calling methods that read CorrTransaction.
        /// </summary>
        public DocumentHelper(CorrTransactionHelper CTHelper)
        {
            _CorrTransHelper = CTHelper;
        }
        #endregion
        #region Preview
        /// <summary>
        /// Rebuilds the current transaction's letter as a file and returns its path. It returns an
        /// empty string when the transaction has no LetterDoc, when the file was not written, or
        /// when any step threw.
        /// </summary>
        public string GetContactLetter()
        {
            var letterFile = string.Empty;

            try
            {
                CORRTRANSACTION objCorr = _CorrTransHelper.CorrTransaction;
                // An empty LetterDoc means there is nothing to rebuild, so the empty path is
                // returned unchanged.
                if (!string.IsNullOrEmpty(objCorr.LetterDoc))
                {
                    EnumInfo.eLetterType _letterType = (EnumInfo.eLetterType)objCorr.LetterType;
                    EnumInfo.eLetterFormat _letterformat = (EnumInfo.eLetterFormat)objCorr.LetterFormat;

                    // LetterDoc is Base64 text. GetFileFromBytes writes the decoded, possibly
                    // compressed content to a file whose name and form follow from the title,
                    // compression flag, type and format.
                    string letterdocxfilename = SmartUtil.GetFileFromBytes(Util.Base64ToString(objCorr.LetterDoc), objCorr.LetterTitle,
                                                                           objCorr.LetterCompressed,
                                                                           _letterType,
                                                                           _letterformat);

                    if (File.Exists(letterdocxfilename))
                    {
                            // Envelopes and labels get no master header or footer. For other types
                            // the header and footer are merged before merge-code expansion, so any
                            // fields inside them are expanded by the following step.
                            if (_letterType != EnumInfo.eLetterType.ENVELOPE &&
                                _letterType != EnumInfo.eLetterType.LABEL)
                            {
                                MergeHeaderFooter(objCorr, letterdocxfilename);
                            }

                            ExpandMergeCodes(letterdocxfilename, objCorr);

                        // The path is returned even if merging logged an error, because
                        // MergeHeaderFooter and ExpandMergeCodes both catch their own exceptions.
                        letterFile = letterdocxfilename;
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return letterFile;
        }

        /// <summary>
        /// Merge header and footer
        /// </summary>
        /// <param name="letterDoc">file to be merged, full path</param>
        /// <param name="headerDoc">header doc, full path</param>
        /// <param name="footerDoc">footer doc, full path</param>
        /// <param name="HFP">Header first page</param>
        /// <param name="FFP">Footer first page</param>
        public void MergeHeaderFooter(string letterDoc, string headerDoc, string footerDoc, bool HFP, bool FFP)
        {
            try
            {
                // The automation path is used only when a transaction is loaded and asks for it. A
                // null helper, or the flag being false, selects the Word class path.
                if (_CorrTransHelper != null && _CorrTransHelper.CorrTransaction.LetterPrintUsingWord)
                {
                    _MSwordHelper.MergeHeaderFooter(letterDoc, headerDoc, footerDoc, HFP, FFP);
                }
                else
                {
                    Word word = new Word ();
                    // Existing headers are removed only when at least one replacement file exists.
                    // A letter with neither master file keeps its own headers.
                    if (File.Exists(headerDoc) || File.Exists(footerDoc))
                    {
                        word.RemoveAllHeaders(letterDoc);
                    }
                    // A missing or empty path is skipped through File.Exists, which is how an
                    // empty header or footer ID from the private overload turns into no header or
                    // footer. HFP selects the first-page header slot instead of the primary one,
                    // and FFP does the same for the footer.
                    if (File.Exists(headerDoc))
                    {
                        word.Copy(headerDoc, letterDoc, Word.eCopyType.HEADER, HFP ? Word.eHeaderFooterType.FIRST : Word.eHeaderFooterType.PRIMARY);
                    }
                    if (File.Exists(footerDoc))
                    {
                        word.Copy(footerDoc, letterDoc, Word.eCopyType.FOOTER, FFP ? Word.eHeaderFooterType.FIRST : Word.eHeaderFooterType.PRIMARY);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Download Master files (header and footers)
        /// </summary>
        private void MergeHeaderFooter(CORRTRANSACTION objcorr, string docfile)
        {
            try
            {
                string headerId = objcorr.CNTLetterHeaderIDTxt;
                string footerId = objcorr.CNTLetterFooterIDTxt;
                string headerFile = string.Empty;
                string footerFile = string.Empty;
                bool HFP = false, FFP = false;
                
                // For ContactMethod 2 both first-page flags stay false, so header and footer go
                // into the primary slot. For any other method the transaction's CNTLetterHPF and
                // CNTLetterFFP decide.
                if(objcorr.ContactMethod != 2) 
                { 
                    HFP = objcorr.CNTLetterHPF;
                    FFP = objcorr.CNTLetterFFP;
                }

                // Only non-empty IDs are resolved to local master files. An empty ID leaves that
                // path empty, and the public overload then skips that part.
                if (!string.IsNullOrEmpty(headerId))
                {
                    headerFile = GetMasterFile(headerId, EnumInfo.eLetterType.HEADER_FOOTER, EnumInfo.eDirectoryType.MASTER_HEADER);
                }
                if (!string.IsNullOrEmpty(footerId))
                {
                    footerFile = GetMasterFile(footerId, EnumInfo.eLetterType.HEADER_FOOTER, EnumInfo.eDirectoryType.MASTER_FOOTER);
                }
                MergeHeaderFooter(docfile, headerFile, footerFile, HFP, FFP);
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Download masterfile (Master Letter, Header, Footer, Envelopes, Labels)
        /// </summary>
        public string GetMasterFile(string letterId, EnumInfo.eLetterType letterType, EnumInfo.eDirectoryType dirType)
        {
            // Returns the local path of the master document for letterId, or an empty string when
            // it is neither cached locally nor downloadable.
            string masterLetterDocx = string.Empty;

            try
            {
                Word word = new Word ();

                // A copy already present in the directory for dirType is used as is, with no
                // server call.
                if (SmartUtil.IsLocalFileAvailable(letterId, dirType, true))
                {
                    masterLetterDocx = SmartUtil.GetMasterFile(letterId, dirType, false);
                }
                else
                {
                    // The download reports the fetched file's path in ATTR_FILEPATH and its format
                    // in ATTR_FORMAT. A null result leaves the returned path empty.
                    SmartObject outLetter = _DataHelper.DownloadLetterById(letterId, letterType);
                    if (outLetter != null)
                    {
                        masterLetterDocx = SmartUtil.GetMasterFile(letterId, dirType, true);
                        string tempFileName = outLetter.GetAttrValue(Globals.ATTR_FILEPATH);
                        // A document in format 1 is copied straight to the master path,
                        // overwriting any file there. Any other format is converted to DOCX at the
                        // master path, and that DOCX is uploaded back to the server under the same
                        // letterId.
                        if (outLetter.GetAttrValue(Globals.ATTR_FORMAT).ToInt() != 1)
                        {
                            word.SetSaveFormat = Word.eSaveFormat.DOCX;
                            word.SaveAs(tempFileName, masterLetterDocx);
                            _DataHelper.UploadLetterDocx(letterId, masterLetterDocx);
                        }
                        else
                        {
                            FileInfo fInfo = new FileInfo(tempFileName);
                            fInfo.CopyTo(masterLetterDocx, true);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return masterLetterDocx;
        }

        /// <summary>
        /// Expand Mergecodes
        /// </summary>
        private void ExpandMergeCodes(string docFile, CORRTRANSACTION objCorrTrans)
        {
            // Works in two stages. First the header and footer fields are filled from server
            // values for the contact, with no policy and empty fields kept. Then the remaining
            // fields are filled from the transaction's own code and value lists, with empty fields
            // removed.
            try
            {
                ExpandMergeCodes(docFile, objCorrTrans.ContactIDTxt, string.Empty, true, false);
                // Contact codes and letter-user codes are joined with a comma so that
                // GetFilteredMergeData splits them as one quoted list. For example, "A","B" joined
                // with an empty user list gives "A","B", and the trailing comma is trimmed away.
                // The value lists are joined the same way, so codes and values pair up by
                // position.
                string[] Merge_Codes = GetFilteredMergeData(objCorrTrans.ContactCodes + "," + objCorrTrans.LetterUserCodes);
                string[] Merge_Values = GetFilteredMergeData(objCorrTrans.ContactVals + "," + objCorrTrans.LetterUserValues);
                // GetFilteredMergeData returns null only when it threw. In that case the merge is
                // skipped and the document keeps its unfilled fields.
                if (Merge_Codes != null)
                {
                    if (objCorrTrans.LetterPrintUsingWord)
                    {
                        _MSwordHelper.MailMerge(docFile, Merge_Codes, Merge_Values, true);
                    }
                    else
                    {
                        new Word ().MailMerge(docFile, Merge_Codes, Merge_Values, true);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Fills merge fields from server values for a contact and policy, in up to two passes over
        /// the same file. The first pass requests fields with headerFooterOnly set to true. Unless
        /// headerFooterOnly is set on this call, a second pass requests fields with that flag set
        /// to false. Each pass reads field names from the document as it stands at that moment.
        /// </summary>
        public void ExpandMergeCodes(string docFile, string contactId, string policyId, bool headerFooterOnly = false, bool removeEmptyFields = true)
        {
            try
            {
                bool UseWordApi = _CorrTransHelper != null && _CorrTransHelper.CorrTransaction.LetterPrintUsingWord;
                Word word = new Word();
                string[] mergeCodes = null, MergeValues = null;
                //step-1, get filtered mergecodes
                GetMergeCodesValues(docFile, contactId, policyId, true, ref mergeCodes, ref MergeValues); 
                if (mergeCodes != null)
                {
                    if (UseWordApi)
                    {
                        // In the first pass, empty fields are removed only when headerFooterOnly
                        // is set; otherwise removal waits for the second pass, which applies
                        // removeEmptyFields. Example: the defaults (false, true) give false and
                        // then true. The private overload's arguments (true, false) give false and
                        // no second pass.
                        _MSwordHelper.MailMerge(docFile, mergeCodes, MergeValues, headerFooterOnly ? removeEmptyFields : false);
                    }
                    else
                    {
                        word.MailMerge(docFile, mergeCodes, MergeValues, headerFooterOnly ? removeEmptyFields : false);
                    }
                }
                if (!headerFooterOnly)
                {
                    // The arrays are reset so that a failed second lookup leaves them null and
                    // skips the merge, instead of reusing the first pass's lists.
                    mergeCodes = null;
                    MergeValues = null;
                    GetMergeCodesValues(docFile, contactId, policyId, false, ref mergeCodes, ref MergeValues);
                    if (mergeCodes != null)
                    {
                        if (UseWordApi)
                        {
                            _MSwordHelper.MailMerge(docFile, mergeCodes, MergeValues, removeEmptyFields);
                        }
                        else
                        {
                            word.MailMerge(docFile, mergeCodes, MergeValues , removeEmptyFields);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Split CSV string into Arrays
        /// 
        /// string csvdata = "\"ACCT_NAME_1\",\"GENERIC_MEMO_20\",\",\",\"\"";
        /// </summary>
        private string[] GetFilteredMergeData(string csvdata)
        {
            // Returns null only when an exception was caught. An empty input still yields a
            // one-element array holding an empty string, because Split with
            // StringSplitOptions.None keeps empty items.
            string[] strArr = null;
            try
            {
                // Commas at either end are trimmed first, so a list built with a trailing comma
                // such as "A","B", becomes "A","B". Splitting on the three-character
                // quote-comma-quote separator then leaves "A and B", and stripping quotes gives A
                // and B.
                csvdata = csvdata.Trim(',');
                strArr = csvdata.Split(new[] { "\",\"" }, StringSplitOptions.None);
                for (int i = 0, n = strArr.Length; i < n; i++)
                {
                    // Inside each item, a doubled quote stands for a literal quote. It is parked
                    // as a temporary marker, every remaining quote (the leftover outer ones) is
                    // removed, and then the marker is turned back into one quote. For the
                    // documented example the four results are ACCT_NAME_1, GENERIC_MEMO_20, a lone
                    // comma and an empty string.
                    strArr[i] = strArr[i].Replace("\"\"", "¥Þ");
                    strArr[i] = strArr[i].Replace("\"", "");
                    strArr[i] = strArr[i].Replace("¥Þ", "\"");
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return strArr;
        }

        /// <summary>
        /// Get MergeCodes for Letter
        /// </summary>
        private void GetMergeCodesValues(string docFile, string ContactId, string PolicyId, bool headerFooterOnly, ref string[] MergeCodes, ref string[] MergeValues)
        {
            try
            {
                // Reads the field names present in the document, asks the server for each one's
                // value, and returns parallel code and value arrays through the ref arguments.
                // Both arrays are left as passed in (null for the callers in this class) when the
                // document has no fields or the server lookup fails.
                Word word = new Word ();
                string[] _MergeCodes = word.GetMailMergeFields(docFile, headerFooterOnly);
                if (_MergeCodes != null && _MergeCodes.Length > 0)
                {
                    SmartObjectArray MergeCodeValuesObj = new SmartObjectArray("");
                    foreach (string code in _MergeCodes)
                    {
                        // Each request row carries only the code in COL_MERGECODE.
                        // GetMergeCodeValues fills the value and error columns of the same array
                        // through its ref argument.
                        SmartObject oCode = new SmartObject();
                        oCode.SetAttrValue(MCValueSearch.COL_MERGECODE, code);
                        MergeCodeValuesObj.Add(oCode);
                    }

                    if (_DataHelper.GetMergeCodeValues(ref MergeCodeValuesObj, ContactId, PolicyId))
                    {
                        if (!SmartObjectArray.IsNullOrEmpty(MergeCodeValuesObj))
                        {
                            var vMergeCodes = string.Empty;
                            var vMergeValues = string.Empty;

                            for (int i = 0; i < MergeCodeValuesObj.Count; i++)
                            {
                                SmartObject objMergeCode = MergeCodeValuesObj.GetAt(i);
                                string code = objMergeCode.GetAttrValue(MCValueSearch.COL_MERGECODE);
                                string val = objMergeCode.GetAttrValue(MCValueSearch.COL_MERGECODEVALUE);
                                string err = objMergeCode.GetAttrValue(MCValueSearch.COL_ERROR);
                                // A row reported with an error is left out of both lists together,
                                // which keeps codes and values aligned by position. If every row
                                // has an error, both strings stay empty and each array becomes a
                                // single empty string.
                                if (string.IsNullOrEmpty(err))
                                {
                                    // Each entry is wrapped in quotes with a trailing comma, for
                                    // example "NAME","CITY", and GetFilteredMergeData trims and
                                    // splits that back into arrays.
                                    vMergeCodes = vMergeCodes + "\"" + code + "\",";
                                    vMergeValues = vMergeValues + "\"" + val + "\",";
                                }
                            }

                            MergeCodes = GetFilteredMergeData(vMergeCodes);
                            MergeValues = GetFilteredMergeData(vMergeValues);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        #endregion

        #region Preview
        /// <summary>
        /// Opens a recipient's letter for viewing and returns what the preview call reports. A
        /// letter already built for this recipient and still on disk is reopened directly.
        /// Otherwise the transaction is reloaded, the letter or label is rebuilt, shown, and copied
        /// into the print-jobs folder so that the next preview can reuse it.
        /// </summary>
        public bool Preview(long CorrTransactionID)
        {
            bool bRet = false;
            try
            {
                bool saved = false;
                bool isDocReadOnly = _CorrTransHelper.Settings.DocReadOnly;
                string letterFile = _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].PreviewedFilePath;

                if (_CorrTransHelper.ConfirmedRecipients[CorrTransactionID].IsPreviewed && File.Exists(letterFile))
                {
                    bRet = _MSwordHelper.Preview(letterFile, isDocReadOnly, ref saved);
                }
                else
                {
                    string exportcorrNo = _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].CorrTransactionIDTxt;
                    SmartObject outTrans = _DataHelper.GetTransactionDetail(exportcorrNo);
                    if (_CorrTransHelper.ParseCorrTransaction(outTrans))
                    {
                        // Letter type 4 is rebuilt as a label and always opened read-only. Other
                        // types follow the DocReadOnly setting.
                        if (_CorrTransHelper.CorrTransaction.LetterType == 4)
                        {
                            letterFile = GetContactLabel();
                            bRet = _MSwordHelper.Preview(letterFile, true, ref saved);
                        }
                        else
                        {
                            letterFile = GetContactLetter();
                            bRet = _MSwordHelper.Preview(letterFile, isDocReadOnly, ref saved);
                        }

                        // The copy is made whenever the rebuilt file exists, regardless of what
                        // the preview returned, because MoveToPrintJobs checks only for the file.
                        MoveToPrintJobs(CorrTransactionID, letterFile);
                    }
                }

                // The preview sets saved through its ref argument. A save marks the recipient as
                // modified, including when the reused stored copy was the one opened.
                if (saved)
                {
                    _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].IsModified = true;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return bRet;
        }

        /// <summary>
        /// Copies a finished letter into PRINTJOBS\&lt;TransactionID&gt; under a new name and
        /// records that copy as the recipient's preview. The name is made of the letter type, a 1
        /// or 0 for Word printing, a sequence derived from the number of files already in the
        /// folder, the contact ID and the original file name. For example, type 2 printed through
        /// Word gives the prefix 21. A missing source file is only logged and nothing is recorded.
        /// </summary>
        private void MoveToPrintJobs(long CorrTransactionID, string FileName)
        {
            try
            {
                if(!File.Exists(FileName))
                {
                    Util.LogMessage("File not exist: MoveToPrintJobs");
                    return;
                }
                var destPath = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PRINTJOBS),
                    _CorrTransHelper.CorrTransaction.TransactionID);
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                }
                var letterTypeFormat = string.Format("{0}{1}", _CorrTransHelper.CorrTransaction.LetterType,
                    _CorrTransHelper.CorrTransaction.LetterPrintUsingWord ? 1 : 0);
                var directory = new DirectoryInfo(destPath);
                // The sequence comes from the folder's current file count, so each copy added to
                // the folder gets a different number.
                var sequence = directory.GetFiles().GetLength(0).ToSequenceString();
                var file = new FileInfo(FileName);
                FileName = string.Concat(destPath, "\\", letterTypeFormat, "_", sequence, "_",
                    _CorrTransHelper.CorrTransaction.ContactID, "_", file.Name);
                file.CopyTo(FileName, true);
                // IsPreviewed and PreviewedFilePath are set only after the copy succeeds. A failed
                // copy throws before them, so the recipient stays unpreviewed.
                _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].PreviewedFilePath = FileName;
                _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].IsPreviewed = true;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Reloads the recipient's transaction with contact details only. This replaces the
        /// helper's current transaction, so later reads of CorrTransaction describe this recipient;
        /// the letter itself is not rebuilt.
        /// </summary>
        public string DownloadContactDetail(long CorrTransactionID)
        {
            string strFile = string.Empty;
            try
            {
                string transNumberTxt = _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].CorrTransactionIDTxt;

                SmartObject outTrans = _DataHelper.GetTransactionContactDetail(transNumberTxt);
                _CorrTransHelper.ParseCorrTransaction(outTrans);
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return strFile;
        }
        /// <summary>
        /// Reloads the full transaction for a recipient, rebuilds the letter and copies it into the
        /// print-jobs folder. It returns the rebuilt letter's path, not the print-jobs copy, or an
        /// empty string when parsing or rebuilding fails.
        /// </summary>
        public string DownloadFile(long CorrTransactionID)
        {
            string strFile = string.Empty;
            try
            {
                string exportcorrNo = _CorrTransHelper.ConfirmedRecipients[CorrTransactionID].CorrTransactionIDTxt;
                SmartObject outTrans = _DataHelper.GetTransactionDetail(exportcorrNo);
                if (_CorrTransHelper.ParseCorrTransaction(outTrans))
                {
                    strFile = GetContactLetter();
                    if (!string.IsNullOrEmpty(strFile))
                    {
                        MoveToPrintJobs(CorrTransactionID, strFile);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return strFile;
        }
        #endregion

        #region Emailing
        /// <summary>
        /// Builds an .eml message for the current transaction through SmartMailer and places it
        /// beside the previewed letter, returning true once the file is moved there. The previewed
        /// letter must exist, since both body builders and the output name read PreviewedFilePath.
        /// </summary>
        public bool CreateEML(long CorrTransactionID)
        {
            bool bRet = false;
            try
            {
                SmartMailer SMTPClient = new SmartMailer(SmartMailer.OLPluginType.SmartBinder);
                AddReceipients(ref SMTPClient);
                SMTPClient.Subject = _CorrTransHelper.Settings.EmailSubject;
                string barCodeFileName = GetContextBarCode();
                // With EmailAsHTML the letter itself becomes the body. Otherwise the body holds
                // only the signature, opt-out text and barcode, and the letter is attached as a
                // file.
                if (_CorrTransHelper.Settings.EmailAsHTML)
                {
                    InsertLetterAsHTMLBody(ref SMTPClient, barCodeFileName);
                }
                else
                {
                    InsertLetterAsAttachment(ref SMTPClient, barCodeFileName);
                }

                // Up to four fixed attachments from the settings are added after the body. Empty
                // slots are skipped, and the paths are not checked here.
                if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment1))
                {
                    SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment1);
                }
                if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment2))
                {
                    SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment2);
                }
                if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment3))
                {
                    SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment3);
                }
                if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment4))
                {
                    SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment4);
                }

                string canFile = SMTPClient.CreateEmlMessage();
                if (File.Exists(canFile))
                {
                    FileInfo fInfo = new FileInfo(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                    // The output name is the previewed letter's path with its extension swapped,
                    // so Letter.docx becomes Letter.eml. File.Move throws if that file already
                    // exists, which lands in the catch and returns false.
                    string emlOutFile = fInfo.FullName.Replace(fInfo.Extension, ".eml");

                    File.Move(canFile, emlOutFile);
                    bRet = true;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return bRet;
        }

        /// <summary>
        /// Adds From, To, CC and BCC in that order. To comes from the contact's destination. CC and
        /// BCC each join the settings list and the transaction list with a semicolon, so both lists
        /// are used and an address found in both appears once. Only the address is passed; this
        /// overload drops the display names parsed by getmailingList.
        /// </summary>
        private void AddReceipients(ref SmartMailer mailer)
        {
            try
            {
                mailer.AddRecipient(_CorrTransHelper.Settings.EmailFrom, SmartMailer.eRecipientType.FROM);

                // To Address
                IEnumerator enu = getmailingList(_CorrTransHelper.CorrTransaction.ContactDestination).Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    string added = enu.Current.ToString();
                    mailer.AddRecipient(added, SmartMailer.eRecipientType.TO);
                }

                // CC List
                enu = getmailingList(_CorrTransHelper.Settings.EmailCCList + ";" + _CorrTransHelper.CorrTransaction.EmailCCList).Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    string added = enu.Current.ToString();
                    mailer.AddRecipient(added, SmartMailer.eRecipientType.CC);
                }

                // BCC List
                enu = getmailingList(_CorrTransHelper.Settings.EmailBCCList + ";" + _CorrTransHelper.CorrTransaction.EmailBCCList).Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    string added = enu.Current.ToString();
                    mailer.AddRecipient(added, SmartMailer.eRecipientType.BCC);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Builds a closing block (signature, opt-out HTML and barcode) in a fresh document next to
        /// the letter. It appends that block to the end of the previewed letter file itself and
        /// uses the letter's HTML export as the mail body. The previewed file is therefore changed
        /// in place.
        /// </summary>
        private void InsertLetterAsHTMLBody(ref SmartMailer mailer, string BarCodeFileName)
        {
            try
            {
                Word word = new Word ();

                FileInfo fInfo = new FileInfo(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                // Eight characters from GetUniqueString plus the Word extension give a scratch
                // file name in the letter's folder.
                string tempBodyFile2 = Path.Combine(fInfo.DirectoryName, Util.GetUniqueString(8) + EnumInfo.eLetterFormat.MSWORD.GetExtension());

                word.SetSaveFormat = Word.eSaveFormat.DOCX;
                word.CreateNew(tempBodyFile2);
                
                // The profile signature may be a file path or plain text, and
                // AppendProfileSignature handles both. It runs right after CreateNew, while the
                // scratch document is still empty.
                if (_CorrTransHelper.Settings.EmailSignature)
                {
                    AppendProfileSignature(tempBodyFile2, mailer.GetProfileSignature());
                }

                #region Insert Opt out message
                string optOut = _CorrTransHelper.CorrTransaction.CNTLetterOptOut;
                if (!string.IsNullOrEmpty(optOut))
                {
                    word.InsertHtmlInDoc(tempBodyFile2, optOut, Word.eInsert_Position.END);
                }
                #endregion

                #region Insert Barcode
                if (File.Exists(BarCodeFileName))
                {
                    word.InsertImage(tempBodyFile2, BarCodeFileName, Word.eInsert_Position.END);
                }
                #endregion 
               
                string tempBodyFile="";

               
                // Appending and HTML export go through the same engine that printed the letter, as
                // chosen by LetterPrintUsingWord.
                if (_CorrTransHelper.CorrTransaction.LetterPrintUsingWord)
                {
                    _MSwordHelper.AppendDocument(tempBodyFile2, _CorrTransHelper.CorrTransaction.PreviewedFilePath);
                    tempBodyFile = _MSwordHelper.SaveAsHtml(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                }
                else
                {
                    word.AppendDocument(tempBodyFile2, _CorrTransHelper.CorrTransaction.PreviewedFilePath);
                    tempBodyFile = word.SaveAsHtml(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                }            
                mailer.BodyFormat = SmartMailer.eBodyFormat.FormatHTML;
                // The exported HTML is read as UTF-8. Files in the export's companion _files
                // folder are then added as linked resources, and ExportFileFolder points the
                // mailer at the export directory.
                mailer.Body = File.ReadAllText(tempBodyFile, Encoding.UTF8);

                FileInfo finfo = new FileInfo(tempBodyFile);
                mailer.ExportFileFolder = finfo.DirectoryName;
                AttachLinkedResources(ref mailer, tempBodyFile);
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        /// <summary>
        /// Builds the same closing block as the HTML variant, but here the block alone becomes the
        /// HTML body. The previewed letter, or a PDF made from it when EmailPDF is set, is sent as
        /// an attachment.
        /// </summary>
        private void InsertLetterAsAttachment(ref SmartMailer mailer, string BarCodeFileName)
        {
            try
            {
                FileInfo fi = new FileInfo(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                string tempBodyFile2 = Path.Combine(fi.DirectoryName, Util.GetUniqueString(8) + EnumInfo.eLetterFormat.MSWORD.GetExtension());
                Word word = new Word ();
                word.CreateNew(tempBodyFile2);
                
                if (_CorrTransHelper.Settings.EmailSignature)
                {
                    AppendProfileSignature(tempBodyFile2, mailer.GetProfileSignature());
                }

                #region Insert Opt out message
                string optOut = _CorrTransHelper.CorrTransaction.CNTLetterOptOut;
                if (!string.IsNullOrEmpty(optOut))
                {
                    word.InsertHtmlInDoc(tempBodyFile2, optOut, Word.eInsert_Position.END);
                }
                #endregion

                #region Insert Barcode
                if (File.Exists(BarCodeFileName))
                {
                    word.InsertImage(tempBodyFile2, BarCodeFileName, Word.eInsert_Position.END);
                }
                #endregion 
               
                string tempBodyFile = word.SaveAsHtml(tempBodyFile2);
                string bodyString = File.ReadAllText(tempBodyFile, Encoding.UTF8);
                mailer.BodyFormat = SmartMailer.eBodyFormat.FormatHTML;
                mailer.Body = bodyString;
                string attachmentFile = _CorrTransHelper.CorrTransaction.PreviewedFilePath;
                if (_CorrTransHelper.Settings.EmailPDF)
                {
                    // The PDF is produced by the same engine that printed the letter.
                    attachmentFile = GetPdfFile(_CorrTransHelper.CorrTransaction.PreviewedFilePath, _CorrTransHelper.CorrTransaction.LetterPrintUsingWord);
                }
                
                // SaveRemovingPrefix may change the path through its ref argument, so the
                // attachment added is whatever path it leaves behind.
                SmartUtil.SaveRemovingPrefix(ref attachmentFile);
                mailer.AddAttachment(attachmentFile);
                AttachLinkedResources(ref mailer, tempBodyFile);
                FileInfo finfo = new FileInfo(tempBodyFile);
                mailer.ExportFileFolder = finfo.DirectoryName;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// make a batch email file(.eml) for all the letters/messages.
        /// </summary>
        public bool StartBatchEmailing()
        {
            bool bRet = false;
            try
            {
                string SendFolder = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PRINTJOBS), _CorrTransHelper.TransactionID);
                SmartMailer SMTPClient = new SmartMailer(SmartMailer.OLPluginType.SmartBinder);

                // The files gathered in PRINTJOBS\<TransactionID> are batch-sent only when the
                // mailer reports no known default mail client. Otherwise nothing is sent and false
                // is returned.
                if (SMTPClient.DefaultMailClient == SmartMailer.eMailClient.Unknown)
                {
                    SMTPClient.ExportFileFolder = SendFolder;
                    SMTPClient.SendBatchEmail = true;
                    bRet = SMTPClient.SendMail();
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return bRet;
        }

        /// <summary>
        /// Sends the current transaction's previewed letter directly over SMTP and returns true
        /// once Send returns without throwing. Nothing is sent when the previewed file is missing.
        /// Recipients, body and attachments all come from the helper's current transaction and
        /// settings.
        /// </summary>
        public bool emailLetterUsingSMTP(long CorrTransactionID)
        {
            bool retVal = false;
            try
            {
                if (File.Exists(_CorrTransHelper.CorrTransaction.PreviewedFilePath))
                {
                    string SmtpServer = _CorrTransHelper.Settings.SMTPServer;
                    // SMTPPort is converted with Convert.ToInt32, so a non-numeric setting throws,
                    // is logged, and the method returns false.
                    int smtpport = Convert.ToInt32(_CorrTransHelper.Settings.SMTPPort);
                    string username = _CorrTransHelper.Settings.SMTPUserName;
                    string password = _CorrTransHelper.Settings.SMTPPassword;

                    // Missing credentials are only logged, naming which one is absent. The send is
                    // still attempted with whatever values are present.
                    if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                    {
                        string msg = string.Empty;
                        if (string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password))
                            msg = "SMTP Username and Password not found.";
                        else
                            msg = string.IsNullOrEmpty(username) ? "SMTP Username not found" : "SMTP Password not found";
                        Util.LogMessage(msg);
                    }

                    SMTPMail SMTPClient = new SMTPMail(SmtpServer, smtpport, username, password);
                    SMTPClient.EnableSSL = _CorrTransHelper.Settings.SMTPUseSSL;
                    SMTPClient.Subject = _CorrTransHelper.Settings.EmailSubject;
                    AddReceipients(ref SMTPClient);
                    SMTPClient.SetCustomHeader("x-em4-override", _CorrTransHelper.Settings.EmailSecure ? "Secure" : "NotSecure");
                    string barCodeFileName = GetContextBarCode();
                    if (_CorrTransHelper.Settings.EmailAsHTML)
                    {
                        InsertLetterAsHTMLBody(ref SMTPClient, barCodeFileName);
                    }
                    else
                    {
                        InsertLetterAsAttachment(ref SMTPClient, barCodeFileName);
                    }

                    if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment1))
                    {
                        SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment1);
                    }
                    if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment2))
                    {
                        SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment2);
                    }
                    if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment3))
                    {
                        SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment3);
                    }
                    if (!string.IsNullOrEmpty(_CorrTransHelper.Settings.EmailAttachment4))
                    {
                        SMTPClient.AddAttachment(_CorrTransHelper.Settings.EmailAttachment4);
                    }
                    SMTPClient.Send();
                    retVal = true;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            finally
            {
                // The finally block runs on every path, including a missing file or a failed send.
                // It clears the status message and ends the progress bar.
                Util.LogMessage(string.Empty);
                Util.ProgressBar.End();
            }

            return retVal;
        }
        /// <summary>
        /// Unlike the SmartMailer overload, each recipient keeps the display name parsed from its
        /// entry, and the From setting is parsed the same way.
        /// </summary>
        private void AddReceipients(ref SMTPMail mailclient)
        {
            try
            {
                string Address = string.Empty;
                string Name = string.Empty;

                SmartUtil.GetMailAddress(_CorrTransHelper.Settings.EmailFrom, ref Address, ref Name);
                Recipient rcp = new Recipient(Address, Name);
                mailclient.AddRecipient(rcp, SMTPMail.eRecipientType.FROM);

                // To Address
                Dictionary<string, string> containeremaillist = getmailingList(_CorrTransHelper.CorrTransaction.ContactDestination);
                IEnumerator enu = containeremaillist.Keys.GetEnumerator();

                while (enu.MoveNext())
                {
                    Address = enu.Current.ToString();
                    // The lookup returns the name stored for the first occurrence of that address
                    // in the list.
                    Recipient added = new Recipient(Address, containeremaillist[Address]);
                    mailclient.AddRecipient(added, SMTPMail.eRecipientType.TO);
                }

                // CC List
                containeremaillist = getmailingList(_CorrTransHelper.Settings.EmailCCList + ";" + _CorrTransHelper.CorrTransaction.EmailCCList);
                enu = containeremaillist.Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    Address = enu.Current.ToString();
                    Recipient added = new Recipient(Address, containeremaillist[Address]);
                    mailclient.AddRecipient(added, SMTPMail.eRecipientType.CC);
                }

                // BCC List
                containeremaillist = getmailingList(_CorrTransHelper.Settings.EmailBCCList + ";" + _CorrTransHelper.CorrTransaction.EmailBCCList);
                enu = containeremaillist.Keys.GetEnumerator();
                while (enu.MoveNext())
                {
                    Address = enu.Current.ToString();
                    Recipient added = new Recipient(Address, containeremaillist[Address]);
                    mailclient.AddRecipient(added, SMTPMail.eRecipientType.BCC);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Converts the previewed letter to MHTML first, then adds the signature, opt-out text and
        /// barcode to the end of that MHTML file, which becomes the body read as UTF-8.
        /// </summary>
        private void InsertLetterAsHTMLBody(ref SMTPMail mailclient, string BarCodeFileName)
        {
            try
            {
                Word word = new Word ();

                string tempBodyFile = word.SaveAsMHtml(_CorrTransHelper.CorrTransaction.PreviewedFilePath);

                if (_CorrTransHelper.Settings.EmailSignature)
                {
                    // A SmartMailer is created here only to read the mail client's profile
                    // signature.
                    SmartMailer SMTPClient = new SmartMailer(SmartMailer.OLPluginType.SmartBinder);
                    AppendProfileSignature(tempBodyFile, SMTPClient.GetProfileSignature());
                }

                if (!string.IsNullOrEmpty(_CorrTransHelper.CorrTransaction.CNTLetterOptOut))
                {
                    word.InsertMHtml(tempBodyFile, _CorrTransHelper.CorrTransaction.CNTLetterOptOut, Word.eInsert_Position.END);
                }

                #region Insert Barcode
                if (File.Exists(BarCodeFileName))
                {
                    word.InsertImage(tempBodyFile, BarCodeFileName, Word.eInsert_Position.END);
                }
                #endregion 

                mailclient.BodyFromFile = tempBodyFile;
                mailclient.BodyFormat = SMTPMail.eBodyFormat.HTML;
                mailclient.BodyEncoding = Encoding.UTF8;
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        /// <summary>
        /// The body is a fresh document holding the opt-out text and barcode, saved as MHTML. The
        /// letter, or its PDF when EmailPDF is set, is attached.
        /// </summary>
        private void InsertLetterAsAttachment(ref SMTPMail mailclient, string BarCodeFileName)
        {
            try
            {
                Word word = new Word ();

                FileInfo fi = new FileInfo(_CorrTransHelper.CorrTransaction.PreviewedFilePath);
                string tempBodyFile = Path.Combine(fi.DirectoryName, Util.GetUniqueString(8) + EnumInfo.eLetterFormat.MSWORD.GetExtension());

                word.CreateNew(tempBodyFile);

                if (!string.IsNullOrEmpty(_CorrTransHelper.CorrTransaction.CNTLetterOptOut))
                {
                    word.InsertHtmlInDoc(tempBodyFile, _CorrTransHelper.CorrTransaction.CNTLetterOptOut, Word.eInsert_Position.END);
                }

                #region Insert Barcode
                if (File.Exists(BarCodeFileName))
                {
                    word.InsertImage(tempBodyFile, BarCodeFileName, Word.eInsert_Position.END);
                }
                #endregion 

                string mimeBodyFile = word.SaveAsMHtml(tempBodyFile);
                
                mailclient.BodyFromFile = mimeBodyFile;
                mailclient.BodyFormat = SMTPMail.eBodyFormat.HTML;
                mailclient.BodyEncoding = Encoding.UTF8;

                string attachmentFile = _CorrTransHelper.CorrTransaction.PreviewedFilePath;
                if (_CorrTransHelper.Settings.EmailPDF)
                {
                    attachmentFile = GetPdfFile(_CorrTransHelper.CorrTransaction.PreviewedFilePath, _CorrTransHelper.CorrTransaction.LetterPrintUsingWord);
                }

                SmartUtil.SaveRemovingPrefix(ref attachmentFile);
                mailclient.AddAttachment(attachmentFile);
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        /// <summary>
        /// Returns the path of a barcode image for the contact's context. It returns an empty
        /// string when any of the three context IDs is zero, when no context code comes back, or
        /// when generation throws. Callers test the result with File.Exists, so an empty string
        /// simply means no barcode.
        /// </summary>
        private string GetContextBarCode()
        {
            string barCodeFileName = string.Empty;
            try
            {
                long contectRefOfficeId = _CorrTransHelper.CorrTransaction.ContactRefOfficeID;
                int contectRefTableId = _CorrTransHelper.CorrTransaction.ContactRefTableID;
                long contextRefId = _CorrTransHelper.CorrTransaction.ContactRefID;
                if (contectRefOfficeId != 0 && contectRefTableId != 0 && contextRefId != 0)
                {
                    string contextCode = SmartUtil.GetContextCode(contectRefOfficeId,
                                                                contectRefTableId,
                                                                contextRefId);
                    if (!string.IsNullOrEmpty(contextCode))
                    {
                        barCodeFileName = new BarCode().GetBarCodeFromCodeText(contextCode);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return barCodeFileName;
        }

        /// <summary>
        /// Packs the previewed letter into a zip under UPLOAD\&lt;TransactionID&gt; for server-side
        /// sending and returns the path from MakeZip. It returns an empty string when the letter is
        /// missing or any step fails.
        /// </summary>
        public string emailLetterUsingServer()
        {
            string zipFileName = string.Empty;
            try
            {
                string letterFile = _CorrTransHelper.CorrTransaction.PreviewedFilePath;
                if (File.Exists(letterFile))
                {
                    string zipFolder = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.UPLOAD),
                                                    _CorrTransHelper.TransactionID);
                    if (!Directory.Exists(zipFolder))
                    {
                        Directory.CreateDirectory(zipFolder);
                    }

                    // Path.Combine nests the archive as an eight-character unique folder holding
                    // doc.zip inside the transaction folder, so each call targets a new path. The
                    // delete matters only if a name repeats.
                    string zipFile = Path.Combine(zipFolder, Util.GetUniqueString(8), "doc.zip");
                    if (File.Exists(zipFile))
                    {
                        File.Delete(zipFile);
                    }

                    ZipHelper ziphelper = new ZipHelper();
                    ziphelper.ZipFileName = zipFile;

                    FileInfo fi = new FileInfo(letterFile);
                    // For Chinese or Japanese locales, the letter is first copied to a Letter_
                    // file with a unique suffix in the same folder, and that copy is used from
                    // here on. The previewed file is therefore not the one appended to below.
                    if (Util.IsChineseLocale() || Util.IsJapaneseLocale())
                    {
                        string docLetterFile = "Letter_" + Util.GetUniqueString(8) + EnumInfo.eLetterFormat.MSWORD.GetExtension();
                        docLetterFile = fi.DirectoryName + "\\" + docLetterFile;
                        SmartOfficeClientLib.IO.File.Copy(letterFile, docLetterFile, true);
                        letterFile = docLetterFile;
                    }

                    // With EmailPDF the zip holds only the PDF. Otherwise it holds an HTML version
                    // of the letter with the signature and barcode appended, the opt-out text, and
                    // the export's _files folder.
                    if (_CorrTransHelper.Settings.EmailPDF)
                    {
                        string pdfFile = GetPdfFile(letterFile, _CorrTransHelper.CorrTransaction.LetterPrintUsingWord);
                        
                        
                        SmartUtil.SaveRemovingPrefix(ref pdfFile);
                        
                        ziphelper.AddFile(pdfFile);
                    }
                    else
                    {
                        Word word = new Word ();
                        string tempBodyFile2 = Path.Combine(fi.DirectoryName, Util.GetUniqueString(8) + EnumInfo.eLetterFormat.MSWORD.GetExtension());
                        word.SetSaveFormat = Word.eSaveFormat.DOCX;
                        word.CreateNew(tempBodyFile2);
                        
                        if (_CorrTransHelper.Settings.EmailSignature)
                        {
                            SmartMailer SMTPClient = new SmartMailer(SmartMailer.OLPluginType.SmartBinder);
                            AppendProfileSignature(tempBodyFile2, SMTPClient.GetProfileSignature());
                        }

                        string barCodeFileName = GetContextBarCode();
                        if (File.Exists(barCodeFileName))
                        {
                            word.InsertImage(tempBodyFile2, barCodeFileName, Word.eInsert_Position.END);
                        }
                                                
                        string tempBodyFile=string.Empty;
                        if (_CorrTransHelper.CorrTransaction.LetterPrintUsingWord)
                        {
                            _MSwordHelper.AppendDocument(tempBodyFile2, letterFile);
                            tempBodyFile = _MSwordHelper.SaveAsHtml(letterFile);
                           
                        }
                        else
                        {
                            word.AppendDocument(tempBodyFile2, letterFile);
                            tempBodyFile = word.SaveAsHtml(letterFile);
                        }

                        // Here the opt-out text is inserted into the exported HTML file after
                        // conversion, whereas the other body builders insert it into the Word
                        // document before conversion.
                        string optOut = _CorrTransHelper.CorrTransaction.CNTLetterOptOut;
                        if (!string.IsNullOrEmpty(optOut))
                        {
                            word.InsertHtml(tempBodyFile, optOut, Word.eInsert_Position.END);
                        }
                      
                        ziphelper.AddFile(tempBodyFile);

                        // The companion folder name is derived by replacing .html with _files, so
                        // C:\t\abc.html gives C:\t\abc_files. It is added only if the export
                        // created it.
                        string linkedFolder = tempBodyFile.Replace(".html", "_files");
                        
                        if (Directory.Exists(linkedFolder))
                        {
                            ziphelper.AddFolder(linkedFolder);
                        }
                    }

                    zipFileName = ziphelper.MakeZip();
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return zipFileName;
        }

        /// <summary>
        /// Parses a semicolon-separated list into address-to-display-name pairs. Empty segments are
        /// dropped, entries whose parsed address is empty are skipped, and a repeated address keeps
        /// the name from its first occurrence. For example, "x;;y;x" gives three segments, and if x
        /// and y parse to addresses the result has two keys. Null or empty input gives an empty
        /// dictionary, never null.
        /// </summary>
        private Dictionary<string, string> getmailingList(string emailaddresses)
        {
            Dictionary<string, string> retval = new Dictionary<string, string>();
            try
            {

                if (!string.IsNullOrEmpty(emailaddresses))
                {
                    string[] addr = emailaddresses.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries); 

                    foreach (string fulladdr in addr)
                    {
                        string Address = "";
                        string Name = "";
                        SmartUtil.GetMailAddress(fulladdr, ref Address, ref Name);
                        if (!string.IsNullOrEmpty(Address))
                        {
                            if (!retval.ContainsKey(Address))
                            {
                                retval.Add(Address, Name);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return retval;
        }
        /// <summary>
        /// Appends the mail client's signature to a document. The signature is first tested as a
        /// file path: .htm and .html content is inserted as HTML, .txt content as text, and other
        /// extensions are ignored. A non-empty string that is not an existing file is inserted as
        /// literal text.
        /// </summary>
        private void AppendProfileSignature(string docFileName, string signature)
        {
            try
            {
                Word word = new Word ();
                if (File.Exists(signature))
                {
                    FileInfo orgSigFile = new FileInfo(signature);
                    string signatureFile = string.Empty;
                    if (orgSigFile.Extension.Equals(".htm", StringComparison.OrdinalIgnoreCase) ||
                        orgSigFile.Extension.Equals(".html", StringComparison.OrdinalIgnoreCase))
                    {
                        signatureFile = GetSignature(signature, EnumInfo.FileExtension.HTML);
                        word.InsertHtmlInDoc(docFileName, signatureFile, Word.eInsert_Position.END);
                    }
                    else if (orgSigFile.Extension.Equals(".rtf", StringComparison.OrdinalIgnoreCase))
                    {
                        // The RTF branch does not append. GetSignature returns the cached RTF
                        // path, and SaveAs writes its DOCX conversion over docFileName, replacing
                        // whatever the document held.
                        signatureFile = GetSignature(signature, EnumInfo.FileExtension.RTF);
                        word.SetSaveFormat = Word.eSaveFormat.DOCX;
                        word.SaveAs(signatureFile, docFileName);
                    }
                    else if (orgSigFile.Extension.Equals(".txt", StringComparison.OrdinalIgnoreCase))
                    {
                        signatureFile = GetSignature(signature, EnumInfo.FileExtension.TXT);
                        word.InsertText(docFileName, signatureFile, Word.eInsert_Position.END);
                    }
                }
                //The profile signature is text, not a file.
                else if (!string.IsNullOrEmpty(signature))
                {
                    Util.LogMessage("Using text signature from mail client...");
                    word.InsertText(docFileName, signature, Word.eInsert_Position.END);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }

        /// <summary>
        /// Returns signature content for HTML and TXT, but the cached file path for RTF, because
        /// the RTF branch of AppendProfileSignature converts a file rather than inserting text. A
        /// cached master copy is used when IsLocalSignatureAvailable accepts it; otherwise the
        /// original is copied to the master location first. It returns an empty string when neither
        /// succeeds or reading throws.
        /// </summary>
        private string GetSignature(string OriginalSignatureFile, EnumInfo.FileExtension fileExt)
        {
            string signature = string.Empty;
            try
            {
                string MasterSigFile = SmartUtil.GetMasterSignatureFile(fileExt);
                if (SmartUtil.IsLocalSignatureAvailable(OriginalSignatureFile, fileExt))
                {
                    if (fileExt == EnumInfo.FileExtension.RTF)
                    {
                        Util.LogMessage("Using RTF Signature from Mail Client...");
                        signature = MasterSigFile;
                    }
                    else
                    {
                        signature = File.ReadAllText(MasterSigFile,Encoding.Default);
                    }
                }
                else if (CreateMasterSignatureFile(OriginalSignatureFile, fileExt))
                {
                    if (fileExt == EnumInfo.FileExtension.RTF)
                    {
                        Util.LogMessage("Using RTF Signature from Mail Client...");
                        signature = MasterSigFile;
                    }
                    else
                    {
                        signature = File.ReadAllText(MasterSigFile, Encoding.Default);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return signature;
        }

        /// <summary>
        /// Replaces the master signature file for the given extension with a fresh copy of the
        /// original. Only .htm, .html and .rtf originals are copied. It returns false only when an
        /// exception was caught.
        /// </summary>
        private bool CreateMasterSignatureFile(string OriginalSignatureFile, EnumInfo.FileExtension fileExt)
        {
            bool bRet = true;
            try
            {
                string MasterSigFile = SmartUtil.GetMasterSignatureFile(fileExt);
                if (File.Exists(MasterSigFile))
                {
                    File.Delete(MasterSigFile);
                }

                FileInfo orgSigFile = new FileInfo(OriginalSignatureFile);
                if (orgSigFile.Extension.Equals(".htm", StringComparison.OrdinalIgnoreCase) ||
                    orgSigFile.Extension.Equals(".html", StringComparison.OrdinalIgnoreCase))
                {
                    orgSigFile.CopyTo(MasterSigFile, true);
                }
                if (orgSigFile.Extension.Equals(".rtf", StringComparison.OrdinalIgnoreCase))
                {
                    orgSigFile.CopyTo(MasterSigFile, true);
                }


            }
            catch (Exception exp)
            {
                Util.LogException(exp);
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Attaches every file of the HTML export's _files folder as an ordinary attachment and
        /// removes the folder prefix from the body. References such as abc_files/image001.png
        /// become image001.png and so match the attachment names. Both slash styles are stripped,
        /// and mailer.Body must already be set.
        /// </summary>
        private void AttachEmbeddedObjects(ref SmartMailer mailer, string htmlfilename)
        {
            try
            {
                string folderName = new FileInfo(htmlfilename).FullName.Replace(".html", "_files");
                if (Directory.Exists(folderName))
                {
                    DirectoryInfo dir = new DirectoryInfo(folderName);
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        mailer.AddAttachment(file.FullName);
                    }
                    string repltxtDir = dir.Name + "\\";
                    string repltxtDir2 = dir.Name + "/";
                    string html = mailer.Body.Replace(repltxtDir, "");
                    html = html.Replace(repltxtDir2, "");
                    mailer.Body = html;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        /// <summary>
        /// Registers each file of the export's _files folder as a linked resource and leaves the
        /// body's references unchanged. Nothing happens when the folder is absent.
        /// </summary>
        private void AttachLinkedResources(ref SmartMailer mailer, string htmlfilename)
        {
            try
            {
                string folderName = new FileInfo(htmlfilename).FullName.Replace(".html", "_files");
                if (Directory.Exists(folderName))
                {
                    DirectoryInfo dir = new DirectoryInfo(folderName);
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        mailer.AddLinkedResource(file.FullName);
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
        }
        /// <summary>
        /// Converts the document to PDF with the chosen engine and returns the new path only if
        /// that file exists, or an empty string otherwise.
        /// </summary>
        private string GetPdfFile(string docFile, bool UseWordApi = false)
        {
            string pdfFile = string.Empty;
            try
            {
                string createdFileName = string.Empty;
                if (UseWordApi)
                {
                  createdFileName  = _MSwordHelper.SaveAsPdf(docFile);
                }
                else
                {
                    Word word = new Word ();
                    createdFileName = word.SaveAsPdf(docFile);                    
                }
                if (File.Exists(createdFileName))
                {
                    pdfFile = createdFileName;
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return pdfFile;
        }
        #endregion

        #region Label Printing
        /// <summary>
        /// Rebuilds the current transaction's document as a single label whatever its LetterType,
        /// and fills it from the transaction's own code and value lists. The values go in as row 0
        /// of a Hashtable, the per-row form that ExpandLabelMergeCodes also uses with one row per
        /// recipient. Because of the inner try, a merge failure is logged but the unmerged file
        /// path is still returned.
        /// </summary>
        public string GetContactLabel()
        {
            string LabelFile = string.Empty;
            try
            {
                CORRTRANSACTION objCorr = _CorrTransHelper.CorrTransaction;
                if (!string.IsNullOrEmpty(objCorr.LetterDoc))
                {
                    EnumInfo.eLetterType _letterType = EnumInfo.eLetterType.LABEL;
                    EnumInfo.eLetterFormat _letterformat = (EnumInfo.eLetterFormat)objCorr.LetterFormat;

                    string docxFile = SmartUtil.GetFileFromBytes(Util.Base64ToString(objCorr.LetterDoc), objCorr.LetterTitle,
                                                                                     objCorr.LetterCompressed, 
                                                                                     _letterType,
                                                                                     _letterformat);
                    if (File.Exists(docxFile))
                    {
                        Hashtable Merge_Values = new Hashtable();

                        string code = objCorr.ContactCodes + "," + objCorr.LetterUserCodes;
                        string[] Merge_Codes = GetFilteredMergeData(code);

                        string values = objCorr.ContactVals + "," + objCorr.LetterUserValues;
                        string[] mVal = GetFilteredMergeData(values);

                        Merge_Values[0] = mVal;

                        try
                        {
                            new Word().MailMerge(docxFile, Merge_Codes, Merge_Values, true);
                        }
                        catch (Exception exp)
                        {
                            Util.LogException(exp);
                        }

                        LabelFile = docxFile;
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return LabelFile;
        }

        /// <summary>
        /// Builds one label document for all confirmed recipients in
        /// PRINTJOBS\&lt;TransactionID&gt; and returns its path. If a file with that name already
        /// exists it is returned as is, so the sheet is built once per transaction and title. The
        /// template comes from the transaction of the first key in ConfirmedRecipients, which also
        /// becomes the helper's current transaction.
        /// </summary>
        public string GetAllLabels()
        {
            string labelFile = string.Empty;
            try
            {
                string printFolder = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PRINTJOBS), _CorrTransHelper.TransactionID);
                if (!Directory.Exists(printFolder))
                {
                    Directory.CreateDirectory(printFolder);
                }

                long index = _CorrTransHelper.ConfirmedRecipients.Keys.ElementAt(0);
                string LetterTitle = _CorrTransHelper.ConfirmedRecipients[index].LetterTitle;
                string temp = Path.Combine(printFolder, "Label_Print_" + LetterTitle + EnumInfo.eLetterFormat.MSWORD.GetExtension());

                // Windows paths are limited to 260 characters. When the planned name plus 25
                // characters of headroom reaches that limit, the title is cut to its first 20
                // characters, and the name is then rebuilt from the cleaned title.
                if ((temp.Length + 25) >= 260)
                {
                    Util.LogMessage(temp);
                    LetterTitle = LetterTitle.Substring(0, 20).Trim();
                }

                Util.MakeValidFileName(ref LetterTitle);

                labelFile = Path.Combine(printFolder, "Label_Print_" + LetterTitle + EnumInfo.eLetterFormat.MSWORD.GetExtension());
                if (!File.Exists(labelFile))
                {
                    string exportcorrNo = _CorrTransHelper.ConfirmedRecipients[index].CorrTransactionIDTxt;

                    SmartObject outTrans = _DataHelper.GetTransactionDetail(exportcorrNo);
                    if (_CorrTransHelper.ParseCorrTransaction(outTrans))
                    {
                        if (!string.IsNullOrEmpty(_CorrTransHelper.CorrTransaction.LetterDoc))
                        {
                            EnumInfo.eLetterType _letterType = EnumInfo.eLetterType.LABEL;
                            EnumInfo.eLetterFormat _letterformat = (EnumInfo.eLetterFormat)_CorrTransHelper.CorrTransaction.LetterFormat;

                            string contactlabelFile = SmartUtil.GetFileFromBytes(Util.Base64ToString(_CorrTransHelper.CorrTransaction.LetterDoc),
                                                                                 _CorrTransHelper.CorrTransaction.LetterTitle,
                                                                                  _CorrTransHelper.CorrTransaction.LetterCompressed, 
                                                                                  _letterType,
                                                                                  _letterformat);

                            if (File.Exists(contactlabelFile))
                            {
                                // The labels-per-page count comes from the server. When it reports
                                // 0, the count is read from the locally cached master label
                                // document, and if that is also 0 a single page is built.
                                int Labels_PerPage = _DataHelper.GetNoOfLabelsPerPage(_CorrTransHelper.CorrTransaction.LetterIDTxt);

                                Word word = new Word();

                                if (Labels_PerPage == 0)
                                {
                                    Util.LogMessage("Searching number of labels in the local document.");
                                    string masterLabeldocx = SmartUtil.GetMasterFile(_CorrTransHelper.CorrTransaction.LetterIDTxt, EnumInfo.eDirectoryType.MASTER_LETTER, false);
                                    Labels_PerPage = word.GetLabelCount(masterLabeldocx);
                                }
                                if (Labels_PerPage == 0)
                                {
                                    Util.LogMessage("Number of labels count is 0.");
                                }

                                // Pages are recipients divided by labels per page plus one, using
                                // integer division. For example, 25 recipients at 10 per page
                                // gives 2 + 1 = 3 copies of the template.
                                int pages = Labels_PerPage == 0 ? 1 : (_CorrTransHelper.ConfirmedRecipients.Count / Labels_PerPage) + 1;

                                for (int i = 1; i <= pages; i++)
                                {
                                    // The first copy creates the output file, and each later one
                                    // appends the template to it. ExpandLabelMergeCodes then fills
                                    // all the labels in one merge.
                                    if (!File.Exists(labelFile))
                                    {
                                        SmartOfficeClientLib.IO.File.Copy(contactlabelFile, labelFile, true);
                                    }
                                    else
                                    {
                                        word.AppendDocument(contactlabelFile, labelFile);
                                    }
                                }
                                ExpandLabelMergeCodes(ref labelFile);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return labelFile;
        }
        #endregion

        #region Previews
        /// <summary>
        /// Combines the letters of all confirmed recipients, in sequence order, into one read-only
        /// preview file per letter type and title under PREVIEWALL\&lt;TransactionID&gt;, keeping
        /// envelopes (type 3) apart. The out paths are set only for files that exist when the loop
        /// ends without a stop request. The method returns true unless an exception escapes,
        /// including when stopped early.
        /// </summary>
        public bool GetAllLetters(ref string lettersFilePath, ref string envelopeFilePath)
        {
            bool bRet = false;

            try
            {
                string previewFolder = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PREVIEWALL), _CorrTransHelper.TransactionID);
                if (!Directory.Exists(previewFolder))
                {
                    Directory.CreateDirectory(previewFolder);
                }

                DirectoryInfo directory = new DirectoryInfo(previewFolder);
                // The sequence part is computed once from the folder's current file count. Every
                // recipient in this run shares it, so letters with the same type and title land in
                // the same file, while a later run gets a new number.
                string Name = directory.GetFiles().GetLength(0).ToSequenceString();
                int letterType = 0;
                string title = string.Empty;
                string ExportFilePath = string.Empty;
                string lettersFile = string.Empty;
                string envelopeFile = string.Empty;

                Word word = new Word ();

                foreach (long id in _CorrTransHelper.SortRecipientsBySequence(_CorrTransHelper.ConfirmedRecipients).Keys)
                {
                    // StopPreviewAll is checked before each recipient. Stopping keeps what was
                    // combined so far but skips the watermark and leaves the out paths unset.
                    if (SIHelper.Instance.StopPreviewAll)
                    {
                        break;
                    }

                    string createdLetter = string.Empty;
                    // An already previewed recipient reuses its stored file, but its contact
                    // details are still reloaded so that CorrTransaction's type, title and format
                    // below describe this recipient. Otherwise DownloadFile rebuilds and stores
                    // the letter.
                    if (_CorrTransHelper.ConfirmedRecipients[id].IsPreviewed)
                    {
                        DownloadContactDetail(id);
                        createdLetter = _CorrTransHelper.ConfirmedRecipients[id].PreviewedFilePath;
                    }
                    else
                    {
                        createdLetter = DownloadFile(id);
                    }

                    if (File.Exists(createdLetter))
                    {
                        letterType = _CorrTransHelper.CorrTransaction.LetterType;
                        title = _CorrTransHelper.CorrTransaction.LetterTitle;
                        string extension = ((EnumInfo.eLetterFormat)_CorrTransHelper.CorrTransaction.LetterFormat).GetExtension();
                        string filename = string.Concat(letterType, "_", Name, "_", title, extension);
                        // Applies the same 260-character guard as GetAllLabels, here checked on
                        // the folder path plus the file name.
                        if ((previewFolder.Length + filename.Length + 25) >= 260)
                        {
                            title = title.Substring(0, 20).Trim();
                        }
                        Util.MakeValidFileName(ref title);
                        ExportFilePath = Path.Combine(previewFolder, string.Concat(letterType, "_", Name, "_", title, extension));
                        // Only the latest path of each kind is kept. With several titles in one
                        // run, the out parameters name the last file written for letters and for
                        // envelopes.
                        if (letterType == 3)
                        {
                            envelopeFile = ExportFilePath;
                        }
                        else
                        {
                            lettersFile = ExportFilePath;
                        }
                        // The first letter for a name is copied without overwrite, and later
                        // letters are appended to that file.
                        if (!File.Exists(ExportFilePath))
                        {
                            SmartOfficeClientLib.IO.File.Copy(createdLetter, ExportFilePath, false);
                        }
                        else
                        {
                            word.AppendDocument(createdLetter, ExportFilePath);
                        }
                    }
                }
                    // The read-only watermark is added once, after all letters have been combined.
                    if (File.Exists(lettersFile) && !SIHelper.Instance.StopPreviewAll)
                    {
                        word.InsertWatermarkText(lettersFile, Globals.WATERMARK_TEXT_READONLY);
                        lettersFilePath = lettersFile;
                    }
                    if (File.Exists(envelopeFile) && !SIHelper.Instance.StopPreviewAll)
                    {
                        word.InsertWatermarkText(envelopeFile, Globals.WATERMARK_TEXT_READONLY);
                        envelopeFilePath = envelopeFile;
                    }
                bRet = true;

            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }

            return bRet;
        }
        /// <summary>
        /// Fills a multi-label document in one merge. Codes come from the current transaction, and
        /// each confirmed recipient, in sequence order, contributes one value row keyed 0, 1, 2 and
        /// so on in the Hashtable. It returns true only if MailMerge returned without throwing.
        /// </summary>
        private bool ExpandLabelMergeCodes(ref string FileName)
        {
            bool bRet = false;
            try
            {
                Hashtable mergedata = new Hashtable();

                string code = _CorrTransHelper.CorrTransaction.ContactCodes + "," + _CorrTransHelper.CorrTransaction.LetterUserCodes;
                string[] mergecodes = GetFilteredMergeData(code);

                Dictionary<long, CORRTRANSACTION_PRIMARY> rcpts = _CorrTransHelper.SortRecipientsBySequence(_CorrTransHelper.ConfirmedRecipients);

                for (int i = 0, j = 0; i < rcpts.Count; i++)
                {
                    long id = rcpts.Keys.ElementAt(i);
                    // Values come from the stored ConfirmedRecipients entries, so building the
                    // rows makes no server call.
                    string values = _CorrTransHelper.ConfirmedRecipients[id].ContactVals + "," + _CorrTransHelper.ConfirmedRecipients[id].LetterUserValues;
                    string[] mergevalues = GetFilteredMergeData(values);
                    mergedata[j++] = mergevalues;
                }

                try
                {
                    new Word().MailMerge(FileName, mergecodes, mergedata, true);
                    bRet = true;
                }
                catch (Exception exp)
                {
                    Util.LogException(exp);
                }
            }
            catch (Exception exp)
            {
                Util.LogException(exp);
            }
            return bRet;
        }
        #endregion
    }

}
