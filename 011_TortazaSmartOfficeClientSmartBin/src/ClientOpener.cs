using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Tortaza.SmartOffice.Client.AsposeLibEx;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// One instance carries the state of a request from parsing to opening. Fields that Parse does
    /// not assign (title, private flag, sent method, e-mail subject and the data-file flag) keep
    /// whatever an earlier Open on the same instance left in them.
    /// </summary>
    class ClientOpener
    {
        #region Member variables

        /// <summary>
        /// An empty letter id sends GetFile down the new-letter route; any other value is treated
        /// as the id of an existing letter to download.
        /// </summary>
        string _LetterId = string.Empty;
        string _ContactId = string.Empty;
        string _PolicyId = string.Empty;
        string _TemplateId = string.Empty;
        string _ModuleId = string.Empty;
        string _SSId = string.Empty;
        string _Private = string.Empty;
        string _ReadOnly = string.Empty;
        string _FileLocation = string.Empty;
        string _InvokeFromSO = string.Empty;
        string _LetterTitle = string.Empty;
        string _SentMethod = string.Empty;
        string _LinkTable = string.Empty;
        string _LinkId = string.Empty;
        string _ModuleName = string.Empty;
        string _EmailSubject = string.Empty;

        /// <summary>
        /// Letter type as an int, compared against EnumInfo.eLetterType values. On the non-LETTER
        /// existing-letter route a value of 0 is replaced by the type read from the downloaded
        /// file.
        /// </summary>
        int _Type = 0;
        /// <summary>
        /// When true, GetFile shows a file picker, and the chosen path overwrites _FileLocation
        /// before the letter is built.
        /// </summary>
        bool _LocalTemplate = false;
        /// <summary>
        /// Set by the retrieval routes and read by Open, which writes the XML data file only when
        /// this is true and the resolved file exists.
        /// </summary>
        bool _CreateDataFile = false;
        /// <summary>
        /// When true, merge fields found in the document are left unexpanded on both the new-letter
        /// and existing-letter routes.
        /// </summary>
        bool _NewTemplate = false;

        /// <summary>
        /// Singleton used by MergeHdrFtrProfile to read the user profile; GetNewLetter reads the
        /// profile through SIHelper.Instance directly.
        /// </summary>
        SIHelper _SIHelper = SIHelper.Instance;

        /// <summary>
        /// Shared downloader used for the body and header downloads in GetNewLetter and in
        /// CreateFromExistingTemplate; the other download sites create their own DataHelper.
        /// </summary>
        DataHelper _dHelper = new DataHelper();

        MSWordHelper _Wordhelper = new MSWordHelper();
        #endregion

        #region Public Methods

        /// <summary>
        /// Runs the whole request: parse, resolve the path, optionally write the data file, launch.
        /// Anything thrown here is logged and never reaches the caller.
        /// </summary>
        public void Open(string param)
        {
            try
            {
                if (!Parse(param))
                    return;

                string File = GetFile();

                // With a local template, an empty path ends the request without a message, whether
                // the picker was cancelled or the letter could not be built. In other modes an
                // empty path falls through to the not-found message, because File.Exists returns
                // false for an empty string.
                if (_LocalTemplate && string.IsNullOrEmpty(File))
                    return;

                if (!System.IO.File.Exists(File))
                {
                    MessageBoxEx.Show(ResourceHelper.MSG_LETTER_NOT_FOUND, ResourceHelper.APP_NAME,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The data file is written before the document is launched, using the fields as
                // the retrieval methods left them.
                if (_CreateDataFile)
                    CreateDataFile(File);

                OpenFile(File);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns false only when the string is not well-formed XML (the exception is logged). A
        /// document without a processletter element still returns true and leaves every field
        /// unchanged. The element is found at any depth, and only the first one is read.
        /// </summary>
        private bool Parse(string xmlstr)
        {
            bool retVal = true;
            try
            {
                XDocument doc = XDocument.Parse(xmlstr);
                XElement el = doc.Descendants("processletter").FirstOrDefault();
                if (el != null)
                {
                    _LetterId = Xml.GetAttributeValue(el, "", "letterid");
                    _ContactId = Xml.GetAttributeValue(el, "", "contactid");
                    _PolicyId = Xml.GetAttributeValue(el, "", "policyid");
                    _TemplateId = Xml.GetAttributeValue(el, "", "templateid");
                    // The lettertype attribute text is converted with ToInt; the result is later
                    // compared against eLetterType values.
                    _Type = Xml.GetAttributeValue(el, "", "lettertype").ToInt();
                    _ModuleId = Xml.GetAttributeValue(el, "", "moduleid");
                    _SSId = Xml.GetAttributeValue(el, "", "ssid");
                    _FileLocation = Xml.GetAttributeValue(el, "", "filelocation");
                    _InvokeFromSO = Xml.GetAttributeValue(el, "", "invokefromso");
                    _ReadOnly = Xml.GetAttributeValue(el, "", "readonly");
                    _NewTemplate = Xml.GetAttributeValue(el, "", "newtemplate").ToBool();
                    _LocalTemplate = Xml.GetAttributeValue(el, "", "localtemplate").ToBool();
                    _LinkTable = Xml.GetAttributeValue(el, "", "linktable");
                    _LinkId = Xml.GetAttributeValue(el, "", "linkid");
                    // Only the part after the last dot is kept, then trimmed; for example "Policy.
                    // 42" becomes "42". Ids without a dot are kept exactly as sent.
                    if (!string.IsNullOrEmpty(_LinkId) && _LinkId.Contains("."))
                        _LinkId = _LinkId.Substring(_LinkId.LastIndexOf(".") + 1).Trim();
                    _ModuleName = Xml.GetAttributeValue(el, "", "modulename");
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                Util.LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Picks the retrieval route: the optional local picker first, then the new-letter route
        /// when no letter id was sent, otherwise the existing-letter route. The finally block ends
        /// the progress bar on every exit, including the early return after a cancelled picker.
        /// </summary>
        private string GetFile()
        {
            string letterfile = string.Empty;

            try
            {
                if (_LocalTemplate)
                {
                    // The progress bar is ended before the modal picker is shown and started again
                    // after a file is chosen.
                    Util.ProgressBar.End();
                    OpenFileDialog browse = new OpenFileDialog();
                    browse.Multiselect = false;
                    browse.Title = "Select Template File";
                    browse.Filter = "Word Document (*.docx)|*.docx";
                    // Because the chosen path becomes _FileLocation, GetNewLetter skips the
                    // profile route and copies this file instead. The existing-letter route
                    // ignores it apart from recording it in the data file.
                    if (browse.ShowDialog() == DialogResult.OK)
                        _FileLocation = browse.FileName;
                    else
                        return letterfile;
                }

                Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                // Get new letter

                if (string.IsNullOrEmpty(_LetterId))
                {
                    letterfile = GetNewLetter();
                    // Every new letter is flagged for a data file. The existing-letter route sets
                    // the flag itself.
                    _CreateDataFile = true;
                }

                // Get existing letter

                else
                    letterfile = GetExistingLetter();
            }
            catch (Exception ex)
            { Util.LogException(ex); }
            finally
            { Util.ProgressBar.End(); }

            return letterfile;
        }

        /// <summary>
        /// Builds a new letter from one of three sources: the user profile when neither a template
        /// id nor a file location was sent, a copy of the file at _FileLocation when one was sent,
        /// or the downloaded template named by _TemplateId. FORM_LETTER and ENVELOPE results are
        /// then rebuilt through TryCopy, and merge fields are expanded against _ContactId unless
        /// _NewTemplate is set. Failures are logged and the path reached so far is returned, which
        /// may be empty.
        /// </summary>
        private string GetNewLetter()
        {
            DataHelper dHelper = new DataHelper();

            string newletterpath = string.Empty;

            SmartObject soFile = null;

            try
            {
                int type = _Type;

                string templatepath = string.Empty;
                if (string.IsNullOrEmpty(_TemplateId) && string.IsNullOrEmpty(_FileLocation))
                {
                    // The profile supplies the body, header and footer template ids and the two
                    // persistence flags that later decide which header and footer sections are
                    // filled.
                    SmartObject soUserProfile = SIHelper.Instance.GetUserProfile();

                    // Get userprofile details
                    string bodyid = soUserProfile.GetAttrValue(Constants.UserProfileSearch.COL_TEMPLATEID);
                    string hdrid = soUserProfile.GetAttrValue(Constants.UserProfileSearch.COL_HEADERID);
                    string ftrid = soUserProfile.GetAttrValue(Constants.UserProfileSearch.COL_FOOTERID);
                    bool HeaderPersist = soUserProfile.GetAttrValue(Constants.UserProfileSearch.COL_HFP).ToBool();
                    bool FooterPersit = soUserProfile.GetAttrValue(Constants.UserProfileSearch.COL_FFP).ToBool();
                    // MasterFile constants for downloaded files
                    if (!string.IsNullOrEmpty(bodyid))
                        bodyid = string.Format("Letter.{0}", bodyid.Replace("_", "."));
                    if (!string.IsNullOrEmpty(hdrid))
                        hdrid = string.Format("Letter.{0}", hdrid.Replace("_", "."));
                    if (!string.IsNullOrEmpty(ftrid))
                        ftrid = string.Format("Letter.{0}", ftrid.Replace("_", "."));

                    #region Work with Template file

                    string hdrfile = string.Empty;
                    string ftrfile = string.Empty;

                    // No template found. Create new blank template file
                    if (string.IsNullOrEmpty(bodyid) || type == (int)EnumInfo.eLetterType.ENVELOPE ||
                        type == (int)EnumInfo.eLetterType.MERGE || type == (int)EnumInfo.eLetterType.LAYOUT)
                    {
                        templatepath = GetBlankDocument();
                    }
                    else
                    {
                        Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                        // Check if file exists
                        if (SmartUtil.IsLocalFileAvailable(bodyid, EnumInfo.eDirectoryType.MASTER_LETTER, true))
                        {
                            string appfile =SmartUtil.GetMasterFile(bodyid, EnumInfo.eDirectoryType.MASTER_LETTER);
                            templatepath = SmartUtil.GetFileFromBytes(string.Empty, string.Empty, false,
                                EnumInfo.eLetterType.FORM_LETTER, EnumInfo.eLetterFormat.MSWORD);
                            FileInfo file1 = new FileInfo(appfile);
                            file1.CopyTo(templatepath, true);

                        }
                        else
                        {
                            // Otherwise the body is downloaded. If the download fails or its file
                            // is missing, a blank document is used. If it succeeds, the downloaded
                            // file becomes the working template and is also copied, with
                            // overwrite, to the master path for this id.
                            soFile = _dHelper.DownloadLetterById(bodyid, EnumInfo.eLetterType.FORM_LETTER);
                            if (soFile != null)
                            {
                                templatepath = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);
                                // Each later header or footer download overwrites the title, so
                                // the title ends up coming from the last file downloaded.
                                _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);
                            }

                            if (!File.Exists(templatepath))
                            {
                                // file not found, so create new
                                Util.LogException("File not found on server.");
                                templatepath = GetBlankDocument();
                            }
                            else
                            {
                                string AppTempFile = SmartUtil.GetMasterFile(bodyid, EnumInfo.eDirectoryType.MASTER_LETTER, true);
                                FileInfo sif = new FileInfo(templatepath);
                                sif.CopyTo(AppTempFile, true);
                            }
                        }
                    }

                    // Header and footer templates are applied only to FORM_LETTER; for other types
                    // hdrfile and ftrfile stay empty.
                    if (type == (int)EnumInfo.eLetterType.FORM_LETTER)
                    {
                        if (!string.IsNullOrEmpty(hdrid))
                        {
                            // Check if file exists 
                            if (SmartUtil.IsLocalFileAvailable(hdrid, EnumInfo.eDirectoryType.MASTER_HEADER, true))
                            {
                                string appfile = SmartUtil.GetMasterFile(hdrid, EnumInfo.eDirectoryType.MASTER_HEADER);
                               
                                hdrfile = SmartUtil.GetFileFromBytes(string.Empty, string.Empty, false,
                                    EnumInfo.eLetterType.FORM_LETTER, EnumInfo.eLetterFormat.MSWORD);
                                FileInfo file2 = new FileInfo(appfile);
                                file2.CopyTo(hdrfile, true);
                            }
                            else
                            {
                                // The downloaded header is used where it was saved, and a copy
                                // goes to the master path. If the download returned a path whose
                                // file is missing, hdrfile keeps that path and MergeHeaderFooter
                                // skips it.
                                Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                                string szhdr = SmartUtil.GetMasterFile(hdrid, EnumInfo.eDirectoryType.MASTER_HEADER, true);
                                soFile = _dHelper.DownloadLetterById(hdrid, EnumInfo.eLetterType.FORM_LETTER);
                                if (soFile != null)
                                {
                                    hdrfile = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);
                                    _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);
                                }

                                if (!File.Exists(hdrfile))
                                {
                                    Util.LogException("Header File not found on server.");
                                }
                                else
                                {
                                    FileInfo file = new FileInfo(hdrfile);
                                    file.CopyTo(szhdr, true);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(ftrid))
                        {
                            // Check if file exists
                            if (SmartUtil.IsLocalFileAvailable(ftrid, EnumInfo.eDirectoryType.MASTER_FOOTER, true))
                            {
                                string appfile = SmartUtil.GetMasterFile(ftrid, EnumInfo.eDirectoryType.MASTER_FOOTER);
                                ftrfile = SmartUtil.GetFileFromBytes(string.Empty, string.Empty, false,
                                    EnumInfo.eLetterType.FORM_LETTER, EnumInfo.eLetterFormat.MSWORD);
                                FileInfo file3 = new FileInfo(appfile);
                                file3.CopyTo(ftrfile, true);
                            }
                            else
                            {
                                Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                                string szftr = SmartUtil.GetMasterFile(ftrid, EnumInfo.eDirectoryType.MASTER_FOOTER, true);
                                soFile = dHelper.DownloadLetterById(ftrid, EnumInfo.eLetterType.FORM_LETTER);
                                if (soFile != null)
                                {
                                    ftrfile = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);
                                    _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);
                                }

                                if (!File.Exists(ftrfile))
                                {
                                    Util.LogException("Footer File not found on server.");
                                }
                                else
                                {
                                    FileInfo file = new FileInfo(ftrfile);
                                    file.CopyTo(szftr, true);
                                }
                            }
                        }
                    }

                    // Either way the result is the template path; when a header or footer is
                    // present, it is first merged into that same file in place.
                    if (string.IsNullOrEmpty(hdrfile) && string.IsNullOrEmpty(ftrfile))
                        newletterpath = templatepath;
                    else
                    {
                        Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);
                        MergeHeaderFooter(templatepath, hdrfile, ftrfile, HeaderPersist, FooterPersit);
                        newletterpath = templatepath;
                    }

                    #endregion
                }

                #region From Local Template / Existing Template file

                else if (!string.IsNullOrEmpty(_FileLocation))
                    newletterpath = OpenExistingFile();
                else
                    newletterpath = CreateFromExistingTemplate(type);

                #endregion

                #region Processing Header Footer Profile

                // Only FORM_LETTER and ENVELOPE documents are rebuilt. The renamed "_old" file is
                // the source, and TryCopy writes a new document at the original path. For example
                // "C:\t\Letter_ab.docx" is first moved to "C:\t\Letter_ab.docx_old".
                if (File.Exists(newletterpath))
                {
                    if (type == (int)EnumInfo.eLetterType.FORM_LETTER || type == (int)EnumInfo.eLetterType.ENVELOPE)
                    {
                        FileInfo fi = new FileInfo(newletterpath);
                        string tempfilepath = fi.FullName;

                        // This is needed so that OLE Changes to document are deleted for INTL template + header footer
                        string renameFile = fi.FullName + "_old";
                        // File.Move throws if a file with the "_old" name already exists; the
                        // outer catch then logs it, and the document path is returned with the
                        // document unchanged.
                        File.Move(newletterpath, renameFile);
                        // If the copy fails with anything but a corrupted-file error, it is only
                        // logged; when no document then exists at the original path, the renamed
                        // file is moved back there.
                        TryCopy(renameFile, tempfilepath);
                        if (File.Exists(tempfilepath))
                            File.Delete(renameFile);
                        else
                            File.Move(renameFile, tempfilepath);
                    }
                }

                #endregion

                #region Film Mergecodes & Expand

                // if the New template user dont want to expand any merge fields
                string[] mailmergefieldnames = new Word().GetMailMergeFields(newletterpath);
                // The same path goes on to the merge-field scan even when it is empty or missing;
                // any exception there is logged by the outer catch.
                if (mailmergefieldnames.Length > 0 && !_NewTemplate)
                {
                    DocumentHelper dhelper = new DocumentHelper(null);
                    // Codes are expanded against the contact id from the request. This call passes
                    // false as the fourth argument, where GetExistingLetter passes true.
                    dhelper.ExpandMergeCodes(newletterpath, _ContactId, string.Empty, false, true);
                }

                #endregion
            }
            catch (Exception ex)
            { Util.LogException(ex); }

            return newletterpath;
        }

        /// <summary>
        /// Downloads _TemplateId as the given letter type. A failed download returns an empty path.
        /// A download whose file is missing falls back to a blank document. Any other format is
        /// saved as a Word document and the downloaded original is deleted. The progress bar
        /// started here is ended by GetFile's finally block.
        /// </summary>
        private string CreateFromExistingTemplate(int eLetterType)
        {
            string newletterpath = string.Empty;
            try
            {
                string templatepath = string.Empty;
                SmartObject soTemplate = null;

                Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                // Call API to get TemplateFile based on ID
                soTemplate = _dHelper.DownloadLetterById(_TemplateId, (EnumInfo.eLetterType)eLetterType);
                if (soTemplate != null)
                {
                    string szsrcpath = soTemplate.GetAttrValue(Constants.Globals.ATTR_FILEPATH);
                    _LetterTitle = soTemplate.GetAttrValue(Constants.Globals.ATTR_TITLE);

                    if (!File.Exists(szsrcpath))
                    {
                        // file not found, so create new
                        Util.LogException("Template File not found on server.");
                        templatepath = GetBlankDocument();
                    }
                    else
                    {
                        // change file to doc if not
                        int format = soTemplate.GetAttrValue(Constants.Globals.ATTR_FORMAT).ToInt();
                        if (format != (int)EnumInfo.eLetterFormat.MSWORD)
                        {
                            // The converted file keeps the folder and base name and takes the
                            // MSWORD extension; for example "C:\d\tpl.rtf" becomes "C:\d\tpl" plus
                            // that extension.
                            templatepath = Path.Combine(Path.GetDirectoryName(szsrcpath), Path.GetFileNameWithoutExtension(szsrcpath)) + TortazaExtensions.GetExtension(EnumInfo.eLetterFormat.MSWORD);
                            new Word { SetSaveFormat = Word.eSaveFormat.DOCX }.SaveAs(szsrcpath, templatepath);
                            File.Delete(szsrcpath);
                        }
                        else
                            templatepath = szsrcpath;
                    }
                }

                newletterpath = templatepath;
            }
            catch (Exception ex) { Util.LogException(ex); }

            return newletterpath;
        }

        /// <summary>
        /// Creates an empty DOCX in a new folder inside the download temp directory. The same
        /// unique string names both the folder and the file, so each call gets its own path.
        /// Returns an empty string if creation throws.
        /// </summary>
        private string GetBlankDocument()
        {
            string resultfile = string.Empty;
            try
            {
                // create file, should give an option to choose docx or docm
                string szuniquestr = SmartOfficeClientLib.Util.GetUniqueString(8);
                string szpath = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.DOWNLOAD), szuniquestr);
                if (!Directory.Exists(szpath))
                    Directory.CreateDirectory(szpath);

                // A type value of 2 is replaced by 1 before the enum conversion; every other value
                // passes through unchanged. The enum name is lower-cased and then title-cased to
                // form the prefix, so ENVELOPE gives "Envelope_" followed by the unique string and
                // ".docx".
                EnumInfo.eLetterType eDVType = (EnumInfo.eLetterType)(_Type == 2 ? 1 : _Type);
                string szletterheader = eDVType.ToString().ToLower();
                szletterheader = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(szletterheader);
                resultfile = Path.Combine(szpath, szletterheader + "_" + szuniquestr + ".docx");

                new Word { SetSaveFormat = Word.eSaveFormat.DOCX }.CreateNew(resultfile);
            }
            catch (Exception ex) { Util.LogException(ex); }

            return resultfile;
        }

        /// <summary>
        /// Copies header and footer sections from the given files into the template file. A
        /// persistence flag set to true fills the primary, first-page and even sections; false
        /// fills only the first-page section. A missing template does nothing, and a missing or
        /// empty header or footer path skips only that part.
        /// </summary>
        private void MergeHeaderFooter(string template, string header, string footer, bool HFP, bool FFP)
        {
            try
            {
                if (!File.Exists(template)) return;

                Word WD = new Word();

                WD.SetSaveFormat = Word.eSaveFormat.DOCX;
                if (File.Exists(header))
                {
                    if (HFP)
                        WD.Copy(header, template, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
                    else
                        WD.Copy(header, template, Word.eCopyType.HEADER, Word.eHeaderFooterType.FIRST);
                }

                if (File.Exists(footer))
                {
                    if (FFP)
                        WD.Copy(footer, template, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
                    else
                        WD.Copy(footer, template, Word.eCopyType.FOOTER, Word.eHeaderFooterType.FIRST);
                }
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        /// <summary>
        /// Same merge as MergeHeaderFooter, but the header and footer are downloaded by id each
        /// time, and the persistence flags are read from the profile. A flag counts as set only
        /// when its value is exactly "1", so a value such as "true" counts as not set here, though
        /// GetNewLetter reads the same column with ToBool.
        /// </summary>
        private void MergeHdrFtrProfile(string docfile, string HeaderId, string FooterId)
        {
            try
            {
                SmartObject soProfile = _SIHelper.GetUserProfile();

                Word WD = new Word();

                string strhfp = soProfile.GetAttrValue(Constants.UserProfileSearch.COL_HFP);
                string strffp = soProfile.GetAttrValue(Constants.UserProfileSearch.COL_FFP);
                bool hfp = false;
                if (!string.IsNullOrEmpty(strhfp) && string.Compare(strhfp, "1", true) == 0)
                    hfp = true;
                bool ffp = false;
                if (!string.IsNullOrEmpty(strffp) && string.Compare(strffp, "1", true) == 0)
                    ffp = true;

                // Merge Header 
                if (!string.IsNullOrEmpty(HeaderId))
                {
                    DataHelper dHelper = new DataHelper();
                    SmartObject soFile = dHelper.DownloadLetterById(HeaderId, EnumInfo.eLetterType.FORM_LETTER);

                    if (soFile != null)
                    {
                        string szsrcpath = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);

                        int format = soFile.GetAttrValue(Constants.Globals.ATTR_FORMAT).ToInt();
                        // A file is converted when its format is not MSWORD or when it is detected
                        // as RTF. The converted path replaces the original only if the converted
                        // file exists; otherwise the original file is merged as it is.
                        if (format != (int)EnumInfo.eLetterFormat.MSWORD || SmartUtil.IsFormatRTF(szsrcpath))
                        {
                            //if the header/Footer is rtf or other fomrat, convert it into docx format
                            string newpath = SmartUtil.ConvertToDocx(szsrcpath, HeaderId, "");
                            if (File.Exists(newpath))
                                szsrcpath = newpath;
                        }

                        // The title is overwritten by every header or footer download, so after
                        // this call it comes from the footer whenever a footer id was given.
                        _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);

                        if (hfp)
                            WD.Copy(szsrcpath, docfile, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
                        else
                            WD.Copy(szsrcpath, docfile, Word.eCopyType.HEADER, Word.eHeaderFooterType.FIRST);
                    }
                }

                // Merge Footer
                if (!string.IsNullOrEmpty(FooterId))
                {
                    DataHelper dHelper = new DataHelper();
                    SmartObject soFile = dHelper.DownloadLetterById(FooterId, EnumInfo.eLetterType.FORM_LETTER);

                    if (soFile != null)
                    {
                        string szsrcpath = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);

                        int format = soFile.GetAttrValue(Constants.Globals.ATTR_FORMAT).ToInt();
                        if (format != (int)EnumInfo.eLetterFormat.MSWORD || SmartUtil.IsFormatRTF(szsrcpath))
                        {
                            //if the header/Footer is rtf or other fomrat, convert it into docx format
                            string newpath = SmartUtil.ConvertToDocx(szsrcpath, FooterId, "");
                            if (File.Exists(newpath))
                                szsrcpath = newpath;
                        }

                        _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);

                        if (ffp)
                            WD.Copy(szsrcpath, docfile, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
                        else
                            WD.Copy(szsrcpath, docfile, Word.eCopyType.FOOTER, Word.eHeaderFooterType.FIRST);
                    }
                }
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        /// <summary>
        /// Resolves an existing letter. For LETTER type, the letter-contact record supplies the
        /// text body (as base64 plus an encoding code), the linked form letter, header and footer
        /// ids, and the sent method. Otherwise the letter id is downloaded directly as a form
        /// letter. Read-only requests protect the result with a password before it is returned. An
        /// empty return means nothing could be resolved.
        /// </summary>
        private string GetExistingLetter()
        {
            DataHelper dHelper = new DataHelper();
            Word WD = new Word();

            SmartObject soFile = null;

            string szpath = string.Empty;

            try
            {
                if (_Type == (int)EnumInfo.eLetterType.LETTER)
                {
                    SmartObject soLetterContact = dHelper.GetLetterContactById(_LetterId);
                    // A missing record returns an empty path without setting the data-file flag,
                    // and Open then shows the not-found message.
                    if (soLetterContact == null) return szpath;

                    string FormLetterID = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_LINKFORMLETTERID);
                    string HeaderID = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_LINKHEADERID);
                    string FooterID = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_LINKFOOTERID);
                    string szsubject = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_TITLE);
                    string base64data = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_DATA);
                    string encoding = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_ENCODING);

                    string filepath = string.Empty;

                    _SentMethod = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_METHOD);
                    // Set Contact ID when not passed
                    if (string.IsNullOrEmpty(_ContactId))
                        _ContactId = soLetterContact.GetAttrValue(Constants.LetterContactSearch.COL_CONTACTID);

                    // Without base64 data the text path stays empty, so a record with neither a
                    // body nor a form letter id resolves to an empty path.
                    if (!string.IsNullOrEmpty(base64data))
                        filepath = SmartUtil.GetFileFromBytes(Util.Base64ToString(base64data), szsubject, false,
                            EnumInfo.eLetterType.LETTER, EnumInfo.eLetterFormat.TXT);

                    // Form letter not found. Just open text and create df
                    if (string.IsNullOrEmpty(FormLetterID))
                    {
                        szpath = filepath;
                        _CreateDataFile = true;
                    }
                    // Letter exists. Merge with a form letter and create df
                    else
                    {
                        soFile = dHelper.DownloadLetterById(FormLetterID, EnumInfo.eLetterType.FORM_LETTER);
                        if (soFile == null) return szpath;

                        string szsrcpath = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);

                        // Convert to DOCX
                        int format = soFile.GetAttrValue(Constants.Globals.ATTR_FORMAT).ToInt();
                        if (format != (int)EnumInfo.eLetterFormat.MSWORD || SmartUtil.IsFormatRTF(szsrcpath))
                        {
                            //if the main fomrat of formletter or format of form letter is not docx,
                            //convert it into docx format
                            string newpath = SmartUtil.ConvertToDocx(szsrcpath, FormLetterID, "");
                            if (File.Exists(newpath))
                                szsrcpath = newpath;
                        }

                        string szlettertype = soFile.GetAttrValue(Constants.Globals.ATTR_TYPE);
                        _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);
                        // When the form letter's own type is LETTER, none of the merging below
                        // runs and the downloaded file is opened as it is. Convert.ToInt32 throws
                        // on an empty or non-numeric type; the outer catch logs it and the path
                        // stays empty.
                        if (Convert.ToInt32(szlettertype) != (int)EnumInfo.eLetterType.LETTER)
                        {
                            Util.ProgressBar.Start(ResourceHelper.MSG_INITIALIZING);

                            if (File.Exists(filepath))
                            {
                                // The encoding defaults to UTF-16 (Encoding.Unicode). Only the
                                // UTF8 code switches it, and any other code keeps the default.
                                Encoding unicode = Encoding.Unicode;
                                if (!string.IsNullOrEmpty(encoding))
                                {
                                    EnumInfo.eImportEncoding iLetterEncoding = (EnumInfo.eImportEncoding)encoding.ToInt();
                                    if (iLetterEncoding == EnumInfo.eImportEncoding.UTF8)
                                        unicode = Encoding.UTF8;
                                    else if (iLetterEncoding == EnumInfo.eImportEncoding.UTF16)
                                        unicode = Encoding.Unicode;
                                }
                                WD.FileMerge(szsrcpath, filepath, unicode);
                            }

                            // This is called even when both ids are empty; it then only reads the
                            // profile and merges nothing.
                            MergeHdrFtrProfile(szsrcpath, HeaderID, FooterID);

                            // For legacy logic below in old File Template Engine
                            // if merge codes found and not new template, then expand
                            string[] mailmergefieldnames = WD.GetMailMergeFields(szsrcpath);
                            if (mailmergefieldnames.Length > 0 && !_NewTemplate)
                            {
                                DocumentHelper dhelper = new DocumentHelper(null);
                                dhelper.ExpandMergeCodes(szsrcpath, _ContactId, string.Empty, true, true);
                            }
                        }
                        szpath = szsrcpath;
                        _CreateDataFile = true;
                    }
                }
                else
                {
                    soFile = dHelper.DownloadLetterById(_LetterId, EnumInfo.eLetterType.FORM_LETTER);
                    if (soFile != null)
                    {
                        szpath = soFile.GetAttrValue(Constants.Globals.ATTR_FILEPATH);

                        int format = soFile.GetAttrValue(Constants.Globals.ATTR_FORMAT).ToInt();
                        if (format != (int)EnumInfo.eLetterFormat.MSWORD || SmartUtil.IsFormatRTF(szpath))
                        {
                            //if the main fomrat of formletter or format of form letter is not docx,
                            //convert it into docx format
                            string newpath = SmartUtil.ConvertToDocx(szpath, _LetterId, "");
                            if (File.Exists(newpath))
                                szpath = newpath;
                        }

                        // A type of 0 means the request sent none, so the file's stored type is
                        // used and is what the data file records.
                        if (_Type == 0)
                            _Type = soFile.GetAttrValue(Constants.Globals.ATTR_TYPE).ToInt();
                        _Private = soFile.GetAttrValue(Constants.Globals.ATTR_PRIVATE);
                        _LetterTitle = soFile.GetAttrValue(Constants.Globals.ATTR_TITLE);
                        _EmailSubject = soFile.GetAttrValue(Constants.Globals.ATTR_EMAILSUBJECT);
                    }

                    // The flag is set even when the download failed; Open still stops at its
                    // File.Exists check because the path is empty.
                    _CreateDataFile = true;
                }

                // Protection is applied to the file on disk before Open launches it, and only when
                // the readonly attribute converts to true.
                if (!string.IsNullOrEmpty(szpath) && _ReadOnly.ToBool())
                {
                    Word oWD = new Word();
                    oWD.ProtectDocument(szpath, Constants.Globals.Password);
                }
            }
            catch (Exception ex) { Util.LogException(ex); }

            return szpath;
        }

        /// <summary>
        /// Writes the request fields as XML next to the letter, with the last extension replaced by
        /// ".xml", so "C:\t\Letter_ab.docx" gives "C:\t\Letter_ab.xml". Any existing file of that
        /// name is deleted first. A file name without a dot makes Remove throw, and the error is
        /// logged with no data file written.
        /// </summary>
        private void CreateDataFile(string LetterPath)
        {
            try
            {
                FileInfo fi = new FileInfo(LetterPath);
                string fn = fi.Name;
                fn = fn.Remove(fn.LastIndexOf("."));
                fn = fn + ".xml";
                FileInfo f = new FileInfo(fi.DirectoryName + "\\" + fn);
                if (f.Exists) f.Delete();
                FileStream fs = f.Create();

                // Create XML file
                XDocument doc = new XDocument(new XElement(Constants.Globals.tagSmartObject));

                doc.Root.Add(new XElement(Constants.Globals.tagLetterId, _LetterId));
                doc.Root.Add(new XElement(Constants.Globals.tagContactId, _ContactId));
                doc.Root.Add(new XElement(Constants.Globals.tagPolicyId, _PolicyId));
                doc.Root.Add(new XElement(Constants.Globals.tagTemplateId, _TemplateId));
                // Non-string values such as the int type and the bool new-template flag are stored
                // through XElement's own conversion, for example "true" or "false".
                doc.Root.Add(new XElement(Constants.Globals.tagType, _Type));
                doc.Root.Add(new XElement(Constants.Globals.tagModuleId, _ModuleId));
                doc.Root.Add(new XElement(Constants.Globals.tagSSId, _SSId));
                doc.Root.Add(new XElement(Constants.Globals.tagFileLocation, _FileLocation));
                doc.Root.Add(new XElement(Constants.Globals.tagInvokeFromSO, _InvokeFromSO));
                doc.Root.Add(new XElement(Constants.Globals.tagLetterTitle, _LetterTitle));
                doc.Root.Add(new XElement(Constants.Globals.tagPrivate, _Private));
                doc.Root.Add(new XElement(Constants.Globals.tagNewTemplate, _NewTemplate));
                doc.Root.Add(new XElement(Constants.Globals.tagReadOnly, _ReadOnly));
                doc.Root.Add(new XElement("Method", _SentMethod));
                doc.Root.Add(new XElement(Constants.Globals.tagLinkTable, _LinkTable));
                doc.Root.Add(new XElement(Constants.Globals.tagLinkId, _LinkId));
                doc.Root.Add(new XElement(Constants.Globals.tagModuleName, _ModuleName));
                doc.Root.Add(new XElement(Constants.Globals.tagEmailSubject, _EmailSubject));

                // Write data file
                byte[] b = UTF8Encoding.UTF8.GetBytes(doc.ToString());
                fs.Write(b, 0, b.Length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        /// <summary>
        /// Launches the file through the shell, which opens it in the application registered for
        /// its extension, with a maximized window. The call does not wait for that application, and
        /// an empty path is ignored.
        /// </summary>
        private void OpenFile(string filepath)
        {
            try
            {
                if (string.IsNullOrEmpty(filepath)) return;

                System.Diagnostics.Process P = new System.Diagnostics.Process();
                P.EnableRaisingEvents = false;
                P.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                P.StartInfo.UseShellExecute = true;
                P.StartInfo.FileName = filepath;
                P.Start();
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        /// <summary>
        /// Copies the file at _FileLocation into a fresh blank-document path, so the user's own
        /// file is never edited. A file whose extension is not the MSWORD extension (compared
        /// case-insensitively) is converted by SaveAs into that path; a matching file is copied
        /// over the blank document. A missing source file returns an empty path.
        /// </summary>
        private string OpenExistingFile()
        {
            string szfilepath = string.Empty;
            try
            {
                if (File.Exists(_FileLocation))
                {
                    string szpath = GetBlankDocument();
                    if (!Path.GetExtension(_FileLocation).Equals(TortazaExtensions.GetExtension(EnumInfo.eLetterFormat.MSWORD), StringComparison.OrdinalIgnoreCase))
                    {
                        new Word { SetSaveFormat = Word.eSaveFormat.DOCX }.SaveAs(_FileLocation, szpath);
                    }
                    else
                    {
                        FileInfo oFileInfo = new FileInfo(_FileLocation);
                        oFileInfo.CopyTo(szpath, true);
                    }

                    szfilepath = szpath;
                }
            }
            catch (Exception ex) { Util.LogException(ex); }
            return szfilepath;
        }

        /// <summary>
        /// Rebuilds FileName from the header, footer and body of every section type in
        /// TempFileName. Only a FileCorruptedException switches to the Word interop fallback; any
        /// other failure is just logged, leaving the caller to check whether the target exists.
        /// </summary>
        private void TryCopy(string TempFileName, string FileName)
        {
            try
            {
                Word oWD = new Word();
                oWD.Copy(TempFileName, FileName, Word.eCopyType.HEADER | Word.eCopyType.FOOTER | Word.eCopyType.BODY, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
            }
            catch (FileCorruptedException)
            {
                TryCopyUsingWordAPI(TempFileName, FileName);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);

            }
        }

        private void TryCopyUsingWordAPI(string TempFileName, string FileName)
        {
            try
            {
                Util.LogMessage("Exception Using Aspose. Started trying by Word API");

                // This starts a hidden Word instance that opens the source and saves it as .docx
                // at the target path; Quit is called even if the open or save fails, so the
                // instance does not keep running.
                Microsoft.Office.Interop.Word.Application objWD = new Microsoft.Office.Interop.Word.Application();
                // This one null object is passed by reference for every unspecified Open, SaveAs
                // and Quit argument.
                object missing = null;
                try
                {

                // The ReadOnly object, holding false, is also passed in several other positions of
                // both Open and SaveAs.
                object ConfirmConversion = false;
                object ReadOnly = false;
                object AddToRecentFile = true;

                objWD.Visible = false;
                // wdFormatXMLDocument is Word's .docx format, so the target is written as DOCX
                // whatever the source format is.
                object oformat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatXMLDocument;
                object f1 = TempFileName;
                object f2 = FileName;
                objWD.Documents.Open(ref f1, ref missing, ref ConfirmConversion,
                    ref ReadOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref ReadOnly, ref ReadOnly, ref missing, ref missing, ref missing).SaveAs(
                    ref f2, ref oformat, ref missing, ref missing, ref AddToRecentFile, ref missing, ref missing,
                    ref missing, ref missing, ref ReadOnly, ref ReadOnly, ref missing, ref missing, ref missing, ref missing, ref missing);
                }
                finally
                {
                    objWD.Quit(ref missing, ref missing, ref missing);
                }

                // This is logged only when open and save both succeed. Otherwise the exception
                // passes through the finally block, which quits Word, and is then logged by the
                // outer catch.
                Util.LogMessage("Finished trying by Word API");
            }
            catch (Exception ex) { Util.LogException(ex); }
        }

        #endregion
    }
}
