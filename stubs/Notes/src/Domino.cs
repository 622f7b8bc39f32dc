// Stand-in for the Lotus Notes Domino COM classes (Interop.Domino, host program): session,
// databases, documents, items, streams and MIME entities. Documents keep what the caller puts
// into them; Save writes them to the database file; Send writes the memo to mail.box as .eml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
	/// <summary>
	/// NotesSession must be initialized before GetDatabase. A database loads all its documents from
	/// its XML file on Open and rewrites the whole file on each document Save. A document's MIME
	/// entities stay in memory until CloseMIMEEntities with savechanges turns them into the text of
	/// the named item, which Send then reads as the message body.
	/// </summary>
	public enum EOL_TYPE { EOL_CRLF = 1, EOL_LF = 2, EOL_CR = 3, EOL_PLATFORM = 4, EOL_ANY = 5, EOL_NONE = 6 }

	public enum MIME_ENCODING { ENC_NONE = 1725, ENC_QUOTED_PRINTABLE = 1726, ENC_BASE64 = 1727, ENC_IDENTITY_7BIT = 1728, ENC_IDENTITY_8BIT = 1729, ENC_IDENTITY_BINARY = 1730, ENC_EXTENSION = 1731 }

	public class NotesSession
	{
		private Dictionary<string, string> _ini;

		public bool ConvertMime { get; set; } = true;

		/// <summary>Unlocks the ID file named in notes.ini with the password.</summary>
		public void Initialize(string pwd)
		{
			Dictionary<string, string> ini = NotesClient.ReadIni();
			string idFile;
			if (!ini.TryGetValue("KeyFileName", out idFile) || !File.Exists(Path.Combine(NotesClient.DataDir, idFile)))
				throw new COMException("Could not open the ID file");
			if (File.ReadAllText(Path.Combine(NotesClient.DataDir, idFile)).Trim() != pwd)
				throw new COMException("Wrong Password. (Passwords are case sensitive - be sure to use correct upper and lower case.)");
			_ini = ini;
		}

		public string NotesVersion
		{
			get
			{
				if (_ini == null)
					throw new COMException("Notes session not initialized");
				// Always this fixed release text, whatever is installed, while the real property
				// reports the client's own version.
				return "Release 9.0.1|November 2013";
			}
		}

		/// <summary>isSystem reads the notes.ini name as is, else the user's "$" name.</summary>
		public string GetEnvironmentString(string vname, bool isSystem = false)
		{
			string value;
			return _ini != null && _ini.TryGetValue(isSystem ? vname : "$" + vname, out value) ? value : string.Empty;
		}

		/// <summary>All databases are local files in the stand-in, whatever the server.</summary>
		public NotesDatabase GetDatabase(string server, string dbfile, bool createonfail = true)
		{
			if (_ini == null)
				throw new COMException("Notes session not initialized");
			NotesDatabase db = new NotesDatabase(this, server, dbfile);
			if (File.Exists(db.FilePath))
				db.Open();
			return db;
		}

		public NotesStream CreateStream()
		{
			return new NotesStream();
		}
	}

	public class NotesSessionClass : NotesSession
	{
	}

	public class NotesDatabase
	{
		private readonly List<NotesDocument> _documents = new List<NotesDocument>();

		internal NotesDatabase(NotesSession session, string server, string filePath)
		{
			Parent = session;
			Server = server;
			FileName = filePath;
		}

		public NotesSession Parent { get; }
		public string Server { get; }
		public string FileName { get; }
		public bool IsOpen { get; private set; }
		internal string FilePath { get { return NotesClient.DatabasePath(FileName); } }

		public bool Open()
		{
			if (!File.Exists(FilePath))
				throw new COMException("File does not exist: " + FileName);
			_documents.Clear();
			foreach (XElement x in XDocument.Load(FilePath).Root.Elements("document"))
				_documents.Add(NotesDocument.FromXml(this, x));
			IsOpen = true;
			return true;
		}

		public NotesDocument GetProfileDocument(string profilename, string profileuser = "")
		{
			CheckOpen();
			profileuser = profileuser ?? string.Empty;
			NotesDocument doc = _documents.FirstOrDefault(d => string.Equals(d.ProfileName, profilename, StringComparison.OrdinalIgnoreCase) && d.ProfileKey == profileuser);
			if (doc == null)
				doc = new NotesDocument(this) { ProfileName = profilename, ProfileKey = profileuser };
			return doc;
		}

		public NotesDocument CreateDocument()
		{
			CheckOpen();
			return new NotesDocument(this);
		}

		public NotesDocument GetDocumentByUNID(string unid)
		{
			CheckOpen();
			NotesDocument doc = _documents.FirstOrDefault(d => d.UniversalID == unid);
			if (doc == null)
				throw new COMException("Invalid universal id");
			return doc;
		}

		internal void SaveDocument(NotesDocument doc)
		{
			CheckOpen();
			if (!_documents.Contains(doc))
				_documents.Add(doc);
			new XDocument(new XElement("database", _documents.Select(d => d.ToXml()))).Save(FilePath);
		}

		private void CheckOpen()
		{
			if (!IsOpen)
				throw new COMException("Database " + FileName + " has not been opened yet");
		}
	}

	public class NotesDocument
	{
		private readonly List<NotesItem> _items = new List<NotesItem>();
		private readonly Dictionary<string, NotesMIMEEntity> _mime = new Dictionary<string, NotesMIMEEntity>(StringComparer.OrdinalIgnoreCase);

		internal NotesDocument(NotesDatabase db)
		{
			ParentDatabase = db;
			UniversalID = Guid.NewGuid().ToString("N").ToUpperInvariant();
		}

		public NotesDatabase ParentDatabase { get; }
		public string UniversalID { get; private set; }
		public bool SaveMessageOnSend { get; set; }
		internal string ProfileName { get; set; }
		internal string ProfileKey { get; set; }

		public NotesItem GetFirstItem(string name)
		{
			return _items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public object GetItemValue(string itemName)
		{
			NotesItem item = GetFirstItem(itemName);
			return item != null ? item.Values : new object[0];
		}

		public NotesItem ReplaceItemValue(string itemName, object value)
		{
			_items.RemoveAll(i => string.Equals(i.Name, itemName, StringComparison.OrdinalIgnoreCase));
			return AppendItemValue(itemName, value);
		}

		public NotesItem AppendItemValue(string itemName, object value)
		{
			NotesItem item = new NotesItem(itemName, ToValues(value));
			_items.Add(item);
			return item;
		}

		public NotesMIMEEntity CreateMIMEEntity(string itemName = "Body")
		{
			NotesMIMEEntity entity = new NotesMIMEEntity();
			_mime[itemName] = entity;
			return entity;
		}

		/// <summary>Writes the MIME entities into their item as MIME text.</summary>
		public bool CloseMIMEEntities(bool savechanges = false, string entityitemname = "Body")
		{
			NotesMIMEEntity entity;
			if (!_mime.TryGetValue(entityitemname, out entity))
				return false;
			if (savechanges)
				ReplaceItemValue(entityitemname, entity.ToMime());
			_mime.Remove(entityitemname);
			return true;
		}

		public bool Save(bool force, bool createresponse, bool markread = false)
		{
			ParentDatabase.SaveDocument(this);
			return true;
		}

		/// <summary>Mails the memo: mail.box\&lt;UNID&gt;.eml in the data folder.</summary>
		public void Send(bool attachform, ref object recipients)
		{
			string[] to = ToValues(recipients).Select(Convert.ToString).Where(s => s.Length > 0).ToArray();
			if (to.Length == 0)
				to = Texts("SendTo");
			if (to.Length == 0 && Texts("CopyTo").Length == 0 && Texts("BlindCopyTo").Length == 0)
				throw new COMException("No names found to send mail to");

			NotesItem body = GetFirstItem("Body");
			string mime = body != null ? body.Text : "\r\n";
			StringBuilder eml = new StringBuilder();
			if (!("\r\n" + mime.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None)[0]).Contains("\r\nFrom: "))
				eml.Append("From: ").Append(string.Join(", ", Texts("From"))).Append("\r\n");
			eml.Append("To: ").Append(string.Join(", ", to)).Append("\r\n");
			if (Texts("CopyTo").Length > 0)
				eml.Append("Cc: ").Append(string.Join(", ", Texts("CopyTo"))).Append("\r\n");
			if (Texts("BlindCopyTo").Length > 0)
				eml.Append("Bcc: ").Append(string.Join(", ", Texts("BlindCopyTo"))).Append("\r\n");
			eml.Append("Date: ").Append(DateTime.Now.ToString("r")).Append("\r\n");
			eml.Append(mime);

			string box = Path.Combine(NotesClient.DataDir, "mail.box");
			Directory.CreateDirectory(box);
			File.WriteAllText(Path.Combine(box, UniversalID + ".eml"), eml.ToString());

			if (SaveMessageOnSend)
			{
				ReplaceItemValue("PostedDate", DateTime.Now.ToString("s"));
				Save(true, false);
			}
		}

		private string[] Texts(string name)
		{
			NotesItem item = GetFirstItem(name);
			return item == null ? new string[0] : ((object[])item.Values).Select(Convert.ToString).ToArray();
		}

		private static object[] ToValues(object value)
		{
			if (value == null)
				return new object[0];
			if (value is string || !(value is IEnumerable))
				return new object[] { value };
			return ((IEnumerable)value).Cast<object>().ToArray();
		}

		internal XElement ToXml()
		{
			return new XElement("document", new XAttribute("unid", UniversalID),
				ProfileName != null ? new XAttribute("profile", ProfileName) : null,
				ProfileName != null ? new XAttribute("key", ProfileKey) : null,
				_items.Select(i => new XElement("item", new XAttribute("name", i.Name),
					((object[])i.Values).Select(v => new XElement("value", Convert.ToString(v))))));
		}

		internal static NotesDocument FromXml(NotesDatabase db, XElement x)
		{
			NotesDocument doc = new NotesDocument(db);
			doc.UniversalID = (string)x.Attribute("unid") ?? doc.UniversalID;
			doc.ProfileName = (string)x.Attribute("profile");
			doc.ProfileKey = (string)x.Attribute("key") ?? (doc.ProfileName != null ? string.Empty : null);
			foreach (XElement i in x.Elements("item"))
				doc.AppendItemValue((string)i.Attribute("name"), i.Elements("value").Select(v => (object)v.Value).ToArray());
			return doc;
		}
	}

	public class NotesItem
	{
		private readonly object[] _values;

		internal NotesItem(string name, object[] values)
		{
			Name = name;
			_values = values;
		}

		public string Name { get; }
		public object Values { get { return _values; } }
		public string Text { get { return string.Join(";", _values.Select(Convert.ToString)); } }
	}

	public class NotesStream
	{
		private readonly MemoryStream _content = new MemoryStream();

		public int WriteText(string text, EOL_TYPE eoltype = EOL_TYPE.EOL_NONE)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text + (eoltype == EOL_TYPE.EOL_CRLF ? "\r\n" : eoltype == EOL_TYPE.EOL_LF ? "\n" : eoltype == EOL_TYPE.EOL_CR ? "\r" : string.Empty));
			_content.Write(bytes, 0, bytes.Length);
			return bytes.Length;
		}

		/// <summary>Associates the stream with a file; its bytes become the stream's content.</summary>
		public bool Open(string pathname, string charset = "")
		{
			// Only copies the file's current bytes into memory and ignores charset, so later
			// writes never reach the file, while the real stream writes into the file it is opened
			// on.
			try
			{
				Truncate();
				if (File.Exists(pathname))
				{
					byte[] bytes = File.ReadAllBytes(pathname);
					_content.Write(bytes, 0, bytes.Length);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void Truncate()
		{
			_content.SetLength(0);
		}

		/// <summary>
		/// Does nothing here, while the real Close releases the file the stream is open on.
		/// </summary>
		public void Close()
		{
		}

		internal byte[] ToArray()
		{
			return _content.ToArray();
		}
	}

	public class NotesMIMEHeader
	{
		internal NotesMIMEHeader(string name)
		{
			HeaderName = name;
		}

		public string HeaderName { get; }
		internal string Value { get; private set; }

		public bool SetHeaderVal(string headerValue)
		{
			Value = headerValue;
			return true;
		}

		public bool SetHeaderValAndParams(string headerParamValue)
		{
			Value = headerParamValue;
			return true;
		}
	}

	public class NotesMIMEEntity
	{
		private readonly List<NotesMIMEHeader> _headers = new List<NotesMIMEHeader>();
		private readonly List<NotesMIMEEntity> _children = new List<NotesMIMEEntity>();
		private byte[] _content;
		private MIME_ENCODING _encoding;

		public string ContentType { get; private set; }

		public NotesMIMEHeader CreateHeader(string headerName)
		{
			NotesMIMEHeader header = new NotesMIMEHeader(headerName);
			_headers.Add(header);
			return header;
		}

		public NotesMIMEEntity CreateChildEntity(NotesMIMEEntity nextSibling = null)
		{
			NotesMIMEEntity child = new NotesMIMEEntity();
			int i = nextSibling != null ? _children.IndexOf(nextSibling) : -1;
			_children.Insert(i >= 0 ? i : _children.Count, child);
			return child;
		}

		public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
		{
			SetContentFromBytes(stream, contentType, encoding);
		}

		public void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding)
		{
			_content = stream.ToArray();
			ContentType = contentType;
			_encoding = encoding;
		}

		/// <summary>The entity as MIME text: headers, then the content or the child parts.</summary>
		internal string ToMime()
		{
			StringBuilder sb = new StringBuilder();
			string boundary = "=_" + Guid.NewGuid().ToString("N");
			foreach (NotesMIMEHeader h in _headers.Where(h => !(string.Equals(h.HeaderName, "Content-Type", StringComparison.OrdinalIgnoreCase) && (_content != null || _children.Count > 0))))
				sb.Append(h.HeaderName).Append(": ").Append(h.Value).Append("\r\n");

			if (_children.Count > 0)
			{
				NotesMIMEHeader type = _headers.FirstOrDefault(h => string.Equals(h.HeaderName, "Content-Type", StringComparison.OrdinalIgnoreCase));
				sb.Append("MIME-Version: 1.0\r\nContent-Type: ").Append(type != null ? type.Value : "multipart/mixed").Append("; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
				foreach (NotesMIMEEntity child in _children)
					sb.Append("--").Append(boundary).Append("\r\n").Append(child.ToMime()).Append("\r\n");
				sb.Append("--").Append(boundary).Append("--\r\n");
			}
			else if (_content != null)
			{
				sb.Append("Content-Type: ").Append(ContentType).Append("\r\n");
				// Only the two identity encodings keep the content as text; ENC_QUOTED_PRINTABLE
				// and every other value are written as base64, where Notes would use the encoding
				// asked for.
				if (_encoding == MIME_ENCODING.ENC_IDENTITY_8BIT || _encoding == MIME_ENCODING.ENC_IDENTITY_7BIT)
					sb.Append("Content-Transfer-Encoding: ").Append(_encoding == MIME_ENCODING.ENC_IDENTITY_8BIT ? "8bit" : "7bit").Append("\r\n\r\n").Append(Encoding.UTF8.GetString(_content)).Append("\r\n");
				else
					sb.Append("Content-Transfer-Encoding: base64\r\n\r\n").Append(Convert.ToBase64String(_content, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
			}
			else
			{
				sb.Append("\r\n");
			}
			return sb.ToString();
		}
	}
}
