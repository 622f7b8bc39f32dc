// Stand-in for the Lotus Notes client's UI automation class Notes.NotesUIWorkspace (host
// program), which 009 creates late-bound by ProgID. The client's current database is the mail
// database of notes.ini; EditDocument "opens" a document by writing it to ui\<UNID>.eml.
using System.IO;
using System.Runtime.InteropServices;
using Domino;

namespace Notes
{
	[ComVisible(true)]
	[ProgId("Notes.NotesUIWorkspace")]
	public class NotesUIWorkspace
	{
		public NotesUIDatabase CurrentDatabase
		{
			get
			{
				NotesSession session = new NotesSession();
				session.Initialize(File.ReadAllText(Path.Combine(NotesClient.DataDir, NotesClient.ReadIni()["KeyFileName"])).Trim());
				return new NotesUIDatabase(session.GetDatabase(session.GetEnvironmentString("MailServer", true), session.GetEnvironmentString("MailFile", true), false));
			}
		}

		public object EditDocument(bool editMode, NotesDocument notesDocument, bool notesDocumentReadOnly, string documentAnchor, bool forceRefresh, bool newInstance)
		{
			string dir = Path.Combine(NotesClient.DataDir, "ui");
			Directory.CreateDirectory(dir);
			NotesItem body = notesDocument.GetFirstItem("Body");
			File.WriteAllText(Path.Combine(dir, notesDocument.UniversalID + ".eml"), "To: " + notesDocument.GetFirstItem("SendTo")?.Text + "\r\n" + body?.Text);
			return notesDocument;
		}
	}

	[ComVisible(true)]
	public class NotesUIDatabase
	{
		internal NotesUIDatabase(NotesDatabase database)
		{
			Database = database;
		}

		public NotesDatabase Database { get; }
	}
}
