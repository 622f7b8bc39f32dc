/*
 * Builds a SmartObject describing one Outlook mail item for posting. It gathers the resolved
 * sender and recipient SMTP addresses, message ID, priority, UTC dates, escaped HTML body, Base64
 * subject, size, a context ID, attachments and a saved .msg copy. GetSmartObject drives the flow:
 * GetOptions reads the per-field posting switches and GetResolvedEMailAddress fills the shared
 * address strings, and both must run before the later steps read those fields. Exchange addresses
 * are resolved through the Exchange user, then a cached mapping file, then a 32- or 64-bit MAPI
 * helper chosen by the installed Office bitness. Attachments and barcode context come from a
 * folder looked up by the mail's EntryID in a map the caller assigns through MailAttachmentMap,
 * and most methods log and swallow exceptions, returning empty or null results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;


namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    class OutlookHelper
    {
        #region members
        /// <summary>
        /// Outlook importance is mapped onto these numbers in GetSmartObject, so high importance is
        /// posted as 1, normal as 3 and low as 5.
        /// </summary>
        const int PRIORITY_HIGH = 1;
        const int PRIORITY_DEFAULT = 3;
        const int PRIORITY_LOW = 5;
        /// <summary>
        /// Advanced posting codes act as bit sums: contact is 1, opportunity is 2 and policy is 4,
        /// and each combined code adds them, so contact plus policy is 1 + 4 = 5 and all three are
        /// 7.
        /// </summary>
        const int ADV_POST_CONTACT = 1;
        const int ADV_POST_OPPORTUNITY = 2;
        const int ADV_POST_CONTACT_OPPORTUNITY = 3;
        const int ADV_POST_POLICY = 4;
        const int ADV_POST_CONTACT_POLICY = 5;
        const int ADV_POST_OPPORTUNITY_POLICY = 6;
        const int ADV_POST_ALL = 7;
        const string MSG_FILE = ".msg";
        /// <summary>
        /// Written as EzMail.MailType only when the .msg copy of the mail was saved successfully.
        /// </summary>
        const string MAIL_TYPE_MSG = "1";
        Outlook.Application m_ApplicationObject;
        /// <summary>
        /// Posting switches filled by GetOptions and read by GetOptedOption and the FromSelected
        /// attribute; they stay false until GetOptions has run.
        /// </summary>
        Boolean m_To;
        Boolean m_Cc;
        Boolean m_Bcc;
        Boolean m_From;
        /// <summary>
        /// Resolved address lists rebuilt on every GetResolvedEMailAddress call: To, Cc and Bcc
        /// hold comma-separated addresses, and m_strFrom holds a single sender address or is empty.
        /// </summary>
        String m_strTo;
        String m_strCc;
        String m_strBcc;
        String m_strFrom;
        /// <summary>
        /// Replaced on each address resolution; it caches Outlook address to SMTP address pairs so
        /// later lookups can skip MAPI, and it is saved at the end of each resolution.
        /// </summary>
        EmailAddressMapping m_AddressMappings = null;
        /// <summary>
        /// Maps a mail's EntryID to the folder holding that mail's attachment files; while it is
        /// null or lacks the EntryID, no attachments or barcode context are produced.
        /// </summary>
        private Hashtable _MailAttachmentMap;
        public Hashtable MailAttachmentMap { set { _MailAttachmentMap = value; } }

        #endregion

        #region constructor

        /// <summary>
        /// Keeps the application object, which later creates temporary mail items; the option flags
        /// are left false here and are only set by GetOptions.
        /// </summary>
        public OutlookHelper(Outlook.Application ApplicationObject)
        {
            try
            {
                m_ApplicationObject = ApplicationObject;
                m_strTo = string.Empty;
                m_strCc = string.Empty;
                m_strBcc = string.Empty;
                m_strFrom = string.Empty;
            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Reads the four posting switches through Util.GetPostingOption; a missing or empty value
        /// falls back to a default, so To, Cc and From default to selected and Bcc to not selected.
        /// </summary>
        private void GetOptions()
        {
            String optValue = string.Empty;
            // Get To selected or not
            optValue = Util.GetPostingOption(Setting.key_TO);
            if (!string.IsNullOrEmpty(optValue))
            {
                m_To = Util.ToBool(optValue);
            }
            else
            {
                m_To = true;
            }

            // Get CC selected or not
            optValue = Util.GetPostingOption(Setting.key_CC);
            if (!string.IsNullOrEmpty(optValue))
            {
                m_Cc = Util.ToBool(optValue);
            }
            else
            {
                m_Cc = true;
            }

            // Get BCC selected or not
            optValue = Util.GetPostingOption(Setting.key_BCC);
            if (!string.IsNullOrEmpty(optValue))
            {
                m_Bcc = Util.ToBool(optValue);
            }
            else
            {
                m_Bcc = false;
            }

            // Get From selected or not
            optValue = Util.GetPostingOption(Setting.key_FROM);
            if (!string.IsNullOrEmpty(optValue))
            {
                m_From = Util.ToBool(optValue);
            }
            else
            {
                m_From = true;
            }
        }

        // bFromSendEvent: when a mail is sent from an alias, the sender address
        // is taken from the current user instead of the mail item.
        private void GetResolvedEMailAddress (Outlook._MailItem oMailItem, bool bFromSendEvent)
        {
            try
            {
                // A fresh mapping object is created per call; the fallback lookups below read and
                // extend it, and Save at the end persists what was added.
                m_AddressMappings = new EmailAddressMapping();
                Util.LogMessage("Initial address mappings...");
                m_AddressMappings.LogMappingFile();
                // The address strings are cleared first because the loop below only appends, so
                // values left from the previous mail would otherwise be carried over.
                m_strTo = string.Empty;
                m_strCc = string.Empty;
                m_strBcc = string.Empty;
                m_strFrom = string.Empty;
                
                Mapi32Ex MapiObjectX32 = null;
                Mapi64Ex MapiObjectX64 = null;
                // Only one MAPI helper is created, matching the Office bitness; the later null
                // checks rely on exactly one of the two being non-null.
                if (SmartOfficeClientLib.Util.HasOffice64())
                    MapiObjectX64 = new Mapi64Ex();
                else
                    MapiObjectX32 = new Mapi32Ex();


                Outlook.Recipients oRecipients = oMailItem.Recipients;
                // Recipient names are resolved against the address books before their AddressEntry
                // objects are read below.
                oRecipients.ResolveAll();
                Int32 iRecepientCount = oRecipients.Count;
                // Outlook collections are 1-based, so the loop runs from 1 through Count
                // inclusive.
                for (Int32 i = 1; i <= iRecepientCount; i++)
                {
                    Outlook.Recipient oRecipient = oRecipients[i];
                    String strEmail = string.Empty;
                    // Exchange ("EX") entries carry an Exchange address rather than SMTP, so
                    // resolution falls back in order: the Exchange user's primary SMTP, then the
                    // mapping cache keyed by the Exchange address, then MAPI; a MAPI result is
                    // stored in the cache for later calls.
                    if (oRecipient.AddressEntry.Type.Equals("EX", StringComparison.OrdinalIgnoreCase))
                    {
                        Outlook.ExchangeUser oExchangeUser = oRecipient.AddressEntry.GetExchangeUser();
                        strEmail = oExchangeUser != null ? oExchangeUser.PrimarySmtpAddress : string.Empty;
                        if (string.IsNullOrEmpty(strEmail))
                        {
                            strEmail = m_AddressMappings.Get(oRecipient.Address);
                        }
                        if (string.IsNullOrEmpty(strEmail))
                        {
                            if (MapiObjectX32 != null)
                                strEmail = MapiObjectX32.GetSMTPAddress(oRecipient.AddressEntry.MAPIOBJECT);
                            if (MapiObjectX64 != null)
                                strEmail = MapiObjectX64.GetSMTPAddress(oRecipient.AddressEntry.MAPIOBJECT);
                            if (!string.IsNullOrEmpty(strEmail))
                            {
                                m_AddressMappings.Set(oRecipient.Address, strEmail);
                            }
                        }
                    }
                    else
                    {
                        // Entries of any other type already carry a usable address, which is taken
                        // as it is.
                        strEmail = oRecipient.Address;
                    }

                    // TO address
                    if (oRecipient.Type == (Int32)Outlook.OlMailRecipientType.olTo)
                    {
                        m_strTo += strEmail + Constants.COMMA;
                        continue;
                    }
                    // CC address
                    if (oRecipient.Type == (Int32)Outlook.OlMailRecipientType.olCC)
                    {
                        m_strCc += strEmail + Constants.COMMA;
                        continue;
                    }
                    // BCC address
                    if (oRecipient.Type == (Int32)Outlook.OlMailRecipientType.olBCC)
                    {
                        m_strBcc += strEmail + Constants.COMMA;
                        continue;
                    }
                }

                // FROM address
                string strSenderAddress = string.Empty;
                
            //If bFromSendEvent , then a NEW mail is being sent.
            // New mail picks up the FIRST address as the base address of the sender
            // If an ALIAS is configured in Outlook, 
                // -the new mail will be configured by a SET of aliases.
                // -The first alias in this set will be taken as the TRUE SENDER mailID.
            // The GetSMTPAddress in Mapi32Ex fetches the FIRST ALIAS Sender . 
            // We are overwriting the set of alias with the true SENDER
            if (!bFromSendEvent)
                {
                    // For a mail that already exists, the sender is found as the first recipient
                    // of a reply and resolved through the same Exchange, mapping and MAPI chain as
                    // the recipients.
                    Util.LogMessage("Existing mail posting...");
                    Outlook.Recipient oRecipientSender = GetSenderEmailAddress(oMailItem);
                    if (oRecipientSender != null)
                    {
                        if (oRecipientSender.AddressEntry.Type.Equals("EX", StringComparison.OrdinalIgnoreCase))
                        {
                            strSenderAddress = oRecipientSender.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                            Util.LogMessage("'From' address from Exchange Api : " + strSenderAddress);
                            if (string.IsNullOrEmpty(strSenderAddress))
                            {
                                strSenderAddress = m_AddressMappings.Get(oRecipientSender.Address);
                                Util.LogMessage("'From' address from Mapping file : " + strSenderAddress);
                            }
                            if (string.IsNullOrEmpty(strSenderAddress))
                            {
                                if (MapiObjectX32 != null)
                                {
                                    strSenderAddress = MapiObjectX32.GetSMTPAddress(oRecipientSender.AddressEntry.MAPIOBJECT);
                                    Util.LogMessage("'From' address from MAPI32 : " + strSenderAddress);
                                }
                                if (MapiObjectX64 != null)
                                {
                                    strSenderAddress = MapiObjectX64.GetSMTPAddress(oRecipientSender.AddressEntry.MAPIOBJECT);
                                    Util.LogMessage("'From' address from MAPI64 : " + strSenderAddress);
                                }
                                if (!string.IsNullOrEmpty(strSenderAddress))
                                {
                                    m_AddressMappings.Set(oRecipientSender.Address, strSenderAddress);
                                }
                            }
                        }
                        else
                        {
                            strSenderAddress = oRecipientSender.Address;
                        }
                    }
                    //FROM Address END
                }
                else
                {
                    //Create a Mail Item : & Then extract its details for tagging.
                    Util.LogMessage("New mail posting...");
                    // For a new mail, a temporary mail item is created only so that the current
                    // user's address can be turned into a Recipient with an AddressEntry to
                    // resolve.
                    Outlook.MailItem tempMailItem = m_ApplicationObject.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
                    if (tempMailItem!=null)
                    {
                        try
                        {
                            //BELOW:
                            //1. Get the First Email Address configured in Outlook on the sender side.
                            //2. Use the Exchange Add-in to get the True SMTP address of that ID.
                            // (The MAPI functions return an alias.)
                            Util.LogMessage("Current User Address : " + m_ApplicationObject.Session.CurrentUser.Address);
                            // Adding the current user as a recipient yields an address entry whose
                            // type decides between the Exchange chain and the plain address.
                            Outlook.Recipient oRecipientSender = tempMailItem.Recipients.Add(m_ApplicationObject.Session.CurrentUser.Address);
                            if (oRecipientSender.AddressEntry.Type.Equals("EX", StringComparison.OrdinalIgnoreCase))
                            {
                                strSenderAddress = oRecipientSender.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                                Util.LogMessage("'From' address from Exchange Api : " + strSenderAddress);
                                if (string.IsNullOrEmpty(strSenderAddress))
                                {
                                    strSenderAddress = m_AddressMappings.Get(oRecipientSender.Address);
                                    Util.LogMessage("'From' address from Mapping file : " + strSenderAddress);
                                }
                                if (string.IsNullOrEmpty(strSenderAddress))
                                {
                                    if (MapiObjectX32 != null)
                                    {
                                        strSenderAddress = MapiObjectX32.GetSMTPAddress(oRecipientSender.AddressEntry.MAPIOBJECT);
                                        Util.LogMessage("'From' address from MAPI32 : " + strSenderAddress);
                                    }
                                    if (MapiObjectX64 != null){
                                        strSenderAddress = MapiObjectX64.GetSMTPAddress(oRecipientSender.AddressEntry.MAPIOBJECT);
                                        Util.LogMessage("'From' address from MAPI64 : " + strSenderAddress);
                                    }
                                }
                                if (!(string.IsNullOrEmpty(strSenderAddress)))
                                {
                                    m_AddressMappings.Set(oRecipientSender.Address, strSenderAddress);
                                }
                            }
                            else
                            {
                              // A non-Exchange current user is posted with its session address
                              // unchanged.
                              strSenderAddress = m_ApplicationObject.Session.CurrentUser.Address;
                            }
                        }
                        catch (System.Exception eX)
                        {
                            Util.LogException(eX);
                            // If resolution throws, the sender type of the temporary item decides
                            // the fallback: an Exchange sender uses the current user's primary
                            // SMTP through the active explorer's session, and any other type uses
                            // the plain session address.
                            if (tempMailItem.SenderEmailType.Equals("EX", StringComparison.OrdinalIgnoreCase))
                            {
                                strSenderAddress = m_ApplicationObject.ActiveExplorer().Session.CurrentUser.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                            }
                            else
                            {
                                strSenderAddress = m_ApplicationObject.Session.CurrentUser.Address;
                            }
                        }
                    }
                }

                // Because m_strFrom was cleared above, it now equals the resolved sender, or stays
                // empty when no sender was found.
                m_strFrom += strSenderAddress;

                // The last character is removed to drop the separator appended after the final
                // address; empty lists are left as they are.
                if (m_strTo.Length > 0)
                {
                    m_strTo = m_strTo.Remove(m_strTo.Length - 1, 1);
                }

                if (m_strCc.Length > 0)
                {
                    m_strCc = m_strCc.Remove(m_strCc.Length - 1, 1);
                }

                if (m_strBcc.Length > 0)
                {
                    m_strBcc = m_strBcc.Remove(m_strBcc.Length - 1, 1);
                }

                // Persists any address pairs added with Set during this call, so later mails can
                // be resolved without MAPI.
                m_AddressMappings.Save();
                Util.LogMessage("Final address mappings...");
                m_AddressMappings.LogMappingFile();
            }
            catch (System.Exception eX)
            {
                // On failure the address fields keep whatever was built so far, and GetSmartObject
                // still reads them afterwards.
                Util.LogException(eX);
            }
        }



        /// <summary>
        /// Returns the Smart Object corresponding to the Mail Object
        /// </summary>
        /// <param name="oMailItem"></param>
        /// <returns></returns>
        public SmartObject GetSmartObject(Outlook._MailItem oMailItem, bool bFromSendEvent)
        {
            SmartObject soMailItem = new SmartObject();
            // Both calls must precede the attribute writes below, because those writes read the
            // option flags and the address strings these calls fill.
            GetOptions();

            GetResolvedEMailAddress(oMailItem, bFromSendEvent);
            try
            {
                
                Mapi32Ex MapiObjectX32 = null;
                Mapi64Ex MapiObjectX64 = null;
                String l_strMessageId = string.Empty;
                if (SmartOfficeClientLib.Util.HasOffice64())
                    MapiObjectX64 = new Mapi64Ex();
                else
                    MapiObjectX32 = new Mapi32Ex();
                // The Internet message ID is read through the MAPI helper that matches the Office
                // bitness.
                if (MapiObjectX32 != null)
                    l_strMessageId = MapiObjectX32.GetMessageID(oMailItem.MAPIOBJECT);
                if (MapiObjectX64 != null)
                    l_strMessageId = MapiObjectX64.GetMessageID(oMailItem.MAPIOBJECT);
                // An empty ID is still stored as an empty attribute; otherwise the angle brackets
                // are stripped, so "<id>" is stored as "id".
                if (string.IsNullOrEmpty(l_strMessageId))
                {
                    soMailItem.SetAttrValue(EzMail.MessageID, l_strMessageId);
                }
                else
                {
                    l_strMessageId = l_strMessageId.Replace("<", string.Empty);
                    l_strMessageId = l_strMessageId.Replace(">", string.Empty);
                    soMailItem.SetAttrValue(EzMail.MessageID, l_strMessageId);
                }

                // Outlook importance values 0, 1 and 2 (low, normal, high) become 5, 3 and 1.
                int iPriority = (int)oMailItem.Importance;
                switch (iPriority)
                {
                    case (int)Outlook.OlImportance.olImportanceLow: //0: 
                        iPriority = PRIORITY_LOW;
                        break;
                    case (int)Outlook.OlImportance.olImportanceNormal: //1:
                        iPriority = PRIORITY_DEFAULT;
                        break;
                    case (int)Outlook.OlImportance.olImportanceHigh: //2:
                        iPriority = PRIORITY_HIGH;
                        break;
                }


                // A sent mail uses its sent time and an unsent mail its creation time, converted
                // to UTC; the format does not zero-pad, so month 3 and minute 7 appear as "3" and
                // "7", not "03" and "07".
                DateTime creationDateTime = oMailItem.Sent ? oMailItem.SentOn : oMailItem.CreationTime;
                creationDateTime = creationDateTime.ToUniversalTime();
                string l_strDateSent =
                string.Format("{0}-{1}-{2} {3}:{4}:{5}"
                    , creationDateTime.Year
                    , creationDateTime.Month
                    , creationDateTime.Day
                    , creationDateTime.Hour
                    , creationDateTime.Minute
                    , creationDateTime.Second
                    );


                // The received time replaces the date only for sent mails, so an unsent mail
                // reports the same value for both dates.
                if (oMailItem.Sent)
                    creationDateTime = ((DateTime)oMailItem.ReceivedTime).ToUniversalTime();

                string l_strDateReceived =
                string.Format("{0}-{1}-{2} {3}:{4}:{5}"
                    , creationDateTime.Year
                    , creationDateTime.Month
                    , creationDateTime.Day
                    , creationDateTime.Hour
                    , creationDateTime.Minute
                    , creationDateTime.Second
                    );

                soMailItem.Name = "Mail";
                soMailItem.SetAttrValue(MailProp.AppName, ResourceHelper.AppName);
                soMailItem.SetAttrValue(MailProp.MailUniqueId, oMailItem.EntryID);

                // The following assumes all "mail send from the user endpoint" mails 
                // can be connected to the user. For mails send via mailers, they need
                // to go though specific rules set up at the server end.
                if (m_strFrom.Length > 0)
                {
                    soMailItem.SetAttrValue(MailProp.From, m_strFrom);
                }

                // Empty address lists are left out of the object rather than stored as empty
                // attributes.
                if (m_strTo.Length > 0)
                {
                    soMailItem.SetAttrValue(MailProp.To, m_strTo);
                }

                if (m_strCc.Length > 0)
                {
                    soMailItem.SetAttrValue(MailProp.CC, m_strCc);
                }

                if (m_strBcc.Length > 0)
                {
                    soMailItem.SetAttrValue(MailProp.BCC, m_strBcc);
                }

                // Stores the sum of the selected field bits, for example "14" when From, To and Cc
                // are selected.
                string l_optedOption = GetOptedOption();
                soMailItem.SetAttrValue(MailProp.OptedOption,l_optedOption);                
                soMailItem.SetAttrValue(MailProp.FromSelected, m_From ? "1" : "0");

                // The HTML body keeps its markup because the flag is true, while characters above
                // code 126 become numeric references; content type "1" is stored with it.
                soMailItem.SetAttrValue(MailProp.Body, ConvertSpecialChars(oMailItem.HTMLBody, true));
                soMailItem.SetAttrValue(MailProp.BodyContentType, "1");
                // The subject is stored Base64-encoded through Util.String2Base64 rather than as
                // plain text.
                soMailItem.SetAttrValue(MailProp.Subject,Util.String2Base64(oMailItem.Subject));
                soMailItem.SetAttrValue(MailProp.MailPriority, Convert.ToString(iPriority));
                soMailItem.SetAttrValue(MailProp.DateSent, l_strDateSent);
                soMailItem.SetAttrValue(MailProp.DateReceived, l_strDateReceived);
                string l_strMailSizeText = Util.GetFileSizeText(oMailItem.Size);
                soMailItem.SetAttrValue(MailProp.MailSize, l_strMailSizeText);
                
                //Get the context id from attached image
                string currentcontext = string.Empty;
                // The context is looked up in order: a barcode image among the attachments, then
                // the subject, then the mail's user property.
                currentcontext=GetContextFromMailItem(oMailItem);

                // if context is not found from image then get it from user property
                if (string.IsNullOrEmpty(currentcontext))
                {
                    Outlook.UserProperty userProp = null;                    
                    // With the second argument true, Find searches the custom properties, and the
                    // IsUserProperty check confirms the match before its value is read as a
                    // string.
                    userProp = oMailItem.UserProperties.Find(Constants.USERPROP_CONTEXTID, true);
                    if (userProp != null && userProp.IsUserProperty)
                        currentcontext = (string)userProp.Value;
                }
                Util.LogMessage("currentcontext is ::" + currentcontext);
                // The context attribute is always set, even when every lookup came back empty.
                soMailItem.SetAttrValue(Constants.USERPROP_CONTEXTID, currentcontext);
                // The attachments array is added as a child object only when an attachment folder
                // was found for this mail.
                SmartObject attachmentsObject = GetAttachmentsObject(oMailItem);
                if (attachmentsObject != null)
                {
                    soMailItem.AppendSmartObject(attachmentsObject);
                }

                // The path and the .msg mail type are set only when saving the copy succeeded,
                // which is signalled by a non-empty path.
                string strMsgFilePath = GetMsgFilePath(oMailItem);
                if (!string.IsNullOrEmpty(strMsgFilePath))
                {
                    soMailItem.SetAttrValue(Constants.TAG_MSG_PATH, strMsgFilePath);
                    soMailItem.SetAttrValue(EzMail.MailType, MAIL_TYPE_MSG);
                }
            }
            catch (System.Exception eX)
            {
                // Any failure after the address steps discards the partial object, so the caller
                // receives null.
                soMailItem = null;
                Util.LogException(eX);
            }
            finally
            {
                // The log is flushed on every path, success or failure.
                Util.LogFlush();
            }

            return soMailItem;
        }

        private SmartObject GetAttachmentsObject(Outlook._MailItem oMailItem)
        {
            // Returns null when there is no map, no entry for this mail or no folder on disk;
            // otherwise it returns an array object, which may be empty, with one child per
            // non-empty top-level file.
            SmartObject attachments = null;
            try
            {
                if (_MailAttachmentMap != null && _MailAttachmentMap.ContainsKey(oMailItem.EntryID))
                {
                    //check the attachments folder
                    var strAttachmentFolder = (string)_MailAttachmentMap[oMailItem.EntryID];
                    if (Directory.Exists(strAttachmentFolder))
                    {
                        attachments = new SmartObject();
                        attachments.Name = MailProp.Attachments;
                        attachments.IsArray = true;
                        foreach (var attachmentFilePath in Directory.GetFiles(strAttachmentFolder, "*", SearchOption.TopDirectoryOnly))
                        {
                            var fileInfo = new FileInfo(attachmentFilePath);
                            long size = fileInfo.Length;
                            // Zero-length files are skipped and never posted.
                            if (size > 0)
                            {
                                //attachment good to send
                                var sizeText = Util.GetFileSizeText(size);

                                var soAttachment = new SmartObject();
                                soAttachment.Name = fileInfo.Name;
                                soAttachment.SetAttrValue(MailProp.AttachmentName, fileInfo.Name);
                                // The MIME type is looked up from the file extension in the
                                // registry, and the extension description is taken from Util.
                                soAttachment.SetAttrValue(MailProp.AttachmentContentType, SmartOfficeClientLib.Registry.GetMIMETypeByExtn(fileInfo.Extension));
                                soAttachment.SetAttrValue(MailProp.DisplayFileTypeText, Util.GetExtnDescription(fileInfo.Extension));
                                soAttachment.SetAttrValue(MailProp.AttachementPath, fileInfo.FullName);
                                soAttachment.SetAttrValue(MailProp.AttachementSize, size.ToString());
                                soAttachment.SetAttrValue(MailProp.AttachementSizeText, sizeText);
                                soAttachment.SetAttrValue(MailProp.AttachementDirPath, strAttachmentFolder);
                                attachments.AppendSmartObject(soAttachment);
                            }                                
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return attachments;
        }


        private string GetMsgFilePath(Outlook._MailItem oMailItem)
        {
            string msgPath = string.Empty;
            try
            {
                // The name combines the temp folder, a fixed prefix and Util.GetUniqueNo, so
                // repeated calls write separate files, for example prefix_42.msg.
                msgPath = Util.GetTempDirPath() + "\\" + Constants.MSG_FILE_NAME + "_" + Util.GetUniqueNo() + MSG_FILE;
                if (!string.IsNullOrEmpty(msgPath))
                {
                    // Saves the whole message, including its attachments, in Outlook's .msg format
                    // at that path.
                    oMailItem.SaveAs(msgPath, Outlook.OlSaveAsType.olMSG);
                }
            }
            catch (Exception eX)
            {
                // On failure an empty path is returned, so GetSmartObject skips the .msg
                // attributes.
                msgPath = string.Empty;
                Util.LogException(eX);
            }
            return msgPath;
        }        

        /// <summary>
        /// Converts special characters to HTML format
        /// </summary>
        /// <param name="strOri">Original string</param>
        /// <param name="bFromHTMLString">Flag which specifies if the string is constructed from HTML string</param>
        /// <returns></returns>
        private string ConvertSpecialChars(String strOri, Boolean bFromHTMLString)
        {
            // Works one UTF-16 character at a time and builds the result in a StringBuilder; the
            // flag only affects &, < and >.
            String strConverted = string.Empty;
            String strConvert = string.Empty;
            StringBuilder sBuilder = new StringBuilder();
            try
            {
                foreach (Char c in strOri)
                {
                    int asciiChar = (int)c;
                    switch (asciiChar)
                    {
                        // When bFromHTMLString is true, &, < and > pass through unchanged so
                        // existing markup and entities survive; when it is false they become
                        // &amp;, &lt; and &gt;.
                        case 38: //&
                            if (bFromHTMLString)
                            {
                                strConvert = Convert.ToString(c);
                            }
                            else
                            {
                                strConvert = "&amp;";
                            }
                            break;
                        case 60:  //<:
                            if (bFromHTMLString)
                            {
                                strConvert = Convert.ToString(c);
                            }
                            else
                            {
                                strConvert = "&lt;";
                            }
                            break;
	
                        case 62:  //>:
                            if (bFromHTMLString)
                            {
                                strConvert = Convert.ToString(c);
                            }
                            else
                            {
                                strConvert = "&gt;";
                            }
                            break;

                        default:
                            // Characters above 126 become decimal references, so 'é' (233) becomes
                            // "&#233;".
                            if (asciiChar > 126)
                            {
                                // Any character above 126 gets a decimal reference, for example
                                // the euro sign (8364) becomes "&#8364;"; a character outside the
                                // basic plane arrives as two surrogate chars and so yields two
                                // references.
                                strConvert = "&#" + Convert.ToString(asciiChar) + ";";
                            }
                            else
                            {
                                strConvert = c.ToString();
                            }
                            break;
                    }
                    sBuilder.Append(strConvert);
                }
                strConverted = sBuilder.ToString();
            }
            catch (System.Exception eX)
            {
                // A null input makes the foreach throw, which lands here, and an empty string is
                // returned.
                Util.LogException(eX);
            }
            return strConverted;
        }

        //For an existing mail, a reply is created to get the sender address:
        //the first recipient of the reply is the sender.
        //The function returns the recipient, from which the SMTP address
        //can be extracted.
        #region private methods
        private Outlook.Recipient GetSenderEmailAddress(Outlook._MailItem oMailItem)
        {
            // Reply creates an unsent reply item whose recipient list is built from the original
            // mail; its first recipient is taken as the sender.
            Outlook.Recipient strSender = null;
            try
            {
                Outlook.MailItem replyMsg = (Outlook.MailItem)oMailItem.Reply();
                if (replyMsg == null)
                {
                    Util.LogMessage("Reply MailItem for current MailItem is NULL.");
                    return null;
                }
                int iRecipientCount = replyMsg.Recipients.Count;

                Util.LogMessage(String.Format("Recepient address count from reply MailItem is {0}", iRecipientCount));
                // A reply with no recipients returns null, which leaves the sender address empty
                // in GetResolvedEMailAddress.
                if (iRecipientCount == 0)
                {
                    return null;
                }
                //The first email address from reply recipientCollection is the sender mail address 
                strSender = replyMsg.Recipients[1];
            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
                strSender = null;
            }
            return strSender;
        }
        #endregion

        /// <summary>
        /// Missing options count as not selected, and the if-chain gives contact 1 plus opportunity
        /// 2 plus policy 4; for example opportunity and policy give 6, and no option gives 0.
        /// </summary>
        public int GetAdvancePostingOpt()
        {
            int advancePost = 0;
            try
            {
                bool bContact = false;
                bool bOpportunity = false;
                bool bPolicyPCM = false;
                string optValue = string.Empty;

                // Contact selected or not
                optValue = Util.GetPostingOption(Setting.key_CONTACT);
                if (!string.IsNullOrEmpty(optValue))
                {
                    bContact = Util.ToBool(optValue);
                }

                // Opportunity selected or not
                optValue = Util.GetPostingOption(Setting.key_OPPORTUNITY);
                if (!string.IsNullOrEmpty(optValue))
                {
                    bOpportunity = Util.ToBool(optValue);
                }

                // Policy PCM selected or not
                optValue = Util.GetPostingOption(Setting.key_POLICYPCM);
                if (!string.IsNullOrEmpty(optValue))
                {
                    bPolicyPCM = Util.ToBool(optValue);
                }

                if (bContact && bOpportunity && bPolicyPCM)
                {
                    advancePost = ADV_POST_ALL;
                }
                else if (bContact && bOpportunity)
                {
                    advancePost = ADV_POST_CONTACT_OPPORTUNITY;
                }
                else if (bContact && bPolicyPCM)
                {
                    advancePost = ADV_POST_CONTACT_POLICY;
                }
                else if (bOpportunity && bPolicyPCM)
                {
                    advancePost = ADV_POST_OPPORTUNITY_POLICY;
                }
                else if (bContact)
                {
                    advancePost = ADV_POST_CONTACT;
                }
                else if (bOpportunity)
                {
                    advancePost = ADV_POST_OPPORTUNITY;
                }
                else if (bPolicyPCM)
                {
                    advancePost = ADV_POST_POLICY;
                }
           } catch (System.Exception eX)
            {
                Util.LogException(eX);
           }
            return advancePost;
        }

        private String GetOptedOption()
        {
            // Encodes the field switches as bits: From 2, To 4, Cc 8, Bcc 16; with the GetOptions
            // defaults (From, To and Cc on, Bcc off) the result is 2 + 4 + 8 = "14".
            String postingOpts = string.Empty;
            try
            {
                Int32 opted = 0;
                if (m_From)
                {
                    opted += 2;
                }
                if (m_To)
                {
                    opted += 4;
                }
                if (m_Cc)
                {
                    opted += 8;
                }
                if (m_Bcc)
                {
                    opted += 16;
                }
                postingOpts = opted.ToString();
            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
            }
            return postingOpts;
        }


        /// <summary>
        /// Returns the context id read from a barcode image among the attachments,
        /// or else from the mail subject
        /// </summary>
        public String GetContextFromMailItem(Outlook._MailItem oMailItem)
        {
            // A barcode found among the attachments wins, and the subject is consulted only when
            // no barcode gave a valid context.
            String strContextIdFromSubject = string.Empty;
            try
            {
                strContextIdFromSubject = GetContextIDFromBarCode(oMailItem);

                if (string.IsNullOrEmpty(strContextIdFromSubject))
                {
                    strContextIdFromSubject = Util.GetContextIDFromSubject(oMailItem.Subject);
                }
            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
            }
            return strContextIdFromSubject;
        }

         /// <summary>
        /// Gets Context from a barcode image in the attachments
        /// </summary>
        /// <param name="oMailItem"></param>
        /// <returns></returns>
        public String GetContextIDFromBarCode(Outlook._MailItem oMailItem)
        {
            //returns contactid,opportunityid,senderid read from an attached barcode image
            String strContextIdFromBarCode = string.Empty;

            try
            {
                // Uses the same EntryID-to-folder map as the attachments; without an entry or
                // folder the result stays empty.
                if (_MailAttachmentMap != null && _MailAttachmentMap.ContainsKey(oMailItem.EntryID))
                {
                    //check the attachments folder
                    var strAttachmentFolder = (string)_MailAttachmentMap[oMailItem.EntryID];
                    if (!Directory.Exists(strAttachmentFolder))
                        return strContextIdFromBarCode;

                    var arrayAttachmentPaths = Directory.GetFiles(strAttachmentFolder, "*", SearchOption.TopDirectoryOnly);

                    Tortaza.SmartOffice.Client.AsposeLibEx.BarCode barCode = new Tortaza.SmartOffice.Client.AsposeLibEx.BarCode();

                    foreach (var attachmentFilePath in arrayAttachmentPaths)
                    {
                        var fileInfo = new FileInfo(attachmentFilePath);
                        // Only files whose extension maps to an image/ MIME type are passed to the
                        // barcode reader.
                        if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetMIMETypeByExtn(fileInfo.Extension).StartsWith("image/"))
                        {
                            string strCodeText = barCode.GetCodeTextFromBarCode(attachmentFilePath);

                            if (!string.IsNullOrEmpty(strCodeText))
                            {
                                // The code text is split on '#' with empty parts dropped, and
                                // exactly four parts are required; for example "X#7#12#34]" gives
                                // sender 7, contact 12 and opportunity 34, with the ']' trimmed
                                // off the last part.
                                string[] splitedArray = strCodeText.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

                                if (splitedArray.Length == 4)
                                {
                                    string opportunityId = splitedArray[3].Trim(new char[] { ']', ' ' });
                                    string contactId = splitedArray[2].Trim();
                                    string senderId = splitedArray[1].Trim();
                                    // All three IDs must be numeric; the output order is contact,
                                    // opportunity, sender, so the example gives "12,34,7", and a
                                    // failed check moves on to the next image.
                                    if (Util.IsNumeric(opportunityId) && Util.IsNumeric(contactId) && Util.IsNumeric(senderId))
                                    {
                                        strContextIdFromBarCode = contactId + "," + opportunityId + "," + senderId;
                                        // The first valid barcode ends the search, so later images
                                        // are never read.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
            }
            return strContextIdFromBarCode;
        }

        public String GetSMTPAddress(String senderAddress)
        {
            String strEmail = string.Empty;
            try
            {
                // A temporary mail item is used only to turn the given address into a Recipient
                // whose address entry can be inspected.
                Outlook._MailItem oTempMailItem = (Outlook._MailItem)m_ApplicationObject.CreateItem(Outlook.OlItemType.olMailItem);
                Outlook.Recipient oTempRecipient = oTempMailItem.Recipients.Add(senderAddress);
                if (oTempRecipient != null)
                {
                    // Only Exchange entries are resolved, first by primary SMTP and then by the
                    // MAPI helper for the Office bitness; the mapping cache is not consulted here.
                    if (oTempRecipient.AddressEntry.Type.Equals("EX", StringComparison.OrdinalIgnoreCase))
                    {
                        strEmail = oTempRecipient.AddressEntry.GetExchangeUser().PrimarySmtpAddress;

                        if (string.IsNullOrEmpty(strEmail))
                        {
                            if (SmartOfficeClientLib.Util.HasOffice64())
                            {
                                Mapi64Ex MapiObjectX64 = new Mapi64Ex();
                                strEmail = MapiObjectX64.GetSMTPAddress(oTempRecipient.AddressEntry.MAPIOBJECT);
                            }
                            else
                            {
                                Mapi32Ex MapiObjectX32 = new Mapi32Ex();
                                strEmail = MapiObjectX32.GetSMTPAddress(oTempRecipient.AddressEntry.MAPIOBJECT);
                            }

                        }

                    }
                }

                // When nothing was resolved, including for non-Exchange entries, the input address
                // is returned unchanged.
                if (string.IsNullOrEmpty(strEmail))
                {
                    strEmail = senderAddress;
                }

                // Releases the temporary COM objects right away instead of leaving them for the
                // garbage collector.
                Marshal.ReleaseComObject(oTempRecipient);
                Marshal.ReleaseComObject(oTempMailItem);


            }
            catch (System.Exception eX)
            {
                Util.LogException(eX);
                // Any failure also falls back to returning the input address.
                strEmail = senderAddress;
            }
            return strEmail;
        }

        #endregion
    }
}
