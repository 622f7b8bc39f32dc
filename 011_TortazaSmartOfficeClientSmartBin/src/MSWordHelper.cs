/*
 * Drives Microsoft Word through COM interop to convert, print, preview, combine and fill in
 * documents. Each public operation starts its own hidden Word instance, opens the file it works
 * on, does one job, and in its finally block either closes that document or quits Word. Failures
 * are logged and not rethrown, so callers learn of them only from a false or empty return value or
 * an unchanged file. Printing is split across calls: the constructor records the printer's
 * starting duplex value, Print stores the document, printer and type in fields for PrintDocument,
 * and ResetDuplexSetting writes the recorded value back afterwards. MailMerge hands each merge
 * field to ExpandField, which uses TrimMergeCodeText to get the code and InsertMCTable to build
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Word = Microsoft.Office.Interop.Word;
using Core = Microsoft.Office.Core;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    partial class MSWordHelper
    {

        #region Constructors
        public MSWordHelper() { }

        /// <summary>
        /// Records the printer's current duplex value in _InitialPrinterSetting so that
        /// ResetDuplexSetting can restore it after a double-sided print. An exception from the
        /// lookup is logged, and _InitialPrinterSetting then stays 0.
        /// </summary>
        public MSWordHelper(bool printonbothside, string printername)
        {
            try
            {
                _PrintOnBothSide = printonbothside;
                string errmsg = string.Empty;
                // The value is read here and not in Print, so the setting is captured before
                // PrintDocument changes it.
                _InitialPrinterSetting = Printer.GetDuplexValue(printername);
                Util.LogMessage("_InitialPrinterSetting in constructor :" + _InitialPrinterSetting);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion Constructors
        #region Properties
        /// <summary>
        /// Set by App_DocumentBeforeClose when the document at _DocPath closes. Once it is true,
        /// wait returns false and the preview wait ends.
        /// </summary>
        bool _PreviewClosed = false;
        /// <summary>
        /// Filled only by Print. ResetDuplexSetting uses it, so Print must run before the reset to
        /// target the right printer.
        /// </summary>
        string _PrinterName;
        /// <summary>
        /// Path of the document being printed or previewed. App_DocumentBeforeClose compares Word's
        /// FullName against it with exact string equality.
        /// </summary>
        string _DocPath;
        EnumInfo.eLetterType _DocType;
        bool _PrintOnBothSide;
        /// <summary>
        /// Duplex value captured in the constructor and written back by ResetDuplexSetting.
        /// </summary>
        int _InitialPrinterSetting;

        internal bool PrintOnBothSide
        {
            get { return _PrintOnBothSide; }
            set { _PrintOnBothSide = value; }
        }

        #endregion Properties

        #region SaveAs
        /// <summary>
        /// Opens srcfile in a new hidden Word instance and writes it to destfile as RTF. Errors are
        /// logged, so a failed conversion leaves destfile missing or stale and no exception reaches
        /// the caller.
        /// </summary>
        public void SaveAs(string srcfile,
            string destfile)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                // Start an instance of Word.
                App = new Word.Application();

                object missing = Type.Missing;
                object readOnly = srcfile;
                object writePwd = false;
                object readOnlyReccomended = false;
                object docname = destfile;
                object fileformat = Word.WdSaveFormat.wdFormatRTF;


                object confirmationConversion = true;
                //Open a document and save it into RTF document
                App.Visible = false;

                // Opens srcfile writable, without adding it to the recent files list, and
                // invisible. The variable readOnly holds the source path in the FileName position.
                Doc = App.Documents.Open(
                ref readOnly, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                ref missing, ref missing, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                ref missing, ref missing, ref missing);


                Doc.SaveAs(ref docname, ref fileformat, ref missing, ref missing, ref confirmationConversion,
                    ref missing, ref missing, ref missing, ref missing, ref readOnlyReccomended,
                    ref readOnlyReccomended, ref missing, ref missing, ref missing, ref missing, ref missing);

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // Cleanup runs on success and on failure. backgroundSave is false and fills the
                // SaveChanges position of Close and Quit, so any unsaved edits are discarded; the
                // RTF copy has already been written by SaveAs.
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;
                    try
                    {

                        // Marks the Normal template as saved so that quitting does not stop on a
                        // save prompt for it.
                        App.NormalTemplate.Saved = true;
                        // Only the document is closed when the instance holds other documents.
                        // Because App was started by this method, it normally holds just Doc, so
                        // the else branch quits Word entirely.
                        if (App.Documents.Count > 1 && Doc != null)
                        {
                            Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                            Doc = null;
                        }
                        else
                        {
                            App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                            App = null;
                            Doc = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.LogException(ex);
                    }
                }
            }
        }//SaveAs

        /// <summary>
        /// Like the two-argument SaveAs, but first sets the document's mail-merge main document
        /// type from LetterType. An empty destfile saves the source in place instead of writing RTF
        /// elsewhere.
        /// </summary>
        public void SaveAs(string srcfile,
            string destfile, int LetterType)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                // Start an instance of Word.
                App = new Word.Application();

                object missing = Type.Missing;
                object readOnly = srcfile;
                object writePwd = false;
                object readOnlyReccomended = false;
                object docname = destfile;
                object fileformat = Word.WdSaveFormat.wdFormatRTF;


                object confirmationConversion = true;
                //Open a document and save it into RTF document
                App.Visible = false;
                // Fills Open's OpenAndRepair position. It is true only when destfile is empty,
                // which is the case where the file is saved in place.
                object attatchments = string.IsNullOrEmpty(destfile) ? true : false;

                Doc = App.Documents.Open(
                ref readOnly, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                ref missing, ref missing, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref readOnlyReccomended, ref attatchments,
                ref missing, ref missing, ref missing);

                // For example, an ENVELOPE letter type makes the file an envelope merge main
                // document, while LETTER or FORM_LETTER clears its merge type.
                Doc.MailMerge.MainDocumentType = GetDocType(LetterType);
                if (string.IsNullOrEmpty(destfile))
                {
                    Doc.Save();
                }
                else
                {
                    Doc.SaveAs(ref docname, ref fileformat, ref missing, ref missing, ref confirmationConversion,
                        ref missing, ref missing, ref missing, ref missing, ref readOnlyReccomended,
                        ref readOnlyReccomended, ref missing, ref missing, ref missing, ref missing, ref missing);
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;
                    try
                    {

                        App.NormalTemplate.Saved = true;
                        if (App.Documents.Count > 1 && Doc != null)
                        {
                            Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                            Doc = null;
                        }
                        else
                        {
                            App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                            App = null;
                            Doc = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.LogException(ex);
                    }
                }
            }
        }//SaveAs

        /// <summary>
        /// Maps an integer letter type to Word's merge main document type. It casts the int to
        /// EnumInfo.eLetterType, so any value that matches no listed case, including numbers
        /// outside the enum, falls through to form letters.
        /// </summary>
        private Word.WdMailMergeMainDocType GetDocType(int LetterType)
        {
            Word.WdMailMergeMainDocType docType = Word.WdMailMergeMainDocType.wdFormLetters;
            try
            {
                switch ((EnumInfo.eLetterType)LetterType)
                {
                    case EnumInfo.eLetterType.ENVELOPE:
                        docType = Word.WdMailMergeMainDocType.wdEnvelopes;
                        break;
                    case EnumInfo.eLetterType.LABEL:
                        docType = Word.WdMailMergeMainDocType.wdMailingLabels;
                        break;

                    // Plain letters and form letters are both stored as non-merge documents.
                    case EnumInfo.eLetterType.LETTER:
                    case EnumInfo.eLetterType.FORM_LETTER:
                        docType = Word.WdMailMergeMainDocType.wdNotAMergeDocument;
                        break;
                    default:
                        docType = Word.WdMailMergeMainDocType.wdFormLetters;
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return docType;
        }


        #endregion SaveAs

        #region Print

        /// <summary>
        /// Stores the arguments in fields, because PrintDocument takes no parameters and reads them
        /// from _DocPath, _PrinterName and _DocType.
        /// </summary>
        public void Print(string docpath, string printername, EnumInfo.eLetterType doctype)
        {
            try
            {
                _DocPath = docpath;
                _PrinterName = printername;
                _DocType = doctype;
                PrintDocument();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Prints _DocPath on _PrinterName through a hidden Word instance. It switches Word's
        /// active printer only when needed and restores it in finally, chooses the paper tray from
        /// _DocType, and turns on duplex through DuplexSettings for double-sided letters. It then
        /// waits until background printing finishes before closing Word.
        /// </summary>
        private void PrintDocument()
        {

            Word.Application App = null;
            Word.Document Doc = null;
            string oldprinter = string.Empty;

            try
            {
                // Start an instance of Word.
                App = new Word.Application();
                Util.LogMessage("Default Printer : " + App.ActivePrinter.ToString());
                Util.LogMessage("Printer Selected : " + _PrinterName);
                // Word's ActivePrinter string can carry more than the bare printer name, so a
                // case-insensitive Contains check decides whether a switch is needed.
                string ActivePrinter = App.ActivePrinter.ToUpper();
                if (!string.IsNullOrEmpty(_PrinterName) && !ActivePrinter.Contains(_PrinterName.ToUpper()))
                {
                    Util.LogMessage("Setting Printer as Active Printer");
                    try
                    {
                        // A non-empty oldprinter is the signal for finally to restore Word's
                        // previous active printer. A failure to switch is swallowed, and the job
                        // then goes to whatever printer is active.
                        oldprinter = App.ActivePrinter;
                        App.ActivePrinter = _PrinterName;
                    }
                    catch (Exception ex) { }
                }

                object readOnly = _DocPath;
                object missing = Type.Missing;
                object readOnlyRecc = false, isVisible = true;
                object rev = false;

                App.Visible = false;

                // Opens the document writable and invisible. rev is false and fills the
                // AddToRecentFiles and OpenAndRepair positions.
                Doc = App.Documents.Open(
                          ref readOnly, ref missing, ref readOnlyRecc, ref rev, ref missing, ref missing, ref missing,
                          ref missing, ref missing, ref missing, ref missing, ref readOnlyRecc, ref rev, ref missing,
                          ref missing, ref missing);
                Doc.Activate();

                // Envelopes are fed from the manual envelope feed on both the first and later
                // pages. Every other type uses the printer's default bin.
                if (_DocType == EnumInfo.eLetterType.ENVELOPE)
                {
                    Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                    Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                }
                else
                {
                    Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterDefaultBin;
                    Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterDefaultBin;

                }
                Util.LogMessage("_PrintOnBothSide " + _PrintOnBothSide.ToString());
                Util.LogMessage("_DocType == " + _DocType.GetText());

                //Duplex Printing not supported by MS Word,  hence, using Application DuplexHelper
                if (_PrintOnBothSide)
                {
                    // Duplex is switched on only for LETTER and FORM_LETTER types with
                    // PrintOnBothSide set. Envelopes and labels print single-sided even when the
                    // flag is on.
                    if (_DocType == EnumInfo.eLetterType.LETTER ||
                        _DocType == EnumInfo.eLetterType.FORM_LETTER)
                    {
                        Util.LogMessage("setting duplex printing to true on printer");
                        DuplexSettings ds = new DuplexSettings();
                        string errmsg = string.Empty;
                        // When no printer was chosen, Word's active printer string is passed. The
                        // value 2 is written here, and the caller must run ResetDuplexSetting
                        // afterwards to put back the value captured in the constructor.
                        ds.SetPrinterDuplex(string.IsNullOrEmpty(_PrinterName) ? App.ActivePrinter.ToString() : _PrinterName, 2, out errmsg);
                        if (!string.IsNullOrEmpty(errmsg))
                        {
                            Util.LogMessage("err in setting duplex " + _PrinterName + Environment.NewLine + errmsg);
                        }
                    }
                }//Logic for DuplexPrinting

                // isVisible is true and fills PrintOut's Background position, so the call returns
                // before spooling is done. That is why the status is polled below.
                Doc.PrintOut(ref isVisible, ref rev, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                //Wait briefly for printing before closing the doc
                Thread.Sleep(10);
                //StatusBar and Background printing conflicts when set, hence wait for them by polling
                while (App.BackgroundPrintingStatus > 0)
                {
                    // Closing the document or quitting Word while BackgroundPrintingStatus is
                    // above 0 would cut off the job, so the loop sleeps 100 ms between checks.
                    Thread.Sleep(100);
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    // Restores the printer saved before the switch, so Word's default is unchanged
                    // for later sessions.
                    if (!string.IsNullOrEmpty(oldprinter))
                    {
                        Util.LogMessage("Restoring Old Printer " + oldprinter + " as Active Printer");
                        App.ActivePrinter = oldprinter;
                    }
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;


                    App.NormalTemplate.Saved = true;
                    // Unlike the other cleanups, this block has no try, so an exception raised
                    // here leaves PrintDocument and is caught by Print.
                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }
        }

        #endregion Print

        #region Preview
        /// <summary>
        /// Shows the document through PrintPreview and reports an edit by comparing the file's UTC
        /// last-write time before and after. It returns false without previewing when docpath does
        /// not exist.
        /// </summary>
        public bool Preview(string docpath, bool openreadonly, ref bool ismodified)
        {
            bool ret = false;
            try
            {
                if (File.Exists(docpath))
                {
                    FileInfo finfo = new FileInfo(docpath);
                    // Reads the timestamp before the preview opens, since saves made while it is
                    // open change the file.
                    DateTime lastwritetimebefore = finfo.LastWriteTimeUtc;
                    ret = PrintPreview(docpath, openreadonly);

                    FileInfo finfoafter = new FileInfo(docpath);
                    DateTime lastwritetimeafter = finfoafter.LastWriteTimeUtc;
                    // ismodified is only ever set to true, never cleared, so the caller must pass
                    // it in as false. A read-only preview never reports a change, even if the
                    // timestamp moved.
                    if (!openreadonly && lastwritetimebefore.CompareTo(lastwritetimeafter) != 0)
                    {
                        ismodified = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return ret;
        }

        //Is triggered when the preview is closed
        //On closing the preview, save the document and bring the focus back to winform app
        void App_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
        {
            try
            {
                // Saves any unsaved edits silently on close, which is how changes made during
                // preview reach disk and move the timestamp Preview checks.
                if (Doc.Saved == false)
                    Doc.Save();

                // Only the closing of the previewed file itself ends the wait. Other documents
                // closing in the same instance leave _PreviewClosed false.
                if (Doc.FullName.Equals(_DocPath))
                    _PreviewClosed = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        //Sets the focus to the Whole Object Active Document containing the Apptype
        //Word Document Object Within Word App
        private void SetFocus(ref Word.Document thisdoc)
        {
            // Rebuilds Word's window title as document caption, a dash, then application caption.
            // It looks for a top-level window of class OpusApp with that exact title and focuses
            // it only if a handle is found.
            try
            {
                //get the windowname
                string windowname = thisdoc.ActiveWindow.Caption + " - " + thisdoc.Application.Caption;
                //get the window handle
                IntPtr windowhandle = Native.FindWindow("OpusApp", windowname);
                if (windowhandle != IntPtr.Zero)
                    Display.SetFocus(windowhandle);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        //Wait loop for MS Word preview
        private bool wait(ref Word.Application App, ref Word.Document Doc)
        {
            // Returns true while the preview of Doc is still going and the caller should keep
            // waiting, and false once it has ended. Any exception inside also gives false, which
            // ends the wait.
            bool ret = false;
            try
            {
                // A close already seen by App_DocumentBeforeClose ends the wait at once, before
                // any Word object is touched.
                if (_PreviewClosed == true)
                    return ret;//Returns false

                string activedoc = string.Empty;
                //  ActiveDocument throws an COMException might indicate that a modal dialog is open and the document is not available.
                try
                {
                    activedoc = App.ActiveDocument.FullName;
                }
                catch (Exception ex) { activedoc = string.Empty; }

                //There are instances where the preview is loading and the ActiveDocument Throws Error
                if (!string.IsNullOrEmpty(activedoc) && activedoc.Equals(Doc.FullName))
                {
                    FileInfo finfo = new FileInfo(Doc.FullName);
                    // The file name is stripped from the caption first, so a file whose own name
                    // contains "(preview)" cannot match. Without the preview caption, Word's
                    // PrintPreview flag decides.
                    if (App.ActiveDocument.ActiveWindow.Caption.Replace(finfo.Name, "").ToLower().Contains("(preview)"))
                        return true;
                    else
                        return App.PrintPreview;
                }
                else
                {
                    // Keeps waiting when the active document is unreadable or is a different
                    // document, as happens while the preview is still loading or a dialog is open.
                    ret = true;
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return ret;
        }
        #endregion Preview

        #region HelperMeths
        /// <summary>
        /// Writes _InitialPrinterSetting back to _PrinterName through DuplexSettings. It relies on
        /// the constructor having captured that value for the same printer that Print later stored.
        /// </summary>
        internal void ResetDuplexSetting()
        {
            try
            {
                DuplexSettings ds = new DuplexSettings();
                string errmsg = string.Empty;

                // An error text from the setter is logged rather than thrown, and "Done
                // Resetting..." is logged either way.
                ds.SetPrinterDuplex(_PrinterName, _InitialPrinterSetting, out errmsg);
                if (!string.IsNullOrEmpty(errmsg))
                {
                    Util.LogMessage("errmsg resetting " + _PrinterName + Environment.NewLine + errmsg);
                }
                Util.LogMessage("Done Resetting...");
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion Helper

        #region Static Meths

        /// <summary>
        /// Copies the primary header of headerDoc's first section and the primary footer of
        /// footerDoc's first section into letterDoc as Word XML. HFP and FFP choose whether each
        /// one goes into the first-page slot or the primary slot. A missing header or footer file
        /// just skips that part, and letterDoc is saved on close.
        /// </summary>
        public void MergeHeaderFooter(string letterDoc,
            string headerDoc,
            string footerDoc,
            bool HFP,
            bool FFP)
        {

            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                Util.LogMessage("MergeHeaderFooter using Word api");
                string sheader = string.Empty;
                string sfooter = string.Empty;

                object filename = null;
                object missing = Type.Missing;
                object readOnly = false;
                object isVisible = false;
                // True here fills the SaveChanges position of the final Close, so letterDoc is
                // saved.
                object readOnlyRecom = true;
                // Start an instance of Word
                App = new Word.Application();
                App.Visible = false;

                //Read Header Doc and extract Header from primary 
                if (File.Exists(headerDoc))
                {
                    // Doc is reused for each file in turn. Each source document is closed before
                    // the next opens, so only one document is open at a time.
                    filename = headerDoc;
                    Doc = App.Documents.Open(ref filename, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing);
                    Word.Range headerRange = Doc.Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                    // A header with no text still holds its closing paragraph mark, giving length
                    // 1, so only headers with real content are copied.
                    if (headerRange.Text.Length > 1)
                        sheader = headerRange.get_XML(false);
                    Doc.Close(ref missing, ref missing, ref missing);
                }

                //Read Footer Doc and extract Footer from primary 
                if (File.Exists(footerDoc))
                {
                    filename = footerDoc;
                    Doc = App.Documents.Open(ref filename, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing);
                    Word.Range footerRange = Doc.Sections[1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                    if (footerRange.Text.Length > 1)
                        sfooter = footerRange.get_XML(false);
                    Doc.Close(ref missing, ref missing, ref missing);
                }

                //Insert Into Letter document
                filename = letterDoc;
                Doc = App.Documents.Open(ref filename, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing);
                Doc.Activate();
                // Only the first section of the letter receives the header and footer.
                Word.Section thisSection = Doc.Sections[1];

                if (!string.IsNullOrEmpty(sheader))
                {
                    // The first-page layout is switched on here for a header, and again in the
                    // footer branch when FFP is set.
                    if (HFP | FFP)
                        Doc.PageSetup.DifferentFirstPageHeaderFooter = (int)Word.WdTriState.wdTrue;

                    // With HFP set, the header fills only the first-page slot, and later pages
                    // keep their existing primary header.
                    if (HFP)
                        thisSection.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.InsertXML(sheader, ref missing);//Insert on First page
                    else
                        thisSection.Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.InsertXML(sheader, ref missing);
                }

                if (!string.IsNullOrEmpty(sfooter))
                {
                    // FFP switches on the different first page setting itself, so it also works
                    // when no header was copied.
                    if (FFP)
                    {
                        Doc.PageSetup.DifferentFirstPageHeaderFooter = (int)Word.WdTriState.wdTrue;
                        thisSection.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range.InsertXML(sfooter, ref missing);
                    }
                    else
                        thisSection.Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.InsertXML(sfooter, ref missing);
                }

                // Word does not prompt here because the save is requested outright. If any earlier
                // step threw, this save is skipped and finally quits without saving.
                Doc.Close(ref readOnlyRecom, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;

                    // Doc is normally closed already by this point, so Word is quit. After a
                    // failure, the open document is closed or Word quit with changes discarded.
                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the full content of srcDoc at the end of destDoc and saves destDoc. A failure is
        /// logged and leaves destDoc unsaved.
        /// </summary>
        public void AppendDocument(string srcDoc, string destDoc)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                Util.LogMessage("AppendDocument using Word api");
                // Start an instance of Word.
                object destDoc_FilePath = destDoc;
                object missing = Type.Missing;
                object isVisible = false, readOnly = false, readOnlyRec = true;

                App = new Word.Application();
                App.Visible = false;
                Doc = App.Documents.Open(
                            ref destDoc_FilePath, ref missing, ref readOnly, ref readOnly, ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref missing, ref missing, ref readOnly, ref readOnly, ref missing,
                            ref missing, ref missing);
                object endpoint = 0;
                // Content.End counts the final paragraph mark. For example, an End of 120 gives
                // 119, the position of that mark, so the inserted file is placed before it.
                endpoint = Doc.Content.End - 1;
                Doc.Range(ref endpoint, ref missing).InsertFile(srcDoc, ref missing, ref missing, ref missing, ref missing);
                // readOnlyRec is true and fills the SaveChanges position, so destDoc is saved with
                // the appended content.
                Doc.Close(ref readOnlyRec, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;

                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }
        }

        /// <summary>
        /// Converts srcDoc to filtered HTML encoded as UTF-8, with PNG images allowed. It returns
        /// the HTML path, or an empty string when any step fails, because destDoc is assigned only
        /// after everything else has succeeded.
        /// </summary>
        public string SaveAsHtml(string srcDoc)
        {
            string destDoc = string.Empty;
            Word.Application App = null;
            Word.Document Doc = null;
            string filteredName = string.Empty;
            try
            {
                Util.LogMessage("SaveAsHtml using Word api");
                object readOnly = srcDoc;
                object missing = Type.Missing;

                object writePwd = false;
                object readOnlyReccomended = false;
                object fileformat = Word.WdSaveFormat.wdFormatFilteredHTML;
                object destDoc_FilePath = null;
                FileInfo finfo = new FileInfo(srcDoc);

                // A file name containing spaces is copied next to the source with underscores
                // instead. For example, "my letter.docx" becomes "my_letter.docx", and the HTML
                // path is derived from that name.
                if (finfo.Name.Contains(" "))
                {

                    filteredName = Path.Combine(finfo.DirectoryName, finfo.Name.Replace(" ", "_"));
                    finfo.CopyTo(filteredName, true);
                    // Only the output path comes from the copy. Open below still reads the
                    // original srcDoc, and the copy is deleted after conversion.
                    destDoc_FilePath = filteredName.Replace(finfo.Extension, TortazaExtensions.GetExtension(EnumInfo.eLetterFormat.HTML));
                }
                else
                {
                    destDoc_FilePath = srcDoc.Replace(finfo.Extension, TortazaExtensions.GetExtension(EnumInfo.eLetterFormat.HTML));
                }


                // Start an instance of Word.
                App = new Word.Application();
                App.Visible = false;
                Doc = App.Documents.Open(
                           ref readOnly, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                           ref missing, ref missing, ref missing, ref missing, ref missing,
                          ref missing, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                           ref missing, ref missing, ref missing);
                #region Debugging
                Doc.Activate();

                Doc.WebOptions.Encoding = Core.MsoEncoding.msoEncodingUTF8;
                Doc.WebOptions.AllowPNG = true;

                Doc.SaveAs(ref destDoc_FilePath, ref fileformat, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                // readOnlyReccomended is false and fills the SaveChanges position. SaveAs has
                // already written the HTML, so nothing more is saved.
                Doc.Close(ref readOnlyReccomended, ref missing, ref missing);

                #endregion Debugging

                #region Move Images Folder alongwith file_name folder_files

                //remove the temporary copy without spaces
                if (File.Exists(filteredName))
                    File.Delete(filteredName);

                string htmlDoc = destDoc_FilePath as string;
                FileInfo destDocFileFino = new FileInfo(htmlDoc);
                // Word writes images into a folder named after the HTML file with "_files" in
                // place of ".html". This path finds that folder.
                string docFolderPath = destDocFileFino.FullName.Replace(".html", "_files");
                if (Directory.Exists(docFolderPath))
                {
                    StringBuilder finalDoc = new StringBuilder(File.ReadAllText(destDocFileFino.FullName, Encoding.UTF8));
                    DirectoryInfo trgtFolderInfo = new DirectoryInfo(docFolderPath);
                    string unixTypeDename = trgtFolderInfo.Name + "/";
                    string winTypeDename = trgtFolderInfo.Name + "\\";
                    // Rewrites the folder references in the HTML from forward slashes to
                    // backslashes. For example, a folder named my_letter_files turns
                    // "my_letter_files/" into "my_letter_files\" throughout.
                    finalDoc = finalDoc.Replace(unixTypeDename, winTypeDename);

                    File.WriteAllText(destDocFileFino.FullName, finalDoc.ToString(), Encoding.UTF8);
                }
                destDoc = htmlDoc;
                #endregion Move to path

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;

                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }
            return destDoc;
        }//SaveAsHtml

        /// <summary>
        /// Saves srcDoc as a PDF next to the source and returns its path, or an empty string if any
        /// step fails.
        /// </summary>
        public string SaveAsPdf(string srcDoc)
        {
            string destDoc = string.Empty;
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                Util.LogMessage("SaveAsPdf using Word api");
                object readOnly = srcDoc;
                object missing = Type.Missing;

                object writePwd = false;
                object readOnlyReccomended = false;
                object fileformat = Word.WdSaveFormat.wdFormatPDF;

                FileInfo finfo = new FileInfo(srcDoc);
                // Swaps the extension for .pdf. For example, "C:\docs\a.docx" becomes
                // "C:\docs\a.pdf".
                object destDoc_FilePath = srcDoc.Replace(finfo.Extension, ".pdf");


                // Start an instance of Word.
                App = new Word.Application();
                App.Visible = false;
                Doc = App.Documents.Open(
                           ref readOnly, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                           ref missing, ref missing, ref missing, ref missing, ref missing,
                          ref missing, ref missing, ref readOnlyReccomended, ref readOnlyReccomended,
                           ref missing, ref missing, ref missing);
                #region Debugging
                Doc.Activate();

                Doc.SaveAs(ref destDoc_FilePath, ref fileformat, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing, ref missing,
                     ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                // False fills the SaveChanges position. The PDF is already written, and the source
                // file is left unchanged.
                Doc.Close(ref readOnlyReccomended, ref missing, ref missing);

                #endregion Debugging

                #region Move to path

                destDoc = destDoc_FilePath as string;

                #endregion Move to path

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;

                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }
            return destDoc;
        }//SaveAsPdf

        /// <summary>
        /// Replaces merge fields in letterDoc with values, saving the result back into the same
        /// file. MergeCodes and MergeValues are parallel arrays matched by index. With
        /// RemoveEmptyFields set, fields whose code has no value are overwritten by a space;
        /// otherwise those fields stay in place.
        /// </summary>
        public void MailMerge(string letterDoc,
            string[] MergeCodes,
            string[] MergeValues,
            bool RemoveEmptyFields = true)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                Util.LogMessage("MailMerge using Word api");
                // the Start an instance of Word.
                object destDoc_FilePath = letterDoc;
                object missing = Type.Missing;
                object readOnlyRec = false, isVisible = true, readOnlyRecom = true;

                App = new Word.Application();
                App.Visible = false;                
                Doc = App.Documents.Open(
                            ref destDoc_FilePath, ref missing, ref readOnlyRec, ref readOnlyRec,
                            ref missing, ref missing, ref missing, ref missing, ref missing,
                            ref missing, ref missing, ref readOnlyRec, ref readOnlyRec,
                            ref missing, ref missing, ref missing);

               //varible merge fields.
                Dictionary<string, string> MCV_Map = new Dictionary<string, string>();
                // A duplicate code makes Add throw, and a MergeValues array shorter than
                // MergeCodes fails on indexing. In both cases the outer catch logs the error and
                // the file is not saved.
                for (int i = 0; i < MergeCodes.Length; i++)
                {
                    // Null or empty values become a single space, so every mapped code has
                    // non-empty text to type over its field.
                    string thisval = string.IsNullOrEmpty(MergeValues[i]) ? " " : MergeValues[i];
                    MCV_Map.Add(MergeCodes[i], thisval);
                }
               
                // Runs from the highest index down because replacing a field removes it from the
                // collection. Counting down keeps the indices of the fields not yet visited valid.
                for (int f = Doc.MailMerge.Fields.Count; f >= 1; f--)
                {
                    ExpandField(MCV_Map, Doc.MailMerge.Fields[f], RemoveEmptyFields);
                }

                Word.Range rng_story = null;
                // A second pass over every story range reaches merge fields outside the main
                // document's merge collection, such as those in headers, footers and text boxes.
                foreach (Word.Range storyrange in Doc.StoryRanges)
                {
                    rng_story = storyrange;
                    for (int f = rng_story.Fields.Count; f >= 1; f--)
                    {
                        Word.Field thisField = rng_story.Fields[f];
                        if (thisField.Type == Word.WdFieldType.wdFieldMergeField)
                        {
                            ExpandField(MCV_Map, thisField, RemoveEmptyFields);
                        }
                    }//foreach field
                    // Move to next block of linked story, if any exist.
                    while (rng_story.NextStoryRange != null)
                    {
                        // Linked stories, such as headers of later sections, are chained through
                        // NextStoryRange and need their own walk.
                        rng_story = rng_story.NextStoryRange;
                        for (int f = rng_story.Fields.Count; f >= 1; f--)
                        {
                            Word.Field thisField = rng_story.Fields[f];
                            if (thisField.Type == Word.WdFieldType.wdFieldMergeField)
                            {
                                ExpandField(MCV_Map, thisField, RemoveEmptyFields);
                            }
                        }//foreach field
                    }//when next story range is not null
                }//foreach story

                // True fills the SaveChanges position, so the merged text is written to letterDoc.
                // On an earlier failure this line is skipped and finally discards the edits.
                Doc.Close(ref readOnlyRecom, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (App != null)
                {
                    object SaveChanges = Type.Missing;
                    object backgroundSave = false;

                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref backgroundSave, ref SaveChanges, ref SaveChanges);
                        App = null;
                        Doc = null;
                    }
                }
            }//finally
        }//MailMerge

        //Evaluates the Merge-code and replaces with merge-text
        //also removes the text that is not set by user
        private void ExpandField(Dictionary<string, string> MCV_Map, Word.MailMergeField field, bool removeEmpty)
        {
            try
            {
                string MCString = field.Code.Text;
                TrimMergeCodeText(ref MCString);
                if (removeEmpty == false && MCV_Map.ContainsKey(MCString) == false)
                    return;

                // Only reached for unmapped codes when removeEmpty is true; those codes get a
                // single space.
                string sValue = MCV_Map.ContainsKey(MCString) ? MCV_Map[MCString] : " ";
                field.Select();
                // A value holding the EZ-TABLE marker is built as a table at the field's position.
                // Any other value is typed over the selected field.
                if (sValue.Contains("{{[[EZ-TABLE("))
                {
                    InsertMCTable(field.Application, sValue);
                }
                else
                {
                    field.Application.Selection.TypeText(sValue);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Same replacement as the MailMergeField overload, for fields found by walking story
        /// ranges.
        /// </summary>
        private void ExpandField(Dictionary<string, string> MCV_Map, Word.Field field, bool removeEmpty)
        {
            try
            {
                string MCString = field.Code.Text;
                TrimMergeCodeText(ref MCString);

                if (removeEmpty == false && MCV_Map.ContainsKey(MCString) == false)
                    return;

                string sValue = MCV_Map.ContainsKey(MCString) ? MCV_Map[MCString] : " ";
                field.Select();
                if (sValue.Contains("{{[[EZ-TABLE("))
                {
                    InsertMCTable(field.Application, sValue);
                }
                else
                {
                    field.Application.Selection.TypeText(sValue);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reduces a field's code text to the merge code name by splitting on spaces and dropping
        /// empty entries. With one token, that token is used; with more, the second is used. For
        /// example, " MERGEFIELD  Name " gives "Name". Text with no tokens throws on indexing, and
        /// MCodeText is left as it was after the error is logged.
        /// </summary>
        private void TrimMergeCodeText(ref string MCodeText)
        {
            try
            {
                //Because MergeField and fields differ in the text retrieved
                string[] codearr = MCodeText.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                MCodeText = codearr.Length == 1 ? codearr[0] : codearr[1];
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void InsertMCTable(Microsoft.Office.Interop.Word.Application App, string MCValue)
        {
            try
            {
                //"{{[[EZ-TABLE(8,3,true,true,false,false)|Table text]]}}"
                int start = MCValue.IndexOf("(");
                int end = MCValue.IndexOf(")", start);
                int last = MCValue.IndexOf("]]}}", end);
                // For the sample above, the text between the parentheses splits into "8", "3",
                // "true", "true", "false" and "false". Fewer than six values throws on indexing,
                // and the error is logged.
                string[] attrs = MCValue.Substring(start + 1, (end - (start + 1))).Split(new string[] { "," }, StringSplitOptions.None);
                // Takes everything between ")" and "]]}}". For the sample, that is "|Table text",
                // with the leading bar kept.
                string tempval = MCValue.Substring(end + 1, (last - (end + 1)));

                object orgSeparator = Missing.Value;
                object useDeliliter = Microsoft.Office.Interop.Word.WdTableFieldSeparator.wdSeparateByTabs;

                // The first two values are parsed as integers and the last four as booleans. These
                // are passed in the positions shown in ConvertToTableOld below.
                object FormatName = Convert.ToInt32(attrs[0]);
                object ApplyBorders = Convert.ToInt32(attrs[1]);
                object ApplyShading = Convert.ToBoolean(attrs[2]);
                object ApplyFont = Convert.ToBoolean(attrs[3]);
                object ApplyColor = Convert.ToBoolean(attrs[4]);
                object ApplyAutofit = Convert.ToBoolean(attrs[5]);

                Microsoft.Office.Interop.Word.Selection currSelection = App.Selection;
                // Records where the selection starts, types the table text, then selects from that
                // start to the new end. This turns exactly the typed text into a table, with cells
                // split on tabs.
                int selStart = currSelection.Start;
                currSelection.TypeText(tempval);
                int selEnd = currSelection.End;
                currSelection.SetRange(selStart, selEnd);

                currSelection.ConvertToTableOld(ref useDeliliter,
                        ref orgSeparator, ref orgSeparator, ref orgSeparator, ref ApplyBorders,
                        ref orgSeparator, ref orgSeparator, ref orgSeparator, ref orgSeparator,
                        ref ApplyShading, ref ApplyFont, ref ApplyColor, ref ApplyAutofit, ref FormatName);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion Static Meths
    }

}
