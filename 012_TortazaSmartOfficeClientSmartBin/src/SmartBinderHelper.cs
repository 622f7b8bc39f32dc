/*
 * Connects a Word add-in to a letter service and runs its commands against the active Word
 * document: opening, inserting, saving, uploading and filling in letters. The constructor connects
 * to the service and subscribes to its merge-code selection event. Each document is linked to its
 * LetterInfo through a custom document property that holds a generated key into the shared
 * DocumentMap, so GetDocProperty, UpdateDocumentMap and GetLetterInfo must all use the same
 * property. Saving copies the document into a fresh temp folder, packs its metadata and merge
 * codes into a SmartObject, uploads it, and then writes the values the service returns back into
 * the LetterInfo. Merge-code expansion collects field codes from every story, fetches their
 * values, and types each value or a table over its field. Most methods catch and log every
 * exception and return a failure value rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Tortaza.SmartOffice.Client.SmartBinder;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using SBU = Tortaza.SmartOffice.Client.SmartBinder.Util;
using WF = System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// One instance wraps one Word Application and one service connection; the document session is
    /// assigned later through SetDocumentSession.
    /// </summary>
    internal class SmartBinderHelper
    {
        #region Private Members

        /// <summary>
        /// Service connection created in the constructor; if the constructor's try block fails
        /// before this is assigned, it stays null and every method that calls through it fails.
        /// </summary>
        SmartBinderConnect _SmartBinder = null;
        /// <summary>
        /// The Word Application every command works on; ActiveWindow, ActiveDocument and Selection
        /// are all read from it at the time of each call.
        /// </summary>
        Application _ApplicationObject = null;
        /// <summary>
        /// Per-document value store supplied from outside; SaveLetter, SaveLetterForPrintNEmail and
        /// ExpandMergeCode read and write through it, so it must be set before they run.
        /// </summary>
        DocumentSession _docSession = null;
        /// <summary>
        /// Word's version string converted to a number; it is compared with Constants.WORD2007 to
        /// choose between an XML transfer and a clipboard copy.
        /// </summary>
        private double _WordVersion = 0;

        #endregion

        #region Properties

        /// <summary>
        /// Plain read/write access to the shared document session, despite the setter-style name.
        /// </summary>
        public DocumentSession SetDocumentSession
        {
            set { _docSession = value; }
            get { return _docSession; }
        }

        /// <summary>
        /// Read straight from the service connection, so it throws if the constructor failed to
        /// create that connection.
        /// </summary>
        public string SOVersion
        {
            get { return _SmartBinder.SOVersion; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The Application is passed by ref, but only the reference is stored. Any failure while
        /// reading the version or connecting is only logged, which leaves the later fields unset.
        /// </summary>
        public SmartBinderHelper(ref Application appobject)
        {
            try
            {
                _ApplicationObject = appobject;
                _WordVersion = Util.ToDouble(_ApplicationObject.Version);
                _SmartBinder = new SmartBinderConnect(ResourceHelper.APP_NAME);
                // Merge codes picked in the service's browser arrive through this event and are
                // inserted at the cursor by MergeCode_OnSelect_Event.
                _SmartBinder.OnSelectMergeCode += new SmartBinderConnect.MergeCodeHandler(MergeCode_OnSelect_Event);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }

        }

        #endregion

        #region SmartBinder - Word Methods
        /// <summary>
        /// Rebuilds the top-level window title the way Word shows it, as the window caption plus "
        /// - " plus the application caption (for example "Doc1 - Word"), and passes the window
        /// found by that title to Util.SetFocus.
        /// </summary>
        public void SetFocus(ref Document thisdoc)
        {
            string winCaption = thisdoc.ActiveWindow.Caption + " - " + _ApplicationObject.Caption;
            Util.SetFocus(Util.FindWordWindow(winCaption));
        }

        /// <summary>
        /// The flag is passed straight to UserLoggedIn. The commands in this class pass true, and
        /// SaveBeforeClose passes false.
        /// </summary>
        public bool IsSessionValid(bool bValue)
        {
            return _SmartBinder.UserLoggedIn(bValue);
        }

        public bool IsServerActive()
        {
            return _SmartBinder.IsServerActive();
        }

        /// <summary>
        /// Adds a MERGEFIELD for the selected code over the current selection range of the active
        /// document; when no document is open the ActiveDocument access throws and the error is
        /// only logged.
        /// </summary>
        public void MergeCode_OnSelect_Event(
            object sender, SmartBinderEventArgs e)
        {
            try
            {
                Range range = _ApplicationObject.Selection.Range;
                // The returned field is not used further; adding it to MailMerge.Fields is what
                // places the field in the document.
                MailMergeField field = _ApplicationObject.ActiveDocument.MailMerge.Fields.Add(range, e.SelectedMergeCode);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        public void Unload()
        {
            _SmartBinder.CloseMergeCodeBrowser();
        }

        public void BrowseMergeCodes()
        {
            _SmartBinder.OpenMergeCodeBrowser();
        }

        /// <summary>
        /// Needs a valid session, closes the merge-code browser, and asks before touching a
        /// document that has content. It then inserts an empty temp document over the active
        /// document's body, which clears the body, and sets the page to landscape.
        /// </summary>
        public bool CreateNewReportFromScratch()
        {
			bool bRet = false;
            try
            {
                if (!IsSessionValid(true))
                    return bRet;
                _SmartBinder.CloseMergeCodeBrowser();

                // Passing null makes IsBlankDocument check the document in the active window.
                if (!IsBlankDocument(null))
                {
                    WF.DialogResult dr = WMessageBox.Show(ResourceHelper.MSG_BEFORE_INSERT_DOC,
                       System.Windows.Forms.MessageBoxButtons.YesNo,
                      System.Windows.Forms.MessageBoxIcon.Question);

                    // Answering No stops here with false, and the document is left unchanged.
                    if (dr == WF.DialogResult.No) return bRet; 
                }

                // Creates an empty file such as <temp>\Letter<key>\doc.docx in a new folder; this
                // file is the source of the empty content.
                string templatef = GetTempFileName(true, string.Empty);
                // modeinsert is true, so GetDocument copies the file's content into the current
                // document rather than opening a new window; null comes back only if GetDocument
                // threw.
                Document doc = GetDocument(templatef, true, true);
                if (doc == null)
                    return bRet;

                //Setting Orientataion
                doc.PageSetup.Orientation = WdOrientation.wdOrientLandscape;
                // The document is activated first and then its top-level window is brought to the
                // front by title.
                doc.Activate();
                SetFocus(ref doc);
                bRet = true;
            }
			catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
			return bRet;
        }
		

        /// <summary>
        /// Follows the same session check and overwrite prompt as CreateNewReportFromScratch, but
        /// the content comes from a .docx file the user picks. GetDocument is called in insert
        /// mode, so the file's body replaces the active document's body and no second window opens.
        /// </summary>
        public bool CreateNewReportFromLocal()
        {
            bool bRet = false;
            try
            {
                if (!IsSessionValid(true))
                    return bRet;
                _SmartBinder.CloseMergeCodeBrowser();

                if (!IsBlankDocument(null))
                {
                    WF.DialogResult dr = WMessageBox.Show(ResourceHelper.MSG_BEFORE_INSERT_DOC,
                       System.Windows.Forms.MessageBoxButtons.YesNo,
                      System.Windows.Forms.MessageBoxIcon.Question);

                    if (dr == WF.DialogResult.No) return bRet;
                }

                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Document (*.docx)|*.docx|All Files (*.*)|*.*";
                openFileDialog.Multiselect = false;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Title = ResourceHelper.TXT_OPEN_LOCAL_REPORT_TITLE;
                // Cancelling the dialog leaves bRet false without changing the document.
                if (openFileDialog.ShowDialog() == WF.DialogResult.OK)
                {
                    Document odoc1 = _ApplicationObject.ActiveWindow.Document;
                    // Both flags are true, so the insert path inside GetDocument is taken and the
                    // returned document is the one that was already active.
                    Document ndoc = GetDocument(openFileDialog.FileName, true, true);
                    if (ndoc == null)
                        return bRet;

                    //Setting Orientataion
                    ndoc.PageSetup.Orientation = WdOrientation.wdOrientLandscape;
                    ndoc.Activate();
                    SetFocus(ref ndoc);
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return bRet;
        }

        /// <summary>
        /// With modeinsert true, the downloaded letter's content is inserted into the active
        /// document, after a prompt if that document has content. With modeinsert false, the letter
        /// opens as its own document and is linked to a LetterInfo in the DocumentMap. Returns the
        /// downloaded object, or null on early exits and exceptions.
        /// </summary>
        public SmartObject SearchFormLetter(bool modeinsert, bool isReportLetter = false)
        {
            SmartObject SOResult = null;
            try
            {
                if (!IsSessionValid(true))
                    return SOResult;
                _SmartBinder.CloseMergeCodeBrowser();

                if (modeinsert)
                {
                    if (!IsBlankDocument(null))
                    {
                        WF.DialogResult dr = WMessageBox.Show(ResourceHelper.MSG_BEFORE_INSERT_DOC,
                           System.Windows.Forms.MessageBoxButtons.YesNo,
                          System.Windows.Forms.MessageBoxIcon.Question);

                        if (dr == WF.DialogResult.No) return SOResult;
                    }
                }

                // The second argument is always true here; isReportLetter is passed through to the
                // service unchanged.
                SmartObject downloaded = _SmartBinder.DownloadLetter(modeinsert, true, isReportLetter);
                if (!SmartObject.IsNull(downloaded))
                {
                    string downloadedFilePath = downloaded.GetAttrValue(Constants.ATTR_FILEPATH);
                    // In open mode openNewDoc is true, so GetDocument keeps the current document
                    // open and opens the download beside it. In insert mode the flag is ignored.
                    bool openNewDoc = modeinsert ? false : true;
                    Document thisdocument = GetDocument(downloadedFilePath, openNewDoc, modeinsert);
                    if (thisdocument == null)
                        return SOResult;

                    thisdocument.Activate();
                    // Only a newly opened document that has a path on disk is saved; an inserted
                    // letter is left unsaved in the user's document.
                    if (!string.IsNullOrEmpty(thisdocument.Path) && !modeinsert)
                        thisdocument.Save();

                    if (!modeinsert)
                    {
                        // If the document already carries a key that maps to a LetterInfo, that
                        // entry is reused. Otherwise a new one is built from the downloaded
                        // object, with the type set to report letters or letter-from-local and the
                        // last upload time set from the file's timestamp.
                        LetterInfo letterInfo = GetLetterInfo(ref thisdocument);
                        if (letterInfo == null)
                        {
                            FileInfo fInfo = new FileInfo(thisdocument.FullName);
                            letterInfo = new LetterInfo();
                            letterInfo.Type = isReportLetter ? Convert.ToString((int)ReportLetterType.Report_letters) : Convert.ToString((int)LetterType.LETTERFROMLOCAL);
                            letterInfo.LetterID = downloaded.Id;
                            letterInfo.LastUploadTime = fInfo.LastWriteTime;
                            // The read-only flag is taken from the service's do-not-update
                            // attribute of the download.
                            letterInfo.ReadOnly = downloaded.GetAttrValue(Constants.ATTR_DONOT_UPDATE);
                        }
                        UpdateDocumentMap(ref thisdocument, letterInfo);
                    }

                    SetFocus(ref thisdocument);
                    _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_OPENED;
                }
                // Reached when no exception occurred, even if the download came back empty, so
                // callers receive whatever DownloadLetter returned.
                SOResult = downloaded;
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                SOResult = null;
            }
            return SOResult;
        }

        /// <summary>
        /// When the user is logged in, this delegates to SaveLetter and returns its result.
        /// Otherwise it saves the active document as .docx into a Letters folder under the user's
        /// Personal folder, tells the user where it went, opens that folder in Explorer, and
        /// returns Success.
        /// </summary>
        public SBU.SmartBinderResult SaveBeforeClose(bool SaveAsNew)
        {
            //return 0 - Success; 1 - Fail
            SBU.SmartBinderResult bRet = SBU.SmartBinderResult.Fail;
            try
            {
                if (_SmartBinder.UserLoggedIn(false))
                {
                    bRet = SaveLetter(SaveAsNew);
                }
                else
                {
                    Document focusDoc = _ApplicationObject.ActiveWindow.Document;

                    // The folder is created on first use; DirectoryInfo.Create does nothing when
                    // the folder already exists.
                    String sPathName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SmartOffice\Letters";
                    DirectoryInfo di = new DirectoryInfo(sPathName);
                    if (!di.Exists)
                        di.Create();

                    string fName = string.Empty;
                    // An empty Path means the document has never been saved, so it gets a
                    // generated name such as Letter_<8 chars>.docx; a saved document keeps its
                    // current file name.
                    if(string.IsNullOrEmpty(focusDoc.Path))
                        fName = @"Letter_" + Util.GetUniqueString(8) + ".docx";
                    else fName = focusDoc.Name;

                    string newFile = sPathName + @"\" + fName;
                    object filename = newFile;
                    object dfault = Type.Missing;
                    object format = WdSaveFormat.wdFormatXMLDocument;
                    object locked = false;
                    object embedtrue = true;
                    // Alerts are switched off so SaveAs overwrites an existing file of the same
                    // name without asking. Nothing in this method switches them back on.
                    _ApplicationObject.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    // Positional SaveAs arguments: the file name, the XML document format, and
                    // true in the fifth slot (AddToRecentFiles). The upload saves later in this
                    // class pass false in that slot.
                    focusDoc.SaveAs(ref filename, ref format, ref dfault,
                        ref dfault, ref embedtrue, ref dfault, ref dfault, ref dfault, ref dfault,
                        ref locked, ref locked, ref dfault, ref dfault, ref dfault, ref dfault, ref dfault);

                    string sMessage = ResourceHelper.MSG_AFTER_SAVE_NOTIFY + newFile;
                    WMessageBox.Show(sMessage, System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Information,
                                            System.Windows.Forms.MessageBoxDefaultButton.Button1);

                    // Explorer is started from the WINDIR folder with the Letters folder as its
                    // argument, so the saved file can be seen right away.
                    String winDir = Environment.GetEnvironmentVariable("WINDIR");
                    Process winProcess = new Process();
                    winProcess.StartInfo.FileName = winDir + @"\explorer.exe";
                    winProcess.StartInfo.Arguments = sPathName;
                    winProcess.Start();

                    bRet = SBU.SmartBinderResult.Success;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return bRet;
        }

        /// <summary>
        /// Uploads the active document as a letter. It gathers context from the document's
        /// LetterInfo and the session, archives a copy of the file, uploads the copy with its merge
        /// codes, and then copies the ids and flags the service returns into the LetterInfo.
        /// Finally it saves the document, in place or under a new temp name, and records the upload
        /// time. Any step that fails returns Fail.
        /// </summary>
        public SBU.SmartBinderResult SaveLetter(bool SaveAsNew)
        {
            //return 0 - Success; 1 - Fail
            SBU.SmartBinderResult bRet = SBU.SmartBinderResult.Fail;
            try
            {
                _SmartBinder.CloseMergeCodeBrowser();
                Document thisdoc = _ApplicationObject.ActiveWindow.Document;
                SmartObject attrObject = new SmartObject();
                // The default type LETTER is replaced by the session's Type value when present; a
                // non-numeric value makes Convert.ToInt32 throw, and the method then returns Fail.
                int letterType = (int)LetterType.LETTER;
                string docsettingsletterType = (string)_docSession.GetValue(thisdoc, Constants.ATTR_TYPE);
                if (!string.IsNullOrEmpty(docsettingsletterType))
                    letterType = Convert.ToInt32(docsettingsletterType);

                // The LetterInfo is found through the key in the document's custom property; a
                // document without that key takes the else branch and sends only the type.
                LetterInfo letterInfo = GetLetterInfo(ref thisdoc);
                string subject = string.Empty;
                if (letterInfo != null)
                {
                    attrObject.SetAttrValue(Constants.ATTR_CONTACTID, letterInfo.ContactID);
                    attrObject.SetAttrValue(Constants.ATTR_TYPE, letterInfo.Type);
                    attrObject.SetAttrValue(Constants.ATTR_MODULEID, letterInfo.ModuleID);
                    attrObject.SetAttrValue(Constants.ATTR_SSID, letterInfo.SSID);
                    attrObject.SetAttrValue(Constants.ATTR_LINKID, letterInfo.LinkID);
                    attrObject.SetAttrValue(Constants.ATTR_LINKTABLE, letterInfo.LinkTable);
                    attrObject.SetAttrValue(Constants.ATTR_PRIVATE, letterInfo.Private);

                    // The letter id is sent only when updating. Save-as-new leaves it out, so the
                    // upload is not tied to the existing letter.
                    if(!SaveAsNew)
                        attrObject.SetAttrValue(Constants.ATTR_LETTERID, letterInfo.LetterID);

                    // A copy of an already stored letter is sent with the fixed method code "14".
                    if (SaveAsNew && !string.IsNullOrEmpty(letterInfo.LetterID))
                        attrObject.SetAttrValue(Constants.ATTR_METHOD, "14");
                    else if (!SaveAsNew && string.IsNullOrEmpty(letterInfo.Method))
                    {
                        // No method is set if no calling button is stored for the document.
                        object callingBtnVal = _docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON);
                        // With no stored method and no save-as-new, the method comes from the
                        // session's calling button: email gives METHOD_EMAIL, print gives
                        // METHOD_PRINT, and download or standalone give METHOD_DRAFT. Any other
                        // value, or no button at all, sends no method.
                        if (callingBtnVal != null)
                        {
                            int callingBtn = Convert.ToInt32(callingBtnVal.ToString());
                            if (callingBtn == (int)CALL_TYPE.CALLTYPE_EMAIL)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_EMAIL);
                            else if (callingBtn == (int)CALL_TYPE.CALLTYPE_PRINT)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_PRINT);
                            else if (callingBtn == (int)CALL_TYPE.CALLTYPE_DOWNLOAD || callingBtn == (int)CALL_TYPE.CALLTYPE_STANDALONE)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_DRAFT);
                        }
                    }
                    else attrObject.SetAttrValue(Constants.ATTR_METHOD, letterInfo.Method);

                    // A type stored in the LetterInfo takes precedence over the session value read
                    // earlier, and it later decides the label check.
                    if (!string.IsNullOrEmpty(letterInfo.Type))
                        letterType = Convert.ToInt32(letterInfo.Type);

                    subject = letterInfo.LetterTitle;
                }
                else
                {
                    attrObject.SetAttrValue(Constants.ATTR_TYPE, letterType.ToString());
                }

                // The title falls back from the LetterInfo to the session title and then to the
                // file name cut at its first dot. For example "Offer.v2.docx" becomes "Offer". A
                // name that starts with a dot is kept whole because extPos must be above 0.
                if (string.IsNullOrEmpty(subject))
                {
                    subject = (string)_docSession.GetValue(thisdoc, Constants.ATTR_TITLE);
                    if (string.IsNullOrEmpty(subject))
                    {
                        subject = thisdoc.Name;
                        int extPos = subject.IndexOf(".");
                        if (extPos > 0)
                            subject = subject.Substring(0, extPos);
                    }
                }

                // Save-as-new appends "_Copy", so "Offer" is uploaded as "Offer_Copy", and the
                // stored email subject is carried over to the copy.
                if (SaveAsNew)
                {
                    subject = subject + "_Copy";
                    if (letterInfo != null)
                        attrObject.SetAttrValue(Constants.ATTR_EMAILSUBJECT, letterInfo.EmailSubject);
                }

                attrObject.SetAttrValue(Constants.ATTR_TITLE, subject);

                // The calling button is forwarded as a string only when the session holds one.
                if (_docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON) != null)
                    attrObject.SetAttrValue(Constants.ATTR_CALLING_BUTTON, _docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON).ToString());

                // Captured before CopyTo, because CopyTo gives an untitled document a path by
                // saving it. Without this snapshot, an untitled letter would later be saved in
                // place instead of through SaveAs.
                bool docHasPath = string.IsNullOrEmpty(thisdoc.Path) ? false : true;
                // Each save gets its own new temp folder holding doc.docx; CopyTo then overwrites
                // that file with a copy of the current document.
                string archiveFileName = GetTempFileName(true, string.Empty);
                // If the document cannot be saved and copied, the method returns Fail before
                // anything is uploaded.
                if (!CopyTo(ref thisdoc, archiveFileName))
                    return bRet;
                attrObject.SetAttrValue(Constants.ATTR_FILEPATH, archiveFileName);

                // A label document, recognised by its type or by Word's mail-merge main type,
                // sends only the first label's codes plus a label count. Any other document sends
                // all its field codes and a count of "0".
                if (letterType == (int)LetterType.LABEL ||
                    thisdoc.MailMerge.MainDocumentType == WdMailMergeMainDocType.wdMailingLabels)
                {
                    attrObject.SetAttrValue(Constants.ATTR_CSMERGECODES, GetAllMergeCodes(ref thisdoc, true));
                    attrObject.SetAttrValue(Constants.ATTR_LABELSCOUNT, Convert.ToString(GetNoOfLabels(ref thisdoc)));
                }
                else
                {
                    attrObject.SetAttrValue(Constants.ATTR_CSMERGECODES, GetAllMergeCodes(ref thisdoc, false));
                    attrObject.SetAttrValue(Constants.ATTR_LABELSCOUNT, "0");
                }

                // The attribute object is passed by ref; the values the service assigns, such as
                // the letter id and read-only flag, are read back from it below.
                bRet = _SmartBinder.UploadLetter(ref attrObject);
                if (bRet != SBU.SmartBinderResult.Success)
                    return bRet;

                //Update Letter Info
                if (letterInfo == null)
                    letterInfo = new LetterInfo();
                
                // Each returned value replaces the LetterInfo field only when it is non-empty, so
                // blank responses keep the earlier values.
                string letterID = attrObject.GetAttrValue(Constants.ATTR_LETTERID);
                if (!string.IsNullOrEmpty(letterID))
                    letterInfo.LetterID = letterID;

                string type = attrObject.GetAttrValue(Constants.ATTR_TYPE);
                if (!string.IsNullOrEmpty(type))
                    letterInfo.Type = type;

                // title holds the returned title and later names the saved file; LetterTitle is
                // set from the local subject.
                string title = attrObject.GetAttrValue(Constants.ATTR_TITLE);
                if (!string.IsNullOrEmpty(subject))
                    letterInfo.LetterTitle = subject;

                string readonlyVal = attrObject.GetAttrValue(Constants.ATTR_READONLY);
                if (!string.IsNullOrEmpty(readonlyVal))
                    letterInfo.ReadOnly = readonlyVal;

                string methodVal = attrObject.GetAttrValue(Constants.ATTR_METHOD);
                if (!string.IsNullOrEmpty(methodVal))
                    letterInfo.Method = methodVal;

                string contactId = attrObject.GetAttrValue(Constants.ATTR_CONTACTID);
                // Contact id and email subject are stored in the session against the active
                // document, so they can be read back from the session for the active document.
                _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CONTACTID, contactId);

                string emailSubject = attrObject.GetAttrValue(Constants.ATTR_EMAILSUBJECT);
                _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_EMAILSUBJECT, emailSubject);

                string tempDir = _SmartBinder.GetTempDirectory(true, false);
                // A document that had a path and is not being copied is saved in place. Otherwise
                // it is saved into a new temp folder, for example title "Offer_Copy" gives
                // Letter_Offer_Copy.docx. When the title is empty the name is empty too and
                // GetTempFileName falls back to doc.docx.
                if (docHasPath && !SaveAsNew)
                    thisdoc.Save();
                else
                {
                    string newfName = string.Empty;
                    string newFilePath = string.Empty;
                    if (!string.IsNullOrEmpty(title))
                        newfName = "Letter_"+ title + ".docx";

                    // The name is made into a valid file name by Util.MakeValidFileName, and
                    // GetTempFileName applies the same call again.
                    Util.MakeValidFileName(ref newfName);
                    newFilePath = GetTempFileName(true, newfName);
                    object filename = newFilePath;
                    object dfault = Type.Missing;
                    object format = WdSaveFormat.wdFormatXMLDocument;
                    object locked = false;
                    object embedtrue = true;
                    _ApplicationObject.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    // After this SaveAs the open document points at the new temp file, so later
                    // saves go there.
                    thisdoc.SaveAs(ref filename, ref format, ref dfault,
                        ref dfault, ref locked, ref dfault, ref dfault, ref dfault, ref dfault,
                        ref locked, ref locked, ref dfault, ref dfault, ref dfault, ref dfault, ref dfault);
                }

                // The archive copy is only needed for the upload and is deleted once the upload
                // has succeeded.
                FileInfo archiveFileInfo = new FileInfo(archiveFileName);
                archiveFileInfo.Delete();

                // The upload time is the on-disk timestamp of the file just saved, read after the
                // save so the two match.
                FileInfo syncedFileInfo = new FileInfo(thisdoc.FullName);
                letterInfo.LastUploadTime = syncedFileInfo.LastWriteTime;

                // Stores the updated LetterInfo under the document's key, creating and writing a
                // key first if the document has none.
                UpdateDocumentMap(ref thisdoc, letterInfo);
                SetFocus(ref thisdoc);
                _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_SAVED;
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return bRet;
        }

        /// <summary>
        /// Variant of SaveLetter used for print and email. The method is chosen from the calling
        /// button, and an existing letter takes its title and email subject from the service. The
        /// document is always saved into a new temp folder under its title and never saved in
        /// place.
        /// </summary>
        public SBU.SmartBinderResult SaveLetterForPrintNEmail()
        {
            //return 0 - Success; 1 - Fail
            SBU.SmartBinderResult bRet = SBU.SmartBinderResult.Fail;
            try
            {
                _SmartBinder.CloseMergeCodeBrowser();
                Document thisdoc = _ApplicationObject.ActiveWindow.Document;
                SmartObject attrObject = new SmartObject();

                LetterInfo letterInfo = GetLetterInfo(ref thisdoc);
                int letterType = (int)LetterType.LETTER;
                string subject = string.Empty;
                
                // The calling button must be present in the session; if it is missing, ToString on
                // null throws and the method returns Fail.
                int callingBtn = Convert.ToInt32(_docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON).ToString());
                if (letterInfo != null)
                {
                    // A LetterInfo without a letter id describes a letter that has not been
                    // uploaded yet.
                    bool isNewLetter = string.IsNullOrEmpty(letterInfo.LetterID);
                    attrObject.SetAttrValue(Constants.ATTR_CONTACTID, letterInfo.ContactID);
                    attrObject.SetAttrValue(Constants.ATTR_TYPE, letterInfo.Type);
                    attrObject.SetAttrValue(Constants.ATTR_MODULEID, letterInfo.ModuleID);
                    attrObject.SetAttrValue(Constants.ATTR_SSID, letterInfo.SSID);
                    attrObject.SetAttrValue(Constants.ATTR_LINKID, letterInfo.LinkID);
                    attrObject.SetAttrValue(Constants.ATTR_LINKTABLE, letterInfo.LinkTable);
                    attrObject.SetAttrValue(Constants.ATTR_PRIVATE, letterInfo.Private);

                    if (!string.IsNullOrEmpty(letterInfo.LetterID))
                    {
                        // For a stored letter, the title and email subject come from the service's
                        // current record instead of the local LetterInfo; a null result leaves the
                        // subject empty so the fallback below applies.
                        SmartObject existingLetterInfo = _SmartBinder.GetLetterDetails(letterInfo.Type, letterInfo.LetterID);
                        if(existingLetterInfo != null)
                        {
                            attrObject.SetAttrValue(Constants.ATTR_EMAILSUBJECT, existingLetterInfo.GetAttrValue(Constants.ATTR_EMAILSUBJECT));
                            subject = existingLetterInfo.GetAttrValue(Constants.ATTR_TITLE);
                        }
                    }
                    else subject = letterInfo.LetterTitle;

                    if (_docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON) != null)
                    {
                        // A stored letter is sent as a resend or reprint. A new letter without a
                        // method is sent as email or print. A new letter with a method reuses that
                        // method. Other button values set no method.
                        if (!isNewLetter)
                        {
                            if (callingBtn == (int)CALL_TYPE.CALLTYPE_EMAIL)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_RESEND);
                            else if (callingBtn == (int)CALL_TYPE.CALLTYPE_PRINT)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_REPRINT);
                        }
                        else if (string.IsNullOrEmpty(letterInfo.Method))
                        {
                            if (callingBtn == (int)CALL_TYPE.CALLTYPE_EMAIL)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_EMAIL);
                            else if (callingBtn == (int)CALL_TYPE.CALLTYPE_PRINT)
                                attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_PRINT);
                        }
                        else
                        {
                            attrObject.SetAttrValue(Constants.ATTR_METHOD, letterInfo.Method);
                        }
                    }
                    
                    if (!string.IsNullOrEmpty(letterInfo.Type))
                        letterType = Convert.ToInt32(letterInfo.Type);
                }
                else
                {
                    // Without a LetterInfo, only the calling button decides the method, and a
                    // button other than email or print sends none.
                    if (callingBtn == (int)CALL_TYPE.CALLTYPE_EMAIL)
                        attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_EMAIL);
                    else if (callingBtn == (int)CALL_TYPE.CALLTYPE_PRINT)
                        attrObject.SetAttrValue(Constants.ATTR_METHOD, Constants.METHOD_PRINT);
                }

                // The title falls back in the same order as in SaveLetter: session title, then
                // file name cut at its first dot.
                if (string.IsNullOrEmpty(subject))
                {
                    subject = (string)_docSession.GetValue(thisdoc, Constants.ATTR_TITLE);
                    if (string.IsNullOrEmpty(subject))
                    {
                        subject = thisdoc.Name;
                        int extPos = subject.IndexOf(".");
                        if (extPos > 0)
                            subject = subject.Substring(0, extPos);
                    }
                }

                attrObject.SetAttrValue(Constants.ATTR_TITLE, subject);

                if (_docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON) != null)
                    attrObject.SetAttrValue(Constants.ATTR_CALLING_BUTTON, _docSession.GetValue(thisdoc, Constants.ATTR_CALLING_BUTTON).ToString());

                // Snapshot taken before CopyTo, as in SaveLetter; this method does not read it
                // again.
                bool docHasPath = string.IsNullOrEmpty(thisdoc.Path) ? false : true;
                string archiveFileName = GetTempFileName(true, string.Empty);
                if (!CopyTo(ref thisdoc, archiveFileName))
                    return bRet;
                attrObject.SetAttrValue(Constants.ATTR_FILEPATH, archiveFileName);

                // Same label split as SaveLetter: first-label codes plus a NEXT-based count, or
                // all codes and "0".
                if (letterType == (int)LetterType.LABEL ||
                    thisdoc.MailMerge.MainDocumentType == WdMailMergeMainDocType.wdMailingLabels)
                {
                    attrObject.SetAttrValue(Constants.ATTR_CSMERGECODES, GetAllMergeCodes(ref thisdoc, true));
                    attrObject.SetAttrValue(Constants.ATTR_LABELSCOUNT, Convert.ToString(GetNoOfLabels(ref thisdoc)));
                }
                else
                {
                    attrObject.SetAttrValue(Constants.ATTR_CSMERGECODES, GetAllMergeCodes(ref thisdoc, false));
                    attrObject.SetAttrValue(Constants.ATTR_LABELSCOUNT, "0");
                }

                // The service writes its assigned values back into attrObject, and they are read
                // out below.
                bRet = _SmartBinder.UploadLetter(ref attrObject);
                if (bRet != SBU.SmartBinderResult.Success)
                    return bRet;

                //Update Letter Info
                if (letterInfo == null)
                    letterInfo = new LetterInfo();

                string letterID = attrObject.GetAttrValue(Constants.ATTR_LETTERID);
                if (!string.IsNullOrEmpty(letterID))
                    letterInfo.LetterID = letterID;

                string type = attrObject.GetAttrValue(Constants.ATTR_TYPE);
                if (!string.IsNullOrEmpty(type))
                    letterInfo.Type = type;

                string title = attrObject.GetAttrValue(Constants.ATTR_TITLE);
                if (!string.IsNullOrEmpty(subject))
                    letterInfo.LetterTitle = subject;

                string readonlyVal = attrObject.GetAttrValue(Constants.ATTR_READONLY);
                if (!string.IsNullOrEmpty(readonlyVal))
                    letterInfo.ReadOnly = readonlyVal;

                string methodVal = attrObject.GetAttrValue(Constants.ATTR_METHOD);
                if (!string.IsNullOrEmpty(methodVal))
                    letterInfo.Method = methodVal;

                string contactId = attrObject.GetAttrValue(Constants.ATTR_CONTACTID);
                _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CONTACTID, contactId);

                string emailSubject = attrObject.GetAttrValue(Constants.ATTR_EMAILSUBJECT);
                _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_EMAILSUBJECT, emailSubject);

                // The temp directory is read from the service again here, although the new file
                // path comes from GetTempFileName.
                string tempDir = _SmartBinder.GetTempDirectory(true, false);
                
                string newfName = string.Empty;
                string newFilePath = string.Empty;
                // Unlike SaveLetter there is no "Letter_" prefix, so title "Invoice" gives
                // Invoice.docx in a new temp folder, or doc.docx when the title is empty.
                if (!string.IsNullOrEmpty(title))
                    newfName = title + ".docx";

                Util.MakeValidFileName(ref newfName);
                newFilePath = GetTempFileName(true, newfName);
                object filename = newFilePath;
                object dfault = Type.Missing;
                object format = WdSaveFormat.wdFormatXMLDocument;
                object locked = false;
                object embedtrue = true;
                _ApplicationObject.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                // The document is always saved under the new name, even when it already had a
                // path, so the open document moves to the temp copy.
                thisdoc.SaveAs(ref filename, ref format, ref dfault,
                    ref dfault, ref locked, ref dfault, ref dfault, ref dfault, ref dfault,
                    ref locked, ref locked, ref dfault, ref dfault, ref dfault, ref dfault, ref dfault);
                
                FileInfo archiveFileInfo = new FileInfo(archiveFileName);
                archiveFileInfo.Delete();

                FileInfo syncedFileInfo = new FileInfo(thisdoc.FullName);
                // The upload time is taken from the file just written, after SaveAs.
                letterInfo.LastUploadTime = syncedFileInfo.LastWriteTime;

                UpdateDocumentMap(ref thisdoc, letterInfo);
                SetFocus(ref thisdoc);
                _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_SAVED;
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return bRet;
        }

        /// <summary>
        /// Parses an EZ-TABLE value of the form {{[[EZ-TABLE(cols,rows,f1,f2,f3,f4)text]]}} and
        /// types the text at the selection. It then turns the typed text into a table, split on
        /// tabs. For example (2,3,true,false,true,false) gives 2 columns and 3 rows, and the four
        /// flags are passed into ConvertToTableOld's formatting arguments.
        /// </summary>
        private void InsertMCTable(string MCValue)
        {
            try
            {
                int sPos = MCValue.IndexOf("(");
                // Each search starts after the previous marker, so the first ")" after "(" ends
                // the argument list and the text runs up to the first "]]}}" after it.
                int cPos = MCValue.IndexOf(")", sPos);
                int ePos = MCValue.IndexOf("]]}}", cPos);
                string argsVal = MCValue.Substring(sPos+1, cPos - (sPos + 1));
                // Fewer than six arguments, or a value that is not a number or boolean, throws
                // below before any text is typed; the error is only logged.
                string[] args = argsVal.Split(new string[] { "," }, StringSplitOptions.None);
                string cTextVal = MCValue.Substring(cPos + 1, ePos - (cPos + 1));
                
                object missing = System.Reflection.Missing.Value;
                object separator = WdTableFieldSeparator.wdSeparateByTabs;
                object cols = Convert.ToInt32(args[0]);
                object rows = Convert.ToInt32(args[1]);
                object border = Convert.ToBoolean(args[2]);
                object head = Convert.ToBoolean(args[3]);
                object bods = Convert.ToBoolean(args[4]);
                object foot = Convert.ToBoolean(args[5]);
                
                //set selected text to table
                Selection selection = _ApplicationObject.Selection;
                // The start is recorded before typing, and the end is read after it, so the range
                // covers exactly the typed text that is converted.
                int selStart = selection.Start;
                selection.TypeText(cTextVal);
                
                int selEnd = selection.End;
                selection.SetRange(selStart, selEnd);
                selection.ConvertToTableOld(ref separator, ref rows, ref cols, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref border, ref head, ref bods, ref foot, ref missing);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// Fills in the active document's merge fields. It collects the field codes, works out the
        /// contact (asking the user to search when no LetterInfo supplies one and the letter did
        /// not come from the client), and fetches values for the codes. It then types the values
        /// over the fields in two passes and records the contact and policy in the document's
        /// LetterInfo.
        /// </summary>
        public void ExpandMergeCode()
        {
            SmartObjectArray oMergeCodes = null;
            try
            {
                _SmartBinder.CloseMergeCodeBrowser();
                _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_MCODE_EXPANDING;
                Document thisdoc = _ApplicationObject.ActiveDocument;
                oMergeCodes = GetMergeCodes();

                LetterInfo letterInfo = GetLetterInfo(ref thisdoc);
                string contactID = string.Empty;
                string policyID = string.Empty;
                if (letterInfo != null)
                {
                    contactID = letterInfo.ContactID;
                    policyID = letterInfo.PolicyID;
                }

                // A document flagged as invoked from the client skips the contact search, even
                // when its contact id is empty.
                bool invokeFromSOClient = letterInfo != null && letterInfo.InvokeFromSO;

                if (!invokeFromSOClient && string.IsNullOrEmpty(contactID))
                {
                    bool bSuccess = _SmartBinder.SearchContact(ref contactID);
                    // Cancelling the contact search stores a merge-code count of 0 for the
                    // document and stops before anything is expanded.
                    if (!bSuccess)
                    {
                        _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.MERGE_CODE_COUNT, 0);
                        return;
                    }
                }

                _docSession.SetValue(_ApplicationObject.ActiveDocument, Constants.ATTR_CONTACTID, contactID);
                // A false result from the value fetch ends the command; the finally block still
                // sets the status text.
                if (!_SmartBinder.GetMergeCodesValues(ref oMergeCodes, ref contactID, ref policyID, false))
                    return;
                // User-specific merge code values are added to the same array before expansion.
                _SmartBinder.GetUserMergeCodesValues(ref oMergeCodes);
                
                // The first pass leaves fields with empty values in place. If it reports failure,
                // the codes are collected again and fetched with an empty policy id and the last
                // flag set to true.
                if (!ExpandMergeCode(oMergeCodes, false))
                {
                    oMergeCodes = GetMergeCodes();
                    policyID = string.Empty;
                    _SmartBinder.GetMergeCodesValues(ref oMergeCodes, ref contactID, ref policyID, true);
                }

                // Fields filled in the first pass have already been typed over, so this final pass
                // mostly meets the fields whose values were empty and replaces them with a single
                // space.
                ExpandMergeCode(oMergeCodes, true);

                if (letterInfo == null)
                    letterInfo = new LetterInfo();
                else
                {
                    // An expanded letter that came from a local file loses its type and id, so it
                    // is no longer linked to the stored letter it came from.
                    if (letterInfo.Type == Convert.ToString((int)LetterType.LETTERFROMLOCAL))
                    {
                        letterInfo.Type = string.Empty;
                        letterInfo.LetterID = string.Empty;
                    }
                }
                letterInfo.ContactID = contactID;
                letterInfo.PolicyID = policyID;
                UpdateDocumentMap(ref thisdoc, letterInfo);
                SetFocus(ref thisdoc);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            finally
            {
                // Runs on every exit, including the early returns after a cancelled search or a
                // failed fetch.
                _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_MCODE_EXPANDED;
            }
        }

        public void OpenLogTrace()
        {
            _SmartBinder.OpenLogTrace();
        }

        public void EmailLogFile()
        {
            _SmartBinder.EmailLogFile();
        }

        public void CleanLocalContent()
        {
            _SmartBinder.CleanLocalContent();
        }
        #endregion

        #region Word Methods
        /// <summary>
        /// Gets the document's key from its custom property, or creates an 8-character key with
        /// Util.GetUniqueString and writes it into the property. It then stores the LetterInfo in
        /// the shared DocumentMap under that key.
        /// </summary>
        public void UpdateDocumentMap(ref Document doc, LetterInfo letterinfo)
        {
            try
            {
                string docTagetId = GetDocProperty(ref doc);
                if (string.IsNullOrEmpty(docTagetId))
                {
                    docTagetId = Util.GetUniqueString(8);
                    SetDocProperty(ref doc, docTagetId);
                }
                DocumentMap.Instance.Add(docTagetId, letterinfo);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetCurrentContextId()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns a path to a new empty file inside the service's temp directory, for example
        /// &lt;temp&gt;\Letter&lt;8 chars&gt;\doc.docx when createNewDir is true. An existing file
        /// with that name is deleted and recreated with zero bytes. Returns an empty string if any
        /// step throws.
        /// </summary>
        private string GetTempFileName(bool createNewDir, string templateFileName)
        {
            string tempFname = string.Empty;
            try
            {
                string tempDirPath = _SmartBinder.GetTempDirectory(true, false);
                if (createNewDir)
                    tempDirPath = tempDirPath + "\\Letter" + Util.GetUniqueString(8);

                DirectoryInfo tempDir = new DirectoryInfo(tempDirPath);
                if (!tempDir.Exists)
                    tempDir.Create();

                // CopyTo relies on this default name, because it swaps "doc.docx" for the
                // document's own name.
                if (string.IsNullOrEmpty(templateFileName))
                    templateFileName = "doc.docx";

                Util.MakeValidFileName(ref templateFileName);
                FileInfo newFile = new FileInfo(tempDir.FullName + "\\" + templateFileName);
                tempFname = newFile.FullName;
                
                if (newFile.Exists)
                    newFile.Delete();

                // The stream is closed at once so the zero-byte file is not left locked when Word
                // or a file copy overwrites it.
                FileStream fStream = newFile.Create();
                fStream.Close();
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return tempFname;
        }

        /// <summary>
        /// Replaces thisdoc's main text with the source file's content. The source is opened hidden
        /// and kept out of recent files. Word 2007 and later transfer the content as XML; older
        /// versions use the clipboard and then copy the first section's header and footer. The
        /// source is closed without saving. Returns false on any exception.
        /// </summary>
        private bool CopyFrom(ref Document thisdoc, string srcDocFile)
        {
            try
            {
                object objSrcFile = srcDocFile;
                object missing = System.Reflection.Missing.Value;
                object readOnly = false;

                Document srcDoc = _ApplicationObject.Documents.Open(ref objSrcFile, ref missing, ref readOnly, ref readOnly, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing);

                if (_WordVersion >= Constants.WORD2007)
                {
                    // Range.InsertXML replaces the range it is called on, so the whole body of
                    // thisdoc is overwritten with the source's content.
                    string xmlText = srcDoc.Content.get_XML(false);
                    thisdoc.Content.InsertXML(xmlText, ref missing);
                }
                else
                {
                    ClipboardEx clpBoard = new ClipboardEx();
                    // The user's clipboard is saved before the copy and restored after the paste,
                    // so it is left as it was.
                    clpBoard.Save();
                    srcDoc.Content.Copy();

                    thisdoc.Content.Paste();
                    clpBoard.Restore();
                    clpBoard.Dispose();

                    CopyHeader(ref srcDoc, ref thisdoc);
                    CopyFooter(ref srcDoc, ref thisdoc);
                }
                // The first argument is false, which is Close's SaveChanges, so the source file is
                // never written back.
                srcDoc.Close(ref readOnly, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the document to disk and copies the file to destDocFile, overwriting it. While
        /// the document is written, the key property is blanked so the copy carries no key, and the
        /// in-memory value is put back afterwards. An RTF body saved under a .docx name is
        /// converted by the helper library. Returns false on any exception.
        /// </summary>
        private bool CopyTo(ref Document thisdoc, string destDocFile)
        {
            try
            {
                string propval = GetDocProperty(ref thisdoc);
                SetDocProperty(ref thisdoc, string.Empty);
                
                // An untitled document is saved over the temp target with "doc.docx" replaced by
                // its own name, for example Document1 becomes ...\Letter<key>\Document1.docx. From
                // then on the document has a path.
                if (string.IsNullOrEmpty(thisdoc.Path))
                {
                    string newFileName = destDocFile.Replace("doc.docx", thisdoc.Name + ".docx");
                    object FileName = newFileName;
                    object missing = System.Reflection.Missing.Value;
                    object format = WdSaveFormat.wdFormatXMLDocument;
                    object locked = false;
                    object embedtrue = true;
                    thisdoc.SaveAs(ref FileName, ref format, ref missing,
                        ref missing, ref locked, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                }
                else
                {
                    try
                    {
                        // If saving in place fails, the document is saved as a sibling file with
                        // every "." replaced by "_1.", so "Offer.docx" becomes "Offer_1.docx" and
                        // "a.b.docx" becomes "a_1.b_1.docx".
                        thisdoc.Save();
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Instance.LogException(ex);
                        LogWriter.Instance.LogException("Save Failed.. Tyring SaveAs");

                        string fileName = thisdoc.Name;
                        fileName = fileName.Replace(".", "_1.");
                        fileName = thisdoc.Path + @"\" + fileName;
                        object FileName = fileName;
                        object missing = System.Reflection.Missing.Value;
                        object format = WdSaveFormat.wdFormatXMLDocument;
                        object locked = false;
                        object embedtrue = true;
                        thisdoc.SaveAs(ref FileName, ref format, ref missing,
                                ref missing, ref locked, ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                    }
                }


                // Copies the file Word just wrote, identified by the document's current path and
                // name, onto the archive path, replacing it.
                FileInfo srcFInfo = new FileInfo(thisdoc.Path + @"\" + thisdoc.Name);
                srcFInfo.CopyTo(destDocFile, true);
                string fileText = System.IO.File.ReadAllText(destDocFile);
                // The file's text is checked for a leading {\rtf marker, which shows RTF content
                // inside a file named .docx.
                if (fileText.StartsWith("{\\rtf") && destDocFile.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    Tortaza.SmartOffice.Client.AsposeLibEx.Word aDocument = new Tortaza.SmartOffice.Client.AsposeLibEx.Word();
                    aDocument.SaveAs(destDocFile, destDocFile);
                }
                // Only the in-memory property is restored; the file written above keeps the blank
                // value until the next save.
                SetDocProperty(ref thisdoc, propval);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the document's key property: an existing one is deleted (the indexer throws
        /// when it is missing, and that is ignored), then a string property that is not linked to
        /// content is added with propval. An empty propval is stored as an empty value.
        /// </summary>
        private void SetDocProperty(ref Document thisdoc, string propval)
        {
            try
            {
                object missing = System.Reflection.Missing.Value;
                DocumentProperties objDocumentProperties = (DocumentProperties)thisdoc.CustomDocumentProperties;
                DocumentProperty objDocumentProperty = null;
                try
                {
                    objDocumentProperty = objDocumentProperties[Constants.ATTR_SIINFO];
                    objDocumentProperty.Delete();
                }
                catch (Exception ex) { }
                objDocumentProperties.Add(Constants.ATTR_SIINFO, false, MsoDocProperties.msoPropertyTypeString, propval, missing);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the key stored in the custom property, or an empty string when the property is
        /// missing (the indexer throws and is ignored) or reading fails.
        /// </summary>
        private string GetDocProperty(ref Document thisdoc)
        {
            string docsettingsId = string.Empty;
            try
            {
                DocumentProperties objDocumentProperties = (DocumentProperties)thisdoc.CustomDocumentProperties;
                DocumentProperty objDocumentProperty = null;
                try
                {
                    objDocumentProperty = objDocumentProperties[Constants.ATTR_SIINFO];
                }
                catch (Exception ex) { }
                docsettingsId = objDocumentProperty != null ? (string)objDocumentProperty.Value : string.Empty;
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return docsettingsId;
        }

        /// <summary>
        /// True only when the document has a key and the DocumentMap holds an entry for it.
        /// </summary>
        public bool HasLetterInfo(ref Document thisdoc)
        {
            return GetLetterInfo(ref thisdoc) == null ? false : true;
        }

        /// <summary>
        /// Looks up the document's key in the DocumentMap; a document without a key gives null
        /// without a lookup.
        /// </summary>
        public LetterInfo GetLetterInfo(ref Document thisdoc)
        {
            LetterInfo letterInfo = null;
            try
            {
                string docTargetId = GetDocProperty(ref thisdoc);
                if(!string.IsNullOrEmpty(docTargetId))
                    letterInfo = DocumentMap.Instance.Get(docTargetId);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return letterInfo;
        }

        /// <summary>
        /// Removes only the DocumentMap entry; the key property stays in the document.
        /// </summary>
        public void RemoveLetterInfo(ref Document thisdoc)
        {
            try
            {
                string docTargetId = GetDocProperty(ref thisdoc);
                if (!string.IsNullOrEmpty(docTargetId))
                    DocumentMap.Instance.Remove(docTargetId);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Makes sure a document exists, adding a visible blank one if none is open, and activates
        /// the current document. An empty filename returns that document. Insert mode copies the
        /// file's body into it and returns it, even when the copy failed. Otherwise the file opens,
        /// writable and visible, and is returned. Null is returned only on an exception.
        /// </summary>
        private Document GetDocument(string filename, bool openNewDoc, bool modeinsert)
        {
            Document wdDoc = null;
            try
            {
                object source = filename;
                object missing = System.Reflection.Missing.Value;
                object flaseVal = false;
                object trueVal = true;

                if (_ApplicationObject.Documents.Count == 0)
                    _ApplicationObject.Documents.Add(ref missing, ref missing, ref missing, ref trueVal);

                Document oldDoc = _ApplicationObject.ActiveWindow.Document;
                oldDoc.Activate();
                if (string.IsNullOrEmpty(filename))
                    return oldDoc;

                if (modeinsert)
                {
                    CopyFrom(ref oldDoc, filename);
                    wdDoc = oldDoc;
                }
                else
                {
                    // Without openNewDoc, the current document is closed without saving before the
                    // file is opened.
                    if (!openNewDoc)
                        oldDoc.Close(ref flaseVal, ref missing, ref missing);
                    wdDoc = _ApplicationObject.Documents.Open(ref source, ref missing, ref flaseVal,
                        ref flaseVal, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref trueVal, ref flaseVal,
                        ref missing, ref missing, ref missing);

                    wdDoc.Activate();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return wdDoc;
        }

        /// <summary>
        /// Adds each mail-merge field's trimmed code to the list once, keeping first-seen order. An
        /// exception stops the loop but keeps the codes already added.
        /// </summary>
        private void GetFields(MailMergeFields fields, ref List<string> list)
        {
            try
            {
                string fText = string.Empty;
                foreach (MailMergeField field in fields)
                {
                    fText = field.Code.Text;
                    TrimMergeCodeText(ref fText);
                    if (!list.Contains(fText))
                        list.Add(fText);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same as the mail-merge overload but over every field in the range, without filtering by
        /// field type.
        /// </summary>
        private void GetFields(Fields fields, ref List<string> list)
        {
            try
            {
                string fText = string.Empty;
                foreach (Field field in fields)
                {
                    fText = field.Code.Text;
                    TrimMergeCodeText(ref fText);
                    if (!list.Contains(fText))
                        list.Add(fText);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the list of codes to look up: mail-merge fields first, then the fields of every
        /// story. It follows each story's NextStoryRange chain so that linked stories, such as
        /// headers in later sections, are included. Codes are de-duplicated, and each becomes a
        /// SmartObject holding ATTR_MERGECODE. Returns an empty array if no document is active.
        /// </summary>
        public SmartObjectArray GetMergeCodes()
        {
            SmartObjectArray oArray = new SmartObjectArray();
            try
            {
                List<string> mergeCodeList = new List<string>();
                string mCodeText = string.Empty;

                Document thisdoc = _ApplicationObject.ActiveDocument;
                GetFields(thisdoc.MailMerge.Fields, ref mergeCodeList);                

                Range curRange = null;
                foreach (Range storyRange in thisdoc.StoryRanges)
                {
                    curRange = storyRange;
                    GetFields(curRange.Fields, ref mergeCodeList);

                    // StoryRanges yields only the first range of each story type, so walking
                    // NextStoryRange is what reaches the linked ranges of that type.
                    while (curRange.NextStoryRange != null)
                    {
                        curRange = curRange.NextStoryRange;
                        GetFields(curRange.Fields, ref mergeCodeList);
                    }
                }

                foreach (string mergecode in mergeCodeList)
                {
                    SmartObject soAttr = new SmartObject();
                    soAttr.SetAttrValue(Constants.ATTR_MERGECODE, mergecode);
                    oArray.Add(soAttr);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return oArray;
        }

        /// <summary>
        /// Finds the value for the field's trimmed code. A non-empty value is typed over the
        /// selected field, or turned into a table for an EZ-TABLE value. An empty value replaces
        /// the field with a single space only when removeEmpty is set, and otherwise leaves the
        /// field in place.
        /// </summary>
        private void ExpandField(SmartObjectArray oMergeCodes, MailMergeField wordField, bool removeEmpty)
        {
            try
            {
                string mCodeText = wordField.Code.Text;
                TrimMergeCodeText(ref mCodeText);
                // If the lookup finds no match, the next line fails and the error is only logged,
                // so that field is left unchanged.
                SmartObject smObject = oMergeCodes.GetByAttrValue(Constants.ATTR_MERGECODE, mCodeText);
                string mCodeValue = smObject.GetAttrValue(Constants.ATTR_MERGECODEVALUE);

                if (!string.IsNullOrEmpty(mCodeValue))
                {
                    wordField.Select();
                    if (mCodeValue.Contains("{{[[EZ-TABLE("))
                        InsertMCTable(mCodeValue);
                    else _ApplicationObject.Selection.TypeText(mCodeValue);
                }
                else
                {
                    if (removeEmpty)
                    {
                        wordField.Select();
                        _ApplicationObject.Selection.TypeText(" ");
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same steps as the mail-merge overload, for a general Field; callers pass only merge
        /// fields here.
        /// </summary>
        private void ExpandField(SmartObjectArray oMergeCodes, Field wordField, bool removeEmpty)
        {
            try
            {
                string mCodeText = wordField.Code.Text;
                TrimMergeCodeText(ref mCodeText);
                SmartObject smObject = oMergeCodes.GetByAttrValue(Constants.ATTR_MERGECODE, mCodeText);
                string mCodeValue = smObject.GetAttrValue(Constants.ATTR_MERGECODEVALUE);

                if (!string.IsNullOrEmpty(mCodeValue))
                {
                    wordField.Select();
                    if (mCodeValue.Contains("{{[[EZ-TABLE("))
                        InsertMCTable(mCodeValue);
                    else _ApplicationObject.Selection.TypeText(mCodeValue);
                }
                else
                {
                    if (removeEmpty)
                    {
                        wordField.Select();
                        _ApplicationObject.Selection.TypeText(" ");
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Runs ExpandField over the mail-merge fields, then over the merge-type fields of every
        /// story and its NextStoryRange chain. A field already typed over is no longer present when
        /// later loops run.
        /// </summary>
        private bool ExpandMergeCode(SmartObjectArray oMergeCodes, bool removeEmpty)
        {
            bool ret = true;
            try
            {
                Document thisdoc = _ApplicationObject.ActiveDocument;

                //Header footer fields are also part of mergefields
                foreach (MailMergeField wordField in thisdoc.MailMerge.Fields)
                    ExpandField(oMergeCodes, wordField, removeEmpty);

                Range curRange = null;
                foreach (Range storyRange in thisdoc.StoryRanges)
                {
                    curRange = storyRange;
                    foreach (Field wordField in curRange.Fields)
                    {
                        // Only MERGEFIELD fields are expanded; other field types such as page
                        // numbers are left untouched.
                        if (wordField.Type == WdFieldType.wdFieldMergeField)
                            ExpandField(oMergeCodes, wordField, removeEmpty);
                    }

                    while (curRange.NextStoryRange != null)
                    {
                        curRange = curRange.NextStoryRange;
                        foreach (Field wordField in curRange.Fields)
                        {
                            if (wordField.Type == WdFieldType.wdFieldMergeField)
                                ExpandField(oMergeCodes, wordField, removeEmpty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Selects and deletes the field, then types the value at the cursor where the field was.
        /// </summary>
        private void ReplaceMailMergeField(ref MailMergeField MMField, string MCodeValue)
        {
            try
            {
                MMField.Select();
                MMField.Delete();
                Microsoft.Office.Interop.Word.Range insertPoint = _ApplicationObject.Selection.Range;
                _ApplicationObject.Selection.TypeText(MCodeValue);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// Replaces every occurrence of MCodeText with MCodeValue through Selection.Find.
        /// Formatting criteria are cleared on both the search and the replacement first, because
        /// Find keeps its settings between calls.
        /// </summary>
        private void ReplaceText(string MCodeText, string MCodeValue)
        {
            object replace = Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;
            _ApplicationObject.Selection.Find.ClearFormatting();
            _ApplicationObject.Selection.Find.Text = MCodeText;
            _ApplicationObject.Selection.Find.Replacement.ClearFormatting();
            _ApplicationObject.Selection.Find.Replacement.Text = MCodeValue;

            object missing = System.Reflection.Missing.Value;
            try
            {
                _ApplicationObject.Selection.Find.Execute(ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref replace, ref missing,
                    ref missing, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Splits on spaces and drops empty parts, taking the second token when there are several.
        /// For example " MERGEFIELD Email_Subject \* MERGEFORMAT " gives "Email_Subject", and "
        /// NEXT " gives "NEXT". Empty text yields no tokens, the index throws, and the text is left
        /// unchanged after logging.
        /// </summary>
        private void TrimMergeCodeText(ref string MCodeText)
        {
            try
            {
                //Sometimes word MergeCode will have additonal attribute for example "Email_Subject \* MERGEFORMAT".
                //We need to get only exact merge code. 
                string[] mcAttribs = MCodeText.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                MCodeText = mcAttribs.Length == 1 ? mcAttribs[0] : mcAttribs[1];
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// After a session check and a confirmation, downloads the header and footer for the
        /// current letter (an empty id when the document has no LetterInfo). It opens the download
        /// hidden and copies its first section's primary header and footer into the active
        /// document's first section. It then saves the document if it has a path.
        /// </summary>
        public void AddHeaderFooter()
        {
            try
            {
                if (!IsSessionValid(true))
                    return;

                WF.DialogResult dr = WMessageBox.Show(ResourceHelper.MSG_BEFORE_INSERT_HEADERFOOTER,
                   System.Windows.Forms.MessageBoxButtons.YesNo,
                  System.Windows.Forms.MessageBoxIcon.Question);

                if (dr == WF.DialogResult.No) return;

                Document thisdoc = _ApplicationObject.ActiveDocument;
                string letterId = string.Empty;
                LetterInfo letterInfo = GetLetterInfo(ref thisdoc);
                if (letterInfo != null)
                    letterId = letterInfo.LetterID;

                SmartObject soResult = _SmartBinder.DownloadHeaderFooter(letterId, true);
                if (!SmartObject.IsNull(soResult))
                {
                    // The path is kept as an object because Documents.Open takes its file name by
                    // ref.
                    Object downloadedFile = soResult.GetAttrValue(Constants.ATTR_FILEPATH);
                    Object missing = System.Reflection.Missing.Value;
                    object readOnly = false;

                    Document srcDoc = _ApplicationObject.Documents.Open(ref downloadedFile, ref missing, ref readOnly,
                        ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing);

                    if (_WordVersion >= Constants.WORD2007)
                    {
                        string hCode = string.Empty;
                        string fCode = string.Empty;

                        //Get fields information from xml string
                        Microsoft.Office.Interop.Word.Section secInfo = srcDoc.Sections[1];
                        //get header fields
                        Microsoft.Office.Interop.Word.Range hRange =
                        secInfo.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

                        // An empty header still holds its final paragraph mark, so only text
                        // longer than 1 character is transferred.
                        if (hRange.Text.Length > 1)
                            hCode = hRange.get_XML(false);

                        //get footer fields
                        hRange = secInfo.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                        if (hRange.Text.Length > 1)
                            fCode = hRange.get_XML(false);


                        //Now insert header and footer fields in the current document
                        Section wsection = thisdoc.Sections[1];
                        if (!string.IsNullOrEmpty(hCode))
                            wsection.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.InsertXML(hCode, ref missing);

                        if(!string.IsNullOrEmpty(fCode))
                            wsection.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.InsertXML(fCode, ref missing);

                    }
                    else
                    {
                        CopyHeader(ref srcDoc, ref thisdoc);
                        CopyFooter(ref srcDoc, ref thisdoc);
                    }
                    srcDoc.Close(ref missing, ref missing, ref missing);
                    // An untitled document is left unsaved; only a document with a path is saved.
                    if (!string.IsNullOrEmpty(thisdoc.Path))
                        thisdoc.Save();
                    SetFocus(ref thisdoc);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            finally
            {
                // Runs on every exit, including when the user answers No.
                _ApplicationObject.StatusBar = ResourceHelper.MSG_SBAR_HEADER_ADDED;
            }
        }

        /// <summary>
        /// Copies the first section's primary header from the source to the destination through the
        /// clipboard, but only when it holds more than the bare paragraph mark. The user's
        /// clipboard is saved first and restored afterwards.
        /// </summary>
        private void CopyHeader(ref Document srcDoc, ref Document destDoc)
        {
            try
            {
                ClipboardEx clpBoard = new ClipboardEx();
                clpBoard.Save();

                Microsoft.Office.Interop.Word.Section srcsecInfo = srcDoc.Sections[1];
                Microsoft.Office.Interop.Word.Section destsecInfo = destDoc.Sections[1];

                //get header fields
                Microsoft.Office.Interop.Word.Range srcHRange =
                srcsecInfo.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

                if (srcHRange.Text.Length > 1)
                {
                    srcHRange.Copy();
                    destsecInfo.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paste();
                }
                clpBoard.Restore();
                clpBoard.Dispose();

            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same clipboard copy as CopyHeader, applied to the first section's primary footer.
        /// </summary>
        private void CopyFooter(ref Document srcDoc, ref Document destDoc)
        {
            try
            {
                ClipboardEx clpBoard = new ClipboardEx();
                clpBoard.Save();

                Microsoft.Office.Interop.Word.Section srcsecInfo = srcDoc.Sections[1];
                Microsoft.Office.Interop.Word.Section destsecInfo = destDoc.Sections[1];

                //get footer fields
                Microsoft.Office.Interop.Word.Range srcHRange =
                srcsecInfo.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;

                if (srcHRange.Text.Length > 1)
                {
                    srcHRange.Copy();
                    destsecInfo.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Paste();
                }

                clpBoard.Restore();
                clpBoard.Dispose();

            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
        }
        #endregion

        #region Others

        /// <summary>
        /// Builds the list of merge codes sent with an upload, such as "Name","Street", and passes
        /// it through Util.String2Base64. For labels only the codes before the first NEXT are
        /// listed; for other documents the field codes from every story are appended as well.
        /// Returns an empty string on failure.
        /// </summary>
        private string GetAllMergeCodes(ref Document thisdoc, bool islabel)
        {
            string mCodeList = string.Empty;
            try
            {
                //get document fields
                string mCodeText = string.Empty;

                foreach (MailMergeField wordField in thisdoc.MailMerge.Fields)
                {
                    mCodeText = wordField.Code.Text;
                    TrimMergeCodeText(ref mCodeText);
                    //if the document is a label then we need all fields with in that label separately so break it where label ends
                    if (islabel && mCodeText.Equals("NEXT")) // we need only firs label fieldas backend will repeat the values.
                    {
                        // Label documents repeat the same codes for every label, so only the codes
                        // up to the first NEXT are sent.
                        break;
                    }
                    
                    mCodeList = mCodeList + "\"" + mCodeText + "\",";
                }

                // The story field codes are de-duplicated among themselves but not against the
                // mail-merge codes already listed, so a code can appear twice.
                if (!islabel)
                {
                    List<string> mergeCodeList = new List<string>();
                    Range curRange = null;
                    foreach (Range storyRange in thisdoc.StoryRanges)
                    {
                        curRange = storyRange;
                        GetFields(curRange.Fields, ref mergeCodeList);

                        while (curRange.NextStoryRange != null)
                        {
                            curRange = curRange.NextStoryRange;
                            GetFields(curRange.Fields, ref mergeCodeList);
                        }
                    }
                    foreach (string mergecode in mergeCodeList)
                        mCodeList = mCodeList + "\"" + mergecode + "\",";
                }

                // The trailing comma is removed, so ["Name","Street"] becomes "Name","Street".
                // With no codes the string is empty before encoding.
                mCodeList = mCodeList.TrimEnd(new char[] { ',' });
                mCodeList = Util.String2Base64(mCodeList);
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
                mCodeList = string.Empty;
            }
            return mCodeList;
        }

        /// <summary>
        /// Counts labels as one plus one per NEXT field. For example Name, NEXT, Name, NEXT, Name
        /// gives 3. A document without mail-merge fields gives 0.
        /// </summary>
        private int GetNoOfLabels(ref Document thisdoc)
        {
            int labelCount = 0;
            try
            {
                if (thisdoc.MailMerge.Fields.Count > 0)
                    labelCount = 1;
                
                //get no of labels
                foreach (MailMergeField wordField in thisdoc.MailMerge.Fields)
                {
                    string mCodeText = wordField.Code.Text;
                    TrimMergeCodeText(ref mCodeText);
                    if (mCodeText.Equals("NEXT"))
                        labelCount++;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return labelCount;
        }

        /// <summary>
        /// A document with any shape or table is not blank. Otherwise it is blank unless its text
        /// still has content after trimming carriage returns and spaces; for example "\r \r" counts
        /// as blank, while a tab-only body does not. An exception leaves the result true.
        /// </summary>
        private bool IsBlankDocument(Document thisdoc)
        {
            bool isBlank = true;
            try
            {
                if (thisdoc == null)
                    thisdoc = _ApplicationObject.ActiveWindow.Document;

                int tblCount = thisdoc.Content.Tables.Count;
                
                int charCount = thisdoc.Characters.Count;
                
                int shpsCount = thisdoc.Shapes.Count;

                if (shpsCount > 0 || tblCount > 0)
                    isBlank = false;
                else if (charCount > 1) // for new document 1 characters will exist
                {
                    string txt = thisdoc.Content.Text;
                    txt = txt.Trim(new char[] { '\r',' '});
                    if(!string.IsNullOrEmpty(txt))
                        isBlank = false;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return isBlank;
        }
        #endregion
        /// <summary>
        /// Passes the file path, contact id and subject straight to the service connection.
        /// </summary>
        public void EmailThisDoc(string sFilePath, string ContactId, string EmailSubject)
        {
            _SmartBinder.EmailThisDoc(sFilePath, ContactId, EmailSubject);
        }

        /// <summary>
        /// True only when the document carries a non-empty key and the DocumentMap has a LetterInfo
        /// for it. HasLetterInfo reads the property a second time for that lookup.
        /// </summary>
        public bool IsDocumentUpdated(ref Document Doc)
        {
            bool isupdated = false;
            try
            {
                string docTagetId = GetDocProperty(ref Doc);

                if (!string.IsNullOrEmpty(docTagetId))
                {
                    if (HasLetterInfo(ref Doc))
                        isupdated = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex);
            }
            return isupdated;
        }

 
}
}
