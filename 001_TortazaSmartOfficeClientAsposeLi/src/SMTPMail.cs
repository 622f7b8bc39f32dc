/*
 * Collects the settings for one outgoing mail (body or body file, subject, encodings, priority,
 * sensitivity, recipients, attachments and custom headers) and sends it over SMTP with
 * Aspose.Email. Nothing is built until Send or SendAsync runs. Each of these calls GetMailMessage
 * to assemble a new MailMessage from the stored state, then opens a new SmtpClient with the host,
 * port, credentials and SSL flag. Recipients are kept per eRecipientType as Recipient objects, and
 * the private AddRecipient overload maps them onto the message. Since the state is read only at
 * send time, changes made between sends show up in the next send.
 */
using System;
using System.Collections;
using Aspose.Email.Mail;
using System.Text;

/// <summary>
/// Summary description for SMTPMail.
/// </summary>
namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    public class SMTPMail
    {
        #region Enumerations
        /// <summary>
        /// TEXT puts Body in the plain body, while HTML and MHTML put it in the HTML body; MHTML
        /// also selects the MHTML loader when BodyFromFile is used.
        /// </summary>
        public enum eBodyFormat
        {
            TEXT,
                HTML,
                MHTML
        }

        /// <summary>
        /// GetMailMessage casts this to MailPriority by integer value, so the member order decides
        /// which library priority is sent.
        /// </summary>
        public enum ePriority
        {
            NORMAL,
                LOW,
                HIGH
        }

        /// <summary>
        /// GetMailMessage casts this to MailSensitivity by integer value, so the member order
        /// decides which library sensitivity is sent.
        /// </summary>
        public enum eSensitivity
        {
            NONE,
                NORMAL,
                PERSONAL,
                PRIVATE,
                COMPANYCONFIDENTIAL
        }

        /// <summary>
        /// Keys of the recipient table; SENDER and FROM use only the first address added.
        /// </summary>
        public enum eRecipientType
        {
            SENDER,
                TO,
                CC,
                BCC,
                FROM,
                REPLYTO
        }
        #endregion Enumerations

        #region Private Declarations
        private string _body = string.Empty;
        private string _file = string.Empty;
        private string _subject = string.Empty;

        /// <summary>
        /// Both start at Encoding.Default and are copied onto the message on every build.
        /// </summary>
        private Encoding _bodyencoding = Encoding.Default;
        private Encoding _subjectencoding = Encoding.Default;

        /// <summary>
        /// When not set, these take the first member of each enum: TEXT, NORMAL and NONE.
        /// </summary>
        private eBodyFormat _bodyformat;
        private ePriority _priority;
        private eSensitivity _sensitivity;
        private bool _enableSSL = false;

        /// <summary>
        /// Maps each eRecipientType to an ArrayList of Recipient objects, created the first time
        /// that type is added.
        /// </summary>
        private Hashtable _recipients;
        /// <summary>
        /// Attachment paths, which AddAttachment stores upper-cased.
        /// </summary>
        private ArrayList _attachments;

        private string _host = string.Empty;
        /// <summary>
        /// Used as the SMTP port unless a constructor or Port sets another value.
        /// </summary>
        private int _port = 25;
        private string _username = string.Empty;
        private string _password = string.Empty;

        /// <summary>
        /// Custom header names mapped to values; the first value set for a name is kept.
        /// </summary>
        private Hashtable _MailHeader = new Hashtable();
        #endregion Private Declarations
        public string Subject
        {
            get { return _subject; }
            set { _subject = value;}
        }

        public Encoding SubjectEncoding
        {
            get { return _subjectencoding;}
            set { _subjectencoding = value;}
        }

        public string Body 
        {
            get { return _body;}
            set {_body = value;}
        }

        public Encoding BodyEncoding
        {
            get { return _bodyencoding;}
            set { _bodyencoding = value;}
        }

        /// <summary>
        /// Path to a saved message. When it names an existing file, GetMailMessage loads the
        /// message from that file and Body is not used.
        /// </summary>
        public string BodyFromFile
        {
            get{return _file;}
            set{_file = value;}
        }

        public eBodyFormat BodyFormat
        {
            get {return _bodyformat;}
            set { _bodyformat = value;}
        }

        public ePriority Priority
        {
            get { return _priority;}
            set {_priority = value;}
        }

        public eSensitivity Sensitivity
        {
            get {return _sensitivity;}
            set {_sensitivity = value;}
        }

        public bool EnableSSL
        {
            get { return _enableSSL; }
            set { _enableSSL = value; }
        }

        public string Host
        {
            get {return _host;}
            set {_host = value;}
        }

        public int Port
        {
            get {return _port;}
            set {_port = value;}
        }

        public string UserName
        {
            get { return _username;}
            set {_username = value;}
        }

        public string  Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Registers the Aspose license from the named file, then creates the empty recipient and
        /// attachment collections.
        /// </summary>
        public SMTPMail()
        {
            try
            {
                Aspose.Email.License license = new Aspose.Email.License();
                license.SetLicense(@"Aspose.Total_New.lic");

                _recipients = new Hashtable();
                _attachments = new ArrayList();
            }
            catch(Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// The parameterless constructor runs first, so the license and collections exist before
        /// the connection settings are stored.
        /// </summary>
        public SMTPMail(string host, int port, string username, string password):this()
        {
            try
            {
                this._host = host;
                this._port = port;
                this._username = username;
                this._password = password;
            }
            catch(Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Builds the message and sends it synchronously through a new client on each call, letting
        /// the library choose the authentication method.
        /// </summary>
        public void Send()
        {
            try
            {
                MailMessage mail = GetMailMessage();
                if(mail != null)
                {
                    SmtpClient client = new SmtpClient(this._host, this._port, this._username, this._password);
                    client.AuthenticationMethod = SmtpAuthentication.Auto;
                    client.EnableSsl = this._enableSSL;
                    client.Send(mail);
                }
            }
            catch(Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Same setup as Send, but the library call starts the send and returns; the user state
        /// passed along is an empty string.
        /// </summary>
        public void SendAsync()
        {
            try
            {
                MailMessage mail = GetMailMessage();
                if (mail != null)
                {
                    SmtpClient client = new SmtpClient(this._host, this._port, this._username, this._password);
                    client.AuthenticationMethod = SmtpAuthentication.Auto;
                    client.EnableSsl = this._enableSSL;
                    string userstate = string.Empty;
                    client.SendAsync(mail, userstate);
                }
            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Builds a new message on every call. It loads BodyFromFile or fills a body and adds the
        /// headers, then sets the subject and encodings, recipients, attachments, priority and
        /// sensitivity, in that order. Failures are rethrown.
        /// </summary>
        private MailMessage GetMailMessage()
        {
            MailMessage mail = null;
            try
            {
                if(!string.IsNullOrEmpty(this._file) && System.IO.File.Exists(_file))
                {
                    // Any format other than MHTML reads the file as MSG.
                    if(_bodyformat == eBodyFormat.MHTML)
                    {
                        mail = MailMessage.Load(_file, new MhtmlLoadOptions());
                    }
                    else
                    {
                        mail = MailMessage.Load(_file, new MsgLoadOptions());
                    }
                }
                else
                {
                    mail = new MailMessage();
                    // Only TEXT goes to the plain body; HTML and MHTML both go to the HTML body.
                    if(this._bodyformat == eBodyFormat.TEXT) 
                        mail.Body = this._body;
                    else
                        mail.HtmlBody = this._body;
                }

                if(_MailHeader.Count > 0)
                {
                    IEnumerator enm = _MailHeader.Keys.GetEnumerator();
                    while(enm.MoveNext())
                    {
                        string Keyval = enm.Current.ToString();
                        string valtoAddString = _MailHeader[Keyval].ToString();
                        mail.Headers.Add(Keyval, valtoAddString); 
                    }
                }

                // Applied even when the message came from a file, so an empty Subject replaces the
                // loaded subject.
                mail.Subject = _subject;
                mail.SubjectEncoding = _subjectencoding;
                mail.BodyEncoding = _bodyencoding;

                
                // Each type changes the message only when it has entries, so recipients in a
                // loaded file stay unless they are replaced.
                AddRecipient(ref mail, eRecipientType.SENDER);
                AddRecipient(ref mail, eRecipientType.TO);
                AddRecipient(ref mail, eRecipientType.CC);
                AddRecipient(ref mail, eRecipientType.BCC);
                AddRecipient(ref mail, eRecipientType.FROM);
                AddRecipient(ref mail, eRecipientType.REPLYTO);

                // Appended to any attachments already present in a loaded file.
                foreach(string innFile in _attachments)
                {
                    mail.AddAttachment(new Aspose.Email.Mail.Attachment(innFile));
                }

                mail.Priority = (MailPriority)_priority;
                mail.Sensitivity = (MailSensitivity)_sensitivity;
            }
            catch(Exception ex)
            {
                mail = null;
                throw ex;
            }

            return mail;
        }

        #region Recipient Methods
        /// <summary>
        /// No duplicate check is made; each call appends the recipient to the list for its type.
        /// </summary>
        public void AddRecipient(Recipient recipient, eRecipientType type)
        {
            try
            {
                if(!this._recipients.ContainsKey(type))
                {
                    _recipients.Add(type, new ArrayList());
                }
                ((ArrayList)_recipients[type]).Add(recipient);
            }
            catch(Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing file. Paths are upper-cased before the
        /// duplicate check, so paths that differ only in case are added once.
        /// </summary>
        public void AddAttachment(string filename)
        {
            try
            {
                if(!System.IO.File.Exists(filename))
                {
                    throw new System.IO.FileNotFoundException(filename);
                }

                filename = filename.ToUpper();

                if(!this._attachments.Contains(filename))
                {
                    _attachments.Add(filename);  
                }
            }
            catch(Exception ex)
            { throw ex; }
        }
        /// <summary>
        /// Turns the stored Recipient objects of one type into a MailAddressCollection and assigns
        /// it to the message; with two FROM entries, for example, From is set to the first only.
        /// </summary>
        private void AddRecipient(ref MailMessage mail, eRecipientType type)
        {
            try
            {
                if(_recipients.ContainsKey(type))
                {
                    MailAddressCollection col = new MailAddressCollection();
                    foreach(Recipient recipient in ((ArrayList)_recipients[type])) 
                    {
                        string address = recipient.Address;
                        string displayname = recipient.DisplayName;
                        col.Add(new MailAddress(address, displayname, false));
                    }
                    if(col.Count > 0)
                    {
                        switch(type)
                        {
                            case eRecipientType.SENDER:
                                mail.Sender = col[0];
                                break;
                            case eRecipientType.TO:
                                mail.To = col;
                                break;
                            case eRecipientType.CC:
                                mail.CC = col;
                                break;
                            case eRecipientType.BCC:
                                mail.Bcc = col;
                                break;
                            case eRecipientType.FROM:
                                mail.From = col[0];
                                break;
                            case eRecipientType.REPLYTO:
                                mail.ReplyToList = col;
                                break;
                        }
                    }
                }
            }
            catch(Exception ex)
            { throw ex; }
        }
        #endregion Recipient Methods

        #region Private Methods
        /// <summary>
        /// Adds the header only when the name is not yet present, so a later call with the same
        /// name does not change the value; names that differ in case count as different.
        /// </summary>
        public void SetCustomHeader(string key, string value)
        {
            try
            {
                if(!_MailHeader.Contains(key))
                {
                    _MailHeader.Add(key, value);
                }
            }
            catch(Exception ex)
            { throw ex; }
        }
        #endregion Private Methods
    }
}
