/*
 * A COM-visible class that exposes Word document operations: building an expanded form letter,
 * saving a document as HTML, testing a file for header and footer content, and appending one
 * document to another. Its COM register and unregister functions tie the application file
 * extension to this assembly's location. GetExpandedLetter works on a copy of the master letter in
 * a new temp folder, so the merge and expansion never touch the master file itself.
 * GetExpandedLetter and HasHeaderFooter log and rethrow errors, while SaveDocToHTML and
 * AppendDocumnet only log them and return default values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;

using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.SmartBinderPro.Constants;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// The ProgId and Guid are the COM identity that clients use to create this class, so changing
    /// them breaks existing registrations.
    /// </summary>
    [ProgId("SmartOffice.SmartBinderPro")]
    [Guid("BC253FA1-A614-4C85-8305-96D08985E9CB")]

    public class SmartBinderPro
    {
        #region "Register/Unregister Function to Auto Register/UnRegister During Plugin Installation"

        /// <summary>
        /// Runs when the assembly is registered for COM and associates Globals.APP_EXTN with this
        /// assembly's file location; CustomUnregister removes that association on unregistration.
        /// </summary>
        [ComRegisterFunction()]
        public static void CustomRegister(Type t)
        {
            Registry.RegisterExtn(Globals.APP_EXTN, "SmartBinderPro input file", Assembly.GetExecutingAssembly().Location);
        }
        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {
            Registry.UnRegisterExtn(Globals.APP_EXTN);
        }
        #endregion

        /// <summary>
        /// Returns the path of the expanded copy, or an empty string when the master letter file
        /// does not exist. Empty header or footer ids leave those paths empty, and they are passed
        /// that way to MergeHeaderFooter together with HFP and FFP.
        /// </summary>
        public string GetExpandedLetter(string letterid, string headerid, string footerid, bool HFP, bool FFP,
            string contactid, string policyid)
        {
            string tgtFile = string.Empty;
            try
            {
                DocumentHelper docHelper = new DocumentHelper(null);
                string srcFile = docHelper.GetMasterFile(letterid, EnumInfo.eLetterType.FORM_LETTER, 
                    EnumInfo.eDirectoryType.MASTER_LETTER);

                if (File.Exists(srcFile))
                {
                    //Backing up master files into a separate folder.
                    string backupDir = SmartOfficeClientLib.Util.GetUniqueString(8);
                    // Each call gets its own folder named by GetUniqueString(8) under the download
                    // temp directory. As long as the names differ, expansions of the same letter
                    // do not overwrite each other.
                    backupDir = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD), backupDir);
                    if (!Directory.Exists(backupDir))
                    {
                        Directory.CreateDirectory(backupDir);
                    }
                    //Copy the letter
                    FileInfo fileInfo = new FileInfo(srcFile);
                    string backupSrcFile = Path.Combine(backupDir, fileInfo.Name);
                    // Overwrite is enabled, so a copy still in the folder does not make CopyTo
                    // throw.
                    fileInfo.CopyTo(backupSrcFile, true);

                    string headerFile = string.Empty;
                    string footerFile = string.Empty;
                    if (!string.IsNullOrEmpty(headerid))
                    {
                        headerFile = docHelper.GetMasterFile(headerid, EnumInfo.eLetterType.HEADER_FOOTER, 
                            EnumInfo.eDirectoryType.MASTER_HEADER);
                    }
                    if (!string.IsNullOrEmpty(footerid))
                    {
                        footerFile = docHelper.GetMasterFile(footerid, EnumInfo.eLetterType.HEADER_FOOTER, 
                            EnumInfo.eDirectoryType.MASTER_FOOTER);
                    }

                    //Replace header footer.
                    docHelper.MergeHeaderFooter(backupSrcFile, headerFile, footerFile, HFP, FFP);
                    //Expand merge codes.
                    docHelper.ExpandMergeCodes(backupSrcFile, contactid, policyid, false, true);
                    tgtFile = backupSrcFile;
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
                // Rethrown after logging, so the COM caller sees the failure rather than an empty
                // path.
                throw e;
            }
            return tgtFile;
        }
        public string SaveDocToHTML(string docFile)
        {
            string htmlFile = string.Empty;
            try
            {
                Word word = new Word();
                // Returns the path that SaveAsHtml gives; if an exception is thrown, an empty
                // string is returned.
                htmlFile = word.SaveAsHtml(docFile);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return htmlFile;
        }
        /// <summary>
        /// Looks up the id among local master headers first, then master footers, and downloads it
        /// when neither gives an existing file. Returns true only when a file was found and
        /// inspected; otherwise hasHeader and hasFooter keep their incoming values.
        /// </summary>
        public bool HasHeaderFooter(string headerFooterId, ref bool hasHeader, ref bool hasFooter)
        {
            bool success = false;
            string tempFile = string.Empty;
            try
            {
                Word word = new Word();
                string headerFooterFile = string.Empty;
                if (SmartUtil.IsLocalFileAvailable(headerFooterId, EnumInfo.eDirectoryType.MASTER_HEADER, true))
                {
                    headerFooterFile = SmartUtil.GetMasterFile(headerFooterId, 
                        EnumInfo.eDirectoryType.MASTER_HEADER, false);
                }
                else if (SmartUtil.IsLocalFileAvailable(headerFooterId, EnumInfo.eDirectoryType.MASTER_FOOTER, true))
                {
                    headerFooterFile = SmartUtil.GetMasterFile(headerFooterId, 
                        EnumInfo.eDirectoryType.MASTER_FOOTER, false);
                }
               
                //if file not found then Download the Header/Footer from Serves
                if (!File.Exists(headerFooterFile))
                {
                    DataHelper dh = new DataHelper();
                    SmartObject smartObject = dh.DownloadLetterById(headerFooterId, EnumInfo.eLetterType.HEADER_FOOTER);
                    if (smartObject != null)
                    {
                        headerFooterFile = smartObject.GetAttrValue(Globals.ATTR_FILEPATH);
                        //Check file format, convert it to Word format if needed
                        if (TortazaExtensions.ToInt(smartObject.GetAttrValue(Globals.ATTR_FORMAT)) != 1)
                        {
                            FileInfo fileInfo = new FileInfo(headerFooterFile);
                            tempFile = headerFooterFile.Replace(fileInfo.Extension, ".docx");
                            word.SetSaveFormat = Word.eSaveFormat.DOCX;
                            word.SaveAs(headerFooterFile, tempFile);
                            headerFooterFile = tempFile;
                        }
                    }
                }

                // Still false when the download returned null or produced no file on disk.
                if (File.Exists(headerFooterFile))
                {
                    word.HasHeaderFooter(headerFooterFile, ref hasHeader, ref hasFooter);
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                throw ex;
            }
        
            return success;
        }
        /// <summary>
        /// Passes srcfile and destfile to Word.AppendDocument in that order; errors are only
        /// logged, so the caller gets no sign of a failure.
        /// </summary>
        public void AppendDocumnet(string srcfile, string destfile)
        {
            try
            {
                Word words = new Word();
                words.AppendDocument(srcfile, destfile);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
