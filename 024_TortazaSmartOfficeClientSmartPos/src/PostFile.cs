/*
 * Posts local files, a zip of them, links to them or a linked directory to the server, either as
 * image records for contacts or as an insert or update of an RtReq record. PostFileToSO drives the
 * whole run: it resolves the link and contact context, gathers files with GetAllFiles, and shows
 * FormPostFile in a loop until the input and the file sizes pass. It then builds one request XML
 * and sends it through the SIManager singleton. VerifyFileSizes uses GetPostingFileObject to take
 * entries off m_SelectedFiles one per pass and turn each into a posting SmartObject. GetPostingXML
 * then expands those objects into image insert nodes. The private fields carry the form's choices
 * from the dialog loop into these builders, so they hold meaningful values only after the dialog
 * has returned OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System.Xml.Linq;
using ProgressBar = Tortaza.SmartOffice.Client.SmartPost.Util.ProgressBar;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Holds the state of one posting run. PostFileToSO overwrites the option fields from the form
    /// on every dialog pass, and GetPostingFileObject empties m_SelectedFiles while building
    /// posting objects. Fields the input leaves unset, such as m_HideContactUI, keep their earlier
    /// values if an instance is used again.
    /// </summary>
    internal class PostFile
    {
        #region "Members Variables"
        private ArrayList m_PostedKeyrels;
        /// <summary>
        /// Files, or one directory object, chosen for posting. GetAllFiles or GetRtReqFiles fills
        /// it, and it is taken from the form on each dialog pass. GetPostingFileObject removes
        /// entries from the front, or clears it at once when zipping, so its Count falls to zero as
        /// posting objects are built.
        /// </summary>
        private SmartObjectArray m_SelectedFiles;
        private bool m_MakeZip;
        /// <summary>
        /// When true, only a link is posted (LinkType 2, or 6 for a linked directory) and no
        /// content is read, so the upload size limit does not apply. It starts true, is replaced by
        /// the LinkOnly attribute, and is then replaced by the form's flag.
        /// </summary>
        private bool m_LinkOnly;
        private bool m_HideContactUI;
        private string m_Keyword;
        private string m_Category;
        private string m_Subject;
        private bool m_MarkPrivate;
        private bool m_ShareDoc;
        /// <summary>
        /// Taken from the LinkedDirectory attribute. When true, GetAllFiles posts a non-file URL as
        /// one directory object, and GetPostingFileObject keeps the form's subject and keyword
        /// instead of per-file values.
        /// </summary>
        private bool _bLinkedDirectory;
        /// <summary>
        /// Supplies the files and the Name of an existing RtReq record when InsertRequest is "0".
        /// </summary>
        private PostFileEx m_PostFileEx;
        /// <summary>
        /// The same singleton as SIManager.Instance. The SelectedOfficeID set on it in the dialog
        /// loop is later read by SetImageOfficeID, SetLinkOfficeID and GetPostingXML.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;
        private int m_UIOption = 0;
        private string m_OboUserId = string.Empty;
        /// <summary>
        /// Advice data copied from the form. It is used only when _IsAdviceChecked is set, both to
        /// fill advice columns in GetPostingXML and to pass the ids to ProcessDolAdviceforImage
        /// after the send.
        /// </summary>
        private List<string> _SelectedAdviceIds = new List<string>();
        private string _RecordTagNote = string.Empty;
        /// <summary>
        /// Both dates are kept as the form's text and parsed with DateTime.Parse, in the current
        /// culture, only when written into the request.
        /// </summary>
        private string _RecommendationDate = string.Empty;
        private string _DisclosureDate = string.Empty;
        private bool _IsAdviceChecked = false;
        #endregion
        #region "Member Functions"
        /// <summary>
        /// Stores the UI option for the form and sets the defaults: link-only, exclusive (not
        /// shared), not private, not zipped. PostFileToSO replaces most of these from the input and
        /// the form.
        /// </summary>
        public PostFile(int eUIOption)
        {
            m_UIOption = eUIOption;
            m_PostedKeyrels = new ArrayList();
            m_MakeZip = false;
            m_LinkOnly = true;
            m_ShareDoc = false;
            m_HideContactUI = false;
            m_Keyword = string.Empty;
            m_Category = string.Empty;
            m_Subject = string.Empty;
            m_MarkPrivate = false;
            _bLinkedDirectory = false;
            m_PostFileEx = new PostFileEx();
        }

        /// <summary>
        /// Runs one complete post and reports the outcome. RESULT_SUCCESS means the server status
        /// was OK. RESULT_CANCEL covers no files, a cancelled dialog, or a size or access failure.
        /// RESULT_NOCONTACT_SELECTED means the contact UI was shown but no contact was picked.
        /// RESULT_ERROR covers a missing context, a failed send, or any exception. The finally
        /// block ends the progress bar on every path.
        /// </summary>
        public Constants.ePostingResult PostFileToSO(SmartObject oFileDetail)
        {
            Constants.ePostingResult ePostResult = Constants.ePostingResult.RESULT_NONE;
            try
            {
                SmartUtil.LogMessage("Inside PostFileToSO");
                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_INITIALIZING);
                ConfigManager.Instance.MailPosting = false;
                // AppName from the input becomes the caption of every message box shown during
                // this run.
                ConfigManager.Instance.AppName = oFileDetail.GetAttrValue(FileProp.AppName);

                SIManager oSIManager = SIManager.Instance;
                SmartObjectArray oSearchRes = null;

                Flags oFlags = new Flags();

                // An absent or empty HideContactUI attribute leaves the field unchanged, which is
                // false for a new instance.
                string strHideContactUI = oFileDetail.GetAttrValue(FileProp.HideContactUI);
                if (!string.IsNullOrEmpty(strHideContactUI))
                    m_HideContactUI = Converter.ToBool(strHideContactUI);

                SmartUtil.LogMessage("HideContactUI: " + m_HideContactUI.ToString());
                // Without the contact UI the user cannot pick a contact, so the link target must
                // come from the input or from the current context.
                if (m_HideContactUI)
                {
                    string strLinkId = oFileDetail.GetAttrValue(FileProp.LinkId);
                    string strLinkTable = oFileDetail.GetAttrValue(FileProp.LinkTable);
                    string strContextId = "";
                    SmartUtil.LogMessage("\tlinkId from Parameter : " + strLinkId, true);

                    SmartUtil.LogMessage("\tlinkTable from Parameter : " + strLinkTable, true);

                    // The current context is used only when both link attributes are empty, and a
                    // missing context ends the run with an error message. If either attribute is
                    // given, the context id is built as table,id; for example, an empty LinkTable
                    // and LinkId 123 give ",123", and LinkMapHelper resolves the missing part from
                    // it.
                    if ((string.IsNullOrEmpty(strLinkId)) && (string.IsNullOrEmpty(strLinkTable)))
                    {
                        strContextId = oSIManager.GetSOCurContextId();
                        if (string.IsNullOrEmpty(strContextId))
                        {
                            //Show the error message & return
                            EzMessageBox.ShowMessage(ResourceHelper.MSG_CONTEXTID_NOT_FOUND, string.Empty, ConfigManager.Instance.AppName);
                            SmartUtil.LogMessage("\tSmartOffice Context ID : " + strContextId, true);
                            ePostResult = Constants.ePostingResult.RESULT_ERROR;
                            return ePostResult;
                        }
                    }
                    else
                    {
                        strContextId = strLinkTable + "," + strLinkId;
                    }

                    if (string.IsNullOrEmpty(strLinkId))
                        strLinkId = LinkMapHelper.Instance.GetLinkID(strContextId);

                    if (string.IsNullOrEmpty(strLinkTable))
                        strLinkTable = LinkMapHelper.Instance.GetLinkTable(strContextId);

                    // Resolved values are written back into oFileDetail so the contact check below
                    // and VerifyFileSizes can see them; VerifyFileSizes copies LinkId and
                    // LinkTable onto every posting object. A part that cannot be resolved is only
                    // logged.
                    if (!string.IsNullOrEmpty(strLinkId))
                        oFileDetail.SetAttrValue(FileProp.LinkId, strLinkId);
                    else
                        SmartUtil.LogMessage(ResourceHelper.MSG_INVALID_CONTEXTID + " : " + strContextId);

                    if (!string.IsNullOrEmpty(strLinkTable))
                        oFileDetail.SetAttrValue(FileProp.LinkTable, strLinkTable);
                    else
                        SmartUtil.LogMessage(ResourceHelper.MSG_INVALID_CONTEXTID + " : " + strContextId);
                }

                string contactid = string.Empty;
                // The contact is taken from the input only when the link points at the contact
                // table and carries an id. Otherwise the client's current contact id is used,
                // which may be empty.
                if (string.Equals(oFileDetail.GetAttrValue(FileProp.LinkTable), Globals.ContactTable) && !string.IsNullOrEmpty(oFileDetail.GetAttrValue(FileProp.LinkId)))
                {
                    contactid = oFileDetail.GetAttrValue(FileProp.LinkId);
                    SmartUtil.LogException("Contactid from parameters =>" + contactid);
                }
                else
                {
                    contactid = oSIManager.GetSOCurContactId();
                    SmartUtil.LogException("Contactid from Script =>" + contactid);
                }

                // Contact records are searched only when a contact id exists and the user has
                // post-image rights. Otherwise oSearchRes stays null and the form receives no
                // preloaded records.
                if (!string.IsNullOrEmpty(contactid))
                {
                    if (SIManager.Instance.HasPostImageRights())
                    {
                        XmlNode reqSearchContacts = oSIManager.LoadXMLTemplate(SIRequestXMLIds.SearchContacts);
                        oSIManager.SetNodeValue(reqSearchContacts, SearchContacts.ContactId, contactid);
                        string strSearchContactsOut = oSIManager.SendRequestXML(reqSearchContacts.OuterXml);
                        oSearchRes = oSIManager.ParseResponse2(strSearchContactsOut, ConfigManager.Instance.GetResponseTemplate("SEARCHCONTACTS"));
                    }
                }

                // This must be set before GetAllFiles runs, because GetAllFiles uses it to decide
                // how a URL that is not a file is treated.
                _bLinkedDirectory = Converter.ToBool(oFileDetail.GetAttrValue(FileProp.LinkedDirectory));

                // InsertRequest "0" selects an update of an existing RtReq record: its files come
                // from m_PostFileEx by LinkId, and its Name becomes the description. Any other
                // value, or none, gathers the files from the Items array.
                string strReqInsert = oFileDetail.GetAttrValue(FileProp.InsertRequest);
                if (!string.IsNullOrEmpty(strReqInsert) && strReqInsert.Equals("0"))
                {
                    m_SelectedFiles = m_PostFileEx.GetRtReqFiles(oFileDetail.GetAttrValue(FileProp.LinkId));
                    oFileDetail.SetAttrValue(FileProp.Description, m_PostFileEx.GetAttrValue("Name"));
                }
                else
                    m_SelectedFiles = GetAllFiles(oFileDetail);

                SmartObjectArray oItemsArray = oFileDetail.GetArrayByName(FileProp.Items);
                // bContinue1 lets the dialog open with no files when the input holds exactly one
                // item with an empty URL. In every other case, a null or empty file list cancels
                // the post, including the null that GetAllFiles returns when blocked files stop
                // it.
                bool bContinue1 = false;
                if (!SmartObjectArray.IsNull(oItemsArray) && oItemsArray.Count == 1)
                {
                    SmartObject oItem = oItemsArray.GetAt(0);
                    string strURL = oItem.GetAttrValue(ItemProp.URL);
                    if (string.IsNullOrEmpty(strURL))
                        bContinue1 = true;
                }

                if ((SmartObjectArray.IsNull(m_SelectedFiles) || SmartObjectArray.IsNullOrEmpty(m_SelectedFiles)) && !bContinue1)
                    return Constants.ePostingResult.RESULT_CANCEL;

                m_MakeZip = Converter.ToBool(oFileDetail.GetAttrValue(FileProp.MakeZip));
                m_LinkOnly = Converter.ToBool(oFileDetail.GetAttrValue(FileProp.LinkOnly));
                SIManager.Instance.IsColumnExposed(CatalogSearch.CatalogImage, "OBOUserId");
                SIManager.Instance.ChkSuperUser();
                SmartUtil.LogMessage("Opening UI FormPostFile");
                FormPostFile oForm = new FormPostFile(m_UIOption);
                oForm.SOMailInfo = oFileDetail;

                oForm.AddRecords(oSearchRes);
                oForm.AddAlreadyPostedContacts(m_SelectedFiles);
                oForm.LinkedDirectory = _bLinkedDirectory;
                // These seed the dialog's options. After each pass the option fields are read back
                // from oFlags.
                oFlags.MakeZip = m_MakeZip;
                oFlags.LinkOnly = m_LinkOnly;
                oFlags.ShareDoc = m_ShareDoc;
                oFlags.HideContactUI = m_HideContactUI;

                // Each Enable attribute turns its option off only when it is exactly "0". An
                // empty, missing or any other value leaves the Flags default in place.
                string enablePrivate = oFileDetail.GetAttrValue(FileProp.EnablePrivate);
                if (!String.IsNullOrEmpty(enablePrivate))
                {
                    if (enablePrivate.Equals("0"))
                        oFlags.EnablePrivate = false;
                }

                string enableCategory = oFileDetail.GetAttrValue(FileProp.EnableCategory);

                if (!String.IsNullOrEmpty(enableCategory))
                {
                    if (enableCategory.Equals("0"))
                        oFlags.EnableCategory = false;
                }

                string enableKeyword = oFileDetail.GetAttrValue(FileProp.EnableKeyword);

                if (!String.IsNullOrEmpty(enableKeyword))
                {
                    if (enableKeyword.Equals("0"))
                        oFlags.EnableKeyword = false;
                }

                string enableLinkOnly = oFileDetail.GetAttrValue(FileProp.EnableLinkOnly);

                if (!String.IsNullOrEmpty(enableLinkOnly))
                {
                    if (enableLinkOnly.Equals("0"))
                        oFlags.EnableLinkOnly = false;
                }

                oForm.SetFlags = oFlags;

                //Verify file sizes now
                SmartObjectArray oPostingObjectArray = new SmartObjectArray();

                Constants.eFilePosting eReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
                // The dialog is shown again while validation or the size check asks the user to
                // correct input (SHOWDIALOG). Cancel or closing the dialog ends the post. eReturn
                // and the posting objects are reset at the start of each pass.
                do
                {
                    // Any dialog result other than OK ends the post as RESULT_CANCEL.
                    if (oForm.ShowDialog() != DialogResult.OK)
                    {
                        ProgressBar.End();
                        ePostResult = Constants.ePostingResult.RESULT_CANCEL;
                        return (ePostResult);
                    }

                    eReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
                    oPostingObjectArray.RemoveAll();

                    _SIManager.SelectedOfficeID = oForm.SelectedOfficeId;
                    // When no office is chosen in the form, the main office is used if there is no
                    // current contact. Otherwise the second dot-separated part of the current
                    // contact id is used, so "12.34" gives "34". An id without a dot throws, and
                    // the post ends as RESULT_ERROR.
                    if (string.IsNullOrEmpty(oForm.SelectedOfficeId))
                    {
                        string strContactId = _SIManager.GetSOCurContactId();
                        if (string.IsNullOrEmpty(strContactId))
                            _SIManager.SelectedOfficeID = _SIManager.SOOfficeId;
                        else
                        {
                            string[] strSLIds = strContactId.Split('.');
                            _SIManager.SelectedOfficeID = strSLIds[1];
                        }
                    }

                    m_MakeZip = oFlags.MakeZip;
                    m_LinkOnly = oFlags.LinkOnly;
                    m_ShareDoc = oFlags.ShareDoc;
                    // Special characters in the keyword are replaced by entity references here.
                    // VerifyFileSizes later base64-encodes the keyword into each posting object.
                    m_Keyword = SmartUtil.ReplaceSpeclCharsByEntityReference(oForm.Keyword);
                    m_Category = oForm.Category;
                    m_Subject = oForm.SubjectDesc;
                    // The file list is taken from the form on every pass, so the posted files are
                    // the ones the form holds after the user's edits.
                    m_SelectedFiles = oForm.AlreadyPostedContacts;
                    m_MarkPrivate = oFlags.MarkPrivate;
                    _SelectedAdviceIds = oForm.SelectedAdviceIds;
                    _RecordTagNote = oForm.RecordTagNotes;
                    m_OboUserId = oForm.OboUserId;
                    _RecommendationDate = oForm.RecommendationDate;
                    _DisclosureDate = oForm.DisclosureDate;
                    _IsAdviceChecked = oForm.IsAdviceChecked;
                    // This check applies only for the corporation named by
                    // Globals.CORP_NAME_GUARDIAN, and only when the advice box is checked. If the
                    // note or either date is missing, the combined note-or-dates message is shown.
                    // If all three are present but m_OboUserId is empty, its own message is shown.
                    // Either message sets SHOWDIALOG so the loop reopens the form.
                    if (SIManager.Instance.CorpName.Equals(Globals.CORP_NAME_GUARDIAN, StringComparison.OrdinalIgnoreCase))
                    {
                        if (_IsAdviceChecked)
                        {
                            string msg = string.Empty;
                            if (string.IsNullOrEmpty(_RecordTagNote) || string.IsNullOrEmpty(_RecommendationDate) || string.IsNullOrEmpty(_DisclosureDate))
                                msg = ResourceHelper.MSG_ADVICENOTE_OR_DATES_EMPTY;
                            else if (string.IsNullOrEmpty(_RecommendationDate) || string.IsNullOrEmpty(_DisclosureDate))
                                msg = ResourceHelper.MSG_DATES_EMPTY;
                            else if (string.IsNullOrEmpty(m_OboUserId))
                                msg = ResourceHelper.MSG_OBOUSER_EMPTY;
                            if (!string.IsNullOrEmpty(msg))
                            {
                                DialogResult dResult = EzMessageBox.ShowMessage(msg, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                eReturn = Constants.eFilePosting.FILEPOSTING_SHOWDIALOG;
                            }
                            else
                                eReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
                            
                        }
                    }


                    // The size check runs only when advice validation passed. It also builds
                    // oPostingObjectArray, which is emptied before each pass builds it again.
                    if (eReturn == Constants.eFilePosting.FILEPOSTING_CONTINUE)
                        eReturn = VerifyFileSizes(ref oFileDetail, ref oPostingObjectArray);
                } while (eReturn == Constants.eFilePosting.FILEPOSTING_SHOWDIALOG);

                // A CANCEL from VerifyFileSizes, after a size refusal, an unreadable file or an
                // exception, ends the post without sending anything.
                if (eReturn == Constants.eFilePosting.FILEPOSTING_CANCEL)
                {
                    ePostResult = Constants.ePostingResult.RESULT_CANCEL;
                    return (ePostResult);
                }

                SmartObjectArray oSelectedContactsArray = oForm.SelectedContacts;

                // With the contact UI hidden, no selection is needed: GetPostingXML then emits one
                // image per posting object, and the contact id is patched in below.
                if (SmartObjectArray.IsNullOrEmpty(oSelectedContactsArray) && !m_HideContactUI)
                {
                    ePostResult = Constants.ePostingResult.RESULT_NOCONTACT_SELECTED;
                    return (ePostResult);
                }

                XmlNode reqPosting = null;

                // An empty InsertRequest builds image inserts from the posting objects. "0" builds
                // an RtReq update, and any other value builds an RtReq insert; both are filled
                // from attributes of oFileDetail.
                if (string.IsNullOrEmpty(strReqInsert))
                    reqPosting = GetPostingXML(oSelectedContactsArray, ref oPostingObjectArray);
                else
                {
                    if (strReqInsert.Equals("0"))
                        reqPosting = GetRtReqUpdateXml(oFileDetail);
                    else
                        reqPosting = GetRtReqInsertXml(oFileDetail);
                }

                // Without the contact UI, each Image node gets the resolved contact id. If there
                // is no contact id, the ContactID element is removed, so the server receives
                // either a real contact or no contact field.
                if (m_HideContactUI)
                {
                    XmlNodeList nodeList =
                        reqPosting.SelectNodes(Constants.ImageSearch.Image);

                    foreach (XmlNode node in nodeList)
                    {
                        if (node != null)
                        {
                            XmlNode nodeContactId = node.SelectSingleNode(Constants.ImageSearch.ContactID);
                            if (nodeContactId != null)
                            {
                                if (string.IsNullOrEmpty(contactid))
                                    node.RemoveChild(nodeContactId);
                                else
                                    nodeContactId.InnerText = contactid;
                            }
                        }
                    }
                }

                // A new progress message is shown for the send, and the wait cursor lasts only
                // while the request is sent and its response handled.
                ProgressBar.Start(ResourceHelper.MSG_PROGRESS_POSTING_FILE);
                using (new WaitCursor())
                {
                    string strOut = oSIManager.SendRequestXML(reqPosting.OuterXml);
                    SmartUtil.LogMessage(strOut, true);
                    // The selected advice ids are applied only when the response validates and the
                    // advice box was checked. The response text is parsed into an XDocument for
                    // ProcessDolAdviceforImage.
                    if (oSIManager.ValidateResponse(strOut))
                    {
                        if (_IsAdviceChecked)
                        {
                            XDocument _xDocument = XDocument.Parse(strOut);
                            oSIManager.ProcessDolAdviceforImage(_xDocument, _SelectedAdviceIds);
                        }
                    }
                }

                ProgressBar.End();

                // Success is judged by IsResponseStatusOK on SIManager. The SpHideCompleteMsg
                // setting can suppress the completion message, and posts whose InvokeFromSO
                // attribute is true get their own wording.
                if (oSIManager.IsResponseStatusOK)
                {
                    bool bHideCompleteMessage = SmartOfficeClientLib.Util.HideDialog(Globals.APP_NAME, "SpHideCompleteMsg");

                    if (Converter.ToBool(oFileDetail.GetAttrValue(FileProp.InvokeFromSO)) && !bHideCompleteMessage)
                        EzMessageBox1.ShowMessage(ResourceHelper.MSG_FILEPOSTING_SUCCESS_FROMSO, string.Empty, ConfigManager.Instance.AppName);
                    else if (!bHideCompleteMessage)
                        EzMessageBox1.ShowMessage(ResourceHelper.MSG_FILEPOSTING_SUCCESS, string.Empty, ConfigManager.Instance.AppName);

                    ePostResult = Constants.ePostingResult.RESULT_SUCCESS;
                }
                else
                {
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_FILEPOSTING_FAILED, oSIManager.GetLastErrorMessage(), ConfigManager.Instance.AppName);
                    ePostResult = Constants.ePostingResult.RESULT_ERROR;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
                return (Constants.ePostingResult.RESULT_ERROR);
            }
            finally
            {
                ProgressBar.End();
                SmartUtil.LogException(string.Empty);
            }

            return (ePostResult);
        }

        /// <summary>
        /// Builds a request element holding a version attribute, an empty header and an insert
        /// element. The insert element gets one image insert per posting object per selected
        /// contact, or one per posting object when the contact UI is hidden; for example, 2 posting
        /// objects and 3 contacts give 6 image inserts. If an exception occurs, it is logged and
        /// the request built so far is returned.
        /// </summary>
        private XmlNode GetPostingXML(SmartObjectArray oSelectedContacts, ref SmartObjectArray oPostingObjectArray)
        {
            //Create the XML document
            XmlDocument document = new XmlDocument();
            XmlNode node = document.CreateElement(XMLTags.request);
            XmlNode nodeHead = document.CreateElement("header");
            node.AppendChild(nodeHead);

            try
            {
                //Request>Version
                XmlNode version = document.CreateNode(XmlNodeType.Attribute, XMLTags.version, string.Empty);
                version.Value = XMLTags.XmlVersion;

                node.Attributes.SetNamedItem(version);

                //Request>Insert
                XmlNode postingRequest = document.CreateNode(XmlNodeType.Element, XMLTags.insert, string.Empty);
                node.AppendChild(postingRequest);

                for (int i = 0; i < oPostingObjectArray.Count; i++)
                {
                    SmartObject oSLObject = oPostingObjectArray.GetAt(i);

                    if (oSLObject != null)
                    {
                        // Exclusive is the inverse of sharing: ShareDoc true sends "0" and false
                        // sends "1". Private is written only when marked, otherwise the template's
                        // value stays.
                        oSLObject.SetAttrValue(Image.Exclusive, m_ShareDoc ? "0" : "1");

                        if (m_MarkPrivate)
                            oSLObject.SetAttrValue(Image.Private, "1");

                        XmlNode imageInsert = GetInsertImageRequest(oSLObject);



                        // Without advice, every advice-related element is removed so none of them
                        // is sent.
                        if (!_IsAdviceChecked)
                        {
                            Xml.RemoveNode(ref imageInsert, Image.IsDolAdvice);
                            Xml.RemoveNode(ref imageInsert, Image.ImageDolAdviceNotes);
                            Xml.RemoveNode(ref imageInsert, Image.OboUserID);
                            Xml.RemoveNode(ref imageInsert, Image.RecommendationDate);
                            Xml.RemoveNode(ref imageInsert, Image.DisclosureDate);
                            Xml.RemoveNode(ref imageInsert, Image.DOLAdviceCreatedByOfficeId);
                            Xml.RemoveNode(ref imageInsert, Image.DOLAdviceCreatedById);
                        }
                        else
                        {
                            

                            // For the CORP_NAME_GUARDIAN corporation, the advice flag and note are
                            // written whenever their catalog columns are exposed. For other
                            // corporations, both also need at least one selected advice id, and
                            // the note must be non-empty. Any element that is not written is
                            // removed.
                            if (SIManager.Instance.CorpName.Equals(Globals.CORP_NAME_GUARDIAN, StringComparison.OrdinalIgnoreCase))
                            {
                                if (SIManager.Instance.IsColumnExposed(CatalogSearch.CatalogImage, "ImageIsDolAdvice"))
                                    _SIManager.SetNodeValue(imageInsert, Image.IsDolAdvice, "1");
                                else
                                    Xml.RemoveNode(ref imageInsert, Image.IsDolAdvice);

                                if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "ImageDolAdviceNotes"))
                                    _SIManager.SetNodeValue(imageInsert, Image.ImageDolAdviceNotes, _RecordTagNote);
                                else
                                    Xml.RemoveNode(ref imageInsert, Image.ImageDolAdviceNotes);
                            }
                            else
                            {
                                if (SIManager.Instance.IsColumnExposed(CatalogSearch.CatalogImage, "ImageIsDolAdvice") && _SelectedAdviceIds.Count >0)
                                    _SIManager.SetNodeValue(imageInsert, Image.IsDolAdvice, "1");
                                else
                                    Xml.RemoveNode(ref imageInsert, Image.IsDolAdvice);

                                if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "ImageDolAdviceNotes") && _SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(_RecordTagNote))
                                    _SIManager.SetNodeValue(imageInsert, Image.ImageDolAdviceNotes, _RecordTagNote);
                                else
                                    Xml.RemoveNode(ref imageInsert, Image.ImageDolAdviceNotes);
                            }
                            // The remaining advice fields apply to every corporation. Each is
                            // written only when its catalog column is exposed, and the user id and
                            // the dates also need a value; otherwise the element is removed. The
                            // dates pass through DateTime.Parse and GetSOFormatedDate, and both
                            // creator fields take the main office and the current user.
                            if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "OBOUserId") && !string.IsNullOrEmpty(m_OboUserId))
                                _SIManager.SetNodeValue(imageInsert, Image.OboUserID, m_OboUserId);
                            else
                                Xml.RemoveNode(ref imageInsert, Image.OboUserID);

                            if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "RecommendationDate") && !string.IsNullOrEmpty(_RecommendationDate))
                                _SIManager.SetNodeValue(imageInsert, Image.RecommendationDate, SmartUtil.GetSOFormatedDate(DateTime.Parse(_RecommendationDate)));
                            else
                                Xml.RemoveNode(ref imageInsert, Image.RecommendationDate);

                            if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "DisclosureDate") && !string.IsNullOrEmpty(_DisclosureDate))
                                _SIManager.SetNodeValue(imageInsert, Image.DisclosureDate, SmartUtil.GetSOFormatedDate(DateTime.Parse(_DisclosureDate)));
                            else
                                Xml.RemoveNode(ref imageInsert, Image.DisclosureDate);

                            if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "DOLAdviceCreatedByOfficeId"))
                                _SIManager.SetNodeValue(imageInsert, Image.DOLAdviceCreatedByOfficeId, SIManager.Instance.SOOfficeId);
                            else
                                Xml.RemoveNode(ref imageInsert, Image.DOLAdviceCreatedByOfficeId);

                            if (_SIManager.IsColumnExposed(CatalogSearch.CatalogImage, "DOLAdviceCreatedById"))
                                _SIManager.SetNodeValue(imageInsert, Image.DOLAdviceCreatedById, SIManager.Instance.SOUserIdStr);
                            else
                                Xml.RemoveNode(ref imageInsert, Image.DOLAdviceCreatedById);
                        }

                        SIManager oSIManager = SIManager.Instance;

                        // Office ids are set on the shared insert before it is cloned, so every
                        // per-contact copy carries the same OfficeID and LinkOfficeID.
                        SetImageOfficeID(ref imageInsert, oSLObject);
                        SetLinkOfficeID(ref imageInsert, oSLObject);

                        if (m_HideContactUI)
                        {
                            // Without the contact UI, one copy per posting object is appended with
                            // only CreatedBy set; PostFileToSO fills in ContactID afterwards.
                            XmlNode postingImageReq = imageInsert.Clone();

                            oSIManager.SetNodeValue(postingImageReq, Image.CreatedBy, oSIManager.SOUserIdStr);

                            RemoveBlankLinkTable(ref postingImageReq);

                            // Appending through InnerXml serializes the copy as text and re-parses
                            // all the accumulated children each time.
                            postingRequest.InnerXml += postingImageReq.OuterXml;
                        }
                        else
                        {
                            // One copy is made per selected contact, each carrying that contact's
                            // id and the current user as creator.
                            for (int j = oSelectedContacts.Count, iPos = 0; iPos < j; iPos++)
                            {
                                XmlNode postingImageReq = imageInsert.Clone();

                                SmartObject oContactObj = oSelectedContacts.GetAt(iPos);

                                oSIManager.SetNodeValue(postingImageReq, Image.ContactID, oContactObj.Id);
                                oSIManager.SetNodeValue(postingImageReq, Image.CreatedBy, oSIManager.SOUserIdStr);
                                // A contact's LINKED_WITH value overrides the Link copied from the
                                // posting object. When GetTableIdFromName maps it to a table id
                                // other than -1, that id is sent as LinkTable too.
                                string strLink = oContactObj.GetAttrValue(Attributes.LINKED_WITH);
                                if (!string.IsNullOrEmpty(strLink))
                                {
                                    oSIManager.SetNodeValue(postingImageReq, Image.Link, strLink);
                                    int iLinkTableValue = SmartUtil.GetTableIdFromName(strLink);

                                    //Send Link table as well
                                    if (iLinkTableValue != -1)
                                    {
                                        oSIManager.SetNodeValue(postingImageReq, Image.LinkTable, iLinkTableValue.ToString());
                                        XmlNode nodeLinkOfficeID = postingImageReq.SelectSingleNode(Image.LinkOfficeID);
                                        // If LinkOfficeID is absent but the column exists, the
                                        // copy is loaded into a new document and the element is
                                        // appended with the selected office. That document then
                                        // takes the copy's place, and its OuterXml is appended
                                        // like an element.
                                        if (nodeLinkOfficeID == null && SIManager.Instance.HasLinkOfficeIDCol)
                                        {
                                            XmlDocument xdoc = new XmlDocument();
                                            xdoc.LoadXml(postingImageReq.OuterXml);
                                            nodeLinkOfficeID = xdoc.CreateElement(Image.LinkOfficeID);
                                            nodeLinkOfficeID.InnerText = oSIManager.SelectedOfficeID;
                                            xdoc.DocumentElement.AppendChild(nodeLinkOfficeID);
                                            postingImageReq = xdoc.Clone();
                                        }
                                    }
                                }

                                // A LinkTable left blank from the posting object is dropped before
                                // appending.
                                RemoveBlankLinkTable(ref postingImageReq);

                                postingRequest.InnerXml += postingImageReq.OuterXml;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return node;
        }

        /// <summary>
        /// Writes the office chosen in the form, or the main office id if none was chosen, into
        /// OfficeID when that column exists. Otherwise it removes the element so no OfficeID is
        /// sent.
        /// </summary>
        private void SetImageOfficeID(ref XmlNode oXMLNode, SmartObject oFileDetail)
        {
            try
            {
                string strOfficeId = _SIManager.SelectedOfficeID;
                if (string.IsNullOrEmpty(strOfficeId))
                    strOfficeId = _SIManager.SOOfficeId;

                if (_SIManager.HasOfficeIDCol)
                    _SIManager.SetNodeValue(oXMLNode, Image.OfficeID, strOfficeId);
                else
                {
                    if (oXMLNode != null)
                    {
                        XmlNode nodeOfficeID = oXMLNode.SelectSingleNode(Image.OfficeID);
                        if (nodeOfficeID != null)
                            oXMLNode.RemoveChild(nodeOfficeID);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Acts only when the LinkOfficeID column exists; when it does not, GetInsertImageRequest
        /// has already removed the element. The element gets the selected office when the posting
        /// object has both Link and LinkTable, and is removed when either is empty, as for a post
        /// with no link target.
        /// </summary>
        private void SetLinkOfficeID(ref XmlNode oXMLNode, SmartObject oFileDetail)
        {
            try
            {
                if (!_SIManager.HasLinkOfficeIDCol)
                    return;

                string strLink = oFileDetail.GetAttrValue(Image.Link);
                string strLinkTable = oFileDetail.GetAttrValue(Image.LinkTable);

                if (!string.IsNullOrEmpty(strLink) && !string.IsNullOrEmpty(strLinkTable))
                    _SIManager.SetNodeValue(oXMLNode, Image.LinkOfficeID, _SIManager.SelectedOfficeID);
                else
                {
                    if (oXMLNode != null)
                    {
                        XmlNode nodeLinkOfficeID = oXMLNode.SelectSingleNode(Image.LinkOfficeID);
                        if (nodeLinkOfficeID != null)
                            oXMLNode.RemoveChild(nodeLinkOfficeID);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Drops a LinkTable child whose text is empty. A node without that element is left as it
        /// is, and any exception is logged.
        /// </summary>
        private void RemoveBlankLinkTable(ref XmlNode oXMLNode)
        {
            try
            {
                XmlNode nodeLinkTable = oXMLNode.SelectSingleNode(Image.LinkTable);
                if (nodeLinkTable != null && string.IsNullOrEmpty(nodeLinkTable.InnerText))
                    oXMLNode.RemoveChild(nodeLinkTable);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Copies every attribute of the SmartObject into the node, passing each attribute name as
        /// the target of SetNodeValue. The posting object's attribute names must therefore match
        /// the template's element names. Returns without change when either argument is null.
        /// </summary>
        private void SetValues(XmlNode oXMLNode, SmartObject oSmartObject)
        {
            try
            {
                if (oXMLNode == null || oSmartObject == null)
                    return;

                SIManager oSIManager = SIManager.Instance;
                int iFileCount = oSmartObject.AttrCount;

                for (int i = 0; i < iFileCount; i++)
                {
                    string strName = oSmartObject.GetAttrName(i);
                    string strValue = oSmartObject.GetAttrValue(i);
                    oSIManager.SetNodeValue(oXMLNode, strName, strValue);
                }
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Loads the image insert template and fills it from the posting object. It then strips
        /// LinkOfficeID and ImageSize when SIManager reports those columns missing. Returns null if
        /// loading the template throws.
        /// </summary>
        private XmlNode GetInsertImageRequest(SmartObject oSmartObject)
        {
            XmlNode reqImageInsert = null;
            try
            {
                reqImageInsert = SIManager.Instance.LoadXMLTemplate(SIRequestXMLIds.ImageInsert);

                SetValues(reqImageInsert, oSmartObject);

                // Remove LinkOfficeID if it's not exposed in the insert image
                if (!SIManager.Instance.HasLinkOfficeIDCol)
                {
                    if (reqImageInsert != null)
                    {
                        XmlNode nodeLinkOfficeID = reqImageInsert.SelectSingleNode(Image.LinkOfficeID);
                        if (nodeLinkOfficeID != null)
                            reqImageInsert.RemoveChild(nodeLinkOfficeID);
                    }
                }

                // Remove ImageSize if it's not exposed in the insert image
                if (!SIManager.Instance.HasImageSizeCol)
                {
                    if (reqImageInsert != null)
                    {
                        XmlNode nodeLinkOfficeID = reqImageInsert.SelectSingleNode(Image.ImageSize);
                        if (nodeLinkOfficeID != null)
                            reqImageInsert.RemoveChild(nodeLinkOfficeID);
                    }
                }

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return reqImageInsert;
        }

        /// <summary>
        /// Expands the Items array into file objects. An existing file becomes one object. A
        /// non-file URL becomes one directory object when a linked directory is posted, and is
        /// otherwise read as a folder whose files are added. Returns null when Items is missing or
        /// a blocked extension stops the post. An item that throws, such as one with a non-numeric
        /// IncludeSubDir, is logged and skipped.
        /// </summary>
        private SmartObjectArray GetAllFiles(SmartObject oFileDetail)
        {
            SmartObjectArray oAllFiles = null;

            try
            {
                //Acquire all the files now
                SmartObjectArray oURLArray = oFileDetail.GetArrayByName(FileProp.Items);
                if (!SmartObjectArray.IsNull(oURLArray))
                {
                    oAllFiles = new SmartObjectArray();
                    System.Windows.Forms.DialogResult DResult = System.Windows.Forms.DialogResult.None;

                    for (int i = 0; i < oURLArray.Count; i++)
                    {
                        try
                        {
                            SmartObject oFileInfo = oURLArray.GetAt(i);
                            string strURL = oFileInfo.GetAttrValue(ItemProp.URL);
                            // An empty IncludeSubDir counts as "0". Any value above zero includes
                            // subfolders, so "2" does and "0" does not.
                            string strIncludeSubDir = (oFileInfo.GetAttrValue(ItemProp.IncludeSubDir) == string.Empty) ? "0" : oFileInfo.GetAttrValue(ItemProp.IncludeSubDir);
                            bool bIncludeSubFolder = ((Convert.ToInt32(strIncludeSubDir) > 0) ? true : false);

                            SmartObject oFileObject = null;
                            //Check if item is a file
                            if (File.Exists(strURL))
                            {
                                FileInfo FInfo = new FileInfo(strURL);

                                // The extension is compared without its dot and in lower case, so
                                // "Report.PDF" checks "pdf" against BlockedFilesExt.
                                string strExt = FInfo.Extension.ToLower();
                                strExt = strExt.Replace(".", string.Empty);
                                // A single item whose file is blocked stops the post at once with
                                // a stop message.
                                if (oURLArray.Count == 1)
                                {
                                    if (SIManager.Instance.BlockedFilesExt.Contains(strExt))
                                    {
                                        UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return null;
                                    }
                                }

                                // With several items, the first blocked file shows one message. If
                                // it returns OK, this file and every later blocked file are
                                // skipped without asking again. Any other result ends the
                                // gathering with null.
                                if (SIManager.Instance.BlockedFilesExt.Contains(strExt))
                                {
                                    if (DResult == System.Windows.Forms.DialogResult.None)
                                    {
                                        DResult = UIManager.ShowMessage(ResourceHelper.MSG_BLOCKEDFILES, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    if (DResult == System.Windows.Forms.DialogResult.OK)
                                        continue;

                                    return null;
                                }

                                oFileObject = GetFileObject(FInfo);

                                if (!SmartObject.IsNull(oFileObject))
                                    oAllFiles.Add(oFileObject);
                            }
                            //Check if item is a linked directory
                            else if (_bLinkedDirectory)
                            {
                                // A linked directory becomes a single entry whatever it contains,
                                // and no blocked-extension check applies to it.
                                System.IO.DirectoryInfo DInfo = new System.IO.DirectoryInfo(strURL);

                                oFileObject = GetDirectoryObject(DInfo);
                                oAllFiles.Add(oFileObject);
                            }
                            //Keyrel is a folder
                            else if (!string.IsNullOrEmpty(strURL))
                            {
                                // A path that is neither a file nor a linked directory is read as
                                // a folder. An empty URL adds nothing.
                                DirectoryInfo DInfo = new DirectoryInfo(strURL);
                                GetFilesFromFolder(ref oAllFiles, DInfo, bIncludeSubFolder);
                            }
                        }

                        catch (Exception ex1)
                        {
                            SmartUtil.LogException(ex1);
                        }
                    }//for
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return oAllFiles;
        }

        /// <summary>
        /// Adds each file in DInfo and, when asked, recurses depth first into every subfolder. Each
        /// call catches its own exceptions, so a folder that cannot be listed is logged and skipped
        /// while its sibling folders are still read.
        /// </summary>
        private void GetFilesFromFolder(ref SmartObjectArray oAllFiles, DirectoryInfo DInfo, bool bIncludeSubFolder)
        {
            try
            {
                FileInfo[] FInfo = DInfo.GetFiles();

                foreach (FileInfo fl in FInfo)
                {
                    SmartObject oFile = GetFileObject(fl);

                    if (!SmartObject.IsNull(oFile))
                        oAllFiles.Add(oFile);
                }

                if (bIncludeSubFolder)
                {
                    DirectoryInfo[] DSubFolder = DInfo.GetDirectories();
                    foreach (DirectoryInfo DIFolder in DSubFolder)
                    {
                        GetFilesFromFolder(ref oAllFiles, DIFolder, bIncludeSubFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the display and posting attributes for one file; a file that no longer exists
        /// yields an object with no Id or attributes. The size is rounded up to whole KB: 1500
        /// bytes gives "2 KB", and 1,536,000 bytes gives 1500, shown with the culture's group
        /// separator. An empty file formats as " KB" because the pattern has no zero digit.
        /// </summary>
        public static SmartObject GetFileObject(FileInfo FInfo)
        {
            SmartObject FileObject = new SmartObject();

            try
            {
                if (FInfo.Exists)
                {
                    string strFileName = FInfo.Name;
                    string strFileDir = FInfo.DirectoryName;

                    long lValue = (long)Math.Ceiling(FInfo.Length / (double)1024);

                    string strFileSize = String.Format("{0:##,###,###} {1}", lValue, "KB");

                    DateTime dtModDate = FInfo.LastWriteTime;
                    // The date uses the current culture's short date and short time forms.
                    string strModifydate = dtModDate.ToShortDateString() + " " + dtModDate.ToShortTimeString();

                    // The Id is the full path, which later serves as the path to read or zip. It is
                    // upper-cased only where file names ignore case (Windows).
                    FileObject.Id = Path.DirectorySeparatorChar == '\\' ? FInfo.FullName.ToUpper() : FInfo.FullName;
                    FileObject.SetAttrValue(Attributes._FILENAME, strFileName);
                    FileObject.SetAttrValue(Attributes._FILEDIR, strFileDir);
                    FileObject.SetAttrValue(Attributes._FILESIZE, strFileSize);
                    FileObject.SetAttrValue(Attributes._FILETYPE, SmartUtil.GetFileType(strFileName));
                    FileObject.SetAttrValue(Attributes._FILEDATEMOD, strModifydate);
                    FileObject.SetAttrValue(Attributes._FILESIZEINBYTES, FInfo.Length.ToString());
                    // The description starts as the file name. GetPostingFileObject posts this
                    // attribute as the image description unless a linked directory is posted.
                    FileObject.SetAttrValue(Attributes._FILESDESCRIPTION, strFileName);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return FileObject;
        }

        /// <summary>
        /// Builds the linked-folder attributes for a directory, using the parent path as its
        /// location. A missing directory yields an empty object. A root directory has no Parent, so
        /// the null access is caught and the object is returned without an Id.
        /// </summary>
        public static SmartObject GetDirectoryObject(DirectoryInfo DInfo)
        {
            SmartObject DirectoryObject = new SmartObject();

            try
            {
                if (DInfo.Exists)
                {
                    string strDirectoryName = DInfo.Name;
                    string strDirectoryPath = DInfo.Parent.FullName;

                    DateTime dtModDate = DInfo.LastWriteTime;
                    string strModifydate = dtModDate.ToShortDateString() + " " + dtModDate.ToShortTimeString();

                    DirectoryObject.Id = Path.DirectorySeparatorChar == '\\' ? DInfo.FullName.ToUpper() : DInfo.FullName;
                    DirectoryObject.SetAttrValue(Attributes._LINKEDFOLDERNAME, strDirectoryName);
                    DirectoryObject.SetAttrValue(Attributes._LINKEDFOLDERPATH, strDirectoryPath);
                    DirectoryObject.SetAttrValue(Attributes._LINKEDFOLDERTYPE, Attributes._LINKEDDIRTYPE);
                    DirectoryObject.SetAttrValue(Attributes._DATEMODIFY, strModifydate);

                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return DirectoryObject;
        }

        /// <summary>
        /// Takes the next source off m_SelectedFiles and fills oFileObject with its URL, its MIME
        /// type, and either its content or a link type. Returns true while files remain, so
        /// VerifyFileSizes keeps calling it. Returns false after the last file, after a zip, on a
        /// read failure (with filesize 0), or on an exception. Except for a linked directory, desc
        /// and keyword are replaced by the file's own attributes.
        /// </summary>
        private bool GetPostingFileObject(SmartObject oFileDetail, ref SmartObject oFileObject, ref long filesize, ref string desc, ref string keyword)
        {
            bool bReturn = true;
            long FileSize = 0;
            bool bRet = true;
            try
            {
                string strPassword = oFileDetail.GetAttrValue(FileProp.ZipPassword);
                string strZipFileName = oFileDetail.GetAttrValue(FileProp.ZipFilePath);

                string strURL = string.Empty;
                //Handle the zip file
                if (m_MakeZip)
                {
                    strURL = MakeZip(strZipFileName, strPassword);
                    m_SelectedFiles.RemoveAll();
                }
                else
                {
                    // Files are taken from the front of the list, and an empty list leaves the URL
                    // empty.
                    if (m_SelectedFiles.Count > 0)
                    {
                        SmartObject oFile = m_SelectedFiles.GetAt(0);
                        strURL = oFile.Id;

                        if (!_bLinkedDirectory)
                        {
                            desc = oFile.GetAttrValue(Attributes._FILESDESCRIPTION);
                            keyword = oFile.GetAttrValue(Attributes._FILEKEYWORD);
                        }

                        m_SelectedFiles.RemoveAt(0);
                    }
                }

                // When content is posted, the file bytes go into FileContent. A read failure shows
                // an access message and returns false with size 0, which VerifyFileSizes turns
                // into a cancel.
                if (!m_LinkOnly)
                {
                    bRet = InsertImageData(ref oFileObject, strURL, out FileSize);
                    if (!bRet)
                    {
                        string strMessage = string.Empty;
                        strMessage = string.Format(ResourceHelper.MSG_FILE_ACCESS_ERROR, strURL);
                        EzMessageBox.ShowMessage(strMessage, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        filesize = 0;//Set the length to zero for validation purpose
                        return false;
                    }
                }
                else if (!_bLinkedDirectory)
                    oFileObject.SetAttrValue(Image.LinkType, "2");//Linktype must be 2 for internal link
                else
                    oFileObject.SetAttrValue(Image.LinkType, "6");

                // An empty URL, as when no file was taken, falls back to the LinkedDirectory
                // attribute.
                if (string.IsNullOrEmpty(strURL))
                {
                    strURL = oFileDetail.GetAttrValue(FileProp.LinkedDirectory);
                }

                oFileObject.SetAttrValue(Image.FileURL, strURL);

                // The MIME type comes from the extension of the text after the last backslash, so
                // C:\DOCS\A.PDF gives ".PDF". A URL without a backslash is used whole.
                int iLastIndex = strURL.LastIndexOf("\\");
                string strName = strURL.Substring(iLastIndex + 1);
                FileInfo FInfo = new FileInfo(strName);
                oFileObject.SetAttrValue(Image.MimeType, Registry.GetMIMETypeByExtn(FInfo.Extension));

                bReturn = (SmartObjectArray.IsNullOrEmpty(m_SelectedFiles) ? false : true);
            }
            catch (Exception ex)
            {
                bReturn = false;
                SmartUtil.LogException(ex);
            }

            // In link-only mode FileSize stays 0, so every link is posted with an ImageSize of 0.
            filesize = FileSize;
            return bReturn;
        }

        /// <summary>
        /// Adds every file in m_SelectedFiles by its Id, the full path, to a ZipHelper named
        /// destfile. Returns the path that ZipHelper.MakeZip reports, or an empty string if
        /// anything throws.
        /// </summary>
        private string MakeZip(string destfile, string password)
        {
            string strReturn = string.Empty;
            try
            {
                ZipHelper oZipHelper = new ZipHelper();
                oZipHelper.ZipFileName = destfile;

                for (int iPos = 0; iPos < m_SelectedFiles.Count; iPos++)
                {

                    SmartObject oFile = (SmartObject)m_SelectedFiles.GetAt(iPos);
                    string strFilename = oFile.Id;

                    oZipHelper.AddFile(strFilename);
                }
                strReturn = oZipHelper.MakeZip();
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return (strReturn);
        }

        /// <summary>
        /// Reads the file's bytes from a copy placed in a new uniquely named folder under the temp
        /// folder, base64-encodes them into FileContent, and deletes the copy. FileContent is set
        /// in the finally block, so it is empty when reading fails, and filesize then stays 0,
        /// which the caller treats as unreadable.
        /// </summary>
        private bool InsertImageData(ref SmartObject oFileObject, string fileURL, out long filesize)
        {
            bool bReturn = true;
            string strFileData = string.Empty;
            long FileSize = 0;
            try
            {
                FileInfo sFile = new FileInfo(fileURL);

                // Making a copy of file in temporary dir
                string strTempDir = SmartUtil.GetTempFolder();

                string strFoldName = SmartOfficeClientLib.Util.GetUniqueNo();

                if (!Directory.Exists(strTempDir + "\\" + strFoldName))
                    Directory.CreateDirectory(strTempDir + "\\" + strFoldName);

                string strfullTempPath = strTempDir + "\\" + strFoldName + "\\" + sFile.Name;

                // The unique folder keeps the target name free, because CopyTo is called without
                // overwrite.
                sFile.CopyTo(strfullTempPath);

                // Creating a file stream for copied temp file
                FileStream fsStream = new FileStream(strfullTempPath, FileMode.Open);
                if (fsStream.CanRead)
                {
                    // The whole file is read into one array sized from the stream length.
                    int iSize = (int)fsStream.Length;
                    byte[] bFileData = new byte[iSize];
                    fsStream.Read(bFileData, 0, iSize);

                    // Base64 grows the payload by a third, so 3,000 bytes become 4,000 characters.
                    strFileData = Convert.ToBase64String(bFileData);
                    FileSize = fsStream.Length;
                }
                fsStream.Close();

                // Deleting the temporary copied file
                sFile = new FileInfo(strfullTempPath);
                // Only the temporary copy is deleted; the original file is not touched.
                sFile.Delete();
            }
            catch (Exception ex)
            {
                bReturn = false;
                SmartUtil.LogException(ex);
            }
            finally
            {
                oFileObject.SetAttrValue(Image.FileContent, strFileData);
            }
            filesize = FileSize;
            return (bReturn);
        }
        /// <summary>
        /// Builds one posting object per selected file, or one for a zip, into oPostingObjectArray,
        /// and checks each size against the upload limit. iFilesCount is read before the list is
        /// emptied, so VerifyFileSize knows how many files were chosen. Returns CANCEL on an
        /// unreadable file or an exception, passes a SHOWDIALOG or CANCEL from the size check
        /// straight up, and returns CONTINUE once the list is used up.
        /// </summary>
        private Constants.eFilePosting VerifyFileSizes(ref SmartObject oFileDetail, ref SmartObjectArray oPostingObjectArray)
        {
            bool bPost = true;
            int iFilesCount = m_SelectedFiles.Count;
            SIManager oSIManager = SIManager.Instance;

            try
            {
                do
                {
                    // Each object starts with the form's subject and keyword as defaults, which
                    // GetPostingFileObject may replace with per-file values.
                    SmartObject oFileObject = new SmartObject();
                    long filesize = 0;
                    string desc = m_Subject;
                    string keyword = m_Keyword;
                    bPost = GetPostingFileObject(oFileDetail, ref oFileObject, ref filesize, ref desc, ref keyword);

                    if (!m_LinkOnly)
                    {
                        // do not send anything if the file size is zero bytes (can't access the file)
                        if (filesize == 0)
                            return Constants.eFilePosting.FILEPOSTING_CANCEL;
                    }

                    // Any result other than continue stops the loop and is returned to the caller.
                    Constants.eFilePosting eReturn = VerifyFileSize(filesize, iFilesCount);
                    if (eReturn == Constants.eFilePosting.FILEPOSTING_FALSE || eReturn == Constants.eFilePosting.FILEPOSTING_SHOWDIALOG || eReturn == Constants.eFilePosting.FILEPOSTING_CANCEL)
                        return eReturn;

                    // The link target, the base64-encoded description and keyword, the category
                    // and the size are copied onto each posting object. SetValues later writes
                    // these attributes into the image insert by name.
                    oFileObject.SetAttrValue(Image.Link, oFileDetail.GetAttrValue(FileProp.LinkId));
                    oFileObject.SetAttrValue(Image.LinkTable, oFileDetail.GetAttrValue(FileProp.LinkTable));
                    oFileObject.SetAttrValue(Image.Description, Converter.String2Base64(desc));
                    oFileObject.SetAttrValue(Image.Keyword, Converter.String2Base64(keyword));
                    oFileObject.SetAttrValue(Image.Category, m_Category);
                    oFileObject.SetAttrValue(Image.ImageSize, Convert.ToString(filesize));

                    // The object is added before the loop tests bPost, so the file taken on the
                    // final pass, when bPost turns false, is posted too.
                    oPostingObjectArray.Add(oFileObject);
                }
                while (bPost);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);

                return (Constants.eFilePosting.FILEPOSTING_CANCEL);
            }

            return (Constants.eFilePosting.FILEPOSTING_CONTINUE);
        }

        /// <summary>
        /// Compares one file's size in bytes with SIManager.UploadFileSize, which is given in MB,
        /// where -1 means no limit. A limit of 10 is 10,485,760 bytes, so a 12,000,000-byte file
        /// fails, while link-only posts always pass. On failure the progress bar is ended and a
        /// message shown. With more than one file, OK returns to the dialog (SHOWDIALOG) and Cancel
        /// cancels. With a single file, the post is always cancelled. Zipping only changes the
        /// wording.
        /// </summary>
        private Constants.eFilePosting VerifyFileSize(long fileSize, int totalFiles)
        {
            Constants.eFilePosting bReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
            SIManager oSIManager = SIManager.Instance;
            long UploadFileSize = oSIManager.UploadFileSize;

            try
            {
                if (UploadFileSize != -1)
                {
                    // Convert MB to Bytes
                    UploadFileSize = UploadFileSize * 1024 * 1024;

                    if (fileSize > UploadFileSize)
                    {
                        if (!m_LinkOnly)
                        {
                            string strMsg = string.Empty;

                            if (m_MakeZip)
                            {
                                if (totalFiles > 1)
                                {
                                    ProgressBar.End();
                                    strMsg = string.Format(ResourceHelper.MSG_ZIP_FILES_SIZE, SIManager.Instance.UploadFileSize);
                                    DialogResult oResult = EzMessageBox.ShowMessage(strMsg, ConfigManager.Instance.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                                    if (oResult == DialogResult.OK)
                                        bReturn = Constants.eFilePosting.FILEPOSTING_SHOWDIALOG;
                                    else
                                        bReturn = Constants.eFilePosting.FILEPOSTING_CANCEL;
                                }
                                else
                                {
                                    ProgressBar.End();
                                    strMsg = string.Format(ResourceHelper.MSG_ZIP_FILE_SIZE, SIManager.Instance.UploadFileSize);
                                    EzMessageBox.ShowMessage(strMsg, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    bReturn = Constants.eFilePosting.FILEPOSTING_CANCEL;
                                }
                            }
                            else
                            {
                                if (totalFiles > 1)
                                {
                                    ProgressBar.End();
                                    strMsg = string.Format(ResourceHelper.MSG_FILES_SIZE, SIManager.Instance.UploadFileSize);
                                    DialogResult oResult = EzMessageBox.ShowMessage(strMsg, ConfigManager.Instance.AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                                    if (oResult == DialogResult.OK)
                                        bReturn = Constants.eFilePosting.FILEPOSTING_SHOWDIALOG;
                                    else
                                        bReturn = Constants.eFilePosting.FILEPOSTING_CANCEL;
                                }
                                else
                                {
                                    ProgressBar.End();
                                    strMsg = string.Format(ResourceHelper.MSG_FILE_SIZE, SIManager.Instance.UploadFileSize);
                                    EzMessageBox.ShowMessage(strMsg, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    bReturn = Constants.eFilePosting.FILEPOSTING_CANCEL;
                                }
                            }
                        }
                        else
                            bReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
                    }
                    else
                        bReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
                }
                else
                    bReturn = Constants.eFilePosting.FILEPOSTING_CONTINUE;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return (bReturn);

        }


        /// <summary>
        /// Fills the RtReq insert template with the main office, the subject as Name, and the MIME
        /// type, URL and content read from oFileDetail's image attributes. It starts a progress bar
        /// that PostFileToSO ends. Returns null if loading the template throws.
        /// </summary>
        public XmlNode GetRtReqInsertXml(SmartObject oFileDetail)
        {
            XmlNode reqRtReqInsert = null;
            SIManager oSIManager = SIManager.Instance;

            try
            {
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING);

                reqRtReqInsert = oSIManager.LoadXMLTemplate(SIRequestXMLIds.RTREQ_INSERT);

                oSIManager.SetNodeValue(reqRtReqInsert, RtReqInsert.OfficeID, oSIManager.SOOfficeId);
                oSIManager.SetNodeValue(reqRtReqInsert, RtReqInsert.Name, m_Subject);

                string strDocMimeType =
                    oFileDetail.GetAttrValue(Image.MimeType);

                oSIManager.SetNodeValue(reqRtReqInsert, RtReqInsert.DocMimeType, strDocMimeType);
                oSIManager.SetNodeValue(reqRtReqInsert, RtReqInsert.DocumentURL, oFileDetail.GetAttrValue(Image.FileURL));
                oSIManager.SetNodeValue(reqRtReqInsert, RtReqInsert.DocumentData, oFileDetail.GetAttrValue(Image.FileContent));
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return reqRtReqInsert;
        }

        /// <summary>
        /// Works like the insert, but identifies the record by the input's LinkId and sends no MIME
        /// type.
        /// </summary>
        public XmlNode GetRtReqUpdateXml(SmartObject oFileDetail)
        {
            XmlNode reqRtReqUpdate = null;
            SIManager oSIManager = SIManager.Instance;

            try
            {
                ProgressBar.Start(ResourceHelper.LBL_PROCESSING);

                reqRtReqUpdate = oSIManager.LoadXMLTemplate(SIRequestXMLIds.RTREQ_UPDATE);

                oSIManager.SetNodeValue(reqRtReqUpdate, RtReqUpdate.RtReqId, oFileDetail.GetAttrValue(FileProp.LinkId));
                oSIManager.SetNodeValue(reqRtReqUpdate, RtReqUpdate.OfficeID, oSIManager.SOOfficeId);
                oSIManager.SetNodeValue(reqRtReqUpdate, RtReqUpdate.Name, m_Subject);

                oSIManager.SetNodeValue(reqRtReqUpdate, RtReqUpdate.DocumentURL, oFileDetail.GetAttrValue(Image.FileURL));
                oSIManager.SetNodeValue(reqRtReqUpdate, RtReqUpdate.DocumentData, oFileDetail.GetAttrValue(Image.FileContent));
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return reqRtReqUpdate;
        }
        #endregion                
    }
}
