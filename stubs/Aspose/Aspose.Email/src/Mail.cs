// Stand-in for Aspose.Email (the paid mail library), Aspose.Email.Mail namespace: messages are
// kept in memory and read/written as MIME (.eml, .mhtml) through the served MimeKit package;
// SMTP goes through System.Net.Mail. Outlook .msg has no served reader/writer: the stand-in
// reads and writes MIME for it too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Email.Mime
{
    public static class MediaTypeNames
    {
        public static string ParseName(string fileName)
        {
            return MimeKit.MimeTypes.GetMimeType(fileName);
        }
    }
}

namespace Aspose.Email.Mail
{
    public enum MailPriority { Normal = 0, Low = 1, High = 2 }
    public enum MailSensitivity { None = 0, Normal = 1, Personal = 2, Private = 3, CompanyConfidential = 4 }
    public enum SmtpAuthentication { Auto = 0 }

    public abstract class LoadOptions { }
    public class EmlLoadOptions : LoadOptions { }
    public class MhtmlLoadOptions : LoadOptions { }
    public class MsgLoadOptions : LoadOptions { }

    public class SaveOptions
    {
        public static SaveOptions DefaultEml { get { return new SaveOptions(); } }
        public static SaveOptions DefaultMhtml { get { return new SaveOptions(); } }
        public static SaveOptions DefaultMsg { get { return new SaveOptions(); } }
    }

    public class MailAddress
    {
        public string Address { get; private set; }
        public string DisplayName { get; private set; }

        public MailAddress(string address) : this(address, string.Empty, false) { }
        /// <summary>
        /// ignoreSmtpCheck is ignored and no address is checked here; Aspose validates the address
        /// format unless it is true.
        /// </summary>
        public MailAddress(string address, string displayName, bool ignoreSmtpCheck)
        {
            Address = address;
            DisplayName = displayName ?? string.Empty;
        }

        public static explicit operator MailAddress(string address)
        {
            MimeKit.MailboxAddress box = MimeKit.MailboxAddress.Parse(address);
            return new MailAddress(box.Address, box.Name, false);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Address : "\"" + DisplayName + "\" <" + Address + ">";
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        public static explicit operator MailAddressCollection(string addresses)
        {
            MailAddressCollection col = new MailAddressCollection();
            foreach (MimeKit.MailboxAddress box in MimeKit.InternetAddressList.Parse(addresses).Mailboxes)
                col.Add(new MailAddress(box.Address, box.Name, false));
            return col;
        }
    }

    public class Attachment
    {
        internal byte[] Data;
        public string Name { get; set; }
        public string ContentType { get; set; }

        public Attachment(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
            Name = Path.GetFileName(fileName.Replace('\\', Path.DirectorySeparatorChar));
            ContentType = MimeKit.MimeTypes.GetMimeType(Name);
        }

