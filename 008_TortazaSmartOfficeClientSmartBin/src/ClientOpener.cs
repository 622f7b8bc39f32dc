/*
 * Opens a letter-type document for the user from an XML parameter string. Open parses and
 * normalizes the ids, GetFile picks a new or an existing document and returns a local file path,
 * CreateDataFile writes an XML file beside it, and OpenFile starts the chosen viewer on it. New
 * documents come from one of four sources: a user-profile template with an optional header and
 * footer, a template id by letter type, a copied file location, or a blank document. Existing ones
 * are downloaded by id, and contact letters merge their stored contact data into a linked form
 * letter. Downloaded templates are copied to master paths from the SmartUtil helpers, and a later
 * request reuses them when the local check finds them. The ids, type and title live in instance
 * fields that later steps read and overwrite, so ParseInputParam must run first and CreateDataFile
 * must run after GetFile.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Xml;
using System.Diagnostics;
using Tortaza.SmartOffice.Client.AsposeLibEx;

using Tortaza.SmartOffice.Client.SmartBinder.Util;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ProgressBar = Tortaza.SmartOffice.Client.SmartBinder.Util.ProgressBar;
using Constants = Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Keeps the state of a request in its fields, and Open is the only public entry. The fields
    /// are not reset between calls, so _Private, _LetterTitle, _CreateDataFile and _DocumentHelper
    /// carry over into a second Open on the same instance; ParseInputParam reassigns the others.
    /// </summary>
    class ClientOpener
    {
        /// <summary>
        /// After ParseInputParam this holds the "Letter.x.y" form, and empty means a new document
        /// is wanted. For contact letters, Open swaps the prefix to "LetterContact." before the
        /// data file is written.
        /// </summary>
        private string _LetterId = string.Empty;
        private string _ContactId = string.Empty;
        private string _PolicyId = string.Empty;
        private string _TemplateId = string.Empty;
        /// <summary>
        /// Holds the letter type as the numeric text from the parameter, compared against the
        /// eLetterType values. GetExistingLetter fills it from the downloaded letter when the
        /// parameter left it empty.
        /// </summary>
        private string _Type = string.Empty;
        private string _ModuleId = string.Empty;
        private string _SSId = string.Empty;
        /// <summary>
        /// Copied from the downloaded letter and written into the data file as a new element under
        /// the smart object node.
        /// </summary>
        private string _Private = string.Empty;

        /// <summary>
        /// The value "1", compared case-insensitively, makes GetExistingLetter password-protect the
        /// file before it is opened.
        /// </summary>
        private string _ReadOnly = string.Empty;
        
        //these attributes are carryforward parameters for new invocation of Tortaza.SmartOffice.Client.SmartBinder's Edit operatio
        private string _FileLocation = string.Empty;
        private string _InvokeFromSO = string.Empty;
        private string _LetterTitle = string.Empty;
        /// <summary>
        /// Starts false and is set by GetFile or GetExistingLetter when the produced file needs an
        /// XML data file beside it; Open checks it before writing that file.
        /// </summary>
        private bool _CreateDataFile = false;
        /// <summary>
        /// When true, a new letter with no contact id does not take the current contact from the
        /// host application.
        /// </summary>
        private bool _NewTemplate = false;

        /// <summary>
        /// Shared singleton used here for logging, the user profile and the viewer choice.
        /// </summary>
        SIHelper _oSIHelper = SIHelper.Instance;

        /// <summary>
        /// Created on first use by InitDocumentHelper from a COM ProgID; it stays null if that
        /// ProgID is not registered.
        /// </summary>
        private IDocumentHelper _DocumentHelper = null;

        /// <summary>
        /// Runs the whole request. A parse failure ends it after logging, a missing result file
        /// shows an error box, and any later exception is logged instead of reaching the caller.
        /// </summary>
        public void Open(string param)
        {
            try
            {
                // param is passed by ref because ParseInputParam rewrites the ids inside it; that
                // rewritten XML is what CreateDataFile stores.
                if (ParseInputParam(ref param) == false) return;

                string filepath = GetFile();
                // An empty path from GetFile also fails File.Exists, so every failed lookup or
                // download ends at the not-found message.
                if (File.Exists(filepath) == false)
                {
                    UIHelper.Instance.ShowMessageBox(ResourceHelper.MSG_LETTER_NOT_FOUND, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (_CreateDataFile)
                    {
                        // Contact letters are stored as LetterContact records, so the data file
                        // must carry that id. Example: "Letter.ab.12" becomes
                        // "LetterContact.ab.12". With an empty _LetterId the Replace changes
                        // nothing.
                        if (_Type == Convert.ToString((int)Constants.eLetterType.Contact))
                            _LetterId = _LetterId.Replace("Letter.", "LetterContact.");

                        // This runs before OpenFile, so the XML file is in place beside the
                        // document by the time the viewer starts.
                        CreateDataFile(filepath, param);
                    }                  

                    OpenFile(filepath);
                }
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the local path of the document to open, or an empty string when a step fails;
        /// exceptions are logged here, so the caller only sees the empty path.
        /// </summary>
        private string GetFile()
        {
            string ret = string.Empty;
            try
            {
                try
                {
                    ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                    // No letter id means a new document. Every new document gets a data file, and
                    // a missing contact id is taken from the host's current contact unless a new
                    // template was requested.
                    if (string.IsNullOrEmpty(_LetterId))
                    {
                        ret = GetNewLetter();
                        if (string.IsNullOrEmpty(_ContactId) && !_NewTemplate)
                            _ContactId = _oSIHelper.GetSOCurContactId();
                        _CreateDataFile = true;
                    }
                    else
                    {
                        ret = GetExistingLetter();
                    }
                }
                catch (Exception ex)
                {
                    _oSIHelper.LogException(ex);
                }
            }
            finally
            {
                // The finally closes the progress bar even when helpers have started it several
                // times or an error was logged.
                ProgressBar.End();
            }

            return ret;
        }

        /// <summary>
        /// Picks the source of a new document from the fields. The profile template is used when
        /// neither a template id nor a file location is given, the file location when present, and
        /// otherwise the template id by type. The result is then rewritten in place through
        /// TryCopy.
        /// </summary>
        private string GetNewLetter()
        {
            DataHelper OData = new DataHelper();

            string ret = string.Empty;
            SmartObject LetterSO = null;
            try
            {
                // A non-numeric type throws FormatException here; the catch logs it and the method
                // returns an empty path.
                int type = string.IsNullOrEmpty(_Type) ? 0 : Convert.ToInt32(_Type);

                string template = string.Empty;
                if (string.IsNullOrEmpty(_TemplateId) && string.IsNullOrEmpty(_FileLocation))
                {
                    // Get Header/Footer configuration from User Profile
                    SmartObject UserProfile = _oSIHelper.GetUserProfile();
                    // The template, header and footer ids and both even-page flags come from one
                    // user profile object read here.
                    string profiletemplateid = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_TEMPLATEID);
                    string profileheaderid = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_HEADERID);
                    string profilefooterid = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_FOOTERID);
                    string profilehfp = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_HFP);
                    string profileffp = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_FFP);

                    string headerfilePath = string.Empty;
                    string footerfilePath = string.Empty;
                    // HFP and FFP are on only for the exact text "1". Any other value, including
                    // empty, leaves the header or footer on the primary pages only.
                    bool HFP = (!string.IsNullOrEmpty(profilehfp)) && (profilehfp.Equals("1"));
                    bool FFP = (!string.IsNullOrEmpty(profileffp)) && (profileffp.Equals("1"));

                    
                    // Envelope, label and header/footer types ignore the profile template and
                    // start blank, as does any type when the profile names no template.
                    if ((string.IsNullOrEmpty(profiletemplateid) || type == Convert.ToInt32(Constants.eLetterType.Envelope) 
                        || type == Convert.ToInt32(Constants.eLetterType.Label)) 
                        || type == Convert.ToInt32(Constants.eLetterType.Header_Footer))
                    {
                        // blank document
                        template = GetBlankDocument();
                    }
                    else 
                    {
                        // UserProfile contain Setting //else portion of Download file and save to local folder
                        ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                        // When a cached master exists, it is copied into a fresh temp file, so
                        // later edits never touch the master copy.
                        if (SmartUtil.IsLocalLetterAvailable(profiletemplateid))
                        {
                            // The temp path obtained next is overwritten by the copy below, with
                            // overwrite allowed.
                            string doclocalPath = SmartUtil.GetMasterLetterFile(false,profiletemplateid);
                            byte[] docbinary = null; 
                            // get file path from temp
                            template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Letter,"");

                            FileInfo tempFile = new FileInfo(doclocalPath);
                            tempFile.CopyTo(template, true);
                        }
                        else
                        {
                            // The master path is taken before the id is rewritten, so the cache
                            // uses the underscore form and the download uses the dotted form.
                            // Example: "ab_12" is cached under "ab_12" and downloaded as
                            // "Letter.ab.12".
                            string localPatch = SmartUtil.GetMasterLetterFile(true,profiletemplateid);
                            profiletemplateid = "Letter." + profiletemplateid.Replace("_", ".");
                            LetterSO = OData.DownloadLetterById(profiletemplateid, (int)Constants.eLetterType.Letter);

                            if (LetterSO != null)
                            {
                                template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                                _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                            }

                            //if File not found, opening blank document
                            if (!File.Exists(template))
                            {
                                // Both a null download result and a path that does not exist land
                                // here. The message is logged as an exception and a blank document
                                // keeps the flow going.
                                _oSIHelper.LogException("File not found on server.");
                                template = GetBlankDocument();
                            }
                            else
                            {
                                // Only a file that really exists is copied to the master path, the
                                // same helper path the local branch reads from.
                                FileInfo tempFile = new FileInfo(template);
                                tempFile.CopyTo(localPatch, true);
                            }
                        }
                    }

                    #region code for headerfile
                    // Header and footer are fetched only for contact letters; other types leave
                    // both paths empty and reach the template-only return below.
                    if (type == (int)Constants.eLetterType.Contact)
                    {
                        if (!string.IsNullOrEmpty(profileheaderid))
                        {
                            if (SmartUtil.IsLocalHdrAvailable(profileheaderid))
                            {
                                string hdrLocalPath = SmartUtil.GetMasterHeaderFile(false,profileheaderid);
                                byte[] hdrbinary = null;
                                // get file path from temp
                                headerfilePath = SmartUtil.GetFileFromBytes(ref hdrbinary, null, false, (int)Constants.eLetterType.Letter,"");

                                FileInfo tempFile = new FileInfo(hdrLocalPath);
                                tempFile.CopyTo(headerfilePath, true);
                            }
                            else
                            {
                                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                                string hdrlocalPath = SmartUtil.GetMasterHeaderFile(true,profileheaderid);
                                // Same id rewriting as for the template: "ab_12" becomes
                                // "Letter.ab.12" for the download, while the cache path keeps
                                // "ab_12".
                                profileheaderid = "Letter." + profileheaderid.Replace("_", ".");
                                LetterSO = OData.DownloadLetterById(profileheaderid, (int)Constants.eLetterType.Letter);

                                if (LetterSO != null)
                                {
                                    headerfilePath = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                                    _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                                }

                                // A missing header is only logged. headerfilePath may still hold a
                                // path that does not exist, and MergeHeaderFooter skips it through
                                // its own File.Exists check.
                                if (!File.Exists(headerfilePath))
                                {
                                    _oSIHelper.LogException("Header File not found on server.");
                                }
                                else
                                {
                                    FileInfo tempFile = new FileInfo(headerfilePath);
                                    tempFile.CopyTo(hdrlocalPath, true);
                                }
                            }                           
                        }
                    }
                    #endregion

                    #region code for footerfile
                    // The footer follows the same steps as the header, with its own cache helpers
                    // and log text.
                    if (type == (int)Constants.eLetterType.Contact)
                    {
                        if (!string.IsNullOrEmpty(profilefooterid))
                        {
                            if (SmartUtil.IsLocalFtrAvailable(profilefooterid))
                            {
                                string ftrLocalPath = SmartUtil.GetMasterFooterFile(false,profilefooterid);
                                byte[] ftrbinary = null;
                                // get file path from temp
                                footerfilePath = SmartUtil.GetFileFromBytes(ref ftrbinary, null, false, (int)Constants.eLetterType.Letter,"");

                                FileInfo tempFile = new FileInfo(ftrLocalPath);
                                tempFile.CopyTo(footerfilePath, true);
                            }
                            else
                            {
                                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                                string ftrlocalPath = SmartUtil.GetMasterFooterFile(true,profilefooterid);
                                profilefooterid = "Letter." + profilefooterid.Replace("_", ".");
                                LetterSO = OData.DownloadLetterById(profilefooterid, (int)Constants.eLetterType.Letter);

                                if (LetterSO != null)
                                {
                                    footerfilePath = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                                    _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                                }

                                if (!File.Exists(footerfilePath))
                                {
                                    _oSIHelper.LogException("Footer File not found on server.");
                                }
                                else
                                {
                                    FileInfo tempFile = new FileInfo(footerfilePath);
                                    tempFile.CopyTo(ftrlocalPath, true);
                                }
                            }                           
                        }
                    }
                    #endregion

                    #region code to merge header & footer
                    // When neither part was found, the template is returned as it is. Otherwise
                    // the parts are merged into the template file in place and the same path is
                    // returned.
                    if (string.IsNullOrEmpty(headerfilePath) && string.IsNullOrEmpty(footerfilePath))
                        ret = template;
                    else
                    {
                        ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                        MergeHeaderFooter(template, headerfilePath, footerfilePath, HFP, FFP);
                        ret = template;
                    }
                    #endregion
                }
                else if (!string.IsNullOrEmpty(_FileLocation))
                {
                    // A supplied file location is copied to a new temp document, so the source
                    // file is left as it was.
                    ret = OpenExistingFile();
                }
                else
                {
                    // Each type picks its own template method. A type outside the listed ones
                    // leaves ret empty, which Open reports as not found.
                    if (type == (int)Constants.eLetterType.Envelope)
                        ret = CreateNewEnvelopeFromTemplate();
                    if (type == (int)Constants.eLetterType.Label)
                        ret = CreateNewLabelFromTemplate();

                    if (type == (int)Constants.eLetterType.Letter || type == (int)Constants.eLetterType.Contact ||
                        type == (int)Constants.eLetterType.Template || type == (int)Constants.eLetterType.Header_Footer)
                        ret = CreateNewLetterFromTemplate();
                }

                // The result is renamed with "_old" appended and copied back to its original name
                // through TryCopy, then the renamed file is deleted. Example: "Letter_a.docx"
                // becomes "Letter_a.docx_old", and "Letter_a.docx" is written anew from it.
                if (File.Exists(ret))
                {
                    FileInfo TART = new FileInfo(ret);
                    string FileName = TART.FullName;
                    string TempFileName = TART.FullName + "_old";
                    File.Move(ret, TempFileName);
                    //We are using TryCopy method to resolve "File Currupted" exception
                    TryCopy(TempFileName, FileName);
                    // The renamed file is removed only after TryCopy returns, whichever of its two
                    // copy routes ran.
                    File.Delete(TempFileName);
                }
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Produces a temp copy of the letter template named by _TemplateId, preferring a cached
        /// master and otherwise downloading it. Any exception is logged and an empty path returned.
        /// </summary>
        private string CreateNewLetterFromTemplate()
        {
            string ret = string.Empty;
            try
            {
                DataHelper OData = new DataHelper();

                string template = string.Empty;
                SmartObject LetterSO = null;

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                var templateId = _TemplateId;
                // The cache key drops "Letter." and turns dots into underscores. Example:
                // "Letter.ab.12" becomes "ab_12". Replace removes every "Letter." occurrence, not
                // just a leading one.
                templateId = templateId.Replace("Letter.", "");
                templateId = templateId.Replace(".", "_");
                var masterTempLetPath = string.Empty;
                if (SmartUtil.IsLocalLetterAvailable(templateId))
                {
                    masterTempLetPath = SmartUtil.GetMasterLetterFile(false,templateId);
                    // get file path from temp
                    byte[] docbinary = null;
                    template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Letter, "");

                    FileInfo tempFile = new FileInfo(masterTempLetPath);
                    tempFile.CopyTo(template, true);
                }
                else
                {
                    masterTempLetPath = SmartUtil.GetMasterLetterFile(true,templateId);
                    // The download uses the full dotted id, while the cache check above uses the
                    // underscore key.
                    LetterSO = OData.DownloadLetterById(_TemplateId, (int)Constants.eLetterType.Letter);

                    if (LetterSO != null)
                    {
                        template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                        _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                    }

                    //if File not found, opening blank document
                    if (!File.Exists(template))
                    {
                        _oSIHelper.LogException("Letter File not found on server.");
                        // A blank document replaces a missing download; only a file that was
                        // really downloaded is copied to the master path.
                        template = GetBlankDocument();
                    }
                    else
                    {
                        // Unlike labels and envelopes, the downloaded letter is copied to the
                        // master path unchanged, and the downloaded file itself is returned.
                        FileInfo tempFile = new FileInfo(template);
                        tempFile.CopyTo(masterTempLetPath, true);
                    }
                }
                
                ret = template;
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Works like CreateNewLetterFromTemplate but with the label cache helpers and the label
        /// type. A downloaded label is also saved again through the document helper.
        /// </summary>
        private string CreateNewLabelFromTemplate()
        {
            string ret = string.Empty;
            try
            {
                DataHelper OData = new DataHelper();

                string template = string.Empty;
                SmartObject LetterSO = null;

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                var templateId = _TemplateId;
                templateId = templateId.Replace("Letter.", "");
                templateId = templateId.Replace(".", "_");

                string masterTemplatePath = string.Empty;
                if (SmartUtil.IsLocalLabelAvailable(templateId))
                {
                    masterTemplatePath = SmartUtil.GetMasterLabelFile(false,templateId);
                    // get file path from temp
                    byte[] docbinary = null;
                    template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Label, "");

                    FileInfo tempFile = new FileInfo(masterTemplatePath);
                    tempFile.CopyTo(template, true);
                }
                else
                {
                    masterTemplatePath = SmartUtil.GetMasterLabelFile(true,templateId);
                    // The download asks for the label type, and unlike the letter path the title
                    // is not taken from the result.
                    LetterSO = OData.DownloadLetterById(_TemplateId, (int)Constants.eLetterType.Label);

                    if (LetterSO != null)
                        template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);

                    //if File not found, opening blank document
                    if (!File.Exists(template))
                    {
                        _oSIHelper.LogException("Label File not found on server.");
                        template = GetBlankDocument();
                    }
                    else
                    {
                        // The helper is created only on this path. If its ProgID is not registered
                        // it stays null, the SaveAs call throws, and the catch logs it and returns
                        // an empty path.
                        InitDocumentHelper();
                        // The helper saves the downloaded file into the master path, and that
                        // saved version is then copied back over the downloaded file, so both hold
                        // the same content.
                        _DocumentHelper.SaveAs(template, masterTemplatePath, (int)Constants.eLetterType.Label);

                        FileInfo tempFile = new FileInfo(masterTemplatePath);
                        tempFile.CopyTo(template, true);
                    }
                }
                
                ret = template;
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Envelope counterpart of CreateNewLabelFromTemplate, using the envelope cache helpers and
        /// type for the temp path, the download and the helper save.
        /// </summary>
        private string CreateNewEnvelopeFromTemplate()
        {
            string ret = string.Empty;
            try
            {
                DataHelper OData = new DataHelper();

                string template = string.Empty;
                SmartObject LetterSO = null;

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                var templateId = _TemplateId;
                templateId = templateId.Replace("Letter.", "");
                templateId = templateId.Replace(".", "_");
                string masterTemplatePath = string.Empty;
                if (SmartUtil.IsLocalEnvelopeAvailable(templateId))
                {
                    masterTemplatePath = SmartUtil.GetMasterEnvelopeFile(false, templateId);
                    // get file path from temp
                    byte[] docbinary = null;
                    template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Envelope, "");

                    FileInfo tempFile = new FileInfo(masterTemplatePath);
                    tempFile.CopyTo(template, true);
                }
                else
                {
                    masterTemplatePath = SmartUtil.GetMasterEnvelopeFile(true, templateId);
                    LetterSO = OData.DownloadLetterById(_TemplateId, (int)Constants.eLetterType.Envelope);

                    if (LetterSO != null)
                        template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);

                    //if File not found, opening blank document
                    if (!File.Exists(template))
                    {
                        _oSIHelper.LogException("Envelope File not found on server.");
                        template = GetBlankDocument();
                    }
                    else
                    {
                        InitDocumentHelper();
                        // As for labels, the master path gets the helper's saved copy, which then
                        // replaces the downloaded file.
                        _DocumentHelper.SaveAs(template, masterTemplatePath, (int)Constants.eLetterType.Envelope);

                        FileInfo tempFile = new FileInfo(masterTemplatePath);
                        tempFile.CopyTo(template, true);
                    }
                }
                
                ret = template;
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Produces a temp copy of a header template through the header cache helpers and the
        /// header/footer type; a missing download falls back to a blank document.
        /// </summary>
        private string CreateNewHeaderFromTemplate()
        {
            string ret = string.Empty;
            try
            {
                DataHelper OData = new DataHelper();

                string template = string.Empty;
                SmartObject LetterSO = null;

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);

                var templateId = _TemplateId;
                templateId = templateId.Replace("Letter.", "");
                templateId = templateId.Replace(".", "_");
                var masterFilePath = string.Empty;
                if (SmartUtil.IsLocalHdrAvailable(templateId))
                {
                    masterFilePath = SmartUtil.GetMasterHeaderFile(false, templateId);
                    // get file path from temp
                    byte[] docbinary = null;
                    template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Header_Footer, "");

                    FileInfo tempFile = new FileInfo(masterFilePath);
                    tempFile.CopyTo(template, true);
                }
                else
                {
                    // The download is copied unchanged to the master header path, with no extra
                    // save through the document helper.
                    masterFilePath = SmartUtil.GetMasterHeaderFile(true, templateId);
                    LetterSO = OData.DownloadLetterById(_TemplateId, (int)Constants.eLetterType.Header_Footer);

                    if (LetterSO != null)
                        template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);

                    //if File not found, opening blank document
                    if (!File.Exists(template))
                    {
                        _oSIHelper.LogException("Header File not found on server.");
                        template = GetBlankDocument();
                    }
                    else
                    {
                        FileInfo tempFile = new FileInfo(template);
                        tempFile.CopyTo(masterFilePath, true);
                    }
                }
                
                ret = template;
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Footer counterpart of CreateNewHeaderFromTemplate, using the footer cache helpers; the
        /// log text for a missing file names the footer.
        /// </summary>
        private string CreateNewFooterFromTemplate()
        {
            string ret = string.Empty;
            try
            {
                DataHelper OData = new DataHelper();

                string template = string.Empty;
                SmartObject LetterSO = null;

                ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                var templateId = _TemplateId;
                templateId = templateId.Replace("Letter.", "");
                templateId = templateId.Replace(".", "_");
                var masterFilePath = string.Empty;
                if (SmartUtil.IsLocalFtrAvailable(templateId))
                {
                    masterFilePath = SmartUtil.GetMasterFooterFile(false, templateId);
                    // get file path from temp
                    byte[] docbinary = null;
                    template = SmartUtil.GetFileFromBytes(ref docbinary, null, false, (int)Constants.eLetterType.Header_Footer, "");

                    FileInfo tempFile = new FileInfo(masterFilePath);
                    tempFile.CopyTo(template, true);
                }
                else
                {
                    masterFilePath = SmartUtil.GetMasterFooterFile(true, templateId);             
                    LetterSO = OData.DownloadLetterById(_TemplateId, (int)Constants.eLetterType.Header_Footer);

                    if (LetterSO != null)
                        template = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);

                    //if File not found, opening blank document
                    if (!File.Exists(template))
                    {
                        _oSIHelper.LogException("Footer File not found on server.");
                        template = GetBlankDocument();
                    }
                    else
                    {
                        FileInfo tempFile = new FileInfo(template);
                        tempFile.CopyTo(masterFilePath, true);
                    }
                }

                ret = template;
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Creates an empty document in the temp directory with a name based on the type and
        /// returns its path. An empty temp directory or any exception gives an empty string.
        /// </summary>
        private string GetBlankDocument()
        {
            string ret = string.Empty;
            try
            {
                string temppath = SmartUtil.GetTempDirectoryEx(false, false);
                if (string.IsNullOrEmpty(temppath))
                    return ret;

                // The unique string keeps two blank documents of the same type from getting the
                // same name.
                string unique = SmartUtil.GetUniqueString(8);

                // An empty or unset type is read as 0, so it gives the "Letter_"
                // name; a non-numeric type throws and is logged.
                int type = string.IsNullOrEmpty(_Type) ? 0 : Convert.ToInt32(_Type);
                // "Letter_" is the default, and each later match replaces it. Example: an envelope
                // type gives "Envelope_" plus the unique string plus ".docx". The contact type
                // matches none of the checks and keeps "Letter_".
                ret = temppath + "\\Letter_" + unique + ".docx";
                if (type == (int)Constants.eLetterType.Envelope)
                    ret = temppath + "\\Envelope_" + unique + ".docx";
                if (type == (int)Constants.eLetterType.Label)
                    ret = temppath + "\\Label_" + unique + ".docx";
                if (type == (int)Constants.eLetterType.Header_Footer)
                    ret = temppath + "\\Header_Footer_" + unique + ".docx";
                if (type == (int)Constants.eLetterType.Template)
                    ret = temppath + "\\Template_" + unique + ".docx";

                // The wrapper is set to the flat OPC save format before CreateNew writes the file
                // at the chosen path.
                Word word = new Word();
                word.SetSaveFormat = Word.eSaveFormat.FlatOpc;
                word.CreateNew(ret);
                
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }
        
        //used by New use 
        private void MergeHeaderFooter(string template, string header, string footer, bool HFP, bool FFP)
        {
            // Copies the header and footer of the given files into template in place. Nothing
            // happens when template is missing, and a missing header or footer file is skipped on
            // its own.
            try
            {
                if (!File.Exists(template))
                    return;

                Word word = new Word();
                word.SetSaveFormat = Word.eSaveFormat.FlatOpc;

                if (File.Exists(header))
                {
                    // With HFP on, the header fills both the primary and the even-page slots,
                    // combined with |; otherwise only the primary header is replaced.
                    if (HFP)
                        word.Copy(header, template, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.EVEN);
                    else
                        word.Copy(header, template, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY);
                }

                if (File.Exists(footer))
                {
                    // FFP works the same way for the footer.
                    if (FFP)
                        word.Copy(footer, template, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.EVEN);
                    else
                        word.Copy(footer, template, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY);
                }
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }

        /// <summary>
        /// Downloads header and footer letters by id and copies them into docfile in place, reading
        /// the even-page flags from the user profile. An empty id skips that part.
        /// </summary>
        private void MergeHdrFtrProfile(string docfile, string HeaderId, string FooterId)
        {
            try
            {
                SmartObject UserProfile = _oSIHelper.GetUserProfile();
                string profilehfp = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_HFP);
                string profileffp = UserProfile.GetAttrValue(SmartBinderConstants.UserProfileSearch.COL_FFP);

                bool HFP = false;
                if (!string.IsNullOrEmpty(profilehfp))
                {
                    // Compares with "1" case-insensitively; for this value it accepts the same
                    // text as the Equals check in GetNewLetter.
                    if (string.Compare(profilehfp, "1", true) == 0)
                        HFP = true;
                }

                bool FFP = false;
                if (!string.IsNullOrEmpty(profileffp))
                {
                    if (string.Compare(profileffp, "1", true) == 0)
                        FFP = true;
                }

                if (!string.IsNullOrEmpty(HeaderId))
                {
                    DataHelper OData = new DataHelper();
                    // The id goes to DownloadLetterById exactly as the caller passes it, without
                    // the prefix rewriting used in GetNewLetter.
                    SmartObject LetterSO = OData.DownloadLetterById(HeaderId, (int)Constants.eLetterType.Letter);

                    if (LetterSO != null)
                    {
                        string hdr_path = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                        // Each successful download overwrites _LetterTitle, so after the call the
                        // title is the one from the last part downloaded.
                        _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                        Word word = new Word();

                        if (HFP)
                            word.Copy(hdr_path, docfile, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.EVEN);
                        else
                            word.Copy(hdr_path, docfile, Word.eCopyType.HEADER, Word.eHeaderFooterType.PRIMARY);
                    }
                }

                if (!string.IsNullOrEmpty(FooterId))
                {
                    DataHelper OData = new DataHelper();
                    SmartObject LetterSO = OData.DownloadLetterById(FooterId, (int)Constants.eLetterType.Letter);

                    if (LetterSO != null)
                    {
                        string ftr_path = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                        _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                        Word word = new Word();

                        if (FFP)
                            word.Copy(ftr_path, docfile, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.EVEN);
                        else
                            word.Copy(ftr_path, docfile, Word.eCopyType.FOOTER, Word.eHeaderFooterType.PRIMARY);
                    }
                }

            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }
        
        /// <summary>
        /// Fetches the stored document for _LetterId and returns its local path, or empty when a
        /// record is missing or an exception is logged. It also fills the type, private flag, title
        /// and contact id from what it downloads.
        /// </summary>
        private string GetExistingLetter()
        {
            DataHelper OData = new DataHelper();
            SmartObject LetterSO = null;

            string ret = string.Empty;
            try
            {
                // Contact letters are detected by comparing _Type as text with the enum value, so
                // the parameter must carry exactly that number text.
                if (_Type == Convert.ToString((int)Constants.eLetterType.Contact))
                {
                    // The LetterContact record holds the linked ids and the contact data. Example:
                    // "Letter.ab.12" is looked up as "LetterContact.ab.12".
                    string LetterId = _LetterId.Replace("Letter.", "LetterContact.");
                    //find LetterContact attributes 
                    SmartObject ConLetterSO = OData.GetLetterContactById(LetterId);
                    if (ConLetterSO == null)
                        return ret;

                    string letterid = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKFORMLETTERID);
                    string headerid = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKHEADERID);
                    string footerid = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_LINKFOOTERID);
                    string title = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_TITLE);
                    string contactdata = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_DATA); 

                    string ContactPath = string.Empty;

                    // if contact id is empty then get it from letter contact reord
                    if (string.IsNullOrEmpty(_ContactId))
                        _ContactId = ConLetterSO.GetAttrValue(SmartBinderConstants.LetterContactSearch.COL_CONTACTID);

                    //write to temp file contact data

                    if (!string.IsNullOrEmpty(contactdata))
                    {
                        // The stored contact data is base64 text. It is decoded and written to a
                        // temp file through GetFileFromBytes with the record's title. A malformed
                        // string throws FormatException, which the catch logs.
                        byte[] condata = Convert.FromBase64String(contactdata);
                        ContactPath = SmartUtil.GetFileFromBytes(ref condata, title,false, (int)Constants.eLetterType.Contact,"");
                    }

                    // With no linked form letter, the contact file itself is the document to open.
                    if (string.IsNullOrEmpty(letterid))
                    {
                        ret = ContactPath;
                        _CreateDataFile = true;
                    }
                    else
                    {
                        // The linked form letter is downloaded. Unless it is itself a contact
                        // letter, the contact data is merged into it, then the header and footer,
                        // all inside the downloaded file.
                        LetterSO = OData.DownloadLetterById(letterid, (int)Constants.eLetterType.Letter);
                        if (LetterSO == null)
                            return ret;

                        string LtrPath = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                        string letterType = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE);
                        _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);

                        // Convert.ToInt32 throws on an empty or non-numeric type attribute; the
                        // catch logs it and the method returns an empty path.
                        if (Convert.ToInt32(letterType) != (int)Constants.eLetterType.Contact)
                        {
                            ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                            Word word = new Word();
                            word.FileMerge(LtrPath, ContactPath, true);                         
                            MergeHdrFtrProfile(LtrPath, headerid, footerid);
                        }

                        ret = LtrPath;
                        _CreateDataFile = true;
                    }
                    
                }/*End if type contact*/
                else
                {
                    // Other types download the letter directly. _CreateDataFile is set even when
                    // the download returns nothing, but the empty path then stops Open at the
                    // not-found message.
                    LetterSO = OData.DownloadLetterById(_LetterId, (int)Constants.eLetterType.Letter);
                    if (LetterSO != null)
                    {
                        ret = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_FILEPATH);
                        // The type from the parameter wins; the stored type is used only when the
                        // parameter left it empty.
                        if (string.IsNullOrEmpty(_Type))
                            _Type = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TYPE);

                        _Private = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_PRIVATE);
                        _LetterTitle = LetterSO.GetAttrValue(SmartBinderConstants.Constants.ATTR_TITLE);
                    }

                    _CreateDataFile = true;

                }/*End if type regular letter*/


                //this code is used only when sending readonly documents Viewing Document; 
                //otherwise on closing document it first unprotects and then updates database
                if (!string.IsNullOrEmpty(ret) && (string.Compare(_ReadOnly, "1", true) == 0))
                {
                    // Protection is applied to the file in place with the shared password
                    // constant.
                    Word word = new Word();
                    word.ProtectDocument(ret, SmartBinderConstants.Constants.Password);                
                }
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }


        //creates data file, to be used when sending document for editing 
        private void CreateDataFile(string LetterPath, string xmldata)
        {
            // Writes xmldata, with the current field values set into it, as an XML file named
            // after the document. Example: "Letter_a.docx" gets "Letter_a.xml" in the same
            // directory. A name with no dot makes LastIndexOf return -1, Remove throws, and the
            // catch logs it before any file is written.
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(LetterPath);

                string filename = fi.Name;
                filename = filename.Remove(filename.LastIndexOf("."));
                filename += ".xml";

                string datafilepath = fi.DirectoryName + "\\" + filename;

                System.IO.FileInfo TARTR = new System.IO.FileInfo(datafilepath);
                // Any data file already there is deleted and created again, so the file holds only
                // this request's data.
                if (TARTR.Exists)
                    TARTR.Delete();

                System.IO.FileStream strm = TARTR.Create();

                System.Xml.XmlDocument xoc = new System.Xml.XmlDocument();
                // The text loaded here is the parameter already rewritten by ParseInputParam, so
                // its ids are in prefixed form before the fields overwrite them.
                xoc.LoadXml(xmldata);

                // The field values replace the matching nodes. Values changed during GetFile, such
                // as a contact id from the host or the LetterContact id, therefore reach the data
                // file.
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagLetterId, _LetterId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagContactId, _ContactId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagPolicyId, _PolicyId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagTemplateId, _TemplateId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagType, _Type);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagModuleId, _ModuleId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagSSId, _SSId);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagFileLocation, _FileLocation);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagInvokeFromSO, _InvokeFromSO);
                Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.SetNodeValue(ref xoc, SmartBinderConstants.Constants.tagLetterTitle, _LetterTitle);

                // The private flag is added as a new child of the smart object node rather than
                // set through SetNodeValue; if that node is absent the flag is not written.
                XmlNode soNode = xoc.SelectSingleNode(SmartBinderConstants.Constants.tagSmartObject);
                if (soNode != null)
                {
                    XmlNode tmp = xoc.CreateNode(XmlNodeType.Element, SmartBinderConstants.Constants.tagPrivate, string.Empty);
                    tmp.InnerText = _Private;
                    soNode.AppendChild(tmp);
                }

                /*Back to string - sotring data file*/
                xmldata = xoc.OuterXml;

                // UTF8.GetBytes writes no byte order mark, so the file starts directly with the
                // XML text.
                byte[] bt = System.Text.Encoding.UTF8.GetBytes(xmldata);
                strm.Write(bt, 0, bt.Length);
                strm.Flush();
                strm.Close();
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        

        //open physical file by default associated application
        private void OpenFile(string filepath)
        {
            // Starts the viewer on filepath without waiting for it. An empty path does nothing,
            // and a failed start is logged.
            try
            {
                if (string.IsNullOrEmpty(filepath))
                    return;

                Process bProcess = new Process();
                bProcess.EnableRaisingEvents = false;
                bProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                bProcess.StartInfo.UseShellExecute = true; //use shell association to open file

                if (SIHelper.Instance.GetDocumentViewerOpted() == SmartBinderConstants.eDocumentViewer.MicrosoftWord)
                {
                    bProcess.StartInfo.FileName = filepath;
                }
                else
                {
                    string path = SmartUtil.GetPathFromProgid("Tortaza.SmartOffice.Client.SmartWordTX.Connect");
                    bProcess.StartInfo.FileName = path;
                    bProcess.StartInfo.Arguments = string.Format("\"{0}\" -o \"{1}\"", filepath, _Type);
                }

                bProcess.Start();
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        
        //This function Gets/parses the Input parameters and parses the passed datafile
        private bool ParseInputParam(ref string param)
        {
            // Returns false only when the XML fails to load or a read throws; Open then stops
            // without showing anything.
            bool ret = true;
            try
            {
                XmlDocument xoc = new XmlDocument();
                // These fields are overwritten on every call, so their values come only from this
                // parameter.
                xoc.LoadXml(param);

                /* Input Parameters */
                _LetterId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagLetterId);
                _ContactId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagContactId);
                _PolicyId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagPolicyId);
                _TemplateId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagTemplateId);
                _Type = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagType);
                _ModuleId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagModuleId);
                _SSId = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagSSId);
                
                _FileLocation = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagFileLocation);
                _InvokeFromSO = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagInvokeFromSO);
                _ReadOnly = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagReadOnly);
                // The new-template flag is converted through SmartUtil.ToBool, so that method
                // decides which text counts as true.
                _NewTemplate = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.ToBool(Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetNodeValue(ref xoc, SmartBinderConstants.Constants.tagNewTemplate));

               

                //For the letterid, it always comes in the format of abc_123. We will chnage it to abc.123
                if(!string.IsNullOrEmpty(_LetterId))
                {
                    // Every underscore becomes a dot before the prefix is added. Example: "ab_12"
                    // becomes "Letter.ab.12", and "a_b_c" becomes "Letter.a.b.c".
                    _LetterId = _LetterId.Replace('_', '.');
                    _LetterId = "Letter." + _LetterId;

                    // Only the first element with this tag is updated, keeping the id in param the
                    // same as the field.
                    XmlNodeList nodes = xoc.GetElementsByTagName(SmartBinderConstants.Constants.tagLetterId);
                    if (nodes.Count > 0)
                        nodes[0].InnerText = _LetterId;
                }

                //For TemplateId
                if (!string.IsNullOrEmpty(_TemplateId))
                {
                    // Template ids get the same rewriting as letter ids: "tp_7" becomes
                    // "Letter.tp.7".
                    _TemplateId = _TemplateId.Replace('_', '.');
                    _TemplateId = "Letter." + _TemplateId;

                    XmlNodeList nodes = xoc.GetElementsByTagName(SmartBinderConstants.Constants.tagTemplateId);
                    if (nodes.Count > 0)
                        nodes[0].InnerText = _TemplateId;
                }
                //For contactid
                if (!string.IsNullOrEmpty(_ContactId))
                {
                    _ContactId = _ContactId.Replace('_', '.');
                    // Contact ids take the "Contact." prefix. Example: "cd_34" becomes
                    // "Contact.cd.34".
                    _ContactId = "Contact." + _ContactId;

                    XmlNodeList nodes = xoc.GetElementsByTagName(SmartBinderConstants.Constants.tagContactId);
                    if (nodes.Count > 0)
                        nodes[0].InnerText = _ContactId;
                }

                //For Policyid
                if (!string.IsNullOrEmpty(_PolicyId))
                {
                    _PolicyId = _PolicyId.Replace('_', '.');
                    // Policy ids take the "Policy." prefix in the same way.
                    _PolicyId = "Policy." + _PolicyId;

                    XmlNodeList nodes = xoc.GetElementsByTagName(SmartBinderConstants.Constants.tagPolicyId);
                    if (nodes.Count > 0)
                        nodes[0].InnerText = _PolicyId;
                }

                // The rewritten XML goes back to the caller's string through ref.
                param = xoc.InnerXml;
            }
            catch (Exception ex)
            {
                ret = false;
                SIHelper.Instance.LogException(ex);
            }

            return ret;
        }

        //Below functions establish connection with DocumentHelper (SmartBinder Automation Addin),
        //to perform various word/template specific operations

        private void InitDocumentHelper()
        {
            try
            {
                // The helper is created once and reused; later calls return at once while it is
                // set.
                if (_DocumentHelper != null) return;

                Type docHelperType = null;
                // The ProgID follows the viewer choice, so the helper matches the application that
                // will open the file.
                if (SIHelper.Instance.GetDocumentViewerOpted() == SmartBinderConstants.eDocumentViewer.MicrosoftWord)
                    docHelperType = Type.GetTypeFromProgID("SmartOffice.SmartBinderWordPlugin.DocumentHelper");
                else
                    docHelperType = Type.GetTypeFromProgID("SmartOffice.SmartWordTXPlugin.DocumentHelper");

                // GetTypeFromProgID returns null for an unregistered ProgID, and then
                // _DocumentHelper stays null.
                if (docHelperType != null)
                {
                    // The new COM object is cast to IDocumentHelper; an object without that
                    // interface throws InvalidCastException, which the catch logs.
                    _DocumentHelper = (IDocumentHelper)Activator.CreateInstance(docHelperType); //returns the newly created instance of the type specified
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Drops the reference, so the next InitDocumentHelper call creates a new helper.
        /// </summary>
        private void UnInitDocumentHelper()
        {
            try
            {
                if (_DocumentHelper != null)
                {
                    _DocumentHelper = null;
                }
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        
        /// <summary>
        /// Copies the file at _FileLocation over a newly created blank document and returns that
        /// new path. A missing file or any exception gives an empty string.
        /// </summary>
        private string OpenExistingFile() 
        {
            string ret = string.Empty;
            try
            {
                if (File.Exists(_FileLocation))
                {
                    FileInfo TART = new FileInfo(_FileLocation);
                    // GetBlankDocument supplies a unique temp path with the type's name prefix,
                    // and the copy replaces its empty content. If that path comes back empty,
                    // CopyTo throws and the catch logs it.
                    string newPath = GetBlankDocument();
                    TART.CopyTo(newPath, true);
                    ret = newPath;
                }
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }

            return ret;
        }


        //Function to copy files; bug id-3879  
        private void TryCopy(string TempFileName, string FileName)
        {
            // Rewrites FileName from TempFileName by copying body, header and footer with the
            // primary, first-page and even-page kinds. A FileCorruptedException switches to the
            // Word automation route, and any other exception is only logged.
            try
            {
                //Using aspose copy       
                Word aword = new Word();
                // The flags are combined with |, so one call carries all three parts and all three
                // header/footer kinds.
                aword.Copy(TempFileName, FileName, Word.eCopyType.HEADER | Word.eCopyType.FOOTER | Word.eCopyType.BODY, Word.eHeaderFooterType.PRIMARY | Word.eHeaderFooterType.FIRST | Word.eHeaderFooterType.EVEN);
            }
            catch (FileCorruptedException)
            {
                //Using Word API to copy, when asposeapi throws filecurrupted exception
                TryCopyUsingWordAPI(TempFileName, FileName);              
            }

            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }
        
        /// <summary>
        /// Opens TempFileName in a hidden Word instance, saves it to FileName in the XML document
        /// format, then quits Word. Messages are logged before and after, and any exception is
        /// logged.
        /// </summary>
        private void TryCopyUsingWordAPI(string TempFileName, string FileName)
        {
            try
            {
                _oSIHelper.LogMessage("Exception Using Aspose. Started trying by Word API");
                //using word application class     
                Microsoft.Office.Interop.Word.Application wddApp = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                Microsoft.Office.Interop.Word.Document wddDoc = null;
                // Unused optional COM arguments get Missing.Value, and the same false value is
                // passed for read-only and several other positional flags.
                object ConfirmConversions = false;
                object ReadOnly = false;
                object AddToRecentFiles = true;
                object NonValue = System.Reflection.Missing.Value;
                object FileFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatXMLDocument;
                object FName = TempFileName;
                object SName = FileName;

                // Word stays hidden, so no window appears during the conversion.
                wddApp.Visible = false;
                wddDoc = wddApp.Documents.Open(ref FName, ref NonValue, ref ConfirmConversions, ref ReadOnly, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref ReadOnly, ref ReadOnly, ref NonValue, ref NonValue, ref NonValue);
                // wdFormatXMLDocument writes the standard Word document format at the original
                // name. The Quit call after it goes through _Application because Quit is both a
                // method and an event on Application.
                wddDoc.SaveAs(ref SName, ref FileFormat, ref NonValue, ref NonValue, ref AddToRecentFiles, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref ReadOnly, ref ReadOnly, ref NonValue, ref NonValue, ref NonValue, ref NonValue, ref NonValue);
                ((Microsoft.Office.Interop.Word._Application)wddApp).Quit(ref NonValue, ref  NonValue, ref NonValue);

                // Clearing the local references leaves the wrappers to the runtime; no explicit
                // COM release is made here.
                wddApp = null;
                wddDoc = null;
                _oSIHelper.LogMessage("Finished trying by Word API");
            }
            catch (Exception ex)
            {
                _oSIHelper.LogException(ex);
            }
        }
    }
}
