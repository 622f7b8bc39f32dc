/*
 * Shows a document in Word's print preview in a separate, visible Word instance and blocks the
 * calling thread until the preview is closed. A DocumentBeforeClose handler saves edits unless the
 * document is read-only. The same handler sets _PreviewClosed when the closing document is
 * docpath. The finally block then closes and quits whatever the user left open.
 */
using System;
using System.Threading;
using Word = Microsoft.Office.Interop.Word;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    partial class MSWordHelper
    {
        /// <summary>
        /// Opens docpath in a visible Word in print preview and returns once the user has closed
        /// it (wait). Edits are saved on close unless the document is opened read-only. Returns
        /// false when Word could not show the document.
        /// </summary>
        private bool PrintPreview(string docpath, bool openreadonly)
        {
            bool ret = false;
            Word.Application App = null;
            Word.Document Doc = null;
            try
            {
                _DocPath = docpath;
                _PreviewClosed = false;
                App = new Word.Application();
                // The handler can fire for any document in this instance, so only a FullName that
                // matches _DocPath ends the preview.
                App.DocumentBeforeClose += (Word.Document doc, ref bool cancel) =>
                {
                    try
                    {
                        if (!openreadonly && !doc.Saved) doc.Save();
                        if (doc.FullName.Equals(_DocPath, StringComparison.OrdinalIgnoreCase)) _PreviewClosed = true;
                    }
                    catch (Exception ex) { Util.LogException(ex); }
                };

                object filepath = docpath;
                object missing = Type.Missing;
                object readOnly = openreadonly;
                object objFalse = false;
                App.Visible = true;
                // In Word's Open signature, the false values are AddToRecentFiles, Visible and
                // OpenAndRepair.
                Doc = App.Documents.Open(ref filepath, ref missing, ref readOnly, ref objFalse, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref objFalse, ref objFalse,
                    ref missing, ref missing, ref missing);
                Doc.Activate();
                App.PrintPreview = true;
                SetFocus(ref Doc);
                // The result is set before waiting, so an error during the wait still returns
                // true.
                ret = true;

                while (wait(ref App, ref Doc))
                {
                    Thread.Sleep(500);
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
                    object saveChanges = !openreadonly;
                    object missing = Type.Missing;
                    try
                    {
                        // Marking the Normal template as saved stops Quit from asking to save it.
                        App.NormalTemplate.Saved = true;
                        // A document the user has already closed is not closed again. Word quits
                        // only if no documents remain in this instance.
                        if (!_PreviewClosed && Doc != null) Doc.Close(ref saveChanges, ref missing, ref missing);
                        if (App.Documents.Count == 0) App.Quit(ref saveChanges, ref missing, ref missing);
                    }
                    catch (Exception ex) { Util.LogException(ex); }
                }
            }
            return ret;
        }
    }
}
