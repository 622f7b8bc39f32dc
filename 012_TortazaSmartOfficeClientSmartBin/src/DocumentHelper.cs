/*
 * Drives Word through COM automation to save, print and preview documents for callers of
 * IDocumentHelper. Each public operation creates its own Word application and opens the file
 * hidden or visible. It acts on the file, then a finally block closes the document, quits Word, or
 * does both, with the Normal template marked saved so no save prompt appears. Print and BatchPrint
 * store their arguments in the _PrinterName, _DocPath and _DocType fields, and PrintDocument and
 * the batch thread read them from there, so those fields must be set before either runs. Preview
 * blocks until App_DocumentBeforeClose sets _PreviewClosed for the previewed file.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop;
using Word = Microsoft.Office.Interop.Word;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Windows;
using System.Diagnostics.Eventing.Reader;
using Tortaza.SmartOffice.Client.SmartBinder;
using SmartBinderConstants = Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;


namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// This class is used to perform Save, Print operation
    /// on Word documents
    /// </summary>
    [Guid("B006A5B2-792B-4cc5-AF7E-B5494D7F0884"),
      ProgId("SmartOffice.SmartBinderWordPlugin.DocumentHelper"),
      ClassInterface(ClassInterfaceType.AutoDual)]
    public class DocumentHelper : IDocumentHelper
    {
        /// <summary>
        /// Created anew at the start of each print run and used for its logging calls; the catch
        /// and finally blocks of the print methods use whichever instance was last assigned here.
        /// </summary>
        private SmartBinderConnect _SmartBinder = null;
        /// <summary>
        /// Holds the thread started by the most recent BatchPrint call; a new call replaces the
        /// reference without waiting for the previous thread.
        /// </summary>
        private Thread _PrintThread;

        private string _PrinterName;
        private string _DocPath;
        /// <summary>
        /// Compared against eLetterType.Envelope to choose the paper tray; any other value selects
        /// the printer's default bin.
        /// </summary>
        private int _DocType;


        /// <summary>
        /// Shared between Preview's wait loop and the DocumentBeforeClose handler: Preview resets
        /// it to false before waiting, and the handler sets it true when the previewed file closes.
        /// </summary>
        private bool _PreviewClosed = false;


        #region "Constructor"
        public DocumentHelper()
        {
            // Both start as empty strings rather than null; an empty _PrinterName makes the print
            // methods keep Word's current printer.
            _PrinterName = string.Empty;
            _DocPath = string.Empty;
        }
        #endregion


        #region "IDocumentHelper"
        /// <summary>
        /// This function is used to save word documents
        /// </summary>
        /// <param name="srcfile"></param>
        /// <param name="destfile"></param>
        public void SaveAs(string srcfile, string destfile)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                App = new Word.Application();

                object filepath = srcfile;
                object objfile = destfile;

                // Missing.Value fills each optional COM parameter that should take Word's default;
                // the other locals exist because the interop signatures take object by reference.
                Object objMissing = System.Reflection.Missing.Value;
                Object objFalse = false;
                Object objIsVisible = false;
                Object objTrue = true;
                Object objWordFormat = Word.WdSaveFormat.wdFormatXMLDocument;

                App.Visible = false;
              
                // Positions follow Word's Documents.Open order: ReadOnly (third) receives
                // objIsVisible, which is false, AddToRecentFiles is false, and the twelfth
                // argument, Visible, is false so no document window appears.
                Doc = App.Documents.Open(ref filepath, ref objMissing, ref objIsVisible, ref objFalse, 
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing, 
                    ref objMissing, ref objMissing, ref objFalse, ref objFalse, ref objMissing, 
                    ref objMissing, ref objMissing);
               
                // Writes the copy to destfile in the XML document format (wdFormatXMLDocument)
                // with AddToRecentFiles true; an exception from Open or SaveAs is logged and not
                // rethrown, so the method returns normally either way.
                Doc.SaveAs(ref objfile, ref objWordFormat, ref objMissing, ref objMissing, ref objTrue,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objFalse,ref objFalse, 
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing);            
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
            finally
            {
                if (App != null)
                {
                    Object objSaveOption = Missing.Value;
                    Object objfalse = false;
                    try
                    {
                        // Marking the Normal template as saved keeps Quit from prompting about
                        // template changes.
                        App.NormalTemplate.Saved = true;
                        // When other documents share this Word instance only the opened one is
                        // closed, without saving, so the others stay open; otherwise Word itself
                        // is quit with SaveChanges false. If Open failed, Doc is null and Word is
                        // quit.
                        if (App.Documents.Count > 1 && Doc != null)
                        {
                            Doc.Close(ref objfalse, ref objSaveOption, ref objSaveOption);
                            Doc = null;
                        }
                        else
                        {
                            App.Quit(ref objfalse, ref objSaveOption, ref objSaveOption);
                           
                            App = null;
                            Doc = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while closing is logged and swallowed so cleanup does not
                        // throw out of the method.
                        LogWriter.Instance.LogException(ex); 
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to save word document depending upon doc type - Letter or Envelope
        /// </summary>
        /// <param name="srcfile"></param>
        /// <param name="destfile"></param>
        /// <param name="LetterType"></param>
        public void SaveAs(string srcfile, string destfile, int LetterType)
        {
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                App = new Word.Application();

                object filepath = srcfile;
                object objfile = destfile;

                Object objMissing = System.Reflection.Missing.Value;
                Object objFalse = false;
                Object objIsVisible = false;
                Object objTrue = true;
                Object objWordFormat = Word.WdSaveFormat.wdFormatXMLDocument;

                App.Visible = false;

                // True only when destfile is null or empty; it is passed in the thirteenth
                // position of Documents.Open, the OpenAndRepair slot, so only the save-in-place
                // path opens with repair requested.
                Object ConfirmConversions = (string.IsNullOrEmpty(destfile)) ? true : false;
                Doc = App.Documents.Open(ref filepath, ref objMissing, ref objIsVisible, ref objFalse,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objFalse, ref ConfirmConversions, ref objMissing,
                    ref objMissing, ref objMissing);

                // The numeric letter type is mapped by GetDocType before saving, so the saved file
                // carries that merge type; for example Envelope becomes wdEnvelopes and an unknown
                // number becomes wdFormLetters.
                Doc.MailMerge.MainDocumentType = GetDocType(LetterType);

                // With no destination the document is saved over the source in its existing
                // format; otherwise a copy is written in XML document format and the source file
                // on disk is left as it was.
                if (string.IsNullOrEmpty(destfile))
                {
                    Doc.Save();
                }
                else
                {
                    Doc.SaveAs(ref objfile, ref objWordFormat, ref objMissing, ref objMissing, ref objTrue,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objFalse, ref objFalse,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing);
                }


            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
            finally
            {
                if (App != null)
                {
                    Object objSaveOption = Missing.Value;
                    Object objfalse = false;
                    try
                    {
                        // Same cleanup rule as the two-argument overload: close only this document
                        // if others are open, otherwise quit Word.
                        App.NormalTemplate.Saved = true;
                        if (App.Documents.Count > 1 && Doc != null)
                        {
                            Doc.Close(ref objfalse, ref objSaveOption, ref objSaveOption);
                            Doc = null;
                        }
                        else
                        {
                            App.Quit(ref objfalse, ref objSaveOption, ref objSaveOption);

                            App = null;
                            Doc = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Instance.LogException(ex); 
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to print word documents
        /// </summary>
        /// <param name="printername"></param>
        /// <param name="docpath"></param>
        /// <param name="doctype"></param>
        public void Print(string printername, string docpath, int doctype)
        {
            try
            {
                // The arguments go into fields because PrintDocument takes no parameters; the
                // print then runs synchronously on the caller's thread.
                _PrinterName = printername;
                _DocPath = docpath;
                _DocType = doctype;
                PrintDocument();
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
        }

        /// <summary>
        /// This function is used to perform print
        /// </summary>
        public void PrintDocument()
        {
            Word.Application App = null;
            Word.Document Doc = null;
            string DefaultPrinter = string.Empty;

            try
            {

                _SmartBinder = new SmartBinderConnect(ResourceHelper.APP_NAME);

                App = new Word.Application();

                // Logs Word's active printer and the requested one before any change, so the log
                // shows both sides of a switch.
                string logtext = "Default Printer : " + App.ActivePrinter.ToString();
                _SmartBinder.LogMessage(logtext);

                logtext = "Printer Selected : " + _PrinterName;
                _SmartBinder.LogMessage(logtext);

                string currentPrinter = App.ActivePrinter.ToUpper();
                // A switch happens only when a printer was requested and Word's active printer
                // name does not already contain it, compared in upper case; for example an active
                // printer "Office2 on Ne01:" and a request "office2" give "OFFICE2 ON NE01:",
                // which contains "OFFICE2", so no switch is made.
                if (!string.IsNullOrEmpty(_PrinterName) && !currentPrinter.Contains(_PrinterName.ToUpper()))
                {
                    logtext = "Setting Printer as Active Printer";
                    _SmartBinder.LogMessage(logtext);
                    try
                    {
                        // The old printer is captured before the assignment. If setting the new
                        // one throws, the failure is ignored, and the finally block still writes
                        // DefaultPrinter back and logs a restore.
                        DefaultPrinter = App.ActivePrinter;
                        App.ActivePrinter = _PrinterName;
                    }
                    catch (Exception)
                    {
                    }
                }


                object filepath = _DocPath;
                Object objMissing = System.Reflection.Missing.Value;
                Object objFalse = false;
                Object objIsVisible = false;
                Object objTrue = true;

                App.Visible = false;
                // Opened hidden with the same arguments as SaveAs, then activated before the page
                // setup and print calls.
                Doc = App.Documents.Open(ref filepath, ref objMissing, ref objIsVisible, ref objFalse,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objFalse, ref objFalse, ref objMissing,
                    ref objMissing, ref objMissing);

                Doc.Activate();

                // Envelopes go to the manual envelope feed for the first and following pages;
                // every other letter type uses the default bin. These tray changes are discarded
                // afterwards, since the document is closed or Word quit with SaveChanges false.
                if (_DocType == (int)SmartBinderConstants.eLetterType.Envelope)
                {
                    Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                    Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                }
                else
                {
                    Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterDefaultBin;
                    Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterDefaultBin;
                }

                // The first argument, Background, is true and Append is false, so PrintOut returns
                // while Word is still spooling the job; the loop below waits for it.
                Doc.PrintOut(objTrue, objFalse, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objMissing);

                // After a short pause, the loop polls every 100 ms until BackgroundPrintingStatus
                // reaches zero, so the document is not closed and Word not quit while the job is
                // pending. There is no timeout, so a job that never leaves Word's queue keeps this
                // thread here.
                System.Threading.Thread.Sleep(10);
                while (App.BackgroundPrintingStatus > 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported both through the connection's tracking call and in the local
                // log file.
                _SmartBinder.LogErrorTrackingInfo(ex);
                LogWriter.Instance.LogException(ex); 
            }
            finally
            {
                if (App != null)
                {
                    // The previous printer is restored only if one was captured, which happens
                    // only when a switch was attempted.
                    if (!string.IsNullOrEmpty(DefaultPrinter))
                    {
                        string logtext = "Restoring Old Printer " + DefaultPrinter + " as Active Printer";
                        _SmartBinder.LogMessage(logtext);
                        App.ActivePrinter = DefaultPrinter;
                    }
                    Object objSaveOption = Missing.Value;
                    Object objfalse = false;
                    // Unlike SaveAs, this cleanup has no inner try, so an exception here
                    // propagates out of PrintDocument to Print, which logs it.
                    App.NormalTemplate.Saved = true;
                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref objfalse, ref objSaveOption, ref objSaveOption);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref objfalse, ref objSaveOption, ref objSaveOption);

                        App = null;
                        Doc = null;
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to preview word documents
        /// </summary>
        /// <param name="printername"></param>
        /// <param name="docpath"></param>
        /// <param name="doctype"></param>
        public void Preview(string printername, string docpath, int doctype, int handle)
        {
            Word.Application App = null; 
            Word.Document Doc = null;
            
            try
            {
                // Stored so App_DocumentBeforeClose can recognise the previewed file by an exact
                // comparison with its FullName; docpath must be the same string Word reports as
                // the document's full name for the wait below to end.
                _DocPath = docpath;

                // Creates the COM object from a fixed class id and casts it to Word.Application,
                // then subscribes to DocumentBeforeClose before any document is open so the
                // closing of the preview is not missed.
                App = (Word.Application)(System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"))));
                App.DocumentBeforeClose +=
                    new Word.ApplicationEvents4_DocumentBeforeCloseEventHandler(App_DocumentBeforeClose);

                object filepath = docpath;
                Object objMissing = System.Reflection.Missing.Value;
                Object objFalse = false;
                Object objIsVisible = false;
                Object objTrue = true;

                // Word is made visible because the user views this preview and ends it by closing
                // the document.
                App.Visible = true;
                Doc = App.Documents.Open(ref filepath, ref objMissing, ref objIsVisible, ref objFalse,
                    ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                    ref objMissing, ref objMissing, ref objFalse, ref objFalse, ref objMissing,
                    ref objMissing, ref objMissing);

                if (App.WindowState == Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMinimize)
                {
                    App.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;
                }

                App.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;

                App.PrintPreview = true;
                App.ActiveWindow.ActivePane.View.Zoom.Percentage = 100;

                // Reset right before waiting so a value left true by an earlier preview cannot end
                // this one at once.
                _PreviewClosed = false;

                // Blocks the calling thread in 50 ms steps until the close handler reports that
                // the previewed file was closed; there is no timeout.
                while (_PreviewClosed == false)
                {
                    System.Threading.Thread.Sleep(50);
                }

            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
            finally
            {
                if (App != null)
                {
                    Object objSaveOption = Missing.Value;
                    Object objfalse = false;
                    try
                    {
                        // When the user closed the document, the handler has already saved it and
                        // Word is closing it. It is therefore closed here only on paths where the
                        // wait did not finish, such as an exception after Open, and that close
                        // discards changes.
                        if (Doc != null && !_PreviewClosed)
                        {
                            App.NormalTemplate.Saved = true;
                            Doc.Close(ref objfalse, ref objSaveOption, ref objSaveOption);
                            Doc = null;
                        }

                        App.WindowState = Microsoft.Office.Interop.Word.WdWindowState.wdWindowStateMaximize;
                    }
                    catch (Exception ex)
                    {
                        LogWriter.Instance.LogException(ex);
                    }

                    // Once Word was created it is quit at the end of a preview regardless of other
                    // open documents, unlike the save and print paths.
                    App.NormalTemplate.Saved = true;
                    App.Quit(ref objfalse, ref objSaveOption, ref objSaveOption);

                    App = null;
                    Doc = null;
                }
            }
        }

        /// <summary>
        /// IDocumentHelper's preview: shows the document on the default printer's layout and
        /// returns once the user has closed it.
        /// </summary>
        public bool PrintPreview(string docpath, bool openreadonly, int lettertype)
        {
            Preview(string.Empty, docpath, lettertype, 0);
            // Preview returns normally only after App_DocumentBeforeClose has set this flag, so on
            // that path the result is true.
            return _PreviewClosed;
        }

        /// <summary>
        /// Runs for every document closing in this Word instance. An unsaved document is saved
        /// first, so edits made during the preview are written to the file. Only the closing of the
        /// file whose FullName equals _DocPath ends the preview wait. Cancel is never set, so this
        /// handler does not stop the close.
        /// </summary>
        private void App_DocumentBeforeClose(Word.Document Doc, ref bool Cancel)
        {
            try
            {
                if (!Doc.Saved)
                    Doc.Save();

                if (Doc.FullName.Equals(_DocPath))
                {
                    _PreviewClosed = true;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
        }

        /// <summary>
        /// Decides whether the preview of Doc still appears open. It returns false once
        /// _PreviewClosed is set or on an error, and true when another document, or no readable
        /// one, is active. Otherwise it returns true if the window caption, with the file name
        /// removed, contains "(preview)" in any case, and Word's PrintPreview flag if not. Removing
        /// the name first keeps a file literally named with "(preview)" from counting: "Memo.docx
        /// (Preview)" minus "Memo.docx" leaves " (Preview)", so the result is true.
        /// </summary>
        private bool wait(ref Word.Application App, ref Word.Document Doc)
        {
            bool bResult = false;
            try
            {
                if (_PreviewClosed)
                {
                    return bResult;
                }

                string fullname = string.Empty;
                try
                {
                    // ActiveDocument throws when no document is active; that case becomes an empty
                    // name, which takes the else branch and returns true.
                    fullname = App.ActiveDocument.FullName;
                }
                catch (Exception) 
                { 
                    fullname = string.Empty;
                }

                
                if (!string.IsNullOrEmpty(fullname) && fullname.Equals(Doc.FullName))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(Doc.FullName);
                    string winCaption = App.ActiveDocument.ActiveWindow.Caption;
                    winCaption = winCaption.Replace(fi.Name, "");
                    if (winCaption.ToLower().Contains("(preview)")) return true;
 
                    return App.PrintPreview;
                }
                else
                {
                    return true;
                }
                
                
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
            return bResult;
        }

        /// <summary>
        /// This function is called when Directory printing is required
        /// </summary>
        /// <param name="printername"></param>
        /// <param name="dirPath"></param>
        /// <param name="doctype"></param>
        public void BatchPrint(string printername, string dirPath, int doctype)
        {
            try
            {
                // Here _DocPath names a directory, not a file. The thread reads these fields after
                // BatchPrint has returned, so reassigning them while a batch runs changes what
                // that thread reads.
                _PrinterName = printername;
                _DocPath = dirPath;
                _DocType = doctype;
                // run the printjob in a separate thread
                _PrintThread = new Thread(BatchPrintThreadProc);
                // A new Thread is a foreground thread by default, so the process stays alive until
                // the batch finishes; BatchPrint itself returns at once, and errors inside the
                // thread are only logged there.
                _PrintThread.Start();
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
        }

        /// <summary>
        /// This function is used to do Directory based printing as a thread
        /// </summary>
        private void BatchPrintThreadProc()
        {

            Word.Application App = null;
            Word.Document Doc = null;
            string DefaultPrinter = string.Empty;

            try
            {

                // One connection and one Word instance are created and reused for every file in
                // the directory.
                _SmartBinder = new SmartBinderConnect(ResourceHelper.APP_NAME);

                App = (Word.Application)(System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"))));

                string logtext = "Default Printer : " + App.ActivePrinter.ToString();
                _SmartBinder.LogMessage(logtext);

                logtext = "Printer Selected : " + _PrinterName;
                _SmartBinder.LogMessage(logtext);

                // Same case-insensitive containment check and printer switch as PrintDocument;
                // DefaultPrinter is captured before the change so the finally block can restore
                // it.
                string currentPrinter = App.ActivePrinter.ToUpper();
                if (!string.IsNullOrEmpty(_PrinterName) && !currentPrinter.Contains(_PrinterName.ToUpper()))
                {
                    logtext = "Setting Printer as Active Printer";
                    _SmartBinder.LogMessage(logtext);
                    try
                    {
                        DefaultPrinter = App.ActivePrinter;
                        App.ActivePrinter = _PrinterName;
                    }
                    catch (Exception)
                    {
                    }
                }
                
                object filepath;
                Object objMissing = System.Reflection.Missing.Value;
                Object objFalse = false;
                Object objIsVisible = false;
                Object objTrue = true;

                App.Visible = false;

                //get list of word files
                DirectoryInfo di = new DirectoryInfo(_DocPath);
                
                // Every file in the directory is printed, with no filter on extension, in the
                // order GetFiles returns them, and subdirectories are not visited; an empty
                // directory prints nothing and is then deleted.
                FileInfo[] rgFiles = di.GetFiles();
                foreach (FileInfo fi in rgFiles)
                {
                    filepath = _DocPath + "\\" + fi.Name;
                    Doc = App.Documents.Open(ref filepath, ref objMissing, ref objIsVisible, ref objFalse,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objFalse, ref objFalse, ref objMissing,
                        ref objMissing, ref objMissing);

                    Doc.Activate();

                    if (_DocType == (int)SmartBinderConstants.eLetterType.Envelope)
                    {
                        Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                        Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterManualEnvelopeFeed;
                    }
                    else
                    {
                        Doc.PageSetup.FirstPageTray = Word.WdPaperTray.wdPrinterDefaultBin;
                        Doc.PageSetup.OtherPagesTray = Word.WdPaperTray.wdPrinterDefaultBin;
                    }

                    Doc.PrintOut(objTrue, objFalse, ref objMissing, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objMissing);

                    // Waits for this file's background job before closing it, so jobs are handed
                    // over one file at a time.
                    System.Threading.Thread.Sleep(10);
                    while (App.BackgroundPrintingStatus > 0)
                    {
                        System.Threading.Thread.Sleep(100);
                    }

                    // Closed without saving, so the tray settings are not written back; Doc is
                    // cleared so that after a clean run the finally block finds no document in
                    // progress.
                    Doc.Close(ref objFalse, ref objMissing, ref objMissing);
                    Doc = null;
                }
                //delete the temp directory once printing done
                System.IO.Directory.Delete(_DocPath, true);
            }
            catch (Exception ex)
            {
                // Any failure ends the batch: the remaining files are not printed and, because the
                // recursive deletion follows the loop, the directory and its files stay on disk.
                _SmartBinder.LogErrorTrackingInfo(ex);
                LogWriter.Instance.LogException(ex); 
            }
            finally
            {
                if (App != null)
                {
                    if (!string.IsNullOrEmpty(DefaultPrinter))
                    {
                        string logtext = "Restoring Old Printer " + DefaultPrinter + " as Active Printer";
                        _SmartBinder.LogMessage(logtext);
                        App.ActivePrinter = DefaultPrinter;
                    }

                    Object objSaveOption = Missing.Value;
                    Object objfalse = false;
                    App.NormalTemplate.Saved = true;
                    // After a failure Doc may still refer to the file being printed; it is closed
                    // alone only when other documents are open, otherwise Word is quit, which also
                    // closes it.
                    if (App.Documents.Count > 1 && Doc != null)
                    {
                        Doc.Close(ref objfalse, ref objSaveOption, ref objSaveOption);
                        Doc = null;
                    }
                    else
                    {
                        App.Quit(ref objfalse, ref objSaveOption, ref objSaveOption);

                        App = null;
                        Doc = null;
                    }
                }
            }
        }
        #endregion



        #region "Private Functions"

        /// <summary>
        /// This function is used to convert Letter Type from SmartBinder server to Office equivalent
        /// </summary>
        /// <param name="LetterType"></param>
        /// <returns></returns>
        private Word.WdMailMergeMainDocType GetDocType(int LetterType)
        {
            // wdFormLetters is both the starting value and the result for any number that is not
            // Envelope, Label or Text.
            Word.WdMailMergeMainDocType Doctype = Word.WdMailMergeMainDocType.wdFormLetters;
            try
            {
                // Casting an int to the enum accepts any value, so unknown numbers reach the
                // default branch instead of failing.
                switch ((SmartBinderConstants.eLetterType)LetterType)
                {
                    case SmartBinderConstants.eLetterType.Envelope:
                        Doctype = Word.WdMailMergeMainDocType.wdEnvelopes;
                        break;
                    case SmartBinderConstants.eLetterType.Label:
                        Doctype = Word.WdMailMergeMainDocType.wdMailingLabels;
                        break;
                    case SmartBinderConstants.eLetterType.Text:
                        Doctype = Word.WdMailMergeMainDocType.wdNotAMergeDocument;
                        break;
                    default:
                        Doctype = Word.WdMailMergeMainDocType.wdFormLetters;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Instance.LogException(ex); 
            }
            return Doctype;
        }

        /// <summary>
        /// Activates the top-level Word window whose title is the document window caption joined to
        /// the application caption with " - "; for captions "Memo.docx" and "Editor" it looks for
        /// "Memo.docx - Editor". A window titled in another format is not found, and a zero handle
        /// is passed on.
        /// </summary>
        private void SetFocus(ref Word.Document thisdoc)
        {
            string winCaption = thisdoc.ActiveWindow.Caption + " - " + thisdoc.Application.Caption;
            Util.SetFocus(Util.FindWordWindow(winCaption));
        }

        #endregion


    }
}
