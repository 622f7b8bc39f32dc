/*
 * Sends a mail described by an XML file, or opens it for editing, through Notes sessions from the
 * Domino COM library. SendMail is the entry point and first calls Initialize. Initialize opens the
 * session with a password taken from the registry or typed into a dialog, stores a working
 * password back in encrypted form, and opens the user's mail database once per instance.
 * ValidateAndSendMail or ValidateAndEditBeforeSend then parse the description into a multipart
 * MIME memo with a body and file attachments, and either send it or save it and show it in the
 * Notes client. Failures are caught and logged, then kept in _sLastError and in a newest-first log
 * that StackTrace returns and clears.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;

using Domino;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
	/// <summary>
	/// The fixed Guid and ProgId give the class a stable COM identity, so COM clients can create it
	/// by name.
	/// </summary>
	[Guid("BD25D30A-11AD-4133-BC7B-63FD2353698E")]
	[ProgId("SmartOffice.SmartBinderNotesLib.NotesMail")]
	public class NotesMail
	{
		/// <summary>
		/// The implicit values 0 to 3 are the digits GetContentType expects in the bodyformat
		/// element.
		/// </summary>
		private enum eBodyFormat
		{
			FormatUnspecified,
			FormatPlain,
			FormatHTML,
			FormatRichText
		}

		/// <summary>
		/// Major Notes release parsed by Initialize; it stays 0 until then, and ValidateAndSendMail
		/// compares it with 7.
		/// </summary>
		int		_NotesVersion						= 0;

		private	NotesSession	_oNotesSession		= null;
		private	NotesDatabase   _oNotesDatabase		= null;

		private	bool			_bInit				= false;

		private	string			_sLastError			= string.Empty;
		private string			_sMailFile			= string.Empty;
		private string			_sServerName		= string.Empty;

		/// <summary>
		/// Newest-first text log: every catch inserts at index 0, and StackTrace() returns the log
		/// and empties it.
		/// </summary>
		private StringBuilder	_sStackTrace		= new StringBuilder();

		#region Constructor / Destructor
		public NotesMail()
		{
		}

		/// <summary>
		/// Releases the COM references when the object is collected. Any exception is ignored, such
		/// as ReleaseComObject rejecting a null session when Initialize never ran.
		/// </summary>
		~NotesMail()
		{
			try
			{
				Marshal.ReleaseComObject(_oNotesSession);
				Marshal.ReleaseComObject(_oNotesDatabase);

				_oNotesSession	= null;
				_oNotesDatabase	= null;
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region public Initialize() ...
		/// <summary>
		/// Does the full setup only once per instance. After a complete success, _bInit
		/// short-circuits later calls. Any failure leaves _bInit false, so the next call starts
		/// over with a new session.
		/// </summary>
		public bool Initialize()
		{
			bool bRetVal	= false;

			try
			{
				if (_bInit)
				{
					return true;
				}

				_oNotesSession		= new NotesSessionClass();
                FormPassword LNPassword = new Tortaza.SmartOffice.Client.SmartBinderNotesLib.FormPassword();

                // The stored password is tried first; an empty result, including one from a failed
                // decryption, goes straight to the dialog.
                string password = GetLNPassword();
				bool bInit = false;
                // Loops until a password opens the session and NotesVersion is non-empty. A stored
                // or typed password that fails is cleared at the end of the pass, so the next pass
                // shows the dialog again. Only Cancel leaves the loop without success, and then
                // the method returns false.
                do
                {
                if (string.IsNullOrEmpty(password))
					{
                    if (LNPassword.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        password = LNPassword.Password;
                    }
                    else
                    {
                        password = string.Empty;
						return bRetVal;
					}
                }

                if (!string.IsNullOrEmpty(password))
                {
                    try
                    {
                        _oNotesSession.Initialize(password);
                        if (!string.IsNullOrEmpty(_oNotesSession.NotesVersion))
                        {
							bInit = true;
                                // Only a password that opened the session is saved, encrypted,
                                // replacing any stored value; a failed save is logged but does not
                                // stop initialization.
                                SetLNPassword(password);
                            }
						}
                    catch (Exception ex)
                    {
                        Util.LogException(ex);
                    }
				}

				password = string.Empty;
            } while (!bInit);

            // Mail server and mail file of the current Notes user, used to open the mail database.
            _sMailFile		= _oNotesSession.GetEnvironmentString("MailFile", true);
			_sServerName	= _oNotesSession.GetEnvironmentString("MailServer", true);
			
			_oNotesDatabase	= _oNotesSession.GetDatabase(_sServerName, _sMailFile, false); 
			// Without a database the method returns false with the server and file named in
			// _sLastError; nothing is added to the log in this case.
			if (_oNotesDatabase == null)
			{
				_sLastError = "Mail Database not found.";
				_sLastError += " (MailServer=" + _sServerName + ";MailFile=" + _sMailFile + ")";
				return bRetVal;
			}
			else
			{
				string sMsg = "Mail Database found.";
				sMsg	+= " (MailServer=" + _sServerName + ";MailFile=" + _sMailFile + ")";
			}
			
			if (!_oNotesDatabase.IsOpen)
			{
				_oNotesDatabase.Open();
			}

			// Parses the major version. For "Release 8.5.3|rest", cutting at '|' gives "Release
			// 8.5.3", and trimming and dropping everything up to the first space gives "8.5.3".
			// The part before '.' then gives 8. A string without '|' or '.' makes Substring throw,
			// and the outer catch returns false.
			string sNotesVersion	= _oNotesSession.NotesVersion;
			sNotesVersion			= sNotesVersion.Substring(0, sNotesVersion.IndexOf('|'));
			sNotesVersion			= sNotesVersion.Trim();
			sNotesVersion			= sNotesVersion.Substring(sNotesVersion.IndexOf(' ') + 1);

			_NotesVersion			= Convert.ToInt16(sNotesVersion.Substring(0, sNotesVersion.IndexOf('.')));

			string sLog = string.Format("Lotus Notes Version : {0}\r\n", _oNotesSession.NotesVersion);
			_sStackTrace.Insert(0, sLog);
				
			_bInit		= true;
			bRetVal	= true;
		}
		catch (Exception ex)
		{
			Util.LogException(ex);
			
			_sLastError = ex.Message + "\r\n" + ex.StackTrace;
			_sStackTrace.Insert(0, _sLastError + "\r\n");
		}

			return bRetVal;
		}
		#endregion

		#region public GetSignature ...
		/// <summary>
		/// Returns the text of the Signature item in the CalendarProfile profile document. The
		/// result is empty when initialization fails; if the item is absent, the null dereference
		/// is caught and logged.
		/// </summary>
		public string GetSignature()
		{
			string	sRetVal	= string.Empty;

			try
			{
				if (Initialize())
				{
					NotesDocument	oNotesDocument	= _oNotesDatabase.GetProfileDocument("CalendarProfile", string.Empty);
					NotesItem		oNotesItem		= oNotesDocument.GetFirstItem("Signature");
					sRetVal							= oNotesItem.Text;
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}

			return sRetVal;
		}
		#endregion

		#region public SendMail ...
		/// <param name="MailFilePath">Path of the mail description file.</param>
		/// <param name="bComposeUI">Open the mail for editing instead of sending it.</param>
		public bool SendMail(string MailFilePath, bool bComposeUI)
		{
			bool bRetVal = false;

			try
			{
				// An empty path returns false before any Notes session is created.
				if (string.IsNullOrEmpty(MailFilePath))
				{
					return bRetVal;
				}

				Util.LogException("MailFilePath : " + MailFilePath);

				if (Initialize())
				{
					if (bComposeUI)
					{
						bRetVal = ValidateAndEditBeforeSend(MailFilePath);
					}
					else
					{
						bRetVal = ValidateAndSendMail(MailFilePath);
					}
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}

			return bRetVal;
		}
		#endregion

		#region public GetLastError / StackTrace ...
		/// <summary>
		/// Holds the most recent failure message; successful calls never clear it, so it may
		/// describe an earlier operation.
		/// </summary>
		public string GetLastError()
		{
			return _sLastError;
		}

		/// <summary>
		/// Draining read: the log is returned and then emptied, so each entry is reported only
		/// once.
		/// </summary>
		public string StackTrace()
		{
			string sRetVal = _sStackTrace.ToString();
			_sStackTrace.Remove(0, _sStackTrace.Length);
			return sRetVal;
		}
		#endregion


		#region private ValidateAndSendMail ...
		/// <summary>
		/// Builds a MIME memo from the description file and sends it. The calendar profile's Owner
		/// is temporarily set to the first From address and restored in the finally block. Returns
		/// true only when Send itself succeeds.
		/// </summary>
		private bool ValidateAndSendMail(string filepath)
		{
			bool bRetVal = false;
			object[] ProfileSig = null;
			NotesDocument oProfileDocument = null;

			try
			{
				string sFrom		= string.Empty;
				string sTo			= string.Empty;
				string sCc			= string.Empty;
				string sBcc			= string.Empty;
				string sSubject		= string.Empty;
				string sBody		= string.Empty;
				string sBodyFormat	= string.Empty;
				string[] attachments;

				XmlDataDocument	oXmlDataDocument = new XmlDataDocument();
				oXmlDataDocument.Load(filepath);

				#region New Method
				// The mail element's text is Base64 of an XML fragment; wrapping it in a mail root
				// lets fragments with several top-level elements, such as from, to and body, parse
				// as one document.
				string sContent		= Util.GetElementValue(oXmlDataDocument, Constants.NODE_MAIL);
				XDocument oXmail	= XDocument.Parse("<mail>" + Util.Base64ToString(sContent) + "</mail>");
                
				sFrom		= GetXElementValue(oXmail, Constants.NODE_FROM);
				sTo			= GetXElementValue(oXmail, Constants.NODE_TO);
				sCc			= GetXElementValue(oXmail, Constants.NODE_CC);
				sBcc		= GetXElementValue(oXmail, Constants.NODE_BCC);
				sSubject	= GetXElementValue(oXmail, Constants.NODE_SUBJECT);
				sBody		= GetXElementValue(oXmail, Constants.NODE_BODY);
				sBodyFormat	= GetXElementValue(oXmail, Constants.NODE_BODYFORMAT);
				// Attachment paths arrive as Base64 of a semicolon-separated list; empty entries
				// are dropped, so "a;;b;" gives two paths.
				attachments	= Util.Base64ToString(GetXElementValue(oXmail, Constants.NODE_ATTACH)).Split(new string[]{";"}, StringSplitOptions.RemoveEmptyEntries);
				#endregion
				
				oProfileDocument = _oNotesDatabase.GetProfileDocument("CalendarProfile", "");

				if (oProfileDocument != null)
				{
					NotesItem oProfileDocumentItem =  oProfileDocument.GetFirstItem("Owner");

					if(oProfileDocumentItem != null)
					{
						// ProfileSig is set only when an Owner item exists, and only then does the
						// finally block restore Owner. If the overwrite on the next line throws,
						// for example because From yields no address, the original value is still
						// written back.
						ProfileSig = (object[])oProfileDocumentItem.Values;
						oProfileDocument.ReplaceItemValue("Owner", new string[]{GetValidAddresses(sFrom)[0]});  // overwriting the owner field temporarily.
						oProfileDocument.Save(true,false,false);
					}
				}

                // Create a notesdocument
                NotesDocument oNotesDocument	= _oNotesDatabase.CreateDocument();

                // Create a notesstream
                // CREATE THE NOTESSTREAM     
                NotesStream oNotesStream		= _oNotesSession.CreateStream();

                // Set the Item value in form of String
                oNotesDocument.ReplaceItemValue("EzLetterObj", "true");
    
				// BODY MIME START
				NotesMIMEEntity oMIME_Body				= oNotesDocument.CreateMIMEEntity("Body");
				// Subject arrives as Base64 and is decoded here. The Sender and From headers take
				// the first address GetValidAddresses extracts from From, which throws
				// IndexOutOfRangeException when From yields none.
				oMIME_Body.CreateHeader("Content-Type").SetHeaderVal("multipart/mixed");
				oMIME_Body.CreateHeader("Subject").SetHeaderVal(Util.Base64ToString(sSubject));			
				oMIME_Body.CreateHeader("Sender").SetHeaderVal(GetValidAddresses(sFrom)[0]);
				oMIME_Body.CreateHeader("From").SetHeaderVal(GetValidAddresses(sFrom)[0]);
				// BODY MIME END

				// BODY CHILD MIME START
				NotesMIMEEntity oMIME_BodyChild		= oMIME_Body.CreateChildEntity(null);
 				// The first child part is created even when the body is empty, and in that case it
 				// is left without content.
 				if (!string.IsNullOrEmpty(sBody))
				{
					string sDecodedMessage = Util.Base64ToString(sBody);

					if (!string.IsNullOrEmpty(sDecodedMessage))
					{
						// Rewrites the numeric no-break-space entity as &nbsp;, normalizes <br/>
						// to <br />, and appends two line breaks after the text.
						sDecodedMessage = sDecodedMessage.Replace("&#xa0;","&nbsp;");
						sDecodedMessage = sDecodedMessage.Replace("<br/>","<br />");
						sDecodedMessage += "<br /><br />";
					}

					oNotesStream.WriteText(sDecodedMessage, EOL_TYPE.EOL_CRLF);
					// The send path always labels the body as UTF-8 HTML whatever bodyformat says;
					// only the edit path uses GetContentType.
					oMIME_BodyChild.SetContentFromText(oNotesStream, "text/html; charset=UTF-8",MIME_ENCODING.ENC_IDENTITY_8BIT);
					// Truncate and Close finish this stream; each attachment below opens a new
					// one.
					oNotesStream.Truncate();
					oNotesStream.Close();
				}

				// Setting the Item
				oNotesDocument.ReplaceItemValue("Form", "Memo");
				// Each recipient item receives an array; an empty To, Cc or Bcc becomes an empty
				// array.
				oNotesDocument.ReplaceItemValue("SendTo", GetValidAddresses(sTo));
				oNotesDocument.ReplaceItemValue("CopyTo", GetValidAddresses(sCc));
				oNotesDocument.ReplaceItemValue("BlindCopyTo", GetValidAddresses(sBcc));
				// postDate is the current date as a short date string in the current culture.
				oNotesDocument.ReplaceItemValue("postDate", DateTime.Now.ToShortDateString());

				oNotesDocument.ReplaceItemValue("$INetPrincipal", GetValidAddresses(sFrom)[0]);
				oNotesDocument.ReplaceItemValue("From", GetValidAddresses(sFrom)[0]);
				oNotesDocument.ReplaceItemValue("INetFrom", GetValidAddresses(sFrom)[0]);

				// Each existing path becomes its own child part under the multipart body; paths
				// that do not exist are skipped without notice.
				if (attachments != null)
				{
					foreach(string attachment in attachments)
					{
						FileInfo oFileInfo = new FileInfo(attachment);

						if(oFileInfo.Exists)
						{
							oMIME_BodyChild = oMIME_Body.CreateChildEntity(null);
							// Only the file name, not its folder, goes into the quoted filename
							// parameter.
							oMIME_BodyChild.CreateHeader("Content-Disposition").SetHeaderValAndParams("attachment;filename=\"" + oFileInfo.Name + "\"");    

							oNotesStream = _oNotesSession.CreateStream();									
							// If the file cannot be opened, the part keeps its header but gets no
							// content.
							if (oNotesStream.Open(oFileInfo.FullName, "Binary"))
							{
								oMIME_BodyChild.SetContentFromBytes(oNotesStream, "application/octet-stream", MIME_ENCODING.ENC_NONE);
								oNotesStream.Close();
							}
						}
					}
				}
				// BODY END

				oNotesDocument.CloseMIMEEntities(true, "Body");

				// Keeps a copy of the sent memo in the mail database.
				oNotesDocument.SaveMessageOnSend = true;			
						
				// The recipients passed to Send are read back from the SendTo item just written.
				Object vSendTo = null;
				vSendTo = oNotesDocument.GetItemValue("SendTo");
				oNotesDocument.Save(true, false, false);
				// For major versions above 7, such as 8, From is appended once more and the
				// document is saved again; for 7 or lower the first save stands.
				if (_NotesVersion > 7)
				{
					oNotesDocument.AppendItemValue("From", GetValidAddresses(sFrom)[0]);
					oNotesDocument.Save(true, false, false);
				}

				// Send errors are caught here, so bRetVal stays false while ConvertMime is still
				// set and the finally block still restores Owner.
				try
				{
					// The first argument, false, leaves the form out of the sent message.
					oNotesDocument.Send(false, ref vSendTo);
					bRetVal = true;
				}
				catch (Exception ex1)
				{
					Util.LogException(ex1);

					_sLastError = ex1.Message + "\r\n" + ex1.StackTrace;
					_sStackTrace.Insert(0, _sLastError + "\r\n");
				}

				_oNotesSession.ConvertMime = true;
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}
			finally
			{
				// Runs on every exit, including failures before or during Send.
				if(ProfileSig != null)
				{
					try
					{
						oProfileDocument.ReplaceItemValue("Owner", ProfileSig); // Reset the Owner Field to active Notes ID
						oProfileDocument.Save(true,false,false);
					}
					catch (Exception ex2)
					{
						Util.LogException(ex2);
					}
				}
			}

			return bRetVal;
		}
		#endregion

		#region private ValidateAndEditBeforeSend ...
		/// <summary>
		/// Builds the same memo but saves it and opens it for editing in the running Notes client
		/// instead of sending it. No From, Sender or Owner values are set here, and the body type
		/// follows bodyformat. Returns true once the memo is saved, even if opening it in the
		/// client fails.
		/// </summary>
		private bool ValidateAndEditBeforeSend(string filepath)
		{
			bool bRetVal = false;

			try
			{
				string	sFrom			= string.Empty;
				string	sTo				= string.Empty;
				string	sCc				= string.Empty;
				string	sBcc			= string.Empty;
				string	sSubject		= string.Empty;
				string	sBody			= string.Empty;
				string	sBodyFormat		= string.Empty;
				string[]	attachments ;

				// Takes the first mail element anywhere in the file. If there is none,
				// FirstOrDefault gives null, .Value throws, and the outer catch returns false.
				var content = XDocument.Load(filepath).Descendants(Constants.NODE_MAIL).FirstOrDefault().Value;
				XDocument xmail		= XDocument.Parse("<mail>" + Util.Base64ToString(content )+ "</mail>");

				sFrom			= GetXElementValue(xmail, Constants.NODE_FROM);
					 sTo		= GetXElementValue(xmail, Constants.NODE_TO);
					 sCc		= GetXElementValue(xmail, Constants.NODE_CC);
					 sBcc		= GetXElementValue(xmail, Constants.NODE_BCC);
					 sSubject	= GetXElementValue(xmail, Constants.NODE_SUBJECT);
					 sBody		= GetXElementValue(xmail, Constants.NODE_BODY); 
					 sBodyFormat= GetXElementValue(xmail, Constants.NODE_BODYFORMAT);
					 attachments= Util.Base64ToString( GetXElementValue(xmail, Constants.NODE_ATTACH)).Split(new string[]{";"}, StringSplitOptions.RemoveEmptyEntries);

				// Create a notesdocument
				NotesDocument oNotesDocument	= _oNotesDatabase.CreateDocument();

				// Create a notesstream
				// CREATE THE NOTESSTREAM     
				NotesStream oNotesStream		= _oNotesSession.CreateStream();

				// Set the Item value in form of String
				oNotesDocument.ReplaceItemValue("EzLetterObj", "true");
	
				// BODY MIME START
				NotesMIMEEntity oMIME_Body				= oNotesDocument.CreateMIMEEntity("Body");
				oMIME_Body.CreateHeader("Content-Type").SetHeaderVal("multipart/mixed");
				oMIME_Body.CreateHeader("Subject").SetHeaderVal(Util.Base64ToString(sSubject));
				
				// BODY MIME END
				// BODY CHILD MIME START
				NotesMIMEEntity oMIME_BodyChild		= oMIME_Body.CreateChildEntity(null);
				if (!string.IsNullOrEmpty(sBody))
				{
					string sDecodedMessage = Util.Base64ToString(sBody);
                        
					if (!string.IsNullOrEmpty(sDecodedMessage))
					{
						sDecodedMessage = sDecodedMessage.Replace("&#xa0;","&nbsp;");
						sDecodedMessage = sDecodedMessage.Replace("<br/>","<br />");
						sDecodedMessage += "<br /><br />";
					}

					oNotesStream.WriteText(sDecodedMessage, EOL_TYPE.EOL_CRLF);
					// Here bodyformat decides between text/plain and UTF-8 HTML.
					oMIME_BodyChild.SetContentFromText(oNotesStream, GetContentType(sBodyFormat),MIME_ENCODING.ENC_IDENTITY_8BIT);
					oNotesStream.Truncate();
					oNotesStream.Close();
				}

				// Setting the Item
				oNotesDocument.ReplaceItemValue("Form", "Memo");
				oNotesDocument.ReplaceItemValue("SendTo", GetValidAddresses(sTo));
				oNotesDocument.ReplaceItemValue("CopyTo", GetValidAddresses(sCc));
				oNotesDocument.ReplaceItemValue("BlindCopyTo", GetValidAddresses(sBcc));
				oNotesDocument.ReplaceItemValue("postDate", DateTime.Now.ToShortDateString());

				if (attachments != null)
				{
					foreach(string attachment in attachments)
					{
						FileInfo oFileInfo = new FileInfo(attachment);

						if(oFileInfo.Exists)
						{
							oMIME_BodyChild = oMIME_Body.CreateChildEntity(null);
							oMIME_BodyChild.CreateHeader("Content-Disposition").SetHeaderValAndParams("attachment;filename=\"" + oFileInfo.Name + "\"");    

							oNotesStream = _oNotesSession.CreateStream();									
							if (oNotesStream.Open(oFileInfo.FullName, "Binary"))
							{
								oMIME_BodyChild.SetContentFromBytes(oNotesStream, "application/octet-stream", MIME_ENCODING.ENC_NONE);
								oNotesStream.Close();
							}
						}
					}
				}
				// BODY END

				oNotesDocument.CloseMIMEEntities(true, "Body");

				oNotesDocument.SaveMessageOnSend = true;			
				// The document must be saved before the UI step, because the client fetches it by
				// its UniversalID.
				oNotesDocument.Save(true, false, false);

				
				try
				{
					// Launch the UI after the doc is saved
					Type NotesUIWorkspaceType = Type.GetTypeFromProgID("Notes.NotesUIWorkspace");    
        
					// Create an instance  
					object oNotesUIWorkspace = Activator.CreateInstance(NotesUIWorkspaceType); 
                    
					// Get notes client's current database.........
					object oNotesCurrentDB = NotesUIWorkspaceType.InvokeMember("CurrentDatabase", System.Reflection.BindingFlags.GetProperty, null, oNotesUIWorkspace, null); 
					// Members are invoked by name through reflection on the COM objects.
					// CurrentDatabase yields the database open in the client, and its Database
					// property gives the back-end database in which the saved memo is looked up by
					// UniversalID.
					object oNotesDB1 = NotesUIWorkspaceType.InvokeMember("Database", System.Reflection.BindingFlags.GetProperty, null, oNotesCurrentDB, null); 
					object[] checkGetNewUNIDDocument = new object[]{oNotesDocument.UniversalID}; 
					object objm = NotesUIWorkspaceType.InvokeMember("GetDocumentByUNID", System.Reflection.BindingFlags.InvokeMethod, null, oNotesDB1, checkGetNewUNIDDocument); 

					// objm, the memo found by UniversalID, is the second of the six positional
					// EditDocument arguments.
					object[] paraEdit = new object[] {
														false,
														objm,
														true ,
														"",
														true,
														false
													};
             
					NotesUIWorkspaceType.InvokeMember("Editdocument", System.Reflection.BindingFlags.InvokeMethod, null, oNotesUIWorkspace, paraEdit);  
				}
				catch (Exception ex1)
				{
					Util.LogException(ex1);

					_sLastError = ex1.Message + "\r\n" + ex1.StackTrace;
					_sStackTrace.Insert(0, _sLastError + "\r\n");
				}

				_oNotesSession.ConvertMime = true;

				bRetVal = true;
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}

			return bRetVal;
		}
		#endregion
		
		#region private GetXElementValue ...
		/// <summary>
		/// Returns the concatenated text of the first element with that name at any depth, or an
		/// empty string when none exists or the lookup fails.
		/// </summary>
		private string GetXElementValue(XDocument xdoc, string elementTagName)
		{
			string sRetVal = string.Empty;
			try
			{
				XElement oXElement = xdoc.Descendants(elementTagName).FirstOrDefault();
				if (oXElement != null)
				{
						sRetVal = oXElement.Value;
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
			return sRetVal;
		}
		#endregion
	
		#region private GetValidAddresses ...
		/// <summary>
		/// Takes the address inside the parentheses, e.g. "Name &lt;smtp:address&gt; (address)" gives "address".
		/// </summary>
		/// <param name="address"> 
		/// contacts and recepient emailaddresses separated by ';'.
		/// </param>
		private string[] GetValidAddresses(string address)
		{	
			// Starts as an empty array, which is also what is returned on any exception, so
			// callers that index [0] throw when nothing is found.
			string[] Emailaddress = new string[0];
			try
			{
				if(string.IsNullOrEmpty(address))
				{
					return Emailaddress; 
				}

				ArrayList emailList = new ArrayList();
				// Entries are not trimmed, so "x; y" gives "x" and " y".
				string [] addreSplit = address.Split(new string[] {";"},StringSplitOptions.RemoveEmptyEntries);

				foreach(string addr in addreSplit)
				{
					// An entry with neither parenthesis is kept whole.
					if(addr.IndexOfAny(new char[]{'(', ')'}) < 0)
					{
						emailList.Add(addr); //"(" should always have a ")" in some mail address.older ones ass ygot assume contacts-recipientList also.
					}
					else
					{
						// A ')' without a '(' drops the entry. A '(' without a ')' makes j -1,
						// Substring throws, and the whole call returns an empty array, losing
						// addresses already collected.
						int i = addr.IndexOf("(", 0);           
						if(i >= 0) 
						{     
							int j =  addr.IndexOf(")", i);           
							emailList.Add(addr.Substring(i+1, j-i-1));     
						}			
					}
				}
				
				if (emailList.Count > 0)
				{
					Emailaddress = (string[])emailList.ToArray(typeof(string) );
				}

			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}
			return Emailaddress;
		}
		#endregion
		
		#region private GetContentType ...
		/// <summary>
		/// Maps the numeric body format to a MIME content type.
		/// </summary>
		private string GetContentType(string sBodyFormat)
		{
			// Defaults to text/plain, which is also the result on any failure.
			string sRetVal = "text/plain";

			try
			{
				eBodyFormat oBodyFormat = eBodyFormat.FormatUnspecified;
				if (string.IsNullOrEmpty(sBodyFormat) || sBodyFormat == "0")
				{
					oBodyFormat = eBodyFormat.FormatUnspecified;
				}
				else
				{
					// "1" and "3" map to plain text and "2" to HTML. An integer outside 0 to 3,
					// such as "7", hits default and keeps text/plain. A non-number such as "x"
					// throws FormatException, which is recorded in _sLastError, and text/plain is
					// returned.
					oBodyFormat = (eBodyFormat)Convert.ToInt32(sBodyFormat);
				}

				switch (oBodyFormat)
				{
					case eBodyFormat.FormatUnspecified:
					case eBodyFormat.FormatPlain:
					case eBodyFormat.FormatRichText:
						sRetVal = "text/plain";
						break;

					case eBodyFormat.FormatHTML:
						sRetVal = "text/html; charset=UTF-8";
						break;

					default:
						break;
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}

			return sRetVal;
		}
		#endregion
	
		#region private Get/SetLNPassword ...
		/// <summary>
		/// Reads the encrypted password from HKEY_CURRENT_USER and decrypts it; a missing value or
		/// a decryption failure yields an empty string, which makes Initialize show the dialog.
		/// </summary>
		private string GetLNPassword()
		{
			string sRetVal	= string.Empty;
			
			try
			{
				string encoded = (string)SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_SmartOffice_Binder, Constants.RegKey_LNPassword);
				if (!string.IsNullOrEmpty(encoded))
				{
					Encryption oEncryption = new Encryption();
					sRetVal = oEncryption.Decrypt(encoded);
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
				
				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}

			return sRetVal;
		}

		/// <summary>
		/// Stores the password encrypted as Base64 under the binder subkey, creating the subkey if
		/// needed and overwriting the previous value; failures are only logged.
		/// </summary>
		private void SetLNPassword(string password)
		{
			try
			{
				// Encrypt it...
				Encryption oEncryption = new Encryption();
				string encoded = oEncryption.Encrypt(password);

				// Save the encoded...
				RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Constants.RegPath_SmartOffice_Binder);
				if (regKey != null)
				{
					regKey.SetValue(Constants.RegKey_LNPassword, encoded);
					regKey.Close();
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);

				_sLastError = ex.Message + "\r\n" + ex.StackTrace;
				_sStackTrace.Insert(0, _sLastError + "\r\n");
			}
		}
		#endregion
	}
}
