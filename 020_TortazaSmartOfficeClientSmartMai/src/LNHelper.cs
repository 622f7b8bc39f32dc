using System;
using System.Collections.Generic;
using System.IO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
    /// <summary>
    /// Collects one Notes mail as the agent hands it over (attributes, recipients, attachment
    /// names) and builds the "Mail" SmartObject that SmartPost.exe posts.
    /// </summary>
    internal class LNHelper
    {
        /// <summary>
        /// GetSmartObject fills this same object in place. A second call sets the attributes again
        /// and appends the attachments object once more.
        /// </summary>
        private readonly SmartObject m_Mail = new SmartObject();
        private readonly List<string> m_To = new List<string>();
        private readonly List<string> m_Cc = new List<string>();
        private readonly List<string> m_Bcc = new List<string>();
        private readonly List<string> m_Attachments = new List<string>();

        public LNHelper()
        {
            m_Mail.Name = "Mail";
        }

        public void AddAttrToSOObject(string name, string value)
        {
            m_Mail.SetAttrValue(name, value);
        }

        public string GetAttrValue(string name)
        {
            return m_Mail.GetAttrValue(name);
        }

        public void AddRecipient(ADDRESSTYPE type, string address)
        {
            if (string.IsNullOrEmpty(address))
                return;
            (type == ADDRESSTYPE.TO ? m_To : type == ADDRESSTYPE.CC ? m_Cc : m_Bcc).Add(address);
        }

        /// <summary>
        /// fileName is the name of a file in Util.GetTempNotesAttachFolder().
        /// </summary>
        public void AddMailAttachment(string fileName)
        {
            // Each name is kept once, in the order added. The comparison is case-sensitive, so
            // "a.pdf" and "A.PDF" are both kept.
            if (!string.IsNullOrEmpty(fileName) && !m_Attachments.Contains(fileName))
                m_Attachments.Add(fileName);
        }

        public SmartObject GetSmartObject()
        {
            SmartObject mail = m_Mail;
            try
            {
                // The address fields to match, as the posting options dialog sets them; a missing
                // option keeps To, Cc and From on and Bcc off.
                bool bTo = GetOption(Setting.key_TO, true);
                bool bCc = GetOption(Setting.key_CC, true);
                bool bBcc = GetOption(Setting.key_BCC, false);
                bool bFrom = GetOption(Setting.key_FROM, true);

                mail.SetAttrValue(MailProp.AppName, ResourceHelper.AppName);
                // An empty list leaves the attribute unchanged, whether unset or set through
                // AddAttrToSOObject.
                if (m_To.Count > 0)
                    mail.SetAttrValue(MailProp.To, string.Join(";", m_To));
                if (m_Cc.Count > 0)
                    mail.SetAttrValue(MailProp.CC, string.Join(";", m_Cc));
                if (m_Bcc.Count > 0)
                    mail.SetAttrValue(MailProp.BCC, string.Join(";", m_Bcc));

                // Bit sum: From 2, To 4, Cc 8, Bcc 16.
                int opted = (bFrom ? 2 : 0) + (bTo ? 4 : 0) + (bCc ? 8 : 0) + (bBcc ? 16 : 0);
                // With the defaults the sum is 2 + 4 + 8 = 14. All four on gives 30.
                mail.SetAttrValue(MailProp.OptedOption, opted.ToString());
                mail.SetAttrValue(MailProp.FromSelected, bFrom ? "1" : "0");

                SmartObject attachments = GetAttachmentsObject();
                if (attachments != null)
                    mail.AppendSmartObject(attachments);
            }
            catch (Exception ex)
            {
                // Any failure returns null, but m_Mail keeps whatever was set before the error.
                mail = null;
                Util.LogException(ex);
            }
            return mail;
        }

        private SmartObject GetAttachmentsObject()
        {
            // With no names, no Attachments child is added at all.
            if (m_Attachments.Count == 0)
                return null;

            string folder = Util.GetTempNotesAttachFolder();
            SmartObject attachments = new SmartObject();
            attachments.Name = MailProp.Attachments;
            attachments.IsArray = true;
            foreach (string name in m_Attachments)
            {
                // The folder already ends with "\", so the name is appended directly.
                FileInfo fileInfo = new FileInfo(folder + name);
                // Missing or empty files are skipped. If all are skipped, an empty array object is
                // still returned and appended.
                if (!fileInfo.Exists || fileInfo.Length == 0)
                    continue;

                SmartObject soAttachment = new SmartObject();
                soAttachment.Name = fileInfo.Name;
                soAttachment.SetAttrValue(MailProp.AttachmentName, fileInfo.Name);
                soAttachment.SetAttrValue(MailProp.AttachmentContentType, SmartOfficeClientLib.Registry.GetMIMETypeByExtn(fileInfo.Extension));
                soAttachment.SetAttrValue(MailProp.DisplayFileTypeText, SmartOfficeClientLib.Registry.GetDescriptionByExtn(fileInfo.Extension));
                soAttachment.SetAttrValue(MailProp.AttachementPath, fileInfo.FullName);
                soAttachment.SetAttrValue(MailProp.AttachementSize, fileInfo.Length.ToString());
                soAttachment.SetAttrValue(MailProp.AttachementSizeText, Util.GetFileSizeText(fileInfo.Length));
                soAttachment.SetAttrValue(MailProp.AttachementDirPath, folder);
                attachments.AppendSmartObject(soAttachment);
            }
            return attachments;
        }

        private static bool GetOption(string key, bool defaultValue)
        {
            string value = Util.GetPostingOption(key);
            // A missing or empty value uses the default. Any other value counts as on only for "1"
            // or "true".
            return string.IsNullOrEmpty(value) ? defaultValue : Util.ToBool(value);
        }
    }
}