        internal Attachment(string name, byte[] data, string contentType)
        {
            Name = name; Data = data; ContentType = contentType;
        }

        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, Data);
        }
    }

    public class AttachmentCollection : List<Attachment> { }

    public class LinkedResource
    {
        internal byte[] Data;
        public string ContentType { get; private set; }
        public string ContentId { get; set; }

        public LinkedResource(string fileName, string contentType)
        {
            Data = File.ReadAllBytes(fileName);
            ContentType = contentType;
            ContentId = MimeKit.Utils.MimeUtils.GenerateMessageId();
        }
    }

    public class LinkedResourceCollection : List<LinkedResource> { }

    public class HeaderCollection : System.Collections.Specialized.NameValueCollection { }

    public class MailMessage
    {
        public MailAddress From { get; set; }
        public MailAddress Sender { get; set; }
        public MailAddressCollection To { get; set; } = new MailAddressCollection();
        public MailAddressCollection CC { get; set; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; set; } = new MailAddressCollection();
        public MailAddressCollection ReplyToList { get; set; } = new MailAddressCollection();
        public string Subject { get; set; } = string.Empty;
        public Encoding SubjectEncoding { get; set; }
        public Encoding BodyEncoding { get; set; }
        public string Body { get; set; } = string.Empty;
        public string HtmlBody { get; set; } = string.Empty;
        public bool IsBodyHtml { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();
        public LinkedResourceCollection LinkedResources { get; } = new LinkedResourceCollection();
        public HeaderCollection Headers { get; } = new HeaderCollection();
        public MailPriority Priority { get; set; }
        public MailSensitivity Sensitivity { get; set; }

        public void AddAttachment(Attachment attachment)
        {
            Attachments.Add(attachment);
        }

        public static MailMessage Load(string fileName, LoadOptions options)
        {
            MimeKit.MimeMessage mime = MimeKit.MimeMessage.Load(fileName);
            MailMessage msg = new MailMessage();
            MimeKit.MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null) msg.From = new MailAddress(from.Address, from.Name, false);
            if (mime.Sender != null) msg.Sender = new MailAddress(mime.Sender.Address, mime.Sender.Name, false);
            msg.To = ToCollection(mime.To);
            msg.CC = ToCollection(mime.Cc);
            msg.Bcc = ToCollection(mime.Bcc);
            msg.ReplyToList = ToCollection(mime.ReplyTo);
            // Priority, Sensitivity, custom headers and inline linked resources are not read back
            // from the file, where Aspose's loader fills them.
            msg.Subject = mime.Subject ?? string.Empty;
            msg.Body = mime.TextBody ?? string.Empty;
            msg.HtmlBody = mime.HtmlBody ?? string.Empty;
            msg.IsBodyHtml = mime.HtmlBody != null;
            foreach (MimeKit.MimePart part in mime.Attachments.OfType<MimeKit.MimePart>())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    part.Content.DecodeTo(ms);
                    msg.Attachments.Add(new Attachment(part.FileName, ms.ToArray(), part.ContentType.MimeType));
                }
            }
            return msg;
        }

        public void Save(string fileName, SaveOptions options)
        {
            ToMime().WriteTo(fileName);
        }

        internal MimeKit.MimeMessage ToMime()
        {
            MimeKit.MimeMessage mime = new MimeKit.MimeMessage();
            if (From != null) mime.From.Add(ToMailbox(From));
            if (Sender != null) mime.Sender = ToMailbox(Sender);
            mime.To.AddRange(To.Select(ToMailbox));
            mime.Cc.AddRange(CC.Select(ToMailbox));
            mime.Bcc.AddRange(Bcc.Select(ToMailbox));
            mime.ReplyTo.AddRange(ReplyToList.Select(ToMailbox));
            // Sensitivity is not written to the file here, unlike Aspose.
            mime.Subject = Subject;
            foreach (string key in Headers.AllKeys)
                mime.Headers.Add(key, Headers[key]);
            mime.Priority = Priority == MailPriority.High ? MimeKit.MessagePriority.Urgent : Priority == MailPriority.Low ? MimeKit.MessagePriority.NonUrgent : MimeKit.MessagePriority.Normal;
            MimeKit.BodyBuilder body = new MimeKit.BodyBuilder();
            body.TextBody = string.IsNullOrEmpty(Body) ? null : Body;
            body.HtmlBody = string.IsNullOrEmpty(HtmlBody) ? null : HtmlBody;
            foreach (LinkedResource res in LinkedResources)
            {
                MimeKit.MimeEntity entity = body.LinkedResources.Add(res.ContentId, res.Data, MimeKit.ContentType.Parse(res.ContentType));
                entity.ContentId = res.ContentId;
            }
            foreach (Attachment att in Attachments)
                body.Attachments.Add(att.Name, att.Data, MimeKit.ContentType.Parse(att.ContentType));
            mime.Body = body.ToMessageBody();
            return mime;
        }

        private static MailAddressCollection ToCollection(MimeKit.InternetAddressList list)
        {
            MailAddressCollection col = new MailAddressCollection();
            foreach (MimeKit.MailboxAddress box in list.Mailboxes)
                col.Add(new MailAddress(box.Address, box.Name, false));
            return col;
        }

        private static MimeKit.MailboxAddress ToMailbox(MailAddress address)
        {
            return new MimeKit.MailboxAddress(address.DisplayName, address.Address);
        }
    }

    public class SmtpClient
    {
        private readonly string _host;
        private readonly int _port;
        private readonly string _username;
        private readonly string _password;

        public SmtpAuthentication AuthenticationMethod { get; set; }

        public bool EnableSsl { get; set; }

        public SmtpClient(string host, int port, string username, string password)
        {
            _host = host; _port = port; _username = username; _password = password;
        }

        public void Send(MailMessage message)
        {
            using (System.Net.Mail.SmtpClient client = CreateClient())
            using (System.Net.Mail.MailMessage net = ToNet(message))
                client.Send(net);
        }

        public void SendAsync(MailMessage message, object userState)
        {
            System.Net.Mail.SmtpClient client = CreateClient();
            System.Net.Mail.MailMessage net = ToNet(message);
            client.SendCompleted += (s, e) => { net.Dispose(); client.Dispose(); };
            client.SendAsync(net, userState);
        }

        private System.Net.Mail.SmtpClient CreateClient()
        {
            System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(_host, _port);
            client.EnableSsl = EnableSsl;
            if (!string.IsNullOrEmpty(_username))
                client.Credentials = new System.Net.NetworkCredential(_username, _password);
            return client;
        }

        private static System.Net.Mail.MailMessage ToNet(MailMessage m)
        {
            System.Net.Mail.MailMessage net = new System.Net.Mail.MailMessage();
            if (m.From != null) net.From = new System.Net.Mail.MailAddress(m.From.Address, m.From.DisplayName);
            if (m.Sender != null) net.Sender = new System.Net.Mail.MailAddress(m.Sender.Address, m.Sender.DisplayName);
            foreach (MailAddress a in m.To) net.To.Add(new System.Net.Mail.MailAddress(a.Address, a.DisplayName));
            foreach (MailAddress a in m.CC) net.CC.Add(new System.Net.Mail.MailAddress(a.Address, a.DisplayName));
            foreach (MailAddress a in m.Bcc) net.Bcc.Add(new System.Net.Mail.MailAddress(a.Address, a.DisplayName));
            foreach (MailAddress a in m.ReplyToList) net.ReplyToList.Add(new System.Net.Mail.MailAddress(a.Address, a.DisplayName));
            net.Subject = m.Subject;
            if (m.SubjectEncoding != null) net.SubjectEncoding = m.SubjectEncoding;
            if (m.BodyEncoding != null) net.BodyEncoding = m.BodyEncoding;
            // Only one body is sent: a non-empty HtmlBody replaces Body and IsBodyHtml is not
            // read, where Aspose sends both bodies as alternative views.
            net.IsBodyHtml = !string.IsNullOrEmpty(m.HtmlBody);
            net.Body = net.IsBodyHtml ? m.HtmlBody : m.Body;
            foreach (string key in m.Headers.AllKeys) net.Headers.Add(key, m.Headers[key]);
            net.Priority = (System.Net.Mail.MailPriority)(int)m.Priority;
            // LinkedResources and Sensitivity are not sent, so inline images referenced by content
            // id are missing from the sent mail, unlike Aspose's client.
            foreach (Attachment a in m.Attachments)
                net.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(a.Data), a.Name, a.ContentType));
            return net;
        }
    }
}
