/*
 * Posts an e-mail, or a batch of e-mails, to a server as XML requests built from templates.
 * PostMailToSO, PostMultipleMailToSO and PostMailToPolicyPCMNotes check the mail, look up contacts
 * and earlier postings, and let the user pick contacts, or pick them silently. GetPostingXML then
 * assembles one request from the mail node, attachment nodes, per-contact smart pads, image nodes
 * and linked-record blocks. PostMailThread sends it on a worker thread and finishes advice and
 * activity links. Dialog choices are kept in instance fields that the node builders read, so they
 * must be set before GetPostingXML runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Holds the choices of one posting session in fields. The entry methods fill these fields from
    /// the dialog or from defaults, and the Create* builders read them while GetPostingXML runs.
    /// The worker thread reads m_ShowUI, m_ActivityInfo and m_ActivityContactXml after the entry
    /// method has already returned.
    /// </summary>
    class PostMail
    {
        /// <summary>
        /// Trimmed ids of every contact passed to SetAllSelectedContact. IsContactPresent checks
        /// keyrel ids against it, so a keyrel that is itself a selected contact gets no extra smart
        /// pad. No method here removes entries, so ids from earlier calls on the same instance stay
        /// in it.
        /// </summary>
        ArrayList m_SelectedContacts;
        /// <summary>
        /// Trimmed keyrel ids that already got a smart pad; IsKeyreAlreadyPosted adds to it while
        /// checking. Because it lives across mails, in a batch a keyrel shared by several mails
        /// gets a smart pad only with the first mail built.
        /// </summary>
        ArrayList m_PostedKeyrels;
        Hashtable m_Attachments;
        /// <summary>
        /// Same keys as m_Attachments; the value is the character length of the attachment's
        /// Attachment attribute as a decimal string. Entries are added only when the server exposes
        /// the attachment size column, so a lookup here may give null.
        /// </summary>
        Hashtable m_AttachmentsSize;
        /// <summary>
        /// Keyword from the contact dialog, with special characters replaced by entity references.
        /// Smart pad builders store it Base64-encoded; image and activity nodes use it as is.
        /// </summary>
        string	m_Keyword;
        string  m_Category;
        string	m_EzMailId;
        /// <summary>
        /// Bit flags handed to FormContacts. PostMailThread and the completion handler test the
        /// SHOWCONFIRMMSG bit to decide whether a success message is shown.
        /// </summary>
        int						m_UIOption;
        /// <summary>
        /// Bit flags read by GetAllSOSelectedRecord. A context module is searched only when its
        /// MULTIPLE_* bit is set, and records are tagged as linked only when the whole value
        /// exceeds MULTIPLE_CONTACT.
        /// </summary>
        int                     m_ContextOpt;
        /// <summary>
        /// Gives the Private value of smart pad, image and activity nodes. Only the single-mail
        /// dialog path copies it from the form; the silent and batch paths force it to false.
        /// </summary>
        bool					m_MarkPrivate;
        /// <summary>
        /// True by default. When false, PostMailToSO selects contacts without a dialog unless they
        /// span more than one office. PostMailThread runs the activity contact step only when it is
        /// true.
        /// </summary>
        bool                    m_ShowUI;
        /// <summary>
        /// Image nodes get Exclusive '0' when this is true and '1' otherwise.
        /// </summary>
        bool                    m_ShareDoc;
        /// <summary>
        /// Starts true. It is cleared when no earlier posting of the mail is found, or when the
        /// user declines to post again. It reaches the dialog as EnablePreviouslyPostedTo.
        /// </summary>
        bool                    m_PreviouslyPostedTo = true;
        /// <summary>
        /// Set from the dialog in the UI paths. When IsConfirm is true, GetPostingXML adds an
        /// activity insert and PostMailToSO prepares m_ActivityContactXml; both null-check it
        /// first.
        /// </summary>
        ActivityInfo            m_ActivityInfo;
        /// <summary>
        /// True by default and replaced by the dialog's PostAttachements flag. When false,
        /// NumAttach is sent as 0, no attachment nodes are built and image nodes are skipped.
        /// </summary>
        bool                    m_PostAttachements;
        bool                    m_EnableCheckBox;
        bool                    m_EnableFollowUpActivity;
        Module                  m_Module;
        /// <summary>
        /// When true, GetPostingXML builds no plain contact smart pads, so only linked-record
        /// blocks are sent. It is set from GetPCMSetupRight before building and reset to false once
        /// the worker has its XML.
        /// </summary>
        bool                    m_PostEmailToPCM;
        /// <summary>
        /// Holds the worker started for a post; PostMailThread clears it in its finally block.
        /// </summary>
        System.Threading.Thread m_PostingThread;
        /// <summary>
        /// Static, so all instances share it, and every constructor replaces the token and zeroes
        /// both counters. The token goes into every ref id of a request: token T with counter value
        /// 2 gives 'Ref_T2'.
        /// </summary>
        static string           _RefIdToken;
        /// <summary>
        /// Incremented once for each EzMail node, meaning the main mail and each linked-record
        /// copy. Smart pads and images point at a mail node through '@' plus its ref id, so ids
        /// must differ within one request, including across the mails of a batch.
        /// </summary>
        static int	            _EzMailRefIdCount;
        /// <summary>
        /// Incremented for each activity node that gets attachment images, giving ids such as
        /// 'Ref_ACT_T1'.
        /// </summary>
        static int	            _ActivityRefIdCount;
        /// <summary>
        /// Advice ids chosen in the dialog. A non-empty list turns on the IsDolAdvice values in
        /// smart pad and image nodes, and makes PostMailThread link the new smart pads and images
        /// to these advices.
        /// </summary>
        List<string>            _SelectedAdviceIds = new List<string>();
        /// <summary>
        /// Note text from the dialog. It is written into the advice-notes nodes only when advice
        /// ids are selected and the text is not empty; otherwise those nodes are removed.
        /// </summary>
        string                  _RecordTagNote = string.Empty;

        /// <summary>
        /// Shared SIManager instance. Its SelectedOfficeID is set from the dialog and read by every
        /// node builder, and its IsResponseStatusOK reflects the latest request sent through it,
        /// whichever method sent it.
        /// </summary>
        SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// Request of ActivityContactInsert nodes, built before posting with the text 'EZ-DATAINC'
        /// in place of the activity id. PostMailThread replaces that text with the id from the
        /// posting response and sends the result.
        /// </summary>
        XmlNode m_ActivityContactXml = null;
        /// <summary>
        /// Stopped by _SmartPostThread_OnMailPostingCompleteEvent.
        /// </summary>
        SmartPostThread _SmartPostThread=null;

        /// <summary>
        /// Sets the defaults: dialog shown, attachments posted, check boxes enabled, nothing
        /// private or shared. It also gets a new token from GetUniqueString(8) and resets the
        /// static counters, which changes the ref ids produced by every instance from now on.
        /// </summary>
        public PostMail(int eUIOption, int eContextOption)
        {
            m_UIOption = eUIOption;
            m_ContextOpt = eContextOption;
            m_PostedKeyrels = new ArrayList();
            m_SelectedContacts = new ArrayList();
            m_Attachments = new Hashtable();
            m_AttachmentsSize = new Hashtable();
            m_EzMailId = string.Empty;
            m_MarkPrivate = false;
            m_ShowUI = true;
            m_PostAttachements = true;
            m_EnableCheckBox = true;
            m_PostEmailToPCM = false;
            m_ShareDoc = false;
            _RefIdToken = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueString(8);
            _EzMailRefIdCount = 0;
            _ActivityRefIdCount = 0;
            m_PostingThread = null;
        }

        /// <summary>
        /// Write-only switch; setting it to false asks PostMailToSO to choose contacts by itself.
        /// </summary>
        public bool ShowPostingUI
        {
            set
            {
                m_ShowUI = value;
            }
        }

        /// <summary>
        /// Posts one mail and returns as soon as the request is handed to a worker thread, so
        /// RESULT_SUCCESS means the post was started, not finished. Order: check MailUniqueId, find
        /// contacts by address, resolve a policy context, check earlier postings, pick contacts by
        /// dialog or silently, build the XML, start PostMailThread. Cancel, an empty selection or a
        /// missing folder ends it before anything is sent. Any exception closes the progress bar
        /// and gives RESULT_ERROR.
        /// </summary>
        public Constants.ePostingResult PostMailToSO(SmartObject oMailContent)
        {
            try
            {
                bool bPCMPostRecord = false;

                if (ConfigManager.Instance.IsUIMode)
                    Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_INITIALIZING);

                // AppName is the caption of every message box shown during this post, so it must
                // be set before the first check can show one.
                ConfigManager.Instance.MailPosting = true;
                ConfigManager.Instance.AppName = oMailContent.GetAttrValue(MailProp.AppName);

                if (!HasMandatoryAttrs(oMailContent))
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_UNEXPECTED, string.Empty, ConfigManager.Instance.AppName);
                    return Constants.ePostingResult.RESULT_CANCEL;
                }

                // A lookup request is sent only when at least one address is opted in. The status
                // check below reads whatever request the SIManager sent last.
                SmartObjectArray oContactArray = GetSIRequestContacts(oMailContent);
                if (!_SIManager.IsResponseStatusOK)
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(_SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
                    return Constants.ePostingResult.RESULT_CANCEL;
                }

                bool bPolicyContact = false;
                SmartObjectArray oLinkedContacts = null;
                int nModule = 0;
                string contextid = oMailContent.GetAttrValue(Constants.Attributes.CONTEXTID);
                Util.SmartUtil.LogMessage("currentcontext is " + contextid);

                // contextid is passed by ref, so everything below uses whatever
                // GetCurrentContextModule leaves in it.
                if (!string.IsNullOrEmpty(contextid))
                {
                    nModule = (int)Util.SmartUtil.GetCurrentContextModule(ref contextid);
                    if (nModule != 0) //if module= 0; when context  id has wrong string format like policy..application
                    {
                        switch ((Util.UMemberType)nModule)
                        {
                            // For policy contexts the server is asked which contacts belong to the
                            // policy. A non-empty answer sets bPolicyContact. bPCMPostRecord is
                            // set whatever the answer, which later makes the silent path ask for
                            // GetPCMSetupRight.
                            case Util.UMemberType.PCM_POLICY:
                            case Util.UMemberType.PCM_POLICYUWQUESTIONNAIRE:
                                XmlNode oRequestNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.PCMContactSearch);
                                _SIManager.SetNodeValue(oRequestNode, "search/object/Policy/@id", contextid);
                                string strResponse = _SIManager.SendRequestXML(oRequestNode.OuterXml);
                                oLinkedContacts = _SIManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("PCM_CONTACT_SEARCH"));
                                if (!SmartObjectArray.IsNullOrEmpty(oLinkedContacts))
                                    bPolicyContact = true;
                                bPCMPostRecord = true;
                                break;
                        }

                        // In UI mode the matching contact in the address list is tagged with the
                        // link before the dialog shows it. oLinkedContacts stays null for
                        // non-policy modules, and then nothing is tagged.
                        if (m_ShowUI)
                            DisplayLinkWithRecord(oLinkedContacts, oContactArray, nModule, contextid);
                    }
                }
                // Gives each attachment an upload status, '1' to upload and '0' to skip, by the
                // size limits. GetAttachmentXml later uploads only those with '1'.
                SmartObjectArray oAttachments = VerifyAttachemetsSize(oMailContent);
                // Contacts that already hold a smart pad for this mail. A non-empty result means
                // the mail was posted before, and the user has to confirm a repost.
                SmartObjectArray oAlreadyPostedArray = GetAlreadyPostedContacts(oMailContent);
                if (!SmartObjectArray.IsNullOrEmpty(oAlreadyPostedArray))
                {
                    Util.ProgressBar.End();

                    Util.SmartUtil.LogMessage("E-mail already posted");
                    DialogResult nResult = EzMessageBox.ShowMessage(ResourceHelper.MSG_ALREADY_POSTED, ConfigManager.Instance.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, true);
                    if (!nResult.Equals(DialogResult.Yes))
                    {
                        m_PreviouslyPostedTo = false;
                        return Constants.ePostingResult.RESULT_CANCEL;
                    }
                }
                else
                    m_PreviouslyPostedTo = false;

                // The dialog writes MarkPrivate, ShareDoc and PostAttachements back into this
                // object, which is why they are read from oFlags after ShowDialog.
                Util.Flags oFlags = new Util.Flags();
                XmlNode oXmlNodePostingXML = null;

                // Silent mode switches to the dialog when GetContactsOffices counts more than one
                // office among the contacts; only the dialog path sets SelectedOfficeID. IsUIMode
                // is raised too, so the later progress bar is shown.
                if (!m_ShowUI)
                {
                    string labelText = string.Empty;
                    if (Util.SmartUtil.GetContactsOffices(ref oContactArray, ref labelText) > 1)
                    {
                        m_ShowUI = true;
                        ConfigManager.Instance.IsUIMode = true;
                    }

                }

                if (m_ShowUI)
                {
                    // The dialog is filled with the address contacts, the earlier postings and the
                    // attachments. Records of the current context that are not already in its list
                    // are added after that.
                    FormContacts formContacts = new FormContacts(m_UIOption);
                    formContacts.SOMailInfo = oMailContent;
                    formContacts.AddRecords(oContactArray);
                    formContacts.AddAlreadyPostedContacts(oAlreadyPostedArray);
                    formContacts.AddAttachments(oAttachments);
                    oFlags.HideContactUI = false;
                    oFlags.EnableCheckBox = m_EnableCheckBox;
                    oFlags.EnablePreviouslyPostedTo = m_PreviouslyPostedTo;
                    formContacts.SetFlags = oFlags;

                    SmartObjectArray oRecords = null;
                    oRecords = GetCurrentContext();

                    if (oMailContent != null)
                    {
                        SmartObjectArray oTotalRecord = formContacts.TotalRecord;
                        formContacts.AddRecords(AddContactRecord(oTotalRecord, oRecords));
                    }

                    // The progress window is closed before the modal dialog opens, as for the
                    // batch post. Cancel ends the post before any office, keyword or flag is read
                    // from the form.
                    Util.ProgressBar.End();
                    if (formContacts.ShowDialog() == DialogResult.Cancel)
                    {
                        Util.ProgressBar.End();
                        return Constants.ePostingResult.RESULT_CANCEL;
                    }
                    // Office, advice and note choices are stored before the folder lookup;
                    // GetFolderID runs only after SelectedOfficeID has been set from the form.
                    _SelectedAdviceIds = formContacts.SelectedAdviceIds;
                    _RecordTagNote = formContacts.RecordTagNotes;
                    _SIManager.SelectedOfficeID = formContacts.SelectedOfficeId;

                    if (string.IsNullOrEmpty(_SIManager.GetFolderID()))
                    {
                        Util.ProgressBar.End();
                        Util.SmartUtil.LogMessage("Fail to get 'EzMail' folder for posting.");
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_FOLDERNOTFOUND, string.Empty, ConfigManager.Instance.AppName);
                        return Constants.ePostingResult.RESULT_CANCEL;
                    }
                    // Keyword, category, flags and activity info must be in place before
                    // GetPostingXML, because the node builders read them from fields, not from
                    // parameters.
                    m_Keyword = Util.SmartUtil.ReplaceSpeclCharsByEntityReference(formContacts.Keyword);
                    m_Category = formContacts.Category;
                    m_MarkPrivate = oFlags.MarkPrivate;
                    m_ShareDoc = oFlags.ShareDoc;
                    m_ActivityInfo = formContacts.GetActivityInfo;
                    m_PostAttachements = oFlags.PostAttachements;
                    SmartObjectArray oSelectedContacts = formContacts.SelectedContacts;

                    if (SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
                        return Constants.ePostingResult.RESULT_NOCONTACT_SELECTED;

                    // Records the selected ids, so keyrel smart pads skip contacts that get their
                    // own smart pad.
                    SetAllSelectedContact(oSelectedContacts);
                    // For a policy context with linked contacts, this tags a selected contact with
                    // the link or appends a new linked contact. Nothing changes when a selected
                    // contact is already linked to this context.
                    if (bPolicyContact)
                        SetLinkWithRecord(oLinkedContacts, ref oSelectedContacts, nModule, contextid);

                    oXmlNodePostingXML = GetPostingXML(oSelectedContacts, oMailContent);

                    // The activity-contact request is prepared now, before the activity exists;
                    // PostMailThread puts in the real id after the post.
                    if (m_ActivityInfo.IsConfirm)
                        m_ActivityContactXml = CreateActivityContactNode(oSelectedContacts, "EZ-DATAINC");
                }
                else
                {
                    // Silent selection keeps every contact with an id. When FromSelected is '0',
                    // it also drops any contact whose address equals the sender, compared
                    // case-sensitively. Example: sender S with contacts at S and T leaves only T.
                    SmartObjectArray oSelectedContacts = new SmartObjectArray();
                    bool bSendToMeIsSelected = oMailContent.GetAttrValue(MailProp.FromSelected) == "0";
                    string sender = oMailContent.GetAttrValue(MailProp.From);
                    for (int i = 0; i < oContactArray.Count; i++)
                    {
                        SmartObject oContact = oContactArray.GetAt(i);
                        if (String.IsNullOrEmpty(oContact.Id))
                        {
                            continue;
                        }
                        else
                        {
                            string address = oContact.GetAttrValue(Constants.XMLTags.Address);
                            if (bSendToMeIsSelected)
                            {
                                if (address == sender)
                                {
                                    continue;
                                }
                            }
                            oSelectedContacts.Add(oContact);
                        }
                    }
                    // Silent posts are never private.
                    m_MarkPrivate = false;

                    // Only policy contexts ask for the setup right. When it is true, GetPostingXML
                    // skips the plain contact smart pads.
                    if (bPCMPostRecord)
                        m_PostEmailToPCM = _SIManager.GetPCMSetupRight();

                    if (SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
                        return Constants.ePostingResult.RESULT_NOCONTACT_SELECTED;

                    SetAllSelectedContact(oSelectedContacts);

                    if (bPolicyContact)
                        SetLinkWithRecord(oLinkedContacts, ref oSelectedContacts, nModule, contextid);

                    // On this path the folder check uses the SelectedOfficeID the SIManager
                    // already holds, since no dialog has set one.
                    string strFolderID = _SIManager.GetFolderID();
                    if (string.IsNullOrEmpty(strFolderID))
                    {
                        Util.SmartUtil.LogMessage("Fail to get 'EzMail' folder for posting.");
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_FOLDERNOTFOUND, string.Empty, ConfigManager.Instance.AppName);
                        return Constants.ePostingResult.RESULT_CANCEL;
                    }
                    oXmlNodePostingXML = GetPostingXML(oSelectedContacts, oMailContent);
                }

                // GetPostingXML gives null only when the EzMail node could not be built, for
                // example when an attachment file could not be read.
                if (oXmlNodePostingXML != null)
                {
                    if (ConfigManager.Instance.IsUIMode)
                        Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_POSTING_MAIL);
                    // The worker receives the request as a string. Control returns to the caller
                    // right after Start, before any response arrives.
                    m_PostingThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(PostMailThread));
                    m_PostingThread.Start(oXmlNodePostingXML.OuterXml);
                }
                else
                {
                    return Constants.ePostingResult.RESULT_CANCEL;
                }
                // Reset only after GetPostingXML has run, since that is the one reader of this
                // flag.
                m_PostEmailToPCM = false;
            }
            catch (System.Exception exc)
            {
                Util.ProgressBar.End();
                Util.SmartUtil.LogException(exc);
                return Constants.ePostingResult.RESULT_ERROR;
            }
            return Constants.ePostingResult.RESULT_SUCCESS;
        }

        /// <summary>
        /// Runs on the worker thread. It sends the request, reads the status from the response
        /// root, and links advice records on OK. In UI mode with a confirmed activity, it also
        /// sends the activity contact request with the new activity id. A status other than OK
        /// shows the failure message with the manager's last error. Exceptions are only logged, and
        /// the finally block clears m_PostingThread and closes the progress bar on every path.
        /// </summary>
        void PostMailThread(object obj)
        {
            try
            {
                string strPostingXML = (string)obj;
                // A null or empty payload ends here; the finally block still runs.
                if (string.IsNullOrEmpty(strPostingXML))
                    return;

                string strResponse = _SIManager.SendRequestXML(strPostingXML);
                if (!_SIManager.IsResponseStatusOK)
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(_SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
                    return;
                }

                // Status defaults to OK, so a response without a status element counts as success.
                string strStatus = Constants.ActivitySearch.OK;

                System.Xml.Linq.XDocument oXDoc = System.Xml.Linq.XDocument.Parse(strResponse);
                // The path starts with '/', so it is evaluated from the document root, whatever
                // element it is called on.
                System.Xml.Linq.XElement statusElement = oXDoc.Descendants().FirstOrDefault().XPathSelectElement("/" + Constants.ActivitySearch.Status);
                if (statusElement != null)
                    strStatus = statusElement.Value;

                if (strStatus.Equals(Constants.ActivitySearch.OK))
                    ProcessDolAdvice(oXDoc);

                if (m_ShowUI && strStatus.Equals(Constants.ActivitySearch.OK))
                {
                    if (m_ActivityInfo != null && m_ActivityInfo.IsConfirm)
                    {
                        // The activity id is taken from the posting response. MoveNext puts the
                        // iterator on the first match, so Current is valid once Count is positive.
                        System.Xml.XPath.XPathNavigator xpn = oXDoc.Descendants().FirstOrDefault().CreateNavigator();
                        System.Xml.XPath.XPathNodeIterator itor = xpn.Select("/" + Constants.ActivitySearch.ActivityID);
                        itor.MoveNext();
                        if (itor.Count > 0)
                        {
                            // The placeholder text from CreateActivityContactNode is swapped for
                            // the real id. The status of this second request replaces the first
                            // one, so a failure here shows the failure message even though the
                            // mail itself was posted.
                            string strConfirmActivityContact = m_ActivityContactXml.OuterXml.Replace("EZ-DATAINC", itor.Current.Value);
                            strResponse = string.Empty;
                            strResponse = _SIManager.SendRequestXML(strConfirmActivityContact);
                            oXDoc = System.Xml.Linq.XDocument.Parse(strResponse);

                            statusElement = null;
                            statusElement = oXDoc.Descendants().FirstOrDefault().XPathSelectElement("/" + Constants.ActivitySearch.Status);
                            if (statusElement != null)
                            {
                                strStatus = string.Empty;
                                strStatus = statusElement.Value;
                            }
                        }
                    }
                }

                Util.ProgressBar.End();

                // A non-OK status from either request shows the failure text with the manager's
                // last error. On OK, the success message appears only when m_UIOption has the
                // SHOWCONFIRMMSG bit.
                if (!strStatus.Equals(Constants.ActivitySearch.OK))
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POST_FAILED, _SIManager.GetLastErrorMessage(), ConfigManager.Instance.AppName);
                else
                    if ((m_UIOption & (int)Constants.eMailPostingUIOption.SHOWCONFIRMMSG) == (int)Constants.eMailPostingUIOption.SHOWCONFIRMMSG)
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POST_SUCCESSFULL, string.Empty, ConfigManager.Instance.AppName);
            }
            catch (System.Exception e)
            {
                Util.SmartUtil.LogException(e);
            }
            finally
            {
                m_PostingThread = null;
                Util.ProgressBar.End();
            }
        }

        /// <summary>
        /// The only mandatory attribute is MailUniqueId. An empty value fails the check and is
        /// logged; because of the != comparison with string.Empty, a null value counts as present.
        /// </summary>
        bool HasMandatoryAttrs(SmartObject oSmartObject)
        {
            bool bHasMandatoryFields = true;

            bHasMandatoryFields = oSmartObject.GetAttrValue(MailProp.MailUniqueId) != string.Empty;

            if (!bHasMandatoryFields)
            {
                Util.SmartUtil.LogMessage("Mandatory field 'MailUniqueId' is missing.");
                return bHasMandatoryFields;
            }

            return bHasMandatoryFields;
        }

        /// <summary>
        /// Builds a request element holding, in order: one insert with the EzMail node, the contact
        /// smart pads and the image nodes; then one block per linked record; then the activity
        /// insert. The first insert is kept only if some contact is unlinked and PCM posting is
        /// off. Each linked block carries a copy of the EzMail node with its own ref id. Returns
        /// null only when the EzMail node fails; later errors are logged and the partly built
        /// request is returned.
        /// </summary>
        public XmlNode GetPostingXML(SmartObjectArray oSelectedContacts, SmartObject oMailContent)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode nodeRequest = xmlDocument.CreateElement(Constants.XMLTags.request);

            try
            {
                XmlNode nodeVersion = xmlDocument.CreateNode(XmlNodeType.Attribute, Constants.XMLTags.version, string.Empty);
                nodeVersion.Value = Constants.XMLTags.XmlVersion;
                nodeRequest.Attributes.SetNamedItem(nodeVersion);

                XmlNode nodeInsert = xmlDocument.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);

                SmartObject soAttachments = oMailContent.GetObjectByName(Constants.EzMailXmlNodes.Attachments);
                int nAttachments = soAttachments == null ? 0 : soAttachments.ObjectCount;
                // nAttachments counts every attachment of the mail, not only those with upload
                // status '1'; it chooses the smart pad type.
                bool bHasAttachment = m_PostAttachements ? nAttachments > 0 : false;

                // Example: with token T and counter 0 this gives ref id 'Ref_T1' and link
                // reference '@Ref_T1'. Smart pads then point at '@Ref_T1.Body' and
                // '@Ref_T1.DateSent'.
                string strEzMailRefId = string.Format("Ref_{0}{1}", _RefIdToken, ++_EzMailRefIdCount);
                string EzMailRefId = "@" + strEzMailRefId;

                // This call also fills m_Attachments, which CreateImageNodes reads in the loop
                // below, so it must stay ahead of the loop.
                XmlNode xmlNodeEzMail = GetEzMailRequest(oMailContent, strEzMailRefId);
                if (xmlNodeEzMail == null)
                    return null;

                if (xmlNodeEzMail != null)
                {
                    nodeInsert.InnerXml += xmlNodeEzMail.OuterXml;

                    bool bAllContactBelongsToPCM = true;
                    string strPreviousLinkContext = string.Empty;
                    // Cloned after the EzMail node is complete, so every linked copy carries the
                    // attachments too. Each branch clones it again and overwrites the ref id and
                    // link fields.
                    XmlNode nodePCMMail = xmlNodeEzMail.Clone();
                    string sImageNodeVal = string.Empty;
                    string sSmartPadNodeVal = string.Empty;
                    string sPCMMailVal = string.Empty;
                    string sActivityVal = string.Empty;
                    string sActivityMailVal = string.Empty;
                    string sChangeMgmtMailVal = string.Empty;
                    string sServiceReqMailVal = string.Empty;
                    string sOpportunityMailVal = string.Empty;

                    int nSelContactsCount = oSelectedContacts.Count;
                    for (int i = 0; i < nSelContactsCount; i++)
                    {
                        SmartObject oSelectedContact = oSelectedContacts.GetAt(i);
                        if (oSelectedContact == null)
                            continue;

                        // A contact without LINKED_WITH gets plain smart pads unless PCM posting
                        // is on, and any such contact keeps the main insert in the request.
                        string linkedWith = oSelectedContact.GetAttrValue(Constants.Attributes.LINKED_WITH);
                        if (String.IsNullOrEmpty(linkedWith) && !m_PostEmailToPCM)
                        {
                            string nodeVal = CreateSmartPadNodes(oMailContent, oSelectedContact, bHasAttachment, EzMailRefId);
                            sSmartPadNodeVal += nodeVal;
                            bAllContactBelongsToPCM = false;
                        }
                        // Image nodes build up over the contacts, and each linked block receives
                        // the total so far. Example: an unlinked contact followed by a linked one
                        // gives the linked block the images of both.
                        if(m_PostAttachements)
                        {
                            string imgNodeVal = CreateImageNodes(oSelectedContact);
                            sImageNodeVal += imgNodeVal;
                        }

                        if (!String.IsNullOrEmpty(linkedWith))
                        {
                            // Only a repeat of the immediately preceding linked context is
                            // skipped, compared ignoring case. Contexts x, x, y, x give blocks for
                            // x, y and x again. The skip comes after this contact's images were
                            // already added.
                            if (linkedWith.Equals(strPreviousLinkContext, System.StringComparison.OrdinalIgnoreCase))
                                continue;

                            strPreviousLinkContext = linkedWith;

                            int nModule = (int)Util.SmartUtil.GetModuleFromName(linkedWith);
                            // Each linked block takes the next counter value, for example 'Ref_T2'
                            // after the main mail's 'Ref_T1'.
                            string PCMEzMailRefId = string.Format("Ref_{0}{1}", _RefIdToken, ++_EzMailRefIdCount);

                            if (nModule == (int)Util.UMemberType.HS_CHANGEMGMT)
                            {
                                XmlNode nodeChangeMgmtMail = nodePCMMail.Clone();
                                string sChangeMgmtNodeVal = CreateChangeMgmtNode(oSelectedContact, nodeChangeMgmtMail, bHasAttachment, PCMEzMailRefId, sImageNodeVal);
                                sChangeMgmtMailVal += sChangeMgmtNodeVal;
                            }
                            else if (nModule == (int)Util.UMemberType.ACTIVITY)
                            {
                                XmlNode nodeActivityMail = nodePCMMail.Clone();
                                string sActivityMailNodeVal = CreateActivityMailNode(oSelectedContact, nodeActivityMail, bHasAttachment, PCMEzMailRefId, sImageNodeVal);
                                sActivityMailVal += sActivityMailNodeVal;
                            }
                            else if (nModule == (int)Util.UMemberType.PCM_POLICY)
                            {
                                // Every policy-linked contact sets the HidePolicyButton posting
                                // option back to '0'.
                                SetPolicyButtonValue();
                                XmlNode nodePolicyMail = nodePCMMail.Clone();
                                string sPCMNodeVal = CreatePCMNode(oSelectedContact, nodePolicyMail, bHasAttachment, PCMEzMailRefId, sImageNodeVal);
                                sPCMMailVal += sPCMNodeVal;
                            }
                            else if (nModule == (int)Util.UMemberType.SERVICEREQUEST)
                            {
                                XmlNode nodeServiceReqMail = nodePCMMail.Clone();
                                string sServiceReqMailNodeVal = CreateServiceReqNode(oSelectedContact, nodeServiceReqMail, bHasAttachment, PCMEzMailRefId, sImageNodeVal);
                                sServiceReqMailVal += sServiceReqMailNodeVal;
                            }
                            else if (nModule == (int)Util.UMemberType.OPPORTUNITY)
                            {
                                XmlNode nodeOpportunityMail = nodePCMMail.Clone();
                                string sOpportunityMailNodeVal = CreateOpportunityNode(oSelectedContact, nodeOpportunityMail, bHasAttachment, PCMEzMailRefId, sImageNodeVal);
                                sOpportunityMailVal += sOpportunityMailNodeVal;
                            }
                        }
                    }

                    // The activity insert is built only in UI mode with a confirmed activity, so
                    // silent posts never add one.
                    if (m_ShowUI)
                    {
                        if (m_ActivityInfo != null)
                        {
                            if (m_ActivityInfo.IsConfirm)
                            {
                                sActivityVal = CreateActivityNode(oMailContent);
                            }
                        }
                    }

                    // The main insert joins the request only when at least one contact produced
                    // plain smart pads. Otherwise the request holds only linked blocks and the
                    // activity.
                    if (!bAllContactBelongsToPCM)
                    {
                        nodeInsert.InnerXml += sSmartPadNodeVal;
                        nodeInsert.InnerXml += sImageNodeVal;
                        nodeRequest.InnerXml += nodeInsert.OuterXml;
                    }
                    nodeRequest.InnerXml += sPCMMailVal;
                    nodeRequest.InnerXml += sActivityMailVal;
                    nodeRequest.InnerXml += sActivityVal;
                    nodeRequest.InnerXml += sChangeMgmtMailVal;
                    nodeRequest.InnerXml += sServiceReqMailVal;
                    nodeRequest.InnerXml += sOpportunityMailVal;
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return nodeRequest;
        }

        /// <summary>
        /// Builds one ImageAttach node for each entry of m_Attachments, all tied to the given
        /// contact, and returns them joined. Nodes for columns the server lacks are removed. For a
        /// policy-linked contact, parent link nodes are appended from LINKED_WITH. Any error
        /// empties the whole result, so none of this contact's images are posted.
        /// </summary>
        string CreateImageNodes(SmartObject oContact)
        {
            string strNodeVal = string.Empty;

            try
            {
                string id = oContact.Id;

                string strPrivateVal = "0";
                if (m_MarkPrivate)
                    strPrivateVal = "1";

                int nModule = 0;

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);
                if (!string.IsNullOrEmpty(linkedWith))
                    nModule = (int)Util.SmartUtil.GetModuleFromName(linkedWith);

                System.Collections.IEnumerator enumerator = m_Attachments.Keys.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    string attKey = (string)enumerator.Current;
                    string filname = (string)m_Attachments[attKey];
                    string sizeToUpload = (string)m_AttachmentsSize[attKey];

                    XmlNode xmlNodeAttac = null;
                    xmlNodeAttac = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ImageAttach);

                    SmartObject oSIImageRequest = new SmartObject();
                    oSIImageRequest.SetAttrValue(Constants.Image.OfficeID, _SIManager.SelectedOfficeID);
                    // Link holds the '@Ref_Attach_…' key and Description holds the '….Name'
                    // reference, so both point at the attachment node built in the same request.
                    oSIImageRequest.SetAttrValue(Constants.Image.Link, attKey);
                    oSIImageRequest.SetAttrValue(Constants.Image.Keyword, m_Keyword);
                    oSIImageRequest.SetAttrValue(Constants.Image.Description, filname);
                    oSIImageRequest.SetAttrValue(Constants.Image.ContactID, id);

                    // With PostMailToPolicy set, the ContactID node is removed from the template
                    // before SetValues writes into it.
                    if (SmartPost.PostMailToPolicy)
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref xmlNodeAttac, Constants.Image.ContactID);

                    oSIImageRequest.SetAttrValue(Constants.Image.Private, strPrivateVal);
                    oSIImageRequest.SetAttrValue(Constants.Image.LinkTable, Convert.ToString((int)Util.UMemberType.SMARTPAD));
                    oSIImageRequest.SetAttrValue(Constants.Image.ImageSize, sizeToUpload);
                    oSIImageRequest.SetAttrValue(Constants.Image.Category, m_Category);
                    oSIImageRequest.SetAttrValue(Constants.Image.Exclusive, m_ShareDoc ? "0" : "1");

                    // IsDolAdvice is set to '1' only when the column is exposed and advice ids
                    // were chosen; otherwise the node is dropped instead of being sent as '0'.
                    if (SIManager.Instance.IsColumnExposed(Constants.CatalogSearch.CatalogImage, "ImageIsDolAdvice") && _SelectedAdviceIds.Count > 0)
                        oSIImageRequest.SetAttrValue(Constants.Image.IsDolAdvice, "1");
                    else
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref xmlNodeAttac, Constants.Image.IsDolAdvice);

                    if (_SIManager.IsColumnExposed(Constants.CatalogSearch.CatalogImage, "ImageDolAdviceNotes") && _SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(_RecordTagNote))
                        oSIImageRequest.SetAttrValue(Constants.Image.ImageDolAdviceNotes, _RecordTagNote);
                    else
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref xmlNodeAttac, Constants.Image.ImageDolAdviceNotes);

                    // SetValues writes each attribute into the template by name, after the
                    // removals above.
                    SetValues(xmlNodeAttac, oSIImageRequest);
                    
                    // The office id and image size nodes are dropped when the server lacks those
                    // columns.
                    if (!_SIManager.HasOfficeIDCol)
                    {
                        if (xmlNodeAttac != null)
                        {
                            XmlNode node = xmlNodeAttac.SelectSingleNode(Constants.Image.OfficeID);
                            if (node != null)
                                xmlNodeAttac.RemoveChild(node);
                        }
                    }

                    if (!_SIManager.HasImageSizeCol)
                    {
                        if (xmlNodeAttac != null)
                        {
                            XmlNode node = xmlNodeAttac.SelectSingleNode(Constants.Image.ImageSize);
                            if (node != null)
                                xmlNodeAttac.RemoveChild(node);
                        }
                    }

                    //Set ParentLinkTable and ParentLinkId for Image
                    //Image is getting attached on Document level if these two nodes are not set
                    if (nModule == (int)Util.UMemberType.PCM_POLICY && _SIManager.HasParentLinkTable)
                    {
                        // Example: LINKED_WITH 'A.B.C;D' gives ParentLinkID 'A.B.C' and
                        // ParentLinkOffID 'B'. A first part with no '.' throws, and the catch
                        // empties this contact's images.
                        string[] linkValues = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] idParts = linkValues[0].Split(new char[] { '.' });
                        string parentLinkId = idParts[1];
                        XmlElement parentLinkTableNode = xmlNodeAttac.OwnerDocument.CreateElement(Constants.Image.ParentLinkTable);
                        parentLinkTableNode.InnerText = Convert.ToString((int)Util.UMemberType.HO_POLICY);
                        xmlNodeAttac.AppendChild(parentLinkTableNode);

                        XmlElement parentLinkIdNode = xmlNodeAttac.OwnerDocument.CreateElement(Constants.Image.ParentLinkID);
                        parentLinkIdNode.InnerText = linkValues[0];
                        xmlNodeAttac.AppendChild(parentLinkIdNode);

                        XmlElement parentLinkOffIDNode = xmlNodeAttac.OwnerDocument.CreateElement(Constants.Image.ParentLinkOffID);
                        parentLinkOffIDNode.InnerText = parentLinkId;
                        xmlNodeAttac.AppendChild(parentLinkOffIDNode);
                    }
                    strNodeVal += xmlNodeAttac.OuterXml;
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
                strNodeVal = string.Empty;
            }
            return strNodeVal;
        }

        string CreateActivityImageNodes(string ContactID, string ActRefid)
        {
            string strNodeVal = string.Empty;

            try
            {
                System.Collections.IEnumerator enumerator = m_Attachments.Keys.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    string attKey = (string)enumerator.Current;
                    string filname = (string)m_Attachments[attKey];
                    string sizeToUpload = (string)m_AttachmentsSize[attKey];

                    XmlNode xmlNodeAttac = null;
                    xmlNodeAttac = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ActivityImageInsert);

                    SmartObject oSIImageRequest = new SmartObject();
                    oSIImageRequest.SetAttrValue(Constants.Image.OfficeID, _SIManager.SelectedOfficeID);
                    oSIImageRequest.SetAttrValue(Constants.Image.Link, ActRefid);
                    oSIImageRequest.SetAttrValue(Constants.Image.Keyword, string.Format("{0}.{1}", ActRefid, Constants.Image.Keyword));
                    oSIImageRequest.SetAttrValue(Constants.Image.Description, filname);
                    oSIImageRequest.SetAttrValue(Constants.Image.MimeType, string.Format("{0}.{1}", attKey, Constants.EzMailAttacXmlNodes.ContentType));
                    oSIImageRequest.SetAttrValue(Constants.Image.ContactID, ContactID);
                    oSIImageRequest.SetAttrValue(Constants.Image.Private, string.Format("{0}.{1}", ActRefid, Constants.Image.Private));
                    // This literal is the same one CreateActivityMailNode uses as LinkedTableID
                    // and CreateActivitySmartPadNode uses as ParentLinkTable.
                    oSIImageRequest.SetAttrValue(Constants.Image.LinkTable, Convert.ToString(11));
                    oSIImageRequest.SetAttrValue(Constants.Image.ImageData, string.Format("{0}.{1}", attKey, Constants.EzMailAttacXmlNodes.Attachment));
                    oSIImageRequest.SetAttrValue(Constants.Image.ImageSize, sizeToUpload);
                    SetValues(xmlNodeAttac, oSIImageRequest);

                    if (!_SIManager.HasOfficeIDCol)
                    {
                        if (xmlNodeAttac != null)
                        {
                            XmlNode node = xmlNodeAttac.SelectSingleNode(Constants.Image.OfficeID);
                            if (node != null)
                                xmlNodeAttac.RemoveChild(node);
                        }
                    }

                    if (!_SIManager.HasImageSizeCol)
                    {
                        if (xmlNodeAttac != null)
                        {
                            XmlNode node = xmlNodeAttac.SelectSingleNode(Constants.Image.ImageSize);
                            if (node != null)
                                xmlNodeAttac.RemoveChild(node);
                        }
                    }

                    strNodeVal += xmlNodeAttac.OuterXml;
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
                strNodeVal = string.Empty;
            }
            return strNodeVal;
        }

        /// <summary>
        /// Returns the text after the last delimiter: 'A.B.C' with '.' gives 'C'. With no
        /// delimiter, LastIndexOf gives -1 and the whole text is returned. Empty input gives empty,
        /// and null is caught and also gives empty.
        /// </summary>
        private string GetLastText(string Text, string delimeter)
        {
            string lastText = string.Empty;
            try
            {
                if (Text.Length == 0)
                    return string.Empty;

                int index = Text.LastIndexOf(delimeter);
                lastText = Text.Substring(index + 1);
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return lastText;
        }

        /// <summary>
        /// Appends to the EzMail node an attachments node with one attachment node per attachment
        /// whose status is '1', and refills m_Attachments and m_AttachmentsSize. Returns
        /// RESULT_NONE when no attachment qualifies, RESULT_ERROR when any file is unreadable or
        /// empty or on an exception, and RESULT_SUCCESS otherwise.
        /// </summary>
        public Constants.eAttachmentResult GetAttachmentXml(XmlNode oXmlEzMailNode, SmartObject oSOAttachments)
        {
            Constants.eAttachmentResult attachResult = Constants.eAttachmentResult.RESULT_NONE;
            try
            {
                int nAttachments = (oSOAttachments == null ? 0 : oSOAttachments.ObjectCount);

                if (nAttachments == 0)
                    return attachResult;

                SmartObject oAttachments = new SmartObject();

                oAttachments.IsArray = true;

                string strAttachmentDirPath = string.Empty;

                for (int i = 0; i < nAttachments; i++)
                {
                    SmartObject oAttachment = oSOAttachments.GetObjectAt(i);

                    string uploadAttachment = oAttachment.GetAttrValue(MailProp.AttachementStatus);
                    bool bAttachmentStatus = false;

                    // Only the exact status '1' set by VerifyAttachemetsSize leads to an upload.
                    if (uploadAttachment.CompareTo("1") == 0)
                        bAttachmentStatus = true;

                    if (bAttachmentStatus)
                    {
                        // One unreadable or empty file fails the whole mail: GetEzMailRequest then
                        // yields null, GetPostingXML returns null and nothing is posted.
                        if (!GetAttachmentContent(ref oAttachment))
                            return Constants.eAttachmentResult.RESULT_ERROR;
                        oAttachments.AppendSmartObject(oAttachment);
                    }
                    strAttachmentDirPath = oAttachment.GetAttrValue(MailProp.AttachementDirPath);
                }

                if (oAttachments.ObjectCount == 0) //No Attachments!!!
                    return attachResult;

                // From here on the parameter refers to the filtered list, so ref ids number only
                // the attachments being uploaded.
                oSOAttachments = oAttachments;

                nAttachments = oAttachments.ObjectCount;

                XmlNode xmlNodeAttac = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.EZAttachment);
                XmlNode xmlNodeAttachments = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.EZAttachments);

                // No counter goes in here: ids are the token plus the position in the filtered
                // list, for example 'Ref_Attach_T0' and 'Ref_Attach_T1'.
                string strAttachRefId = string.Format("Ref_Attach_{0}", _RefIdToken);

                if (!_SIManager.HasEzMailAttachSizeCol)
                {
                    if (xmlNodeAttac != null)
                    {
                        XmlNode node = xmlNodeAttac.SelectSingleNode(Constants.EzMailAttacXmlNodes.EZMailAttachSize);
                        if (node != null)
                            xmlNodeAttac.RemoveChild(node);
                    }
                }
                // The tables are cleared only on this path, after the checks above have found at
                // least one attachment to send.
                m_Attachments.Clear();
                m_AttachmentsSize.Clear();

                for (int j = 0; j < nAttachments; j++)
                {
                    string Refid = string.Format("{0}{1}", strAttachRefId, j);
                    SmartObject oSmartObject = oSOAttachments.GetObjectAt(j);

                    oSmartObject.SetAttrValue(Constants.EzMailAttacXmlNodes.RefId, Refid);

                    string tempAttachment = oSmartObject.GetAttrValue(Constants.EzMailAttacXmlNodes.Attachment);
                    oSmartObject.SetAttrValue(Constants.EzMailAttacXmlNodes.Attachment, tempAttachment);

                    string attKey = "@" + Refid;
                    string fileName = attKey + ".Name";
                    m_Attachments.Add(attKey, fileName);

                    XmlNode nodeAttachment;
                    if (_SIManager.HasEzMailAttachSizeCol)
                    {
                        // The size is the length of the Attachment attribute's text, counted in
                        // characters.
                        string attachmentSize = Convert.ToString(tempAttachment.Length);
                        oSmartObject.SetAttrValue(Constants.EzMailAttacXmlNodes.EZMailAttachSize, attachmentSize);
                        m_AttachmentsSize.Add(attKey, attachmentSize);
                    }
                    // Each attachment fills a fresh clone of the template, so values do not carry
                    // over from one attachment to the next.
                    nodeAttachment = xmlNodeAttac.Clone();
                    SetValues(nodeAttachment, oSmartObject);
                    xmlNodeAttachments.InnerXml += nodeAttachment.OuterXml;
                }
                oXmlEzMailNode.InnerXml += xmlNodeAttachments.OuterXml;
                attachResult = Constants.eAttachmentResult.RESULT_SUCCESS;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
                attachResult = Constants.eAttachmentResult.RESULT_ERROR;
            }
            return attachResult;
        }

        /// <summary>
        /// Copies every attribute of the object into the node, passing the attribute name as the
        /// path to SetNodeValue, so names must match the template's paths for a value to land. A
        /// null node or object does nothing. An error stops the copy part way and leaves the
        /// earlier values written.
        /// </summary>
        public void SetValues(System.Xml.XmlNode oXMLNode, SmartObject oSmartObject)
        {
            try
            {
                if (oXMLNode == null || oSmartObject == null)
                    return;

                int nCount = oSmartObject.AttrCount;

                for (int n = 0; n < nCount; n++)
                {
                    string sName = oSmartObject.GetAttrName(n);
                    string sValue = oSmartObject.GetAttrValue(n);

                    _SIManager.SetNodeValue(oXMLNode, sName, sValue);
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Fills an EZMail template from the mail object and returns it. The mail object is changed
        /// in place: ref id, office, user, folder and attachment count are added, and Body is
        /// replaced by its Base64 form. Subject is decoded, stripped of the context code and
        /// re-encoded, and a saved mail file is zipped into Mail. After this call, every later
        /// reader of Body sees Base64 text. Returns null when the attachments fail.
        /// </summary>
        XmlNode GetEzMailRequest(SmartObject oSmartObject, string RefId)
        {
            XmlNode xmlNode = null;

            try
            {
                string strFolderID = _SIManager.GetFolderID();
                SmartObject oSOAttachments = oSmartObject.GetObjectByName(Constants.EzMailXmlNodes.Attachments);

                int nAttachments = oSOAttachments == null ? 0 : oSOAttachments.ObjectCount;
                // With attachment posting off, NumAttach is sent as '0' even when the mail has
                // attachments.
                if (!m_PostAttachements)
                    nAttachments = 0;

                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.RefId, RefId);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.OfficeID, _SIManager.SelectedOfficeID);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.AppUserID, _SIManager.SelectedUserID);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.FolderID, strFolderID);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.NumAttach, nAttachments.ToString());
                
                // FromSelected '0' is removed from the object before SetValues copies the
                // attributes into the template.
                if (oSmartObject.GetAttrValue(MailProp.FromSelected) == "0")
                {
                    oSmartObject.RemoveAttr(MailProp.FromSelected);
                }

                string strBody = oSmartObject.GetAttrValue(Constants.EzMailXmlNodes.Body);
                strBody = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(strBody);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.Body, strBody);

                if (_SIManager.HasEzMailSizeCol)
                {
                    // The size is the length of the Base64 body in characters.
                    string strSize = Convert.ToString(strBody.Length);
                    oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.EZMailSize, strSize);
                }
                string strSubject = oSmartObject.GetAttrValue(Constants.EzMailXmlNodes.Subject);
                strSubject = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(strSubject);
                strSubject = Util.SmartUtil.RemoveContextCode(strSubject);
                strSubject = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(strSubject);
                oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.Subject, strSubject);

                string strMailFilePath = oSmartObject.GetAttrValue(Constants.Attributes.TAG_MSG_PATH);

                // Zipping deletes the mail file at this path (see MakeZip). The type is '0' for an
                // .eml file, compared ignoring case, and '1' for anything else.
                if (!string.IsNullOrEmpty(strMailFilePath))
                {
                    string strZipBase64String = MakeZip(strMailFilePath);
                    if (!string.IsNullOrEmpty(strZipBase64String))
                    {
                        oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.Mail, strZipBase64String);

                        FileInfo FI = new FileInfo(strMailFilePath);
                        if (FI.Extension.Equals(".eml", System.StringComparison.OrdinalIgnoreCase))
                            oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.MailType, "0");
                        else
                            oSmartObject.SetAttrValue(Constants.EzMailXmlNodes.MailType, "1");
                    }
                }

                xmlNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.EZMail);

                if (!_SIManager.HasEzMailSizeCol)
                {
                    if (xmlNode != null)
                    {
                        XmlNode node = xmlNode.SelectSingleNode(Constants.EzMailXmlNodes.EZMailSize);
                        if (node != null)
                            xmlNode.RemoveChild(node);
                    }
                }

                SetValues(xmlNode, oSmartObject);

                if (oSOAttachments != null && m_PostAttachements)
                {
                    Constants.eAttachmentResult attachResult = GetAttachmentXml(xmlNode, oSOAttachments);
                    // RESULT_NONE overwrites NumAttach with '0', because no attachment node was
                    // added.
                    if (attachResult == Constants.eAttachmentResult.RESULT_NONE)
                    {
                        _SIManager.SetNodeValue(xmlNode, Constants.EzMailXmlNodes.NumAttach, "0");
                    }
                    else if (attachResult == Constants.eAttachmentResult.RESULT_ERROR)
                    {
                        // An attachment error shows a message and makes the method return null,
                        // which GetPostingXML passes on as a null request.
                        EzMessageBox.ShowMessage(ResourceHelper.MSG_MAILPOSTING_FAILED, string.Empty, ConfigManager.Instance.AppName);
                        xmlNode = null;
                    }
                }

                // remove Mail and MailType node if blank.
                XmlNode nodeMail = xmlNode.SelectSingleNode(Constants.EzMailXmlNodes.Mail);
                XmlNode nodeMailType = xmlNode.SelectSingleNode(Constants.EzMailXmlNodes.MailType);

                // An empty Mail value removes both Mail and MailType, so a mail without a saved
                // file sends neither.
                if (string.IsNullOrEmpty(nodeMail.InnerText))
                {
                    xmlNode.RemoveChild(nodeMail);
                    xmlNode.RemoveChild(nodeMailType);
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return xmlNode;
        }

        /// <summary>
        /// Zips the file to a path made by replacing its last four characters with '.zip', so
        /// 'msg.eml' becomes 'msg.zip', and returns the zip's bytes as Base64. After reading, both
        /// the zip and the source file are deleted. If the helper returns an empty zip path, both
        /// files are left alone and an empty string is returned; errors are logged with an empty
        /// result.
        /// </summary>
        private string MakeZip(string FilePath)
        {
            string strFileContent = string.Empty;
            ZipHelper zh = new ZipHelper();
            try
            {
                string zipFilePath = string.Empty;
                string beforeZipFilePath = FilePath.Substring(0, FilePath.Length - 4) + ".zip";
                zh.ZipFileName = beforeZipFilePath;
                zh.AddFile(FilePath);
                zipFilePath = zh.MakeZip();

                if (!string.IsNullOrEmpty(zipFilePath))
                {
                    FileStream fileStream = File.Open(zipFilePath, FileMode.Open, FileAccess.Read);

                    if (fileStream != null)
                    {
                        Byte[] bytBase64 = new Byte[fileStream.Length];

                        fileStream.Read(bytBase64, 0, bytBase64.Length);
                        fileStream.Close();

                        if (bytBase64.Length != 0)
                        {
                            strFileContent = Convert.ToBase64String(bytBase64, 0, bytBase64.Length);
                        }
                    }

                    if (File.Exists(zipFilePath))
                    {
                        File.Delete(zipFilePath);
                    }

                    if (File.Exists(FilePath))
                    {
                        File.Delete(FilePath);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return strFileContent;
        }

        /// <summary>
        /// Returns a smart pad node for the contact plus one for each of its keyrel ids
        /// (';'-separated in KEYREL_RECORDS) that has not had one yet and is not itself a selected
        /// contact. Errors are logged and the nodes built so far are returned.
        /// </summary>
        string CreateSmartPadNodes(SmartObject oMailContent, SmartObject oMainContact,
            bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                sRetValue = CreateSmartPadNode(oMailContent, oMainContact.Id, bHasAttachment, RefId);

                string keyrels = oMainContact.GetAttrValue(Constants.Attributes.KEYREL_RECORDS);

                string[] keyrelArray = keyrels.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string keyrel in keyrelArray)
                {
                    // IsKeyreAlreadyPosted runs first and records the id, even when
                    // IsContactPresent then skips it. Example: contacts A and B both list keyrel
                    // K; A's turn posts K and records it, and B's turn skips it.
                    if (IsKeyreAlreadyPosted(keyrel) || IsContactPresent(keyrel))
                    {
                        continue;
                    }
                    string sValue = CreateSmartPadNode(oMailContent, keyrel, bHasAttachment, RefId);
                    sRetValue += sValue;
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds a ContactSmartPad node for one contact that points at the mail through RefId.
        /// LinkID is RefId itself; Note and Date are RefId plus '.Body' and '.DateSent'. The office
        /// id comes from the contact id through GetSubStrByIndex with '.' and index 1. The advice
        /// nodes are set or removed depending on the exposed column and the dialog choices.
        /// </summary>
        string CreateSmartPadNode(SmartObject oMailContent, string ContactId,
            bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = null;
                string strLinkId = string.Empty;
                string strBodyId = string.Empty;
                string strDateSentId = string.Empty;
                string sOfficeId = Util.SmartUtil.GetSubStrByIndex(ContactId, ".", 1);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ContactSmartPad);

                strLinkId = RefId;
                strBodyId = string.Format("{0}.Body", RefId);
                strDateSentId = string.Format("{0}.DateSent", RefId);

                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.ContactID, ContactId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.OfficeID, sOfficeId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.SPPost, Convert.ToString(1));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.Private, Convert.ToString(this.m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.Date, strDateSentId);

                if (_SIManager.IsColumnExposed(Constants.CatalogSearch.CatalogSmartpad, "SmartPadIsDolAdvice"))
                    _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.IsDolAdvice, _SelectedAdviceIds.Count > 0 ? "1" : "0");
                else
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeSmartPad, Constants.ContactSmartPad.IsDolAdvice);

                if (_SIManager.IsColumnExposed(Constants.CatalogSearch.CatalogSmartpad, "SmartPadIsDolAdvice") && _SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(_RecordTagNote))
                    _SIManager.SetNodeValue(nodeSmartPad, Constants.ContactSmartPad.SmartPadDolAdviceNotes, _RecordTagNote);
                else
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeSmartPad, Constants.ContactSmartPad.SmartPadDolAdviceNotes);

                sRetValue += nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }


        /// <summary>
        /// Returns an insert holding the policy-linked copy of the mail and the images so far,
        /// followed by a PCM smart pad placed after that insert, not inside it. The copy gets its
        /// own ref id and link fields with the policy key. Example: LINKED_WITH 'A.B.C;D' gives
        /// linkage id 'A.B.C' and key 'C'. Fewer than three '.' parts throws, and the catch returns
        /// an empty string.
        /// </summary>
        string CreatePCMNode(SmartObject oContact,
            XmlNode nodePCMMail, bool bHasAttachment, string PCMEzMailRefId, string ImageNodeVal)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);

                if (string.IsNullOrEmpty(linkedWith))
                    return sRetValue;

                string LinkageId = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                string[] idParts = LinkageId.Split(new char[] { '.' });
                string sPolicyId = idParts[2];

                _SIManager.SetNodeValue(nodePCMMail, Constants.EzMailXmlNodes.RefId, PCMEzMailRefId);
                _SIManager.SetNodeValue(nodePCMMail, Constants.EzMailXmlNodes.LinkedTableID, Convert.ToString((int)Util.UMemberType.HO_POLICY));
                _SIManager.SetNodeValue(nodePCMMail, Constants.EzMailXmlNodes.LinkedTableOfficeId, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodePCMMail, Constants.EzMailXmlNodes.LinkedTablePKey, sPolicyId);

                XmlNode nodeInsert = xmlDoc.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);
                nodeInsert.InnerXml += nodePCMMail.OuterXml;
                nodeInsert.InnerXml += ImageNodeVal;

                string sSmartPadNodeVal = CreatePCMSmartPadNode(oContact.Id, LinkageId,
                            bHasAttachment, "@" + PCMEzMailRefId);

                sRetValue += nodeInsert.OuterXml;
                sRetValue += sSmartPadNodeVal;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds a PCMSmartPad node tied to the policy linkage id, pointing at the mail copy
        /// through RefId in the same way as the contact smart pads. ParentLinkID is the full
        /// linkage id, while ParentLinkTable is a fixed literal. With PostMailToPolicy set, the
        /// ContactID node is removed.
        /// </summary>
        string CreatePCMSmartPadNode(string ContactId, string PolicyId,
            bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.PCMSmartPad);
                string strLinkId = RefId;
                string strBodyId = string.Format("{0}.Body", RefId);
                string strDateSentId = string.Format("{0}.DateSent", RefId);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.PolicyId, PolicyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.ContactID, ContactId);

                if (SmartPost.PostMailToPolicy)
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeSmartPad, Constants.PCMSmartPad.ContactID);

                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.OfficeID, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.LinkTable, Convert.ToString((int)Util.UMemberType.PCMSMARTPAD));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.ParentLinkTable, Convert.ToString(27));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.ParentLinkID, PolicyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.Date, strDateSentId);

                if (_SIManager.IsColumnExposed(Constants.CatalogSearch.CatalogSmartpad, "SmartPadIsDolAdvice"))
                    _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.IsDolAdvice, _SelectedAdviceIds.Count > 0 ? "1" : "0");
                else
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeSmartPad, Constants.PCMSmartPad.IsDolAdvice);

                if (_SIManager.IsColumnExposed(Constants.CatalogSearch.CatalogSmartpad, "SmartPadIsDolAdvice") && _SelectedAdviceIds.Count > 0 && !string.IsNullOrEmpty(_RecordTagNote))
                    _SIManager.SetNodeValue(nodeSmartPad, Constants.PCMSmartPad.SmartPadDolAdviceNotes, _RecordTagNote);
                else
                    Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveNode(ref nodeSmartPad, Constants.PCMSmartPad.SmartPadDolAdviceNotes);


                sRetValue = nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Collects the From, To, CC and BCC addresses that GetOptedOption enables, drops empty
        /// pieces, and asks the server for contacts with those addresses. Returns null when no
        /// address is enabled or on error. The request status is left on the SIManager for the
        /// caller to check.
        /// </summary>
        SmartObjectArray GetSIRequestContacts(SmartObject oSOMailInfo)
        {
            SmartObjectArray oSignalInfoContact = null;
            try
            {
                string strMessageId = oSOMailInfo.GetAttrValue(MailProp.MailUniqueId);
                bool bSendFrom, bSendTo, bSendCC, bSendBCC;
                bSendFrom = bSendTo = bSendCC = bSendBCC = false;
                Util.SmartUtil.GetOptedOption(oSOMailInfo, ref bSendFrom, ref bSendTo, ref bSendCC, ref bSendBCC);

                string strFromEmail = string.Empty,
                    strToEmail = string.Empty,
                    strCCEmail = string.Empty,
                    strBCCEmail = string.Empty;

                if (bSendFrom)
                    strFromEmail = oSOMailInfo.GetAttrValue(MailProp.From);

                if (bSendTo)
                    strToEmail = oSOMailInfo.GetAttrValue(MailProp.To);

                if (bSendCC)
                    strCCEmail = oSOMailInfo.GetAttrValue(MailProp.CC);

                if (bSendBCC)
                    strBCCEmail = oSOMailInfo.GetAttrValue(MailProp.BCC);

                // Example: From 'a', To empty, CC 'b,c' and BCC empty join as 'a,,b,c,'. Splitting
                // without empty pieces, rejoining and trimming gives 'a,b,c'.
                string strEmailIds = string.Format("{0},{1},{2},{3}", strFromEmail, strToEmail, strCCEmail, strBCCEmail);
                string[] Ids = strEmailIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                strEmailIds = string.Empty;
                for (int i = 0; i < Ids.Length; i++)
                   strEmailIds += Ids[i] + ",";

                strEmailIds = strEmailIds.Trim(new char[] { ',' });
                if (!string.IsNullOrEmpty(strEmailIds))
                {
                    XmlNode nodeSIRequest = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ContactsFromEMailId);
                    _SIManager.SetNodeValue(nodeSIRequest, Constants.ContactsFromEMailId.propUniqueID, strMessageId);
                    _SIManager.SetNodeValue(nodeSIRequest, Constants.ContactsFromEMailId.UniqueID, strMessageId);
                    _SIManager.SetNodeValue(nodeSIRequest, Constants.ContactsFromEMailId.EmailAddresses, strEmailIds);

                    string strSIResponse = _SIManager.SendRequestXML(nodeSIRequest.OuterXml);
                    oSignalInfoContact = _SIManager.ParseResponse2(strSIResponse,
                        ConfigManager.Instance.GetResponseTemplate("CONTACTSFROM_EMAILID"));
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oSignalInfoContact;
        }

        /// <summary>
        /// Finds earlier postings of the mail and returns one entry per contact smart pad linked to
        /// them. Each entry has the contact id, the date as month/day/year without leading zeros,
        /// the creating user's full name, and the contact's name, address and employer. The result
        /// is never null; it is empty when nothing was posted before.
        /// </summary>
        SmartObjectArray GetAlreadyPostedContacts(SmartObject oMailContent)
        {
            SmartObjectArray oSearchContactArray = new SmartObjectArray();

            try
            {
                ConfigManager oConfigMgr = ConfigManager.Instance;
                SmartObjectArray oEmailArray = GetExistingMailFromSO(oMailContent);
                if (SmartObjectArray.IsNullOrEmpty(oEmailArray))
                    return oSearchContactArray;

                string xmlRequestStr = string.Empty;
                string responseString = string.Empty;
                for (int i = 0; i < oEmailArray.Count; i++)
                {
                    m_EzMailId = oEmailArray.GetAt(i).Id;
                    xmlRequestStr = GetSmartpadSearchRequest(oMailContent, oEmailArray.GetAt(i).Id);
                    responseString = _SIManager.SendRequestXML(xmlRequestStr);
                    SmartObjectArray oSmartPadsArray = _SIManager.ParseResponse2(responseString,
                        oConfigMgr.GetResponseTemplate("SMARTPAD_SEARCH"));

                    if (SmartObjectArray.IsNullOrEmpty(oSmartPadsArray))
                        continue;

                    xmlRequestStr = GetWebaddressSearchRequest(oSmartPadsArray);
                    responseString = _SIManager.SendRequestXML(xmlRequestStr);
                    SmartObjectArray oWebAddressArray = _SIManager.ParseResponse2(responseString,
                        oConfigMgr.GetResponseTemplate("WEBADDRESS_SEARCH"));

                    // When a mail has smart pads but no address details come back, the method
                    // returns at once with the entries gathered from earlier mails.
                    if (SmartObjectArray.IsNullOrEmpty(oWebAddressArray))
                        return oSearchContactArray;

                    string[] oUserIdArray = new string[oSmartPadsArray.Count];

                    for (int i1 = 0; i1 < oSmartPadsArray.Count; i1++)
                    {
                        oUserIdArray[i1] =
                            oSmartPadsArray.GetAt(i1).GetAttrValue(Constants.Attributes.CREATEDBYID);
                    }

                    xmlRequestStr = GetUserDetail(oUserIdArray);
                    responseString = _SIManager.SendRequestXML(xmlRequestStr);
                    SmartObjectArray oUsersArray = _SIManager.ParseResponse2(responseString,
                        oConfigMgr.GetResponseTemplate("USER_SEARCH"));

                    for (int k = 0; k < oSmartPadsArray.Count; k++)
                    {
                        SmartObject oNewContact = new SmartObject();
                        SmartObject oSOObject = null;

                        oSOObject = oSmartPadsArray.GetAt(k);

                        string strContactId =
                            oSOObject.GetAttrValue(Constants.Attributes.CONTACTID);
                        string strCreatedById =
                            oSOObject.GetAttrValue(Constants.Attributes.CREATEDBYID);
                        string strDateInLine =
                            oSOObject.GetAttrValue(Constants.Attributes.DATE);

                        oNewContact.Id = strContactId;

                        // DateTime.Parse uses the current culture. A value it cannot read throws,
                        // and the catch returns the entries collected so far.
                        DateTime result = DateTime.Parse(strDateInLine);
                        strDateInLine = string.Format("{0}/{1}/{2}", result.Month, result.Day, result.Year);
                        oNewContact.SetAttrValue(Constants.Attributes.DATE, strDateInLine);

                        // User and address details are matched by id, so a smart pad whose creator
                        // or contact is missing from the answers keeps only its id and date.
                        oSOObject = oUsersArray.GetById(strCreatedById);
                        if (!SmartObject.IsNull(oSOObject))
                            oNewContact.SetAttrValue(Constants.Attributes._USERNAME,
                                oSOObject.GetAttrValue(Constants.Attributes.FULLNAME));

                        oSOObject = oWebAddressArray.GetByAttrValue(Constants.Attributes.CONTACTID,
                            strContactId);

                        if (!SmartObject.IsNull(oSOObject))
                        {
                            oNewContact.SetAttrValue(Constants.Attributes._CONTACTNAME,
                                oSOObject.GetAttrValue(Constants.Attributes.FULLNAME));
                            oNewContact.SetAttrValue(Constants.Attributes.ADDRESS,
                                oSOObject.GetAttrValue(Constants.Attributes.ADDRESS));
                            oNewContact.SetAttrValue(Constants.Attributes.EMPLOYER,
                                oSOObject.GetAttrValue(Constants.Attributes.EMPLOYER));
                        }
                        oSearchContactArray.Add(oNewContact);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oSearchContactArray;
        }

        /// <summary>
        /// Builds an EzMail search by From and DateSent when bForNewSchema is false, or by
        /// MessageID when the server has the new schema. Returns an empty string, so that no search
        /// is sent, when the needed values are missing or the schema is absent.
        /// </summary>
        string GetEzMailSearchRequest(SmartObject oSOMailInfo, bool bForNewSchema)
        {
            string RetValue = string.Empty;

            try
            {
                XmlNode nodeSIRequest = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.EZMailSearch);
                string strCondExpr = string.Empty;

                if (!bForNewSchema)
                {
                    string strFrom = oSOMailInfo.GetAttrValue(MailProp.From);
                    string strDateSent = oSOMailInfo.GetAttrValue(MailProp.DateSent);

                    if (string.IsNullOrEmpty(strFrom) || string.IsNullOrEmpty(strDateSent))
                        return RetValue;

                    strCondExpr = _SIManager.GetSIExpr("From", strFrom, "eq");
                    strCondExpr += _SIManager.GetSIAnd();
                    strCondExpr += _SIManager.GetSIExpr("DateSent", strDateSent, "eq");
                }
                else
                {
                    if (_SIManager.HasNewSchema)
                    {
                        string strMsgId = oSOMailInfo.GetAttrValue(Constants.EzMailXmlNodes.MessageID);

                        if (string.IsNullOrEmpty(strMsgId))
                            return RetValue;

                        strCondExpr += _SIManager.GetSIExpr("MessageID", strMsgId, "eq");
                    }
                    else
                        return RetValue;
                }
                XmlNode nodeConditions = nodeSIRequest.SelectSingleNode(Constants.EZMailSearch.SearchCondition);
                nodeConditions.InnerXml = strCondExpr;

                RetValue = nodeSIRequest.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return RetValue;
        }

        /// <summary>
        /// Searches for smart pads whose LinkID equals the mail id and whose type is either mail
        /// type. The two types sit in their own condition element, so the OR is grouped inside the
        /// AND.
        /// </summary>
        string GetSmartpadSearchRequest(SmartObject oMailContent, string ezmailid)
        {
            string RetValue = string.Empty;

            try
            {
                XmlNode nodeSIRequest = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.SmartpadSearch);

                SmartObject oSOAttachments = oMailContent.GetObjectByName(Constants.EzMailXmlNodes.Attachments);

                int nAttachments = oSOAttachments == null ? 0 : oSOAttachments.ObjectCount;

                string strMailType = nAttachments > 0 ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                string strCondExpr = _SIManager.GetSIExpr("LinkID",
                    ezmailid, "eq");
                strCondExpr += _SIManager.GetSIAnd();
                strCondExpr += "<condition>";
                strCondExpr += _SIManager.GetSIExpr("SmartPadType",
                    Constants.MailType.HasAttachment, "eq");
                strCondExpr += _SIManager.GetSIOr();
                strCondExpr += _SIManager.GetSIExpr("SmartPadType",
                    Constants.MailType.NoAttachment, "eq");
                strCondExpr += "</condition>";

                XmlNode nodeConditions = nodeSIRequest.SelectSingleNode(Constants.EZMailSearch.SearchCondition);
                nodeConditions.InnerXml = strCondExpr;

                RetValue = nodeSIRequest.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return RetValue;
        }

        /// <summary>
        /// Puts one web address search per smart pad contact into a single transaction, so all
        /// lookups go in one request; a contact listed on several smart pads is searched more than
        /// once.
        /// </summary>
        string GetWebaddressSearchRequest(SmartObjectArray oSmartPads)
        {
            string RetValue = string.Empty;

            try
            {
                XmlNode nodeTransaction = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.Transaction);
                string strTransInnerXML = string.Empty;

                for (int i = 0; i < oSmartPads.Count; i++)
                {
                    XmlNode nodeSIRequest = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.WebaddressSearch);
                    string sContactId = oSmartPads.GetAt(i).GetAttrValue(Constants.Attributes.CONTACTID);
                    _SIManager.SetNodeValue(nodeSIRequest, Constants.WebaddressSearch.ContactId, sContactId);

                    strTransInnerXML += nodeSIRequest.OuterXml;
                }

                nodeTransaction.SelectSingleNode("transaction").InnerXml = strTransInnerXML;

                RetValue = nodeTransaction.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return RetValue;
        }

        /// <summary>
        /// One user search per creator id inside one transaction; repeated ids are searched again.
        /// </summary>
        string GetUserDetail(string[] userids)
        {
            string RetValue = string.Empty;

            try
            {
                XmlNode nodeTransaction = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.Transaction);
                string strTransInnerXML = string.Empty;

                foreach (string userid in userids)
                {
                    XmlNode nodeSIRequest = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.UserSearch);
                    _SIManager.SetNodeValue(nodeSIRequest, Constants.UserSearch.UserId, userid);
                    strTransInnerXML += nodeSIRequest.OuterXml;
                }
                nodeTransaction.SelectSingleNode("transaction").InnerXml = strTransInnerXML;

                RetValue = nodeTransaction.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return RetValue;
        }

        /// <summary>
        /// Adds the trimmed ids of the array to m_SelectedContacts, skipping empty ids and keeping
        /// duplicates.
        /// </summary>
        void SetAllSelectedContact(SmartObjectArray contactsarray)
        {
            try
            {
                for (int i = 0; i < contactsarray.Count; i++)
                {
                    string contactid = contactsarray.GetAt(i).Id;

                    if (String.IsNullOrEmpty(contactid))
                    {
                        continue;
                    }
                    m_SelectedContacts.Add(contactid.Trim());
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Case-sensitive match of the trimmed id against the selected ids.
        /// </summary>
        bool IsContactPresent(string contactid)
        {
            return m_SelectedContacts.Contains(contactid.Trim());
        }

        /// <summary>
        /// Check and record in one step: returns false the first time an id is seen and adds it,
        /// then true afterwards. Example: 'K' and then ' K ' both trim to 'K', so the second call
        /// returns true.
        /// </summary>
        bool IsKeyreAlreadyPosted(string keyrelid)
        {
            bool retstatus = m_PostedKeyrels.Contains(keyrelid.Trim());
            if (!retstatus)
            {
                m_PostedKeyrels.Add(keyrelid.Trim());
            }
            return retstatus;
        }

        string CreateActivityNode(SmartObject oMailContent)
        {
            string sRetValue = string.Empty;

            try
            {
                XmlNode nodeActivity = null;
                string strStartDate = string.Empty;
                string strEndDate = string.Empty;
                string strTime = string.Empty;
                string strEndTime = string.Empty;

                if (m_ActivityInfo.IsUntimedActivity)
                {
                    strEndDate = m_ActivityInfo.EndTime.ToString("yyyy-MM-dd 12:00:00");
                    strStartDate = m_ActivityInfo.StartTime.ToString("yyyy-MM-dd 12:00:00");
                }
                else
                {
                    TimeZone localZone = TimeZone.CurrentTimeZone;
                    strEndDate = localZone.ToUniversalTime(m_ActivityInfo.EndTime)
                                        .ToString("yyyy-MM-dd HH:mm:ss");
                    strStartDate = localZone.ToUniversalTime(m_ActivityInfo.StartTime)
                                        .ToString("yyyy-MM-dd HH:mm:ss");
                }

                string subj = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(oMailContent.GetAttrValue(Constants.EzMailXmlNodes.Subject));
                subj = Util.SmartUtil.RemoveContextCode(subj);

                string remindAt = m_ActivityInfo.Reminder;

                nodeActivity = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ActivityInsert);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ActivityType, m_ActivityInfo.ActivityType);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ActivitySubType, m_ActivityInfo.ActivitySubType);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ContactID, m_ActivityInfo.PrimaryContactID);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ContactName, m_ActivityInfo.FullName);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Date, strStartDate);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.EndDate, strEndDate);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Keyword, m_Keyword);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Priority, m_ActivityInfo.Priority);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                // Reason receives Body as it stands. Once GetEzMailRequest has run, as it has when
                // called from GetPostingXML, that is the Base64 form.
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Reason, oMailContent.GetAttrValue(Constants.EzMailXmlNodes.Body));
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ShowTimeAs, m_ActivityInfo.Status);
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Subject, Convert.ToString(subj));
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Synchronized, Convert.ToString(1));
                // Time carries the same date-time text as Date.
                _SIManager.SetNodeValue(nodeActivity, Constants.Activity.Time, strStartDate);

                if (m_ActivityInfo.IsUntimedActivity)
                {
                    _SIManager.SetNodeValue(nodeActivity, Constants.Activity.ToDo, Convert.ToString(1));
                }
                else
                {
                    _SIManager.SetNodeValue(nodeActivity, Constants.Activity.RemindAt, remindAt);
                }

                if (string.IsNullOrEmpty(m_ActivityInfo.PrimaryContactID))
                {
                    XmlNode node = nodeActivity.SelectSingleNode(Constants.XMLTags.Activity);
                    XmlNode node1 = node.SelectSingleNode(Constants.Attributes.CONTACTID);
                    node.RemoveChild(node1);
                }

                if (m_Attachments.Count > 0)
                {
                    // Example: token T and counter 0 give 'Ref_ACT_T1', and the images refer to
                    // '@Ref_ACT_T1'. This step is skipped when m_Attachments is empty.
                    string activityRefId = string.Format("Ref_ACT_{0}{1}", _RefIdToken, ++_ActivityRefIdCount);
                    nodeActivity.SelectSingleNode(Constants.XMLTags.Activity).Attributes[Constants.XMLTags.RefId].Value = activityRefId;
                    string nodeVal = CreateActivityImageNodes(m_ActivityInfo.PrimaryContactID, string.Format("@{0}", activityRefId));
                    nodeActivity.InnerXml += nodeVal;
                }
                sRetValue = nodeActivity.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds a request with one ActivityContactInsert per selected contact other than the
        /// primary contact, each with PrimaryContact '0' and ActivityID set to the given text.
        /// PostMailToSO passes a placeholder here, which PostMailThread later replaces.
        /// </summary>
        XmlNode CreateActivityContactNode(SmartObjectArray oSelectedContacts, string ActivityID)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode nodeRequest = xmlDocument.CreateElement(Constants.XMLTags.request);

            try
            {
                XmlNode nodeVersion = xmlDocument.CreateNode(XmlNodeType.Attribute, Constants.XMLTags.version, string.Empty);
                nodeVersion.Value = Constants.XMLTags.XmlVersion;
                nodeRequest.Attributes.SetNamedItem(nodeVersion);

                string sVal = string.Empty;
                int nCount = oSelectedContacts.Count;
                for (int i = 0; i < nCount; i++)
                {
                    XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, Constants.XMLTags.Method, string.Empty);
                    SmartObject soContact = oSelectedContacts.GetAt(i);
                    if (soContact == null)
                        continue;

                    if (soContact.Id.Equals(m_ActivityInfo.PrimaryContactID)) //skipping primary
                        continue;

                    node = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ActivityContactInsert);
                    _SIManager.SetNodeValue(node, Constants.ActivityContact.ActivityID, ActivityID);
                    _SIManager.SetNodeValue(node, Constants.ActivityContact.ContactID, soContact.Id);
                    _SIManager.SetNodeValue(node, Constants.ActivityContact.PrimaryContact, "0");
                    sVal += node.OuterXml;
                }
                nodeRequest.InnerXml += sVal;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return nodeRequest;
        }

        /// <summary>
        /// Returns one insert containing the activity-linked copy of the mail, the images so far
        /// and an activity smart pad. The activity key is the text after the last '.' of the first
        /// ';' part of LINKED_WITH; for 'A.B.C;D' that is 'C'.
        /// </summary>
        string CreateActivityMailNode(SmartObject oContact,
            XmlNode nodeActivityMail, bool bHasAttachment, string ActivityEzMailRefId, string ImageNodeVal)
        {
            string sRetValue = string.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);

                if (string.IsNullOrEmpty(linkedWith))
                    return sRetValue;

                string LinkageId = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                string sActivityId = GetLastText(LinkageId, ".");

                _SIManager.SetNodeValue(nodeActivityMail, Constants.EzMailXmlNodes.RefId, ActivityEzMailRefId);
                _SIManager.SetNodeValue(nodeActivityMail, Constants.EzMailXmlNodes.LinkedTableID, Convert.ToString(11));
                _SIManager.SetNodeValue(nodeActivityMail, Constants.EzMailXmlNodes.LinkedTableOfficeId, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeActivityMail, Constants.EzMailXmlNodes.LinkedTablePKey, sActivityId);

                XmlNode nodeInsert = xmlDoc.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);
                nodeInsert.InnerXml += nodeActivityMail.OuterXml;
                nodeInsert.InnerXml += ImageNodeVal;

                string sSmartPadNodeVal = CreateActivitySmartPadNode(oContact.Id, LinkageId,
                            bHasAttachment, "@" + ActivityEzMailRefId);

                nodeInsert.InnerXml += sSmartPadNodeVal;
                sRetValue += nodeInsert.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds an ActivitySmartPad node tied to the activity linkage id and pointing at the mail
        /// copy through RefId; this builder sets no advice nodes.
        /// </summary>
        string CreateActivitySmartPadNode(string ContactId, string ActivityId, bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ActivitySmartPad);
                string strLinkId = RefId;
                string strBodyId = string.Format("{0}.Body", RefId);
                string strDateSentId = string.Format("{0}.DateSent", RefId);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ContactID, ContactId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.OfficeID, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.LinkTable, Convert.ToString((int)Util.UMemberType.ACTSMARTPAD));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ParentLinkTable, Convert.ToString(11));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ParentLinkID, ActivityId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Date, strDateSentId);

                sRetValue = nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Copies the cleaned subject and the received date into each attachment and sets its
        /// upload status. The status is '1' when the upload limit is zero or less, or when the file
        /// fits within it, and '0' when the file is larger. It is then forced to '0' whenever the
        /// size is at or below the ignore size. Returns the same attachment objects in a new array.
        /// </summary>
        public SmartObjectArray VerifyAttachemetsSize(SmartObject oMailContent)
        {
            SmartObjectArray oAttachments1 = new SmartObjectArray();

            try
            {
                string strMailSubject = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(oMailContent.GetAttrValue(MailProp.Subject));
                strMailSubject = Util.SmartUtil.RemoveContextCode(strMailSubject);

                string strDateRecived = oMailContent.GetAttrValue(MailProp.DateReceived);

                SmartObject oSOAttachments = oMailContent.GetObjectByName(Constants.EzMailXmlNodes.Attachments);

                int nAttachments = oSOAttachments == null ? 0 : oSOAttachments.ObjectCount;

                long lnMeteorSize = _SIManager.UploadFileSize;

                long lnIgnoreSize = _SIManager.AttachmentIgnoreSize;

                if (nAttachments > 0)
                {
                    //boundry was calculate in MB so convert it into byte(lnMeteorSize)
                    //_SIManager.UploadFileSize is passed by Si Response.
                    //If UploadFileSize is null or empty meteroSize will be 0,then
                    //Allow all attachments.
                    lnMeteorSize = lnMeteorSize * 1024 * 1024;
                    //lnIgnoreSize is in KB,convert it into byte
                    lnIgnoreSize *= 1024;

                    for (int i = 0; i < nAttachments; i++)
                    {
                        SmartObject oAttachment = oSOAttachments.GetObjectAt(i);

                        oAttachment.SetAttrValue(MailProp.Subject, strMailSubject);
                        oAttachment.SetAttrValue(MailProp.DateReceived, strDateRecived);

                        // Example: a limit of 10 becomes 10,485,760 bytes and an ignore size of 5
                        // becomes 5,120 bytes. A 3,000-byte file is first marked '1' and then '0'
                        // by the ignore rule; a 20,000,000-byte file gets '0'. A size that
                        // Convert.ToInt64 cannot read throws, and the catch returns the
                        // attachments handled so far.
                        string uploadSize = oAttachment.GetAttrValue(Constants.EzMailAttacXmlNodes.AttachementSize);

                        //fileSize and uploadSize both are in byte
                        long fileSize = Convert.ToInt64(uploadSize);

                        //lnMeteorSize <=0 for unlimited upload for meteor
                        if (lnMeteorSize <= 0)
                        {
                            oAttachment.SetAttrValue(MailProp.AttachementStatus, "1");
                        }
                        else
                            if (fileSize > lnMeteorSize)
                            {
                                oAttachment.SetAttrValue(MailProp.AttachementStatus, "0");
                            }
                            else
                            {
                                oAttachment.SetAttrValue(MailProp.AttachementStatus, "1");
                            }
                        // The ignore rule runs last and overrides the limit result; with an ignore
                        // size of 0, a zero-byte file is still skipped.
                        if (fileSize <= lnIgnoreSize)
                            oAttachment.SetAttrValue(MailProp.AttachementStatus, "0");
                        oAttachments1.Add(oAttachment);
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oAttachments1;
        }

        /// <summary>
        /// Same shape as CreateActivityMailNode but for change management links. Its fixed
        /// LinkedTableID literal is also used as ParentLinkTable by CreateChangeMgmtSmartPadNode.
        /// </summary>
        string CreateChangeMgmtNode(SmartObject oContact,
            XmlNode nodeChangeMgmtMail, bool bHasAttachment, string ChangeMgmtEzMailRefId, string ImageNodeVal)
        {
            string sRetValue = string.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);

                if (string.IsNullOrEmpty(linkedWith))
                    return sRetValue;

                string LinkageId = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                string sChangeMgmtId = GetLastText(LinkageId, ".");

                _SIManager.SetNodeValue(nodeChangeMgmtMail, Constants.EzMailXmlNodes.RefId, ChangeMgmtEzMailRefId);
                _SIManager.SetNodeValue(nodeChangeMgmtMail, Constants.EzMailXmlNodes.LinkedTableID, Convert.ToString(30210));
                _SIManager.SetNodeValue(nodeChangeMgmtMail, Constants.EzMailXmlNodes.LinkedTableOfficeId, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeChangeMgmtMail, Constants.EzMailXmlNodes.LinkedTablePKey, sChangeMgmtId);

                XmlNode nodeInsert = xmlDoc.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);
                nodeInsert.InnerXml += nodeChangeMgmtMail.OuterXml;
                nodeInsert.InnerXml += ImageNodeVal;

                string sSmartPadNodeVal = CreateChangeMgmtSmartPadNode(oContact.Id, LinkageId,
                            bHasAttachment, "@" + ChangeMgmtEzMailRefId);

                nodeInsert.InnerXml += sSmartPadNodeVal;
                sRetValue += nodeInsert.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds a ChangeMgmtSmartPad node tied to the linkage id and pointing at the mail copy
        /// through RefId.
        /// </summary>
        string CreateChangeMgmtSmartPadNode(string ContactId, string ChangeMgmtId, bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ChangeMgmtSmartPad);
                string strLinkId = RefId;
                string strBodyId = string.Format("{0}.Body", RefId);
                string strDateSentId = string.Format("{0}.DateSent", RefId);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ContactID, ContactId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.OfficeID, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.LinkTable, Convert.ToString((int)Util.UMemberType.HO_CHANGEMGMTSMARTPAD));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ParentLinkTable, Convert.ToString(30210));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ParentLinkID, ChangeMgmtId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Date, strDateSentId);

                sRetValue = nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Same shape as CreateChangeMgmtNode but for service request links. Its own fixed
        /// LinkedTableID literal is also used as the smart pad's ParentLinkTable.
        /// </summary>
        string CreateServiceReqNode(SmartObject oContact,
            XmlNode nodeServiceReqMail, bool bHasAttachment, string ServiceReqEzMailRefId, string ImageNodeVal)
        {
            string sRetValue = string.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);

                if (string.IsNullOrEmpty(linkedWith))
                    return sRetValue;

                string LinkageId = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                string sServiceReqId = GetLastText(LinkageId, ".");

                _SIManager.SetNodeValue(nodeServiceReqMail, Constants.EzMailXmlNodes.RefId, ServiceReqEzMailRefId);
                _SIManager.SetNodeValue(nodeServiceReqMail, Constants.EzMailXmlNodes.LinkedTableID, Convert.ToString(2425));
                _SIManager.SetNodeValue(nodeServiceReqMail, Constants.EzMailXmlNodes.LinkedTableOfficeId, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeServiceReqMail, Constants.EzMailXmlNodes.LinkedTablePKey, sServiceReqId);

                XmlNode nodeInsert = xmlDoc.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);
                nodeInsert.InnerXml += nodeServiceReqMail.OuterXml;
                nodeInsert.InnerXml += ImageNodeVal;

                string sSmartPadNodeVal = CreateServiceReqSmartPadNode(oContact.Id, LinkageId,
                            bHasAttachment, "@" + ServiceReqEzMailRefId);

                nodeInsert.InnerXml += sSmartPadNodeVal;
                sRetValue += nodeInsert.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds a ServiceReqSmartPad node tied to the linkage id and pointing at the mail copy
        /// through RefId.
        /// </summary>
        string CreateServiceReqSmartPadNode(string ContactId, string ServiceReqId, bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ServiceReqSmartPad);
                string strLinkId = RefId;
                string strBodyId = string.Format("{0}.Body", RefId);
                string strDateSentId = string.Format("{0}.DateSent", RefId);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ContactID, ContactId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.OfficeID, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.LinkTable, Convert.ToString((int)Util.UMemberType.HO_CHANGEMGMTSMARTPAD));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ParentLinkTable, Convert.ToString(2425));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.ParentLinkID, ServiceReqId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ChangeMgmtSmartPad.Date, strDateSentId);

                sRetValue = nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Tags one contact in the address list with the context link before the dialog shows it.
        /// The first linked record's ContactID is tried first, ignoring case; if it is empty or
        /// matches nobody, its PrimaryAdvisorID is tried. Only the first match is tagged, and
        /// nothing happens when there is no linked record.
        /// </summary>
        void DisplayLinkWithRecord(SmartObjectArray oLinkedContacts, SmartObjectArray oContactArray, int nModule, string contextid)
        {
            try
            {
                SmartObject oLinkedContact = null;
                string sPCMContactId = string.Empty;
                string sPrimaryAdvisorID = string.Empty;
                bool bFound = false;

                if (!SmartObjectArray.IsNullOrEmpty(oLinkedContacts))
                {
                    oLinkedContact = oLinkedContacts.GetAt(0);
                    if (oLinkedContact != null)
                    {
                        sPCMContactId = oLinkedContact.GetAttrValue("ContactID");
                        sPrimaryAdvisorID = oLinkedContact.GetAttrValue("PrimaryAdvisorID");
                    }
                }
                if (!string.IsNullOrEmpty(sPCMContactId))
                {
                    for (int i = 0; i < oContactArray.Count; i++)
                    {
                        SmartObject oContact = oContactArray.GetAt(i);
                        if (oContact != null)
                        {
                            if (sPCMContactId.Equals(oContact.Id, System.StringComparison.OrdinalIgnoreCase))
                            {
                                Module m = new Module();
                                String displaytext = m.GetLinkedWithDisplayText(nModule, oLinkedContact);
                                oContact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                                oContact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                                bFound = true;
                                break;
                            }
                        }
                    }
                }
                if (!bFound)
                {
                    if (!string.IsNullOrEmpty(sPrimaryAdvisorID))
                    {
                        for (int i = 0; i < oContactArray.Count; i++)
                        {
                            SmartObject oContact = oContactArray.GetAt(i);
                            if (oContact != null)
                            {
                                if (sPrimaryAdvisorID.Equals(oContact.Id, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    Module m = new Module();
                                    String displaytext = m.GetLinkedWithDisplayText(nModule, oLinkedContact);
                                    oContact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                                    oContact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                                    bFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Makes sure the context link reaches the posted contacts. It returns at once if a
        /// selected contact already carries this context in LINKED_WITH. Otherwise it tags the
        /// contact matching ContactID, then PrimaryAdvisorID. If neither matches, it appends a new
        /// contact whose id is the ContactID, which may be empty when the linked record has none.
        /// </summary>
        void SetLinkWithRecord(SmartObjectArray oLinkedContacts, ref SmartObjectArray oSelectedContacts, int nModule, string contextid)
        {
            try
            {
                if (oSelectedContacts == null)
                    return;

                for (int i = 0; i < oSelectedContacts.Count; i++)
                {
                    SmartObject oSelectedContact = oSelectedContacts.GetAt(i);
                    if (oSelectedContact != null)
                    {
                        string strSelectedContactLinkId = oSelectedContact.GetAttrValue(Constants.Attributes.LINKED_WITH);
                        if (!string.IsNullOrEmpty(strSelectedContactLinkId))
                        {
                            if (strSelectedContactLinkId.Equals(contextid, System.StringComparison.OrdinalIgnoreCase))
                                return;
                        }
                    }
                }

                SmartObject oLinkedContact = null;
                string sPCMContactId = string.Empty;
                string sPrimaryAdvisorID = string.Empty;
                bool bFound = false;

                if (!SmartObjectArray.IsNullOrEmpty(oLinkedContacts))
                {
                    oLinkedContact = oLinkedContacts.GetAt(0);
                    if (oLinkedContact != null)
                    {
                        sPCMContactId = oLinkedContact.GetAttrValue("ContactID");
                        sPrimaryAdvisorID = oLinkedContact.GetAttrValue("PrimaryAdvisorID");
                    }
                }
                if (!string.IsNullOrEmpty(sPCMContactId))
                {
                    for (int i = 0; i < oSelectedContacts.Count; i++)
                    {
                        SmartObject oSelectedContact = oSelectedContacts.GetAt(i);
                        if (oSelectedContact != null)
                        {
                            if (sPCMContactId.Equals(oSelectedContact.Id, System.StringComparison.OrdinalIgnoreCase))
                            {
                                Module m = new Module();
                                String displaytext = m.GetLinkedWithDisplayText(nModule, oLinkedContact);
                                oSelectedContact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                                oSelectedContact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                                bFound = true;
                                break;
                            }
                        }
                    }
                }
                if (!bFound)
                {
                    if (!string.IsNullOrEmpty(sPrimaryAdvisorID))
                    {
                        for (int i = 0; i < oSelectedContacts.Count; i++)
                        {
                            SmartObject oSelectedContact = oSelectedContacts.GetAt(i);
                            if (oSelectedContact != null)
                            {
                                if (sPrimaryAdvisorID.Equals(oSelectedContact.Id, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    Module m = new Module();
                                    String displaytext = m.GetLinkedWithDisplayText(nModule, oLinkedContact);
                                    oSelectedContact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                                    oSelectedContact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                                    bFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!bFound)
                {
                    SmartObject envoyContact = new SmartObject();
                    envoyContact.Id = sPCMContactId;
                    Module m = new Module();
                    String displaytext = m.GetLinkedWithDisplayText(nModule, oLinkedContact);
                    envoyContact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                    envoyContact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                    oSelectedContacts.Add(envoyContact);
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Posts several mails through one shared contact dialog and one request. The first pass
        /// marks mails that were already posted and, if there are any, lets the user pick which
        /// mails to keep. The second pass runs SetAdditionalInfoInMail on each mail to check it and
        /// add its contacts and attachments to the dialog. After the dialog, each mail's posting
        /// XML goes into one transaction element, which is sent on the worker thread.
        /// </summary>
        public Constants.ePostingResult PostMultipleMailToSO(SmartObjectArray oSmartObjectArray)
        {
            try
            {
                Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_INITIALIZING);
                FormContacts formContacts = new FormContacts(m_UIOption);
                SmartObjectArray oSelectedContacts = new SmartObjectArray();
                Util.Flags oFlags = new Util.Flags();
                m_EnableFollowUpActivity = false;
                oFlags.EnableActivityChBox = m_EnableFollowUpActivity;
                int nSaveStatus = 0, nAttachmentSize = 0;
                Constants.ePostingResult result = Constants.ePostingResult.RESULT_CANCEL;

                bool bAtleastOneMailAlreadyPosted = false;

                for (int i = 0; i < oSmartObjectArray.Count; i++)
                {
                    SmartObject oSmartObject = oSmartObjectArray.GetAt(i);

                    if (oSmartObject == null)
                        continue;

                    // The received date and the decoded subject are stored under display
                    // attributes for the batch dialog. A date Convert.ToDateTime cannot read
                    // throws, and the method returns RESULT_ERROR.
                    DateTime dt = Convert.ToDateTime(oSmartObject.GetAttrValue(MailProp.DateReceived));
                    dt = dt.ToLocalTime();

                    oSmartObject.SetAttrValue(Constants.Attributes._DateReceived, dt.ToString("yyyy-MM-dd"));
                    oSmartObject.SetAttrValue(Constants.Attributes._SUBJECT, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(oSmartObject.GetAttrValue(Constants.Attributes.SUBJECT)));
                    SmartObjectArray oAlreadyPostedArray = GetAlreadyPostedContacts(oSmartObject);

                    if (!SmartObjectArray.IsNullOrEmpty(oAlreadyPostedArray))
                    {
                        // Only the first earlier posting's user name is shown as _PostedBy.
                        SmartObject oSOObject = oAlreadyPostedArray.GetAt(0);
                        if (oSOObject == null)
                            continue;
                        oSmartObject.SetAttrValue(Constants.Attributes._PostedBy, oSOObject.GetAttrValue(Constants.Attributes._USERNAME));
                        bAtleastOneMailAlreadyPosted = true;
                    }
                }

                if (bAtleastOneMailAlreadyPosted)
                {
                    Util.ProgressBar.End();
                    FormBatchMailPosting fMailPosting = new FormBatchMailPosting(oSmartObjectArray);
                    Util.SmartUtil.SetFocus(fMailPosting.Handle);
                    // OK replaces the list with the mails the user kept; any other answer returns
                    // the initial RESULT_CANCEL.
                    if (fMailPosting.ShowDialog() == DialogResult.OK)
                        oSmartObjectArray = fMailPosting.SelectedContacts;
                    else
                        return result;
                }

                for (int i = 0; i < oSmartObjectArray.Count; i++)
                {
                    SmartObject oMailContent = oSmartObjectArray.GetAt(i);
                    // The follow-up activity box is enabled only when the batch holds exactly one
                    // mail.
                    if (oSmartObjectArray.Count == 1)
                        oFlags.EnableActivityChBox = true;

                    result = SetAdditionalInfoInMail(oMailContent, formContacts, oFlags, ref nSaveStatus, ref nAttachmentSize);
                    if (result == Constants.ePostingResult.RESULT_ERROR)
                        return Constants.ePostingResult.RESULT_ERROR;
                    // A cancelled mail is removed and the index is stepped back, so the next mail,
                    // now at position i, is not skipped.
                    if (result == Constants.ePostingResult.RESULT_CANCEL)
                    {
                        oSmartObjectArray.RemoveAt(i);
                        i--;
                    }
                }

                if (oSmartObjectArray.Count == 0)
                    return Constants.ePostingResult.RESULT_CANCEL;

                //Add Current Context Selected Records.
                SmartObjectArray oLinkedContacts = null;
                oLinkedContacts = GetCurrentContext();

                if (oSmartObjectArray.Count > 0)
                {
                    SmartObjectArray oTotalRecord = formContacts.TotalRecord;
                    formContacts.AddRecords(AddContactRecord(oTotalRecord, oLinkedContacts));
                }

                Util.ProgressBar.End();

                if (formContacts.ShowDialog() == DialogResult.Cancel)
                    return Constants.ePostingResult.RESULT_CANCEL;

                // Batch posts are never private. The keyword, activity info, advice choices and
                // flags from the single dialog apply to every mail.
                m_Keyword = Util.SmartUtil.ReplaceSpeclCharsByEntityReference(formContacts.Keyword);
                m_MarkPrivate = false;
                m_ActivityInfo = formContacts.GetActivityInfo;
                m_PostAttachements = oFlags.PostAttachements;
                _SelectedAdviceIds = formContacts.SelectedAdviceIds;
                _RecordTagNote = formContacts.RecordTagNotes;
                m_ShareDoc = oFlags.ShareDoc;
                oSelectedContacts = formContacts.SelectedContacts;

                if (SmartObjectArray.IsNullOrEmpty(oSelectedContacts))
                    return Constants.ePostingResult.RESULT_NOCONTACT_SELECTED;

                SetAllSelectedContact(oSelectedContacts);

                XmlDocument xmlDocument = new XmlDocument();
                XmlNode nodeRequest = xmlDocument.CreateElement(Constants.XMLTags.request);

                XmlNode nodeVersion = xmlDocument.CreateNode(XmlNodeType.Attribute, Constants.XMLTags.version, string.Empty);
                nodeVersion.Value = Constants.XMLTags.XmlVersion;
                nodeRequest.Attributes.SetNamedItem(nodeVersion);

                // All mails share one transaction element inside one request, and each mail's
                // inserts are appended to it in order.
                XmlNode nodeTrasaction = xmlDocument.CreateNode(XmlNodeType.Element, "transaction", "");
                nodeRequest.AppendChild(nodeTrasaction);

                string strFolderID = _SIManager.GetFolderID();
                if (string.IsNullOrEmpty(strFolderID))
                {
                    Util.SmartUtil.LogMessage("Fail to get 'EzMail' folder for posting.");
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_FOLDERNOTFOUND, string.Empty, ConfigManager.Instance.AppName);
                    return Constants.ePostingResult.RESULT_CANCEL;
                }

                XmlNode oXmlNodePostingXML = null;
                int Total_Mails = oSmartObjectArray.Count;
                for (int i = 0; i < Total_Mails; i++)
                {
                    SmartObject oMailContent = oSmartObjectArray.GetAt(i);
                    // The ref-id counters keep running across mails, so every EzMail node in the
                    // shared request gets a distinct ref id.
                    oXmlNodePostingXML = GetPostingXML(oSelectedContacts, oMailContent);
                    if (oXmlNodePostingXML != null)
                        nodeTrasaction.InnerXml += oXmlNodePostingXML.InnerXml;
                }

                if (!string.IsNullOrEmpty(nodeTrasaction.InnerXml))
                {
                    if (ConfigManager.Instance.IsUIMode)
                        Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_POSTING_MAIL);

                    m_PostingThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(PostMailThread));
                    m_PostingThread.Start(nodeRequest.OuterXml);
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
                return Constants.ePostingResult.RESULT_ERROR;
            }
            // RESULT_SUCCESS is also returned when the transaction ended up empty.
            return Constants.ePostingResult.RESULT_SUCCESS;
        }
        /// <summary>
        /// Stops _SmartPostThread and, when SHOWCONFIRMMSG is set, reports that several mails were
        /// posted; exceptions are logged.
        /// </summary>
        void _SmartPostThread_OnMailPostingCompleteEvent()
        {
            try
            {
                _SmartPostThread.Stop();
                if ((m_UIOption & (int)Constants.eMailPostingUIOption.SHOWCONFIRMMSG) == (int)Constants.eMailPostingUIOption.SHOWCONFIRMMSG)
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_MULITPLE_POST_SUCCESSFULL, string.Empty, ConfigManager.Instance.AppName);
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }
        /// <summary>
        /// Prepares one batch mail: checks MailUniqueId, finds its address contacts, and tags a
        /// policy questionnaire link. It then sets the upload statuses and adds the mail, its
        /// attachments and its new contacts to the shared dialog. Failures show a message and
        /// return RESULT_ERROR, which makes PostMultipleMailToSO stop.
        /// </summary>
        private Constants.ePostingResult SetAdditionalInfoInMail(SmartObject oMailContent, FormContacts oFormContacts, Util.Flags oFlags, ref int nAllreadyPosted, ref int nAttachmentSize)
        {
            try
            {
                ConfigManager.Instance.MailPosting = true;

                ConfigManager.Instance.AppName = oMailContent.GetAttrValue(MailProp.AppName);

                if (!HasMandatoryAttrs(oMailContent))
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_UNEXPECTED, string.Empty, ConfigManager.Instance.AppName);
                    return Constants.ePostingResult.RESULT_ERROR;
                }

                SmartObjectArray oContactArray = GetSIRequestContacts(oMailContent);
                if (!_SIManager.IsResponseStatusOK)
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(_SIManager.GetLastErrorMessage(), string.Empty, ConfigManager.Instance.AppName);
                    return Constants.ePostingResult.RESULT_ERROR;
                }

                bool bPolicyContact = false;
                SmartObjectArray oLinkedContacts = null;
                int nModule = 0;
                string contextid = oMailContent.GetAttrValue(Constants.Attributes.CONTEXTID);

                if (!string.IsNullOrEmpty(contextid))
                {
                    nModule = (int)Util.SmartUtil.GetCurrentContextModule(ref contextid);
                    if (nModule != 0) //if module= 0; when context  id has wrong string format like policy..application
                    {
                        // Only the policy questionnaire module triggers the linked contact search
                        // here, and the contacts are tagged only when that search found some.
                        switch ((Util.UMemberType)nModule)
                        {
                            case Util.UMemberType.PCM_POLICYUWQUESTIONNAIRE:
                                XmlNode oRequestNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.PCMContactSearch);
                                _SIManager.SetNodeValue(oRequestNode, "search/object/Policy/@id", contextid);
                                string strResponse = _SIManager.SendRequestXML(oRequestNode.OuterXml);
                                oLinkedContacts = _SIManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("PCM_CONTACT_SEARCH"));
                                if (!SmartObjectArray.IsNullOrEmpty(oLinkedContacts))
                                    bPolicyContact = true;
                                break;
                        }

                        if (bPolicyContact)
                            DisplayLinkWithRecord(oLinkedContacts, oContactArray, nModule, contextid);
                    }
                }

                SmartObjectArray oAttachments = VerifyAttachemetsSize(oMailContent);
                SmartObjectArray oWholeContactArray = oFormContacts.TotalRecord;

                // The batch always shows its contact dialog, so it is filled whatever the posting option.
                oFormContacts.AddSOMailInfo(oMailContent);
                oFormContacts.AddAttachments(oAttachments);
                // AddContactRecord drops contacts already in the dialog, matched by address and
                // full name, so each person is listed once across the batch.
                oFormContacts.AddRecords(AddContactRecord(oWholeContactArray, oContactArray));
                oFlags.HideContactUI = false;
                oFlags.EnableCheckBox = m_EnableCheckBox;
                // Reposts are not offered per mail in the batch, so EnablePreviouslyPostedTo is
                // always false.
                m_PreviouslyPostedTo = false;
                oFlags.EnablePreviouslyPostedTo = m_PreviouslyPostedTo;
                oFormContacts.SetFlags = oFlags;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
                return Constants.ePostingResult.RESULT_ERROR;
            }
            return Constants.ePostingResult.RESULT_SUCCESS;
        }

        /// <summary>
        /// Removes from oContactArray every contact whose address and full name, both compared
        /// ignoring case, equal those of a contact in oTotalContactArray, after calling
        /// rowContact.GetFields with the matching entry. Returns the same array, now shorter.
        /// Example: total {S, Ann} with incoming {S, Ann} and {T, Bob} returns just {T, Bob}.
        /// Contacts without an address are kept untouched.
        /// </summary>
        SmartObjectArray AddContactRecord(SmartObjectArray oTotalContactArray, SmartObjectArray oContactArray)
        {
            try
            {
                for (int i = 0; i < oContactArray.Count; i++)
                {
                    SmartObject rowContact = oContactArray.GetAt(i);
                    if (rowContact == null)
                        continue;

                    string rowAddressData = rowContact.GetAttrValue(Constants.XMLTags.Address);

                    if (string.IsNullOrEmpty(rowAddressData))
                        continue;

                    int totalCount = oTotalContactArray.Count;
                    string attrAddressData = string.Empty;
                    for (int j = 0; j < totalCount; j++)
                    {
                        SmartObject attrContact = oTotalContactArray.GetAt(j);

                        attrAddressData = attrContact.GetAttrValue(Constants.XMLTags.Address);
                        if (rowAddressData.Equals(attrAddressData, System.StringComparison.OrdinalIgnoreCase))
                        {
                            string attrfullname = attrContact.GetAttrValue(Constants.XMLTags.FullName);
                            string rowfullname = rowContact.GetAttrValue(Constants.XMLTags.FullName);

                            if (attrfullname.Equals(rowfullname, System.StringComparison.OrdinalIgnoreCase))
                            {
                                rowContact.GetFields(attrContact);
                                // The index is stepped back after RemoveAt, so the contact that
                                // moves into position i is checked next.
                                oContactArray.RemoveAt(i);
                                i--;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oContactArray;
        }

        /// <summary>
        /// Reads the current context id, a comma-separated list, and returns records for it.
        /// Example: 'P,Q,R' with Q not empty is searched as a whole; 'P,,R' becomes 'P,R';
        /// 'P,Q,R,S' is searched as 'P,Q', 'P,R' and 'P,S'. Fewer than two non-empty parts give an
        /// empty result.
        /// </summary>
        SmartObjectArray GetCurrentContext()
        {
            SmartObjectArray oRecords = new SmartObjectArray();
            try
            {
                string strContextID = _SIManager.GetSOCurContextId();
                if (string.IsNullOrEmpty(strContextID))
                {
                    Util.SmartUtil.LogMessage("\tSmartOffice Context ID : " + strContextID, true);
                    return oRecords;
                }

                bool bPolica = false;
                string[] ContextIds;
                ContextIds = strContextID.Split(new char[] { ',' }, StringSplitOptions.None);
                // The first split keeps empty parts, so the middle position can be tested for
                // emptiness.
                if (ContextIds.Length == 3)
                {
                    if (!string.IsNullOrEmpty(ContextIds[1])) //policyID exists so dont search for context.policyId
                        bPolica = true;
                }

                ContextIds = strContextID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (ContextIds.Length < 2)
                    return oRecords;
                if (bPolica)
                {
                    oRecords.Add(GetAllSOSelectedRecord(strContextID));
                }
                else
                {
                    // Only the pairwise path copies SOOfficeId into SOLinkOfficeId before
                    // searching.
                    _SIManager.SOLinkOfficeId = _SIManager.SOOfficeId;

                    for (int counter = 1; counter < ContextIds.Length; counter++)
                    {

                        strContextID = ContextIds[0] + "," + ContextIds[counter];
                        oRecords.Add(GetAllSOSelectedRecord(strContextID));
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oRecords;
        }

        /// <summary>
        /// Runs the search for one context id by module: contact, opportunity, or policy, whose
        /// results pass through FilterPolicyPCMRecords. Any other module, an empty id or an error
        /// gives null.
        /// </summary>
        SmartObjectArray SearchSOCurrContextByID(string contextid, int nModule)
        {
            SmartObjectArray oRecords = null;
            try
            {
                if (!string.IsNullOrEmpty(contextid))
                {
                    XmlNode oRequestNode;
                    string strResponse;
                    switch (nModule)
                    {
                        case (int)Util.UMemberType.CONTACT:
                            oRequestNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.SearchContacts);
                            _SIManager.SetNodeValue(oRequestNode, Constants.SearchContacts.ContactId, contextid);
                            strResponse = _SIManager.SendRequestXML(oRequestNode.OuterXml);
                            oRecords = _SIManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("SEARCHCONTACTS"));
                            break;
                        case (int)Util.UMemberType.OPPORTUNITY:
                            oRequestNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.OpportunitySearchById);
                            _SIManager.SetNodeValue(oRequestNode, Constants.OpportunitySearch.ExprOppurtunityId, contextid);
                            strResponse = _SIManager.SendRequestXML(oRequestNode.OuterXml);
                            oRecords = _SIManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("OPPORTUNITY_SEARCH_BY_ID"));
                            break;
                        case (int)Util.UMemberType.PCM_POLICY:
                        case (int)Util.UMemberType.PCM_POLICYUWQUESTIONNAIRE:

                            oRequestNode = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.PolicySearchById);
                            _SIManager.SetNodeValue(oRequestNode, "search/object/Policy/@id", contextid);
                            strResponse = _SIManager.SendRequestXML(oRequestNode.OuterXml);
                            SmartObjectArray oPolicyRecords = _SIManager.ParseResponse2(strResponse, ConfigManager.Instance.GetResponseTemplate("POLICY_SEARCH_USING_PNO"));
                            if (!SmartObjectArray.IsNullOrEmpty(oPolicyRecords))
                                oRecords = Util.SmartUtil.FilterPolicyPCMRecords(oPolicyRecords);
                            break;
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oRecords;
        }

        /// <summary>
        /// Same shape as the other linked blocks but for opportunity links. Its fixed LinkedTableID
        /// literal is reused as the smart pad's ParentLinkTable.
        /// </summary>
        string CreateOpportunityNode(SmartObject oContact,
            XmlNode nodeOpportunityMail, bool bHasAttachment, string OpportunityEzMailRefId, string ImageNodeVal)
        {
            string sRetValue = string.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                string linkedWith = oContact.GetAttrValue(Constants.Attributes.LINKED_WITH);

                if (string.IsNullOrEmpty(linkedWith))
                    return sRetValue;

                string LinkageId = linkedWith.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                string sOpportunityId = GetLastText(LinkageId, ".");

                _SIManager.SetNodeValue(nodeOpportunityMail, Constants.EzMailXmlNodes.RefId, OpportunityEzMailRefId);
                _SIManager.SetNodeValue(nodeOpportunityMail, Constants.EzMailXmlNodes.LinkedTableID, Convert.ToString(303));
                _SIManager.SetNodeValue(nodeOpportunityMail, Constants.EzMailXmlNodes.LinkedTableOfficeId, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeOpportunityMail, Constants.EzMailXmlNodes.LinkedTablePKey, sOpportunityId);

                XmlNode nodeInsert = xmlDoc.CreateNode(XmlNodeType.Element, Constants.XMLTags.insert, string.Empty);
                nodeInsert.InnerXml += nodeOpportunityMail.OuterXml;
                nodeInsert.InnerXml += ImageNodeVal;

                string sSmartPadNodeVal = CreateOpportunitySmartPadNode(oContact.Id, LinkageId,
                            bHasAttachment, "@" + OpportunityEzMailRefId);

                nodeInsert.InnerXml += sSmartPadNodeVal;
                sRetValue += nodeInsert.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Builds the opportunity smart pad from the ActivitySmartPad template, with the
        /// opportunity linkage id as ParentLinkID.
        /// </summary>
        string CreateOpportunitySmartPadNode(string ContactId, string OpportunityIdTxt, bool bHasAttachment, string RefId)
        {
            string sRetValue = string.Empty;
            try
            {
                XmlNode nodeSmartPad = _SIManager.LoadXMLTemplate(Constants.SIRequestXMLIds.ActivitySmartPad);
                string strLinkId = RefId;
                string strBodyId = string.Format("{0}.Body", RefId);
                string strDateSentId = string.Format("{0}.DateSent", RefId);
                string strMailType = bHasAttachment ? Constants.MailType.HasAttachment : Constants.MailType.NoAttachment;

                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ContactID, ContactId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.OfficeID, _SIManager.SelectedOfficeID);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Note, strBodyId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Keywords, Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.String2Base64(m_Keyword));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.SmartPadType, strMailType);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.LinkID, strLinkId);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.LinkTable, Convert.ToString((int)Util.UMemberType.ACTSMARTPAD));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ParentLinkTable, Convert.ToString(303));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.ParentLinkID, OpportunityIdTxt);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Private, Convert.ToString(m_MarkPrivate ? 1 : 0));
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.CreatedByID, _SIManager.SOUserIdStr);
                _SIManager.SetNodeValue(nodeSmartPad, Constants.ActivitySmartPad.Date, strDateSentId);

                sRetValue = nodeSmartPad.OuterXml;
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return sRetValue;
        }

        /// <summary>
        /// Looks up records for one context id when m_ContextOpt allows its module. When
        /// m_ContextOpt exceeds MULTIPLE_CONTACT and the id's first '.' part is not 'Contact', each
        /// record is tagged with LINKED_WITH and display text, and its id becomes its CONTACTID.
        /// Returns null for modules that are not allowed or not handled.
        /// </summary>
        SmartObjectArray GetAllSOSelectedRecord(string contextid)
        {
            SmartObjectArray Records = null;
            try
            {
                // contextid is passed by ref and may be changed; the tags below use the changed
                // value.
                int nModule = (int)Util.SmartUtil.GetCurrentContextModule(ref contextid);
                switch (nModule)
                {
                    case (int)Util.UMemberType.PCM_POLICY:
                    case (int)Util.UMemberType.PCM_POLICYUWQUESTIONNAIRE:
                        if ((m_ContextOpt & (int)Constants.ecpostOption.MULTIPLE_POLICY) == (int)Constants.ecpostOption.MULTIPLE_POLICY) // 0x4
                            Records = SearchSOCurrContextByID(contextid, nModule);
                        break;
                    case (int)Util.UMemberType.CONTACT:
                        if ((m_ContextOpt & (int)Constants.ecpostOption.MULTIPLE_CONTACT) == (int)Constants.ecpostOption.MULTIPLE_CONTACT) // 0x1
                            Records = SearchSOCurrContextByID(contextid, nModule);
                        break;
                    case (int)Util.UMemberType.OPPORTUNITY:
                        if ((m_ContextOpt & (int)Constants.ecpostOption.MULTIPLE_OPPORTUNITY) == (int)Constants.ecpostOption.MULTIPLE_OPPORTUNITY) // 0x2
                            Records = SearchSOCurrContextByID(contextid, nModule);
                        break;
                }

                if (Records != null)
                {
                    for (int i = 0; i < Records.Count; i++)
                    {
                        SmartObject oselectedcontact = Records.GetAt(i);
                        if (oselectedcontact != null)
                        {
                            if (!string.IsNullOrEmpty(contextid))
                            {
                                string[] contextElem = contextid.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                string contactid = string.Empty;
                                string strType = contextElem[0];
                                if (m_ContextOpt > (int)Constants.ecpostOption.MULTIPLE_CONTACT && strType.CompareTo("Contact") != 0)
                                {
                                    m_Module = new Module();
                                    String displaytext = m_Module.GetLinkedWithDisplayText(nModule, oselectedcontact);
                                    oselectedcontact.SetAttrValue(Constants.Attributes.LINKED_WITH, contextid);
                                    oselectedcontact.SetAttrValue(Constants.Attributes._LINKEDWITH, displaytext);
                                    contactid = oselectedcontact.GetAttrValue(Constants.Attributes.CONTACTID);
                                    oselectedcontact.Id = contactid;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return Records;
        }

        /// <summary>
        /// Reads the whole file at AttachementPath and stores its Base64 text in AttachmentContent.
        /// The file is opened with FileShare.Read, so others may keep reading it. Returns true only
        /// for a non-empty result; an empty file, a missing path or any read error gives false,
        /// which fails the mail in GetAttachmentXml.
        /// </summary>
        private bool GetAttachmentContent(ref SmartObject oAttachment)
        {
            bool bRetValue = false;
            try
            {
                string strFileContent = string.Empty;

                string strAttachmentPath = oAttachment.GetAttrValue(MailProp.AttachementPath);

                FileStream fs =
                    new FileStream(strAttachmentPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                if (fs.CanRead)
                {
                    int nFileLen = (int)fs.Length;
                    byte[] byteFileContent = new byte[nFileLen];

                    fs.Read(byteFileContent, 0, nFileLen);

                    strFileContent = System.Convert.ToBase64String(byteFileContent);
                }

                fs.Close();

                if (!string.IsNullOrEmpty(strFileContent))
                {
                    oAttachment.SetAttrValue(MailProp.AttachmentContent, strFileContent);
                    bRetValue = true;
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return bRetValue;
        }

        /// <summary>
        /// Searches for earlier postings first by sender and sent date and, if none are found, by
        /// message id. Each search is sent only when its request could be built. Returns an empty
        /// array when neither search runs.
        /// </summary>
        private SmartObjectArray GetExistingMailFromSO(SmartObject oMail)
        {
            SmartObjectArray oRetValue = new SmartObjectArray();
            ConfigManager oConfigMgr = ConfigManager.Instance;
            try
            {
                string xmlRequestStr = string.Empty;
                string responseString = string.Empty;

                xmlRequestStr = GetEzMailSearchRequest(oMail, false);
                if (!string.IsNullOrEmpty(xmlRequestStr))
                {
                    responseString = _SIManager.SendRequestXML(xmlRequestStr);
                    oRetValue = _SIManager.ParseResponse2(responseString,
                        oConfigMgr.GetResponseTemplate("EZMAIL_SEARCH"));
                }

                if (SmartObjectArray.IsNullOrEmpty(oRetValue))
                {
                    xmlRequestStr = GetEzMailSearchRequest(oMail, true);
                    if (!string.IsNullOrEmpty(xmlRequestStr))
                    {
                        responseString = _SIManager.SendRequestXML(xmlRequestStr);
                        oRetValue = _SIManager.ParseResponse2(responseString,
                            oConfigMgr.GetResponseTemplate("EZMAIL_SEARCH"));
                    }
                }
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
            return oRetValue;
        }

        /// <summary>
        /// Posts a mail to policy or pending case records picked from the results of
        /// SearchSOPolicyPCM. Unlike PostMailToSO, it asks about earlier postings without listing
        /// them and uses ShowSORecords instead of FormContacts. It always queries the PCM setup
        /// right, so unlinked selections get no plain smart pads when that right is true. Returns
        /// RESULT_SUCCESS once the thread starts, and also when the posting XML is null.
        /// </summary>
        public Constants.ePostingResult PostMailToPolicyPCMNotes(SmartObject oMailContent)
        {
            ConfigManager oConfigMgr = ConfigManager.Instance;
            try
            {
                if (oConfigMgr.IsUIMode)
                    Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_INITIALIZING);

                ConfigManager.Instance.MailPosting = true;
                ConfigManager.Instance.AppName = oMailContent.GetAttrValue(MailProp.AppName);

                if (!HasMandatoryAttrs(oMailContent))
                {
                    Util.ProgressBar.End();
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_POSTMAIL_UNEXPECTED, string.Empty, oConfigMgr.AppName);
                    return Constants.ePostingResult.RESULT_CANCEL;
                }

                string rtValue = string.Empty;
                string responseString = string.Empty;
                SmartObjectArray oSelectedContactArray = null;
                SmartObjectArray oResponseArray = null;
                int nModule = 0;
                string strAppMsg = string.Empty;

                //is email already posted

                SmartObjectArray oEmailArray = GetExistingMailFromSO(oMailContent);
                if (!SmartObjectArray.IsNullOrEmpty(oEmailArray))
                {
                    Util.ProgressBar.End();
                    DialogResult nResult = EzMessageBox.ShowMessage(
                        ResourceHelper.MSG_ALREADY_POSTED, oConfigMgr.AppName, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (!nResult.Equals(DialogResult.Yes))
                        return Constants.ePostingResult.RESULT_CANCEL;
                }

                oResponseArray = Util.SmartUtil.SearchSOPolicyPCM(ref nModule,
                                    ref strAppMsg);
                if (SmartObjectArray.IsNullOrEmpty(oResponseArray))
                    return Constants.ePostingResult.RESULT_ERROR;

                // With module value 2, the first record's Policies and PendingCases arrays go
                // through GetPrimaryInsured before display.
                if (nModule == 2)
                {
                    SmartObject oSmartObject = oResponseArray.GetAt(0);
                    if (oSmartObject != null)
                    {
                        SmartObjectArray oSmartObjectArray = oSmartObject.GetArrayByName("Policies");
                        if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
                            Util.SmartUtil.GetPrimaryInsured(oSmartObjectArray);

                        oSmartObjectArray = oSmartObject.GetArrayByName("PendingCases");
                        if (!SmartObjectArray.IsNullOrEmpty(oSmartObjectArray))
                            Util.SmartUtil.GetPrimaryInsured(oSmartObjectArray);
                    }
                }
             
                Util.Flags oFlags = new Util.Flags();

                //It displays the form with list of policies
                SSInfo oFormInfo = null;
                SSInfo oFormInfoMailAttachment = null;
                // Value 2 picks the PolicyPCMNotesUsingPNo form info and value 1 picks
                // PolicyPCMNotesUsingContact; any other value leaves the form info null.
                if (nModule == 2)
                    oFormInfo = oConfigMgr.GetFormInfo(Constants.SSInfoIds.PolicyPCMNotesUsingPNo);
                else if (nModule == 1)
                    oFormInfo = oConfigMgr.GetFormInfo(Constants.SSInfoIds.PolicyPCMNotesUsingContact);

                oFormInfoMailAttachment = oConfigMgr.GetFormInfo(Constants.SSInfoIds.MailAttachment);
                SmartObjectArray oAttachments = VerifyAttachemetsSize(oMailContent);

                oSelectedContactArray = Util.SmartUtil.ShowSORecords(
                    oResponseArray, oFormInfo, strAppMsg,
                    oAttachments, oFormInfoMailAttachment, ref oFlags);

                if (SmartObjectArray.IsNullOrEmpty(oSelectedContactArray))
                    return Constants.ePostingResult.RESULT_NOCONTACT_SELECTED;

                m_PostAttachements = oFlags.PostAttachements;
                m_PostEmailToPCM = _SIManager.GetPCMSetupRight();

                XmlNode oXmlNodePostingXML = null;

                oXmlNodePostingXML = GetPostingXML(oSelectedContactArray, oMailContent);

                if (oXmlNodePostingXML != null)
                {
                    if (ConfigManager.Instance.IsUIMode)
                        Util.ProgressBar.Start(ResourceHelper.MSG_PROGRESS_POSTING_MAIL);
                    m_PostingThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(PostMailThread));
                    m_PostingThread.Start(oXmlNodePostingXML.OuterXml);
                }

                m_PostEmailToPCM = false;
            }
            catch (System.Exception exc)
            {
                Util.ProgressBar.End();
                Util.SmartUtil.LogException(exc);
                return Constants.ePostingResult.RESULT_ERROR;
            }
            return Constants.ePostingResult.RESULT_SUCCESS;
        }

        /// <summary>
        /// Writes '0' to the HidePolicyButton posting option; errors are logged.
        /// </summary>
        private void SetPolicyButtonValue()
        {
            try
            {
                Setting.SetPostingOption("HidePolicyButton", "0");
            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }

        /// <summary>
        /// Process Dol advice in case of multiple module post. (if relationship exists between selected record to D-O-L advice).
        /// Uses SmartPad node as those are posted in separate transaction of multiple module
        /// </summary>
        /// <param name="xdoc">Xdocument containing result of SI response</param>
        private void ProcessDolAdvice(System.Xml.Linq.XDocument xdoc)
        {
            try
            { 
                // Nothing is linked when the dialog selected no advice.
                if(_SelectedAdviceIds.Count ==0 )
                    return;

                // Collects the id attribute of every SmartPad element in the response. An element
                // without one throws, and the catch then skips the image step too.
                List<string> smartpadidlist = new List<string>();
                if (xdoc.Descendants("SmartPad").Any())
                {
                    var smartpadlist = xdoc.Descendants("SmartPad");
                    foreach( var smpad in smartpadlist)
                    {
                        smartpadidlist.Add(smpad.Attribute("id").Value);
                    }
                }
                if (smartpadidlist.Count > 0)
                {
                    var strAdviceReq = Util.SmartUtil.GetAdviceLinkReq(Constants.eSOTableIds.SMARTPAD_TABLE, smartpadidlist , _SelectedAdviceIds);
                    if (!string.IsNullOrEmpty(strAdviceReq))
                        _SIManager.SendRequestXML(strAdviceReq);
                }

                // Image advice links are handled by the SIManager from the same response, whether
                // or not any smart pads were found.
                SIManager.Instance.ProcessDolAdviceforImage(xdoc, _SelectedAdviceIds);

            }
            catch (System.Exception exc)
            {
                Util.SmartUtil.LogException(exc);
            }
        }
    }
}
