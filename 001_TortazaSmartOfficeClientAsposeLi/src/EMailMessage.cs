/*
 * Wraps an Aspose.Email MailMessage so callers can either load an existing EML, MHTML or MSG file
 * and read its fields and attachments, or assemble a new message and write it to a temporary EML
 * file. Field values, recipient lists, attachment paths and linked-resource paths are held in
 * private fields and copied onto the message only inside CreateEmlMessage, while the property
 * getters read straight from the current message. AddRecipients registers recipient lists, and
 * GetRecipient turns them into comma-joined bare addresses. ProcessLinkedResource embeds linked
 * files and rewrites matching paths in the HTML body to cid references. Load replaces the message
 * object, so held values apply to whichever message is current when CreateEmlMessage runs.
 */
using System;
using System.Collections.Generic;
using Aspose.Email.Mail;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    public class EMailMessage
    {
        #region Private Declarations
        /// <summary>
        /// The message that the getters read and that Load, Save, SendUsing and CreateEmlMessage
        /// act on; the constructor creates an empty one and Load swaps in a parsed one.
        /// </summary>
        private MailMessage _MailMessage;
        /// <summary>
        /// Keyed by eRecipientType; each value is an ArrayList of address strings, which
        /// GetRecipient reduces to bare addresses.
        /// </summary>
        private System.Collections.Hashtable _Recipients;
        /// <summary>
        /// CreateEmlMessage overwrites this field and the next four from Recipients before using
        /// them, so text given through the From, To, CC, Bcc and ReplyTo setters is replaced by the
        /// recipient lists.
        /// </summary>
        private string _from =string.Empty;
        private string _to = string.Empty;
        private string _cc = string.Empty;
        private string _bcc = string.Empty;
        private string _replyTo = string.Empty;
        /// <summary>
        /// Empty strings here mean the message value is left as it is, because CreateEmlMessage
        /// copies only non-empty subject and body text.
        /// </summary>
        private string _subject = string.Empty;
        private string _textBody = string.Empty;
        private string _htmlBody = string.Empty;
        private bool? _IsHtmlBody;
        /// <summary>
        /// File paths that CreateEmlMessage attaches; SaveAttachments also appends each file it
        /// writes.
        /// </summary>
        private System.Collections.ArrayList _Attachments;
        /// <summary>
        /// Paths of existing files, without duplicates, that ProcessLinkedResource embeds into the
        /// HTML body.
        /// </summary>
        private List<string> _LinkedResource = new List<string>();
        #endregion Private Declarations

        #region Public Properties
        /// <summary>
        /// Like the other string properties below, the getter reads the live message while the
        /// setter only stores a value for CreateEmlMessage, so a value just set is not seen through
        /// the getter until that method runs.
        /// </summary>
        public string HtmlBody
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.HtmlBody; 
                else
                    return string.Empty;
            }
            set { _htmlBody = value; }
        }

        public string From
        {
            get
            {
                if(_MailMessage != null)
                    return _MailMessage.From.ToString();
                else
                    return string.Empty;
            }
            set { _from = value; }
        }

        public string To
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.To.ToString();
                else
                    return string.Empty;
             }
            set { _to = value; }
        }

        public string CC
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.CC.ToString(); 
                else
                    return string.Empty;
             }
            set { _cc = value; }
        }

        public string Bcc
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.Bcc.ToString(); 
                else
                    return string.Empty;
             }
            set { _bcc = value; }
        }

        public string ReplyTo
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.ReplyToList.ToString(); 
                else
                    return string.Empty;
            }
            set { _replyTo = value; }
        }

        public string Subject
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.Subject; 
                else
                    return string.Empty;
            }
            set { _subject = value; }
        }

        public string TextBody
        {
            get 
            {
                if(_MailMessage != null)
                    return _MailMessage.Body; 
                else
                    return string.Empty;
            }
            set { _textBody = value; }
        }

        /// <summary>
        /// Returns false when there is no message; the setter fills the nullable flag rather than
        /// the message.
        /// </summary>
        public bool IsHtmlBody
        {
            get
            {
                if (_MailMessage != null)
                    return _MailMessage.IsBodyHtml;
                else
                    return false;
            }
            set { _IsHtmlBody = value; }
        }

        public System.Collections.Hashtable Recipients
        {
            get { return _Recipients; }
            set { _Recipients = value; }
        }

        public System.Collections.ArrayList Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

        /// <summary>
        /// Counts attachments on the current message, not the paths in Attachments, so for a new
        /// message it stays zero until CreateEmlMessage adds them.
        /// </summary>
        public int AttachmentCount
        {
            get { return _MailMessage.Attachments.Count; }
        }
        #endregion Public Properties

        /// <summary>
        /// Chooses the load and save options used by Load and Save.
        /// </summary>
        public enum eMessageFormat
        {
            EML,
                MHTML,
                MSG
        }

        /// <summary>
        /// Registers the Aspose license from the named file before creating the message and the
        /// empty collections; a licensing failure is rethrown and no object is produced.
        /// </summary>
        public EMailMessage()
        {
            try
            {
                Aspose.Email.License license = new Aspose.Email.License();
                license.SetLicense(@"Aspose.Total_New.lic");

                _MailMessage = new MailMessage();
                _Attachments = new System.Collections.ArrayList();
                _Recipients = new System.Collections.Hashtable();
            }
            catch(Exception ex)
            { throw ex; }
        }

        public void Load(string FileName, eMessageFormat MessageFmt)
        {
            try
            {
                // Starting with the MHTML options means a format value outside the three cases
                // below still loads as MHTML.
                Aspose.Email.Mail.LoadOptions option = new Aspose.Email.Mail.MhtmlLoadOptions();
                switch(MessageFmt)
                {
                    case eMessageFormat.EML:
                        option = new Aspose.Email.Mail.EmlLoadOptions();
                        break;
                    case eMessageFormat.MHTML:
                        option = new Aspose.Email.Mail.MhtmlLoadOptions();
                        break;
                    case eMessageFormat.MSG:
                        option = new Aspose.Email.Mail.MsgLoadOptions();
                        break;
                }

                // The loaded message replaces the current one, discarding anything
                // CreateEmlMessage or SendUsing had put on it.
                this._MailMessage = MailMessage.Load(FileName, option);
            }
            catch(Exception ex)
            { throw ex; }
        }

        public void Save(string filepath, eMessageFormat MessageFmt)
        {
            try
            {
                // EML is both the first case and the fallback for any other format value.
                Aspose.Email.Mail.SaveOptions SaveOpt = SaveOptions.DefaultEml;
                switch(MessageFmt)
                {
                    case eMessageFormat.EML:
                        SaveOpt = SaveOptions.DefaultEml;
                        break;
                    case eMessageFormat.MHTML:
                        SaveOpt = SaveOptions.DefaultMhtml;
                        break;
                    case eMessageFormat.MSG:
                        SaveOpt = SaveOptions.DefaultMsg;
                        break;
                }
                this._MailMessage.Save(filepath, SaveOpt);
            }
            catch(Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Sets From on the current message at once, unlike the From setter; CreateEmlMessage still
        /// replaces it when the FROM recipient list is non-empty.
        /// </summary>
        public void SendUsing(string fromAddress, string dispName)
        {
            try
            {
                if(this._MailMessage != null)
                    this._MailMessage.From = new MailAddress(fromAddress, dispName, false);
            }
            catch(Exception ex)
            { throw ex; }
        }
         
        public string CreateEmlMessage()
        {
            string filePath = string.Empty;
            try
            {
                // Each list becomes a comma-separated string of bare addresses, e.g. two TO
                // entries give "a,b"; GetRecipient drops display names.
                _from = GetRecipient(eRecipientType.FROM,",");
                _to = GetRecipient(eRecipientType.TO,",");
                _cc = GetRecipient(eRecipientType.CC,",");
                _bcc = GetRecipient(eRecipientType.BCC,",");
                _replyTo = GetRecipient(eRecipientType.REPLY,",");

                // The strings are converted to the library's address types: the FROM string to a
                // single MailAddress, the others to collections.
                if(!string.IsNullOrEmpty(_from))
                    _MailMessage.From = (MailAddress)_from;

                if(!string.IsNullOrEmpty(_to))
                    _MailMessage.To = (MailAddressCollection)_to;

                if(!string.IsNullOrEmpty(_cc))
                    _MailMessage.CC = (MailAddressCollection)_cc;

                if(!string.IsNullOrEmpty(_bcc))
                    _MailMessage.Bcc = (MailAddressCollection)_bcc;

                if(!string.IsNullOrEmpty(_replyTo))
                    _MailMessage.ReplyToList = (MailAddressCollection)_replyTo;

                if(!string.IsNullOrEmpty(_subject))
                    _MailMessage.Subject = _subject;

                if(!string.IsNullOrEmpty(_textBody))
                    _MailMessage.Body = _textBody;

                if(!string.IsNullOrEmpty(_htmlBody))
                    _MailMessage.HtmlBody = _htmlBody;

                // Only overwritten when IsHtmlBody was set.
                if(_IsHtmlBody.HasValue)
                    _MailMessage.IsBodyHtml = _IsHtmlBody.Value;

                // Each stored path becomes an attachment built from that file.
                foreach(string fileName in _Attachments)
                {
                    Aspose.Email.Mail.Attachment attachedFile = new Aspose.Email.Mail.Attachment(fileName);
                    _MailMessage.Attachments.Add(attachedFile);
                }

                // Runs after HtmlBody is assigned so that the cid rewrite works on the final body
                // text.
                this.ProcessLinkedResource();

                // Each call gets a new random folder from Util.GetTempFolder and a base-36 name of
                // up to five characters; if the folder cannot be made, the empty folder string
                // leaves a bare file name, which resolves against the current directory.
                filePath = System.IO.Path.Combine(Util.GetTempFolder(), Util.GetUniqueString(5) + ".eml");

                _MailMessage.Save(filePath, Aspose.Email.Mail.SaveOptions.DefaultEml);
            }
            catch(Exception ex)
            { throw ex; }
            // The caller gets the path of the written file; on failure the exception is rethrown
            // before any path is returned.
            return filePath;
        }

        /// <summary>
        /// Expects address to be an ArrayList of address strings. A null value is ignored, and the
        /// first list stored for a type is kept while later ones for that type are ignored. A value
        /// that is not an ArrayList is dropped without any error.
        /// </summary>
        public void AddRecipients(eRecipientType type, object address)
        {
            try
            {
                System.Collections.ArrayList arr = null;
                if(this._Recipients == null)
                    this._Recipients = new System.Collections.Hashtable();

                if(address != null)
                    arr = (System.Collections.ArrayList)address;

                if(arr != null && !this._Recipients.Contains(type))
                    this._Recipients.Add(type, arr);
            }
            catch(Exception ex)
            {
                
            }
            
        }

        /// <summary>
        /// A type that is missing gives an empty string. For a present type each item must be a
        /// string, and Util.GetMailAddress keeps the text inside angle brackets or, if there is
        /// none, the whole item.
        /// </summary>
        private string GetRecipient(eRecipientType type, string Separator)
        {
            string temp = string.Empty;
            try
            {
                if(this._Recipients.ContainsKey(type))
                {
                    List<string> address = new  List<string>();
                    foreach(object item in (System.Collections.ArrayList)this._Recipients[type])
                    {
                        string mailid = string.Empty;
                        string DisPlayName = string.Empty;
                        Util.GetMailAddress((string)item, ref mailid, ref DisPlayName);
                        address.Add(mailid);
                    }
                    temp = string.Join(Separator,address.ToArray());
                }
            }
            catch(Exception ex)
            { throw ex; }
            return temp;
        }

        /// <summary>
        /// Writes every attachment of the current message into sDirPath under its own file name and
        /// records each written path in Attachments; a failure ends the loop without an error being
        /// raised, and later attachments are not written.
        /// </summary>
        public void SaveAttachments(string sDirPath)
        {
            try
            {
                if (_MailMessage != null)
                {
                    Aspose.Email.Mail.AttachmentCollection attachedFiles = _MailMessage.Attachments;

                    for (int count = 0; count < attachedFiles.Count; count++)
                    {
                        Aspose.Email.Mail.Attachment file = attachedFiles[count];
                        // Path.GetFileName strips any folder part from the attachment name before
                        // it is joined to the directory with a backslash.
                        string filename = sDirPath + "\\" + System.IO.Path.GetFileName(file.Name);
                        file.Save(filename);

                        if (_Attachments == null)
                            _Attachments = new System.Collections.ArrayList();

                        this._Attachments.Add(filename);
                    }
                }
            }
            catch(Exception ex)
            { }
        }

        /// <summary>
        /// Keeps only files that exist at the time of the call; duplicates are detected by exact,
        /// case-sensitive path text.
        /// </summary>
        public void AddLinkedResource(string resourcePath)
        {
            try
            {
                if(System.IO.File.Exists(resourcePath) && !_LinkedResource.Contains(resourcePath))
                    this._LinkedResource.Add(resourcePath);
            }
            catch (Exception ex)
            { 
            }
        }
        /// <summary>
        /// For each linked file, gives it a new content id, replaces its parent-folder-plus-name
        /// path in the HTML body with "cid:" and that id, and adds it to the message as a linked
        /// resource. The rewritten body is then stored back.
        /// </summary>
        private void ProcessLinkedResource()
        {
            try
            {
                if (this._LinkedResource.Count > 0)
                {
                    string htmlBody = _MailMessage.HtmlBody;
                    foreach (string resource in this._LinkedResource)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(resource);

                        // Both separators are tried because the body may refer to the file either
                        // way, and only the immediate parent folder name is used:
                        // C:\site\images\logo.png matches "images\logo.png" and "images/logo.png".
                        string fPath = fi.Directory.Name + "\\" + fi.Name;
                        string fPathfrBody = fi.Directory.Name + "/" + fi.Name;

                        // A base-36 id of at most eight characters serves as both the resource's
                        // content id and the cid target written into the body.
                        string fPathID = Util.GetUniqueString(8);
                        string cid = string.Format("cid:{0}", fPathID);

                        htmlBody = htmlBody.Replace(fPath, cid);
                        htmlBody = htmlBody.Replace(fPathfrBody, cid);

                        // The library derives the media type from the file name.
                        Aspose.Email.Mail.LinkedResource resrc = new LinkedResource(fi.FullName, Aspose.Email.Mime.MediaTypeNames.ParseName(fi.FullName));
                        resrc.ContentId = fPathID;

                        this._MailMessage.LinkedResources.Add(resrc);
                    }
                    // The rewritten body is kept in _htmlBody as well, so a later CreateEmlMessage
                    // starts from the cid version.
                    this._htmlBody = htmlBody;
                    this._MailMessage.HtmlBody = this._htmlBody;
                }
            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Keys for Recipients; CreateEmlMessage reads FROM, TO, CC, BCC and REPLY.
        /// </summary>
        public enum eRecipientType
        {
            ORIG,
                TO,
                CC,
                BCC,
                REPLY,
                FROM
        }
    }
}
