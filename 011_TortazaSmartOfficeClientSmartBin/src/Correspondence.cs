/*
 * Reads a batch of correspondence transactions from XML, checks each one against its stored
 * settings, and once the user confirms in the main form, prints, labels or emails each confirmed
 * recipient's letter and records a status per transaction. Parse must run before Run, because it
 * fills the transaction element list and the user id that every later step reads. Run classifies
 * the transactions in InitTransactionProcess, which builds _TransList. RunTransaction then shows
 * the form and runs ProcessAllTransactions on a task that it waits on. ProcessAllTransactions
 * calls ProcessTransaction for each entry, which sends that transaction's recipients through its
 * own PrintQueue. _TransList, _unprocessedContacts, _PrintOnBothSide and _UserId carry state
 * between these stages.
 */
using Tortaza.SmartOffice.Client.SmartBinderPro;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using static Tortaza.SmartOffice.Client.SmartBinderPro.DataHelper;
using static Tortaza.SmartOffice.Client.SmartBinderPro.EnumInfo;
using static Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Holds one run's worth of state, so an instance is meant for a single Parse followed by a
    /// single Run.
    /// </summary>
    class Correspondence
    {
        // Declare variable
        DataHelper _DataHelper;
        /// <summary>
        /// Every transaction element found by Parse, valid or not; its count is the total that Run
        /// compares the status counts against.
        /// </summary>
        List<XElement> _TransElementList;
        /// <summary>
        /// Keyed by upper-cased transaction id, and holds only transactions that passed every check
        /// in InitTransactionProcess; these are the ones shown in the form and processed.
        /// </summary>
        Dictionary<string, CorrTransactionHelper> _TransList;
        /// <summary>
        /// Names of contacts whose letter file was missing at processing time, gathered across all
        /// transactions of the run and written to a text file at the end.
        /// </summary>
        List<string> _unprocessedContacts = new List<string>();
        /// <summary>
        /// Copied from the form only after the user presses OK, and then applied to every
        /// PrintQueue that ProcessTransaction creates.
        /// </summary>
        bool _PrintOnBothSide;

        /// <summary>
        /// Stays empty until Parse finds a uid attribute; it is passed to every
        /// CorrTransactionHelper, to the form and to session validation.
        /// </summary>
        string _UserId = string.Empty;

        public Correspondence()
        {
            _DataHelper = new DataHelper();
            _TransElementList = new List<XElement>();
            _TransList = new Dictionary<string, CorrTransactionHelper>();
        }
        /// <summary>
        /// Returns true only when at least one transaction element exists; malformed XML is logged
        /// and gives false, leaving the previous element list in place.
        /// </summary>
        public bool Parse(string xmlstr)
        {
            bool bRet = false;
            try
            {
                XDocument xdoc = XDocument.Parse(xmlstr);
                // Descendants matches transaction elements at any depth, not only direct children
                // of the root.
                _TransElementList = xdoc.Descendants("transaction").ToList();
                _UserId = Xml.GetAttributeValue(xdoc.Root, "", "uid");

                if (string.IsNullOrEmpty(_UserId))
                {
                    // Falls back to the root's first child node when the root itself has no uid,
                    // so the id may sit one level down.
                    _UserId = Xml.GetAttributeValue(xdoc.Root.FirstNode as XElement, "", "uid");
                }

                bRet = (_TransElementList.Count > 0) ? true : false;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bRet;
        }
        /// <summary>
        /// Returns true only when the form was reached without an exception; the all-invalid and
        /// all-done cases show a message and return false.
        /// </summary>
        public bool Run()
        {
            bool bRet = false;
            try
            {
                // The running flag is cleared in the finally block, so it is reset even on the
                // early returns and on exceptions.
                _DataHelper.UpdateAppUserCorrRunning(true);

                Dictionary<string, eTransactionStatus> res = InitTransactionProcess();
                int TotalTrans = _TransElementList.Count();
                // The two checks below stop only when every transaction shares one status; for
                // example, 3 transactions with 1 INVALID and 2 DONE pass both checks and reach
                // RunTransaction with an empty _TransList.
                int InvalidTrans = res.Select(x => x.Value).Where(y => y == eTransactionStatus.INVALID).Count();
                int DoneTrans = res.Select(x => x.Value).Where(y => y == eTransactionStatus.DONE).Count();
                int InitTrans = res.Select(x => x.Value).Where(y => y == eTransactionStatus.NONE).Count();

                // All Transaction is Invalid
                if (InvalidTrans == TotalTrans)
                {
                    MessageBoxEx.Show(ResourceHelper.MSG_INVALID_CORR, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return bRet;
                }

                // All Transaction is Done
                if (DoneTrans == TotalTrans)
                {
                    MessageBoxEx.Show(ResourceHelper.MSG_CORR_ALREADY_DONE, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return bRet;
                }

                RunTransaction();
                bRet = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _DataHelper.UpdateAppUserCorrRunning(false);
                Util.ProgressBar.End();
            }
            return bRet;
        }
        /// <summary>
        /// Classifies each transaction as INVALID, DONE or NONE (pending), and adds only the NONE
        /// ones to _TransList together with their parsed settings and recipients.
        /// </summary>
        Dictionary<string, eTransactionStatus> InitTransactionProcess()
        {
            Dictionary<string, eTransactionStatus> res = new Dictionary<string, eTransactionStatus>();

            try
            {
                for (int i = 0; i < _TransElementList.Count; i++)
                {
                    // Variable Declaration
                    string TransactionID = Xml.GetAttributeValue(_TransElementList[i], "", "id").ToUpper();

                    // Temp folders for the id are cleared before anything else, including for
                    // transactions that turn out invalid or done.
                    Util.ClearTempFolders(TransactionID);
                                       
                    Util.ProgressBar.SetText(ResourceHelper.MSG_RETRIEVING_CORR_DETAIL);

                    SmartObject CorrTrans = _DataHelper.GetTransactionSetting(TransactionID);
                    if (CorrTrans == null)
                    {
                        res.Add(TransactionID, eTransactionStatus.INVALID);
                        continue;
                    }

                    // A transaction whose stored status column already equals DONE is not
                    // processed again.
                    if (CorrTrans.GetAttrValue(Constants.CorrTransSettings.COL_STATUS).ToInt() == (int)eTransactionStatus.DONE)
                    {
                        res.Add(TransactionID, eTransactionStatus.DONE);
                        continue;
                    }

                    CorrTransactionHelper CTHelper = new CorrTransactionHelper(_UserId, TransactionID);

                    if (!CTHelper.ParseCorrTransSettings(CorrTrans))
                    {
                        res.Add(TransactionID, eTransactionStatus.INVALID);
                        continue;
                    }

                    // The handler turns progress events raised while the primary detail is fetched
                    // into percentage text on the progress bar.
                    _DataHelper.OnPageRequestCompleteEvent += _DataHelper_OnPageRequestCompleteEvent;

                    Util.ProgressBar.SetText(ResourceHelper.MSG_PREPARING_CORR);
                    SmartObjectArray CorrData = _DataHelper.GetTransactionPrimaryDetail(TransactionID);
                    if (CorrData == null)
                    {
                        res.Add(TransactionID, eTransactionStatus.INVALID);
                    }
                    else
                    {
                        // Only transactions whose primary detail came back non-null get recipients
                        // and a place in _TransList.
                        CTHelper.AddConfirmedRecipients(CorrData);
                        res.Add(TransactionID, eTransactionStatus.NONE);
                        _TransList.Add(TransactionID, CTHelper);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // Runs even when the loop ends in an exception, so the handler subscription does
                // not outlive this method.
                _DataHelper.OnPageRequestCompleteEvent -= _DataHelper_OnPageRequestCompleteEvent;
            }

            return res;
        }
        /// <summary>
        /// Reacts only to the correspondence search request id; for example, a progress value of 40
        /// shows the preparing message followed by "(40%)".
        /// </summary>
        private void _DataHelper_OnPageRequestCompleteEvent(object sender, string requestid, int progressPercent)
        {
            try
            {
                if (requestid.Equals(SIRequestResponseIds.CORRTRANSACTION_SEARCH))
                {
                    Util.ProgressBar.SetText(string.Format("{0}...  ({1}%)", ResourceHelper.MSG_PREPARING_CORR, progressPercent));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Marks every pending transaction PROCESSING before the form opens, then either processes
        /// them on OK or marks them CANCEL. In both cases the finally block calls
        /// CallProcessCorrTransData with id 0 and true for each transaction.
        /// </summary>
        void RunTransaction()
        {
            try
            {
                // Wraps processing so its exceptions are logged and the log is flushed inside the
                // task, rather than reaching the outer catch.
                Action a = () =>
                {
                    // Process Transactions
                    try
                    {
                        ProcessAllTransactions();
                    }
                    catch (Exception ex)
                    {
                        Util.LogException(ex);
                    }
                    finally
                    {
                        Util.LogFlush();
                    }
                };

                Util.ProgressBar.SetText(ResourceHelper.MSG_UPDATING_CORR_STATUS);
                foreach (CorrTransactionHelper CTHelper in _TransList.Values)
                {
                    _DataHelper.SetTransactionSettingStatus(CTHelper.Settings.SettingsIDTxt, eTransactionStatus.PROCESSING, CTHelper.SelectedPrinter);
                }
                Util.ProgressBar.SetText(ResourceHelper.MSG_PREPARING_CORR);
                Form_Main frmMain = new Form_Main();
                frmMain.CorrTransList = _TransList;
                frmMain.UserId = _UserId;

                // The form receives the same dictionary instance, so any changes it makes to the
                // helpers are what ProcessAllTransactions then works on.
                if (frmMain.ShowDialog() == DialogResult.OK)
                {
                    _PrintOnBothSide = frmMain.PrintOnBothSide;
                    // The task is started and waited on at once, so this method does not continue
                    // until every transaction has finished processing.
                    var uiThread = new Task(a);
                    uiThread.Start();
                    uiThread.Wait();

                    // The completion message is skipped when the user has chosen to hide it under
                    // the "SbHideCompleteMsg" key.
                    if (!SmartOfficeClientLib.Util.HideDialog(Globals.APP_NAME, "SbHideCompleteMsg"))
                    {
                        MessageBoxEx1.Show(ResourceHelper.MSG_CORR_SUCCESSFULLY_DONE, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (_unprocessedContacts.Count > 0)
                    {
                        // An 8-character unique suffix keeps each run's list in its own file;
                        // Process.Start then opens that file with the application registered for
                        // .txt.
                        string profile = Path.Combine(Util.GetTempDirectory(eDirectoryType.TEMP), "UnprocessedContacts_" + Util.GetUniqueString(8) + ".txt");
                        File.WriteAllLines(profile, _unprocessedContacts.ToArray(), Encoding.UTF8);
                        Process.Start(profile);
                    }
                }
                else
                {
                    foreach (CorrTransactionHelper CTHelper in _TransList.Values)
                    {
                        _DataHelper.SetTransactionSettingStatus(CTHelper.Settings.SettingsIDTxt, eTransactionStatus.CANCEL, CTHelper.SelectedPrinter);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // Runs after success, cancel or an exception alike, for every transaction that
                // reached _TransList.
                foreach (var transid in _TransList.Keys)
                {
                    _DataHelper.CallProcessCorrTransData(transid, 0, true);
                }

                Util.ProgressBar.End();
                Util.TrayPopUp.End();
            }
        }
        /// <summary>
        /// Processes transactions in dictionary order and writes each one's resulting status right
        /// after it finishes, so earlier results are already saved if a later transaction fails.
        /// </summary>
        void ProcessAllTransactions()
        {
            try
            {
                // Calculate total recipients
                int TotRec = 0;
                // ProRec offsets the progress numbering; for example, with transactions of 3 and 5
                // recipients, TotRec is 8 and the second transaction's first record shows as 4/8.
                int ProRec = 0;
                int TotEmailTrans = 0;
                foreach (CorrTransactionHelper CTHelper in _TransList.Values)
                {
                    TotRec += CTHelper.ConfirmedRecipients.Count;
                    if (CTHelper.Settings.Method == System.Convert.ToInt16(eLetterSentMethod.EMAIL))
                        TotEmailTrans++;
                }

                try
                {
                    // The master signature folder is deleted once per run, and only when at least
                    // one transaction uses the email method; a failure here is logged and does not
                    // stop processing.
                    if (TotEmailTrans > 0)
                    {
                        string smpath = Util.GetTempDirectory(eDirectoryType.MASTER_SIGNATURE);
                        DirectoryInfo smDInfo = new DirectoryInfo(smpath);
                        Util.LogMessage("deleting Master signature folder.");
                        if (smDInfo.Exists)
                            Directory.Delete(smpath, true);
                    }
                }
                catch (Exception ex)
                {
                    Util.LogMessage("exception in deleting Master signature folder.");
                    Util.LogException(ex);
                }

                for (int i = 0; i < _TransList.Count(); i++)
                {
                    string transid = _TransList.ElementAt(i).Key;
                    CorrTransactionHelper CTHelper = _TransList.ElementAt(i).Value;
                    // Attachments are validated right before each transaction is processed, not
                    // during InitTransactionProcess.
                    CTHelper.Settings.ValidateAttachments();
                    eTransactionStatus status = ProcessTransaction(CTHelper, TotRec, ProRec);
                    _DataHelper.SetTransactionSettingStatus(CTHelper.Settings.SettingsIDTxt, status, CTHelper.SelectedPrinter);
                    // Adds the full recipient count even when the transaction stopped early, so
                    // numbering for the next transaction still starts after this one's range.
                    ProRec += CTHelper.ConfirmedRecipients.Count;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                Util.ProgressBar.End();
                Util.TrayPopUp.End();
            }
        }
        /// <summary>
        /// Creates a PrintQueue per transaction and always stops it and waits for printing to drain
        /// in the finally block, including on early returns. Returns DONE, or PARTIALDONE when
        /// anything was skipped or interrupted.
        /// </summary>
        eTransactionStatus ProcessTransaction(CorrTransactionHelper CTHelper, int TotalRecip, int ProcessedRecip)
        {
            eTransactionStatus status = eTransactionStatus.PROCESSING;
            var queue = new PrintQueue(CTHelper.TransactionID, CTHelper.SelectedPrinter, CTHelper.FirstPageTrayKind, CTHelper.OtherPagesTrayKind);
            queue.PrintOnBothSide = _PrintOnBothSide;
            queue.Start();
            try
            {
                DocumentHelper docHelper = CTHelper.DocHelper;
                bool isemailbatch = false;

                // For label transactions, one combined label file covers all recipients and is
                // printed once; the count in the tray text is the run-wide total, not this
                // transaction's.
                if (CTHelper.Settings.Method == (int)eLetterSentMethod.LABEL)
                {
                    Util.TrayPopUp.SetText($"Processing Labels for {TotalRecip} Contact(s)...");
                    string allLabelPath = docHelper.GetAllLabels();
                    if (File.Exists(allLabelPath))
                    {
                        Util.TrayPopUp.SetText($"Printing Labels for {TotalRecip} Contact(s)...");
                        queue.Print(allLabelPath, eLetterType.LABEL);
                    }
                    else
                    {
                        // If no label file was produced, the method returns without recording any
                        // recipient on the server.
                        status = eTransactionStatus.PARTIALDONE;
                        return status;
                    }

                    // Recipients are recorded in sequence order only after the label file has been
                    // queued.
                    Dictionary<long, CORRTRANSACTION_PRIMARY> SortedTransactions = CTHelper.SortRecipientsBySequence(CTHelper.ConfirmedRecipients);
                    for (int i = 0; i < SortedTransactions.Keys.Count; i++)
                    {
                        long CorrTransId = SortedTransactions.Keys.ElementAt(i);
                        _DataHelper.CallProcessCorrTransData(CTHelper.TransactionID, CTHelper.ConfirmedRecipients[CorrTransId].CorrTransactionID, false);
                    }
                }
                else
                {
                    Dictionary<long, CORRTRANSACTION_PRIMARY> SortedTransactions = CTHelper.SortRecipientsBySequence(CTHelper.ConfirmedRecipients);
                    for (int i = 0; i < SortedTransactions.Keys.Count; i++)
                    {
                        // Monitor Abort Flag to stop correspondence  && Session is still valid
                        if (SIHelper.Instance.StopCorrespondence || !HasValidSession())
                        {
                            Util.TrayPopUp.End();
                            status = eTransactionStatus.PARTIALDONE;
                            // Hands off any EML files already created, so recipients handled
                            // before the stop are still emailed.
                            if (isemailbatch)
                                docHelper.StartBatchEmailing();
                            return status;
                        }

                        long CorrTransId = SortedTransactions.Keys.ElementAt(i);
                        string currentprog = $"Processing record {i + 1 + ProcessedRecip}/{TotalRecip}. {CTHelper.ConfirmedRecipients[CorrTransId].ContactFullName}";
                        Util.TrayPopUp.SetText(currentprog);
                        Util.LogMessage(currentprog);
                        // A previewed recipient already has its letter file, so only contact
                        // details are fetched; otherwise the file is downloaded and its path and
                        // flag are copied onto the working CorrTransaction.
                        if (CTHelper.ConfirmedRecipients[CorrTransId].IsPreviewed)
                        {
                            docHelper.DownloadContactDetail(CorrTransId);
                        }
                        else
                        {
                            docHelper.DownloadFile(CorrTransId);
                            CTHelper.CorrTransaction.PreviewedFilePath = CTHelper.ConfirmedRecipients[CorrTransId].PreviewedFilePath;
                            CTHelper.CorrTransaction.IsPreviewed = CTHelper.ConfirmedRecipients[CorrTransId].IsPreviewed;
                        }

                        // A missing file adds the contact to the unprocessed list and skips it
                        // entirely: no upload, no server call, and IsProcessed stays false.
                        if (!File.Exists(CTHelper.CorrTransaction.PreviewedFilePath))
                        {
                            _unprocessedContacts.Add(CTHelper.CorrTransaction.ContactFullName);
                            continue;
                        }

                        string emailbody = string.Empty;

                        // Email or print is decided by the recipient's own contact method, not by
                        // the transaction's Method setting.
                        if (CTHelper.CorrTransaction.ContactMethod == (int)EnumInfo.eLetterSentMethod.EMAIL)
                        {
                            // OUTLOOK only creates an EML and defers sending to the batch step;
                            // SMTP sends at once; SERVER returns the body, which is uploaded
                            // below. Any other option sends nothing but is still logged as
                            // emailing.
                            switch ((eEmailOption)CTHelper.Settings.EmailOption)
                            {
                                case eEmailOption.OUTLOOK:
                                    docHelper.CreateEML(CorrTransId);
                                    isemailbatch = true;
                                    break;
                                case eEmailOption.SMTP:
                                    docHelper.emailLetterUsingSMTP(CorrTransId);
                                    break;
                                case eEmailOption.SERVER:
                                    emailbody = docHelper.emailLetterUsingServer();
                                    break;
                                default:
                                    break;
                            }

                            currentprog = $"Emailing letter for {CTHelper.ConfirmedRecipients[CorrTransId].ContactFullName}";
                            Util.TrayPopUp.SetText(currentprog);
                            currentprog = $"{currentprog} using {((eEmailOption)CTHelper.Settings.EmailOption).ToString()}";
                            Util.LogMessage(currentprog);
                        }
                        else
                        {
                            // Print Document
                            currentprog = $"Printing letter for {CTHelper.ConfirmedRecipients[CorrTransId].ContactFullName}";
                            Util.TrayPopUp.SetText(currentprog);
                            Util.LogMessage(currentprog);
                            // The letter type cast from the record selects how the queue prints
                            // this file.
                            queue.Print(CTHelper.CorrTransaction.PreviewedFilePath, (eLetterType)CTHelper.CorrTransaction.LetterType);
                        }

                        // update ProcessedFilePath and ProcessedEmailBody
                        string pfname = CTHelper.ConfirmedRecipients[CorrTransId].IsModified ? CTHelper.ConfirmedRecipients[CorrTransId].PreviewedFilePath : string.Empty;
                        _DataHelper.UploadUpdatedDoc(CTHelper.ConfirmedRecipients[CorrTransId].CorrTransactionIDTxt, pfname, emailbody);


                        // Process CorrTransaction
                        bool fatalerr = false;
                        _DataHelper.CallProcessCorrTransData(CTHelper.TransactionID, CTHelper.ConfirmedRecipients[CorrTransId].CorrTransactionID, false, ref fatalerr);
                        // A fatal error from the server ends the transaction as PARTIALDONE after
                        // handing off any pending Outlook batch.
                        if (fatalerr)
                        {
                            status = eTransactionStatus.PARTIALDONE;
                            if (isemailbatch)
                                docHelper.StartBatchEmailing();
                            return status;
                        }

                        // Set only after the server call succeeded without a fatal error.
                        CTHelper.ConfirmedRecipients[CorrTransId].IsProcessed = true;
                    }
                }

                // Outlook emails are sent together here, after every recipient of this transaction
                // has been handled.
                if (isemailbatch)
                {
                    Util.TrayPopUp.SetText("Starting batch emailing...");
                    Util.LogMessage("Starting batch emailing...");
                    docHelper.StartBatchEmailing();
                }

                queue.Stop();

                // _unprocessedContacts is shared across every batch in this run, so one skipped
                // contact in an earlier batch marks every later batch PARTIALDONE even if all of
                // its own letters went out.
                status = (_unprocessedContacts.Count > 0) ? eTransactionStatus.PARTIALDONE : eTransactionStatus.DONE;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                status = eTransactionStatus.PARTIALDONE;
            }
            finally
            {
                queue.Stop();
                // Polls once a second until the queue reports it is no longer printing, so the
                // next transaction does not start while this one's jobs are still spooling.
                while (queue.IsPrinting) { Thread.Sleep(1000); }
                Util.TrayPopUp.End();
                Util.LogFlush();
            }
            return status;
        }
        /// <summary>
        /// Creates a new session object and validates it for _UserId on each call, which is once
        /// per recipient in ProcessTransaction.
        /// </summary>
        bool HasValidSession()
        {
            bool bRet = false;
            try
            {
                SBDXOSession SBSession = new SBDXOSession();
                switch (SBSession.ValidateSession(_UserId))
                {
                    // Not-found and not-valid both show the same error message before returning
                    // false.
                    case SBDXOSession.eSessionStatus.SESSION_NOT_FOUND:
                    case SBDXOSession.eSessionStatus.SESSION_NOT_VALID:
                        MessageBoxEx.Show(ResourceHelper.MSG_NOSESSION_INBETWEEN_WORKFLOW, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bRet = false;
                        break;
                    case SBDXOSession.eSessionStatus.SESSION_VALID:
                        bRet = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception, or a status not handled by the switch, leaves the result false,
                // which ProcessTransaction treats as a lost session.
                Util.LogException(ex);
            }
            return bRet;
        }


    }
}
