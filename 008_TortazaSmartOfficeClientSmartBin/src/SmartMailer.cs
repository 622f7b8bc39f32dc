using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using Tortaza.SmartOffice.Client.SmartBinderNotesLib;
using Tortaza.SmartOffice.Client.SmartBinder.Util;

using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	/// <summary>
	/// Summary description for SmartMailer.
	/// </summary>
	internal class SmartMailer
	{
		#region Enums
		
		//Default Mail Client Types
		public enum eMailClient 
		{
			Microsoft_Outlook = 0,
			Lotus_Notes = 1,
			Unknown = 2
		}

		//Email Body Formats
		public enum eBodyFormat
		{
			FormatUnspecified = 0,
			FormatPlain = 1,	// (Standard)
			FormatHTML = 2,		// (Html)
			FormatRichText = 3	// (Rich Text)
		}
		
		//Recipient Types
		public enum eRecipientType
		{
			ORIG = 0,
			TO = 1,
			CC = 2,
			BCC = 3,
			REPLY = 4,
			FROM = 5
		}

		#endregion
		#region Class Variables

		private bool _OpenComposeUI = false;
		private string _Subject = string.Empty;
		private string _Body = string.Empty;
		private string _exportFileFolder = string.Empty;
		private eBodyFormat _BodyFormat = eBodyFormat.FormatUnspecified;
		private Hashtable _Recipient = null;
		private ArrayList _Attachments = null;
		private eMailClient _DefaultMailClient = eMailClient.Unknown;
		private SIHelper _SIHelper = SIHelper.Instance;
		private bool _SendBatchEmail = false;
		private bool _PreviewAndSend = false;
		private string _lnExportFileName = string.Empty;
        
		//Lotus Notes Stuff
		private Tortaza.SmartOffice.Client.SmartBinderNotesLib.NotesMail _NotesMail = null;

		#endregion
		#region Class Properties
		
		//Subject of the Email Message
		public string Subject
		{
			get{ return _Subject; }
			set{ _Subject = value; }
		}
		
		//Email Body
		public string Body
		{
			get{ return _Body; }
			set{ _Body = value; }
		}

		//Email export file
		public string ExportFileFolder
		{
			get { return _exportFileFolder; }
			set { _exportFileFolder = value; }
		}

		//Email Body Format
		public eBodyFormat BodyFormat
		{
			get{ return _BodyFormat; }
			set{ _BodyFormat = value; }
		}

		//Send Batch Emails
		public bool SendBatchEmail
		{
			get{ return _SendBatchEmail; }
			set{ _SendBatchEmail = value; }
		}

		//Retreive the Default Mail Client
		public eMailClient DefaultMailClient
		{
			get{ return _DefaultMailClient; }
		}

		public bool PreviewAndSend
		{set { _PreviewAndSend = value; }}

        //Notes Export File 
        public string LNExportFileName
        { set { _lnExportFileName = value; } }

		#endregion

		#region Class Methods
		
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SmartMailer()
		{
			try
			{
				_Recipient = new Hashtable();
				_Attachments = new ArrayList();
				_DefaultMailClient = GetDefaultMailClient();
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
		}

		
		/// <summary>
		/// AddRecipient
		/// </summary>
		/// <param name="address"></param>
		/// <param name="type"></param>
		public void AddRecipient(string address, eRecipientType type)
		{
			try
			{
				// Addresses are grouped per recipient type in insertion order; duplicates are
				// kept.
				if( !_Recipient.ContainsKey(type) )
					_Recipient.Add(type,new ArrayList());

				((ArrayList)_Recipient[type]).Add(address);
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
		}

		/// <summary>
		/// AddAttachment - Adds a file to be sent as an attachment
		/// </summary>
		/// <param name="filename"></param>
		public void AddAttachment(string filename)
		{
			try
			{
				// Paths are upper-cased so the duplicate check ignores case; files that do not
				// exist are silently dropped.
				filename = filename.ToUpper();
				if(File.Exists(filename) && !_Attachments.Contains(filename))
				{
					_Attachments.Add(filename);
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
		}

		/// <summary>
		/// GetDefaultMailClient - Returns the Default Email Client.
		/// </summary>
		/// <returns></returns>
		private eMailClient GetDefaultMailClient()
		{
			eMailClient Client = eMailClient.Unknown;
			
			try
			{
				// check with the registary and retrieve the mail client details
				string MailClients = string.Empty;
				RegistryKey Key = null;

				// The per-user mail client setting overrides the machine one; the machine key is
				// used when the user key is missing or its default value is empty. A missing
				// machine key makes GetValue throw and the client stays Unknown.
				Key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Clients\\Mail", false);
				if (Key == null)
				{
					Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail", false);
					MailClients = (string)Key.GetValue("", string.Empty);
				}
				else
				{
					MailClients = (string)Key.GetValue("", string.Empty);
					if (string.IsNullOrEmpty(MailClients))
					{
						Key.Close();
						Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail", false);
						MailClients = (string)Key.GetValue("", string.Empty);
					}
				}

				if(string.IsNullOrEmpty(MailClients))
					return Client;
				
				string strPath = "SOFTWARE\\Clients\\Mail\\"+ MailClients +"\\shell\\open\\command";
				
				Key = Registry.LocalMachine.OpenSubKey(strPath, false);
				MailClients = (string)Key.GetValue("", string.Empty);
				
				// The client is judged only by the executable named in its open command.
				if(MailClients.ToUpper().Contains("OUTLOOK.EXE"))
					Client = eMailClient.Microsoft_Outlook;
				else if(MailClients.ToUpper().Contains("NOTES.EXE"))
					Client = eMailClient.Lotus_Notes;
				else
					Client = eMailClient.Unknown;
				
				Key.Close();
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}

			return Client;
		}

        
		/// <summary>
		/// This method returns the signature for the selected profile
		/// </summary>		
		public string GetProfileSignature()
		{
			string sSignature = string.Empty;
			try
			{
				if (_DefaultMailClient == eMailClient.Lotus_Notes)
				{
					if (InitializeNotesLib())
					{
						sSignature = _NotesMail.GetSignature();
					}
					return sSignature;
				}
                else if (_DefaultMailClient == eMailClient.Microsoft_Outlook)
                {
                    sSignature = GetOutlookSignature();
                }
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}

			return sSignature;
        
		}

		
		/// <summary>
		/// check if the default mail client is running
		/// </summary>
		public bool IsMailClientAvailable()
		{
			bool bReturn = true;
			try
			{
				// A client other than Notes or Outlook is reported as available.
				if (_DefaultMailClient == eMailClient.Lotus_Notes)
					bReturn = SmartUtil.IsProcessRunning("nlnotes");
				if (_DefaultMailClient == eMailClient.Microsoft_Outlook)
					bReturn = SmartUtil.IsProcessRunning("outlook");
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}

			return bReturn;
		}
	
		/// <summary>
		/// This method will initiate the mail client only when necessary.
		/// Please notice that this method would be called only when there is no correspondence associated with Previewer
		/// </summary>
		/// <returns></returns>
		public bool InitMailClient()
		{
			bool bRetVal = true; 
			try
			{
				if(_DefaultMailClient == eMailClient.Lotus_Notes)
				{
					bRetVal = InitializeNotesLib();
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			return bRetVal;
		}
		
		/// <summary>
		/// SendMail - This method will send an email message using
		/// the specified recipients, message and attachments
		/// </summary>
		/// <returns></returns>
		public bool SendMail()
		{
			return SendMail(false);
		}

		/// <summary>
		/// SendMail - This method will send an email message using
		/// the specified recipients, message and attachments
		/// </summary>
		/// <param name="OpenComposeUI"></param>
		/// <returns></returns>
		public bool SendMail(bool OpenComposeUI)
		{
            bool Status = false;
			_OpenComposeUI = OpenComposeUI;
			try
			{
				//if SmartBinder does not have to open the email message window
                if (!_OpenComposeUI)
                {
                    switch (_DefaultMailClient)
                    {
                        case eMailClient.Microsoft_Outlook:
                            Status = SendUsingOutlook(); //#42844 (unable to access thru plugin)
                            break;
                        case eMailClient.Lotus_Notes:
                            if (_SendBatchEmail)
                                Status = BatchSendviaLotusNotes(false);
                            else
                                // #52501 Always use NOTES (MAPI is not currently supported)
                                Status = SendUsingLotusNotes(true); //#42844 (smartbinder is unable send Rapid Apps flood emails)
                            break;
                    }
                    // MAPI is the fallback only for non-Notes clients; a failed Notes send is
                    // returned as failed without trying MAPI.
                    if (!Status && _DefaultMailClient != eMailClient.Lotus_Notes)
                        Status = SendUsingMapi();
                }

				// With the compose window requested, only MAPI is used and its result is not
				// recorded, so this overload returns false in that case.
				if(_OpenComposeUI)
					SendUsingMapi();
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			return Status;
		}

		/// <summary>
		/// SendUsingLotusNotes - This method will call the other methods
		/// to create the export file and then call the NotesMail dll method Sendmail
		/// </summary>
		/// <param name="bComposeUI"></param>
		/// <returns></returns>
		private bool SendUsingLotusNotes(bool bComposeUI)
		{
			bool status = false;
			try
			{
				if(!InitializeNotesLib())	//Initialize the Notes library
					return status;			//on failure, return
				
				string exportfilepath = CreateExportFile(string.Empty);
				
				//If file creation is successful, send mail via Notes
				status = _NotesMail.SendMail(exportfilepath,bComposeUI);
				if(!status)
					_SIHelper.LogException(_NotesMail.GetLastError());
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			finally
			{
				if(_NotesMail != null)
					_SIHelper.LogException(_NotesMail.StackTrace());
			}
			return status;
		}

		/// <summary>
		/// BatchSendviaLotusNotes - This method will send email
		/// for all xml files in the correspondance directory
		/// </summary>
		/// <param name="bComposeUI"></param>
		/// <returns></returns>
		private bool BatchSendviaLotusNotes(bool bComposeUI)
		{
			bool status = false;
			bool bAbort = false;
			try
			{
				if(!InitializeNotesLib())	//Initialize the Notes library
					return status;			//on failure, return
				
				DirectoryInfo dir = new DirectoryInfo(_exportFileFolder.ToString());
				FileInfo[] files = dir.GetFiles();
				// An empty folder shows no progress and returns false.
				if (files.GetLength(0) > 0)
				{
					int Total =  files.GetLength(0);
					string strMessage = string.Format(ResourceHelper.MSG_PBAR_EMAIL_PROCESS, 1, Total);	
					TrayPopUp.Start(strMessage);				
					int j = 0;
					while(j < files.GetLength(0))
					{
						string filepath = files[j].FullName;

						// Only files whose path contains ".xml" are sent; other files are skipped
						// but still counted in the progress total.
						if(!filepath.Contains(".xml"))
							;
						else
						{
							strMessage = string.Format(ResourceHelper.MSG_PBAR_EMAIL_PROCESS, j+1, Total);	
							TrayPopUp.SetText(strMessage);
							//If file creation is successful, send mail via Notes
							status = _NotesMail.SendMail(filepath,bComposeUI);
							if(!status)
								_SIHelper.LogException(_NotesMail.GetLastError());

							// The stop flag is checked after each send, so the file in progress
							// always completes before the batch ends.
							if(_SIHelper.StopCorrespondence)
							{
								bAbort = true;
								break;
							}
						}
						j++;
					}
					if(bAbort)
						TrayPopUp.SetText(ResourceHelper.MSG_TRAY_EMAIL_ABORTED);
					else
						TrayPopUp.SetText(ResourceHelper.MSG_TRAY_EMAIL_COMPLETED);
					TrayPopUp.End();
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
				bAbort = true;
				TrayPopUp.End();
			}
			finally
			{
				if(_NotesMail != null)
					_SIHelper.LogException(_NotesMail.StackTrace());
			}
			// The result is that of the last file sent, so earlier failures in the batch are only
			// logged.
			return status;
		}
		
		/// <summary>
		/// This method will send the email using Outook Plugin. Assumes, the plugin is installed.
		/// </summary>
		/// <returns></returns>
		private bool SendUsingOutlook()
		{
			bool status = false;
			try
			{
				Type type = Type.GetTypeFromProgID(SmartBinderConstants.Constants.SMARTBINDER_OL_PLUGIN_PROGID);
				if(type != null)
				{
					// starting the Outlook server without calling 
					// the plugin so that the plugin will not throw
					// "Outlook Setup is not complete" error.
					// Posssible Reasons -  The plugin will throw this error
					// because of improper signaling
					// private strct/class "event Driven" function calls.

					//retrieve GUID
					string guid = type.GUID.ToString().ToUpper();

					type = null;		// Not needed

					//Check whether OUTLOOK is running or not
					bool IsOutlookRunning = false;
					try
					{
						object OutlookApp = null;
						OutlookApp = Marshal.GetActiveObject(SmartBinderConstants.Constants.OUTLOOK_PROGID);

						if(OutlookApp != null)
							IsOutlookRunning = true;
					}
					catch(COMException)
					{
						// GetActiveObject throws when no Outlook object is registered, so the
						// process list is checked to avoid starting a second Outlook that is still
						// loading.
						Process[] processes = System.Diagnostics.Process.GetProcesses();
						foreach (System.Diagnostics.Process proc in processes)
						{
							if(proc.ProcessName.Equals("OUTLOOK",StringComparison.OrdinalIgnoreCase) || 
								proc.ProcessName.Equals("OUTLOOK.EXE",StringComparison.OrdinalIgnoreCase))
							{
								IsOutlookRunning = true;
								break;
							}
						}
					}


					string exePath = SmartUtil.GetPathFromProgid(SmartBinderConstants.Constants.OUTLOOK_PROGID);

					if(string.IsNullOrEmpty(exePath))
					{
						_SIHelper.LogMessage("\n\tCould not find the Outlook Application Path");
						return false;
					}

					// Outlook is started from its own folder; a path with no backslash makes
					// LastIndexOf return -1 and Substring throw, which the outer catch logs as a
					// failed send.
					string exeDirectory = exePath.Substring(0, exePath.LastIndexOf("\\"));

					if(! IsOutlookRunning)
					{
						//start a new instance of Outlook if in not running
						// if no instance of Outlook is running, start outlook.exe
						Process jsp = new Process();
						jsp.EnableRaisingEvents = false;
						jsp.StartInfo.FileName = exePath;
						jsp.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
						jsp.StartInfo.WorkingDirectory = exeDirectory;
						jsp.StartInfo.UseShellExecute = true;
						jsp.Start();
					
						// Calculate the number of iteration for delay
						int iCnt = SmartBinderConstants.Constants.DELAY_TIME / SmartBinderConstants.Constants.SLEEP_TIME;
					
						// Checking of the condition
						// once the load is completed module count increases
						// when this occurs do a refresh on slppool.dll and break
						// So this check is to break the SLEEP loop
						do
						{
							// Until the process '.Start()' is returned this loop will continue
							// When this loop is negated means successful loading of Outlook
							System.Threading.Thread.Sleep(SmartBinderConstants.Constants.SLEEP_TIME);
							try
							{
								// To Check whether the process is successfully loaded
								jsp.Refresh();
								ProcessModuleCollection pmc = jsp.Modules;
								// Reading Modules throws until the new process has loaded, so a
								// successful read sets the counter to zero and ends the wait.
								iCnt = 0;
							}
							catch (System.Exception)
							{
								// Process is not loaded..
								// Decrement the loop counter
								iCnt--;
							}
						}while(iCnt > 0);
					}

					//Process bug 46804: 
					//For the first launch to work the outlook has to be launched and closed once,then again have to start outlook again
					//then only this code is working.	
					String _sArguments = "/c ipm.note /m";
					// The mail parameter carries the plugin's class id and the export file path,
					// Base64-encoded so it passes as one command-line argument after "/m".
					String _pid = GetMailParam(guid);
					_pid = SmartUtil.String2Base64(_pid);
					_sArguments = _sArguments + " " + _pid;
					_SIHelper.LogMessage("\n\t" + _sArguments);


					Process ps = new Process();
					ps.EnableRaisingEvents = false;
					ps.StartInfo.FileName = exePath;
					ps.StartInfo.Arguments = _sArguments;
					ps.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
					ps.StartInfo.WorkingDirectory = exeDirectory;
					ps.StartInfo.UseShellExecute = true;
					ps.Start();
					// Success only means the process started; whether the plugin delivered the
					// message is not known here.
					status = true;
				}//type testing
				else
				{
					_SIHelper.LogMessage("\n\tCould not find the SmartBinder Outlook Plugin");
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			return status;
		}

		/// <summary>
		/// GetMailParam - Returns the Email message info to be sent to Outlook plugin
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		private string GetMailParam(string guid)
		{
			string mailParam = string.Empty;
			try
			{
				mailParam = SmartBinderConstants.Constants.QUOTE;
				mailParam += SmartBinderConstants.Constants.NODE_POST;
				mailParam += SmartBinderConstants.Constants.NODE_CLSID;
				mailParam += guid;
				mailParam += SmartBinderConstants.Constants.NODE_CLSID_END;
				mailParam += SmartBinderConstants.Constants.NODE_PATH;
				
                string fileName = string.Empty;
                // In batch mode the folder path itself is passed to the plugin instead of a single
                // export file.
                if (_SendBatchEmail)
                {
                    fileName = _exportFileFolder;
                }
                else
                {
                    fileName = CreateExportFile(guid);
                }

				mailParam += fileName;
				mailParam += SmartBinderConstants.Constants.NODE_PATH_END;
				mailParam += SmartBinderConstants.Constants.NODE_POST_END;
				mailParam += SmartBinderConstants.Constants.QUOTE;
			}
			catch(Exception)
			{
				mailParam = string.Empty;
			}

			return mailParam;
		}

		/// <summary>
		/// This method returns the complete path & name of the XML file that has been created
		/// in the users appdata local setting.  The caller must delete the file when finished.
		/// </summary>
		/// <returns></returns>
		public string CreateExportFile(string guid)
		{
			string exportfilepath = string.Empty;

			FileStream fs=null;
			try
			{
				string filename = string.Empty;
				// In preview mode the name comes from LNExportFileName and is fixed, so each
				// preview reuses one file; otherwise a unique number keeps exports apart.
				if(_PreviewAndSend)
				{
					filename =_lnExportFileName +"_"+ SmartBinderConstants.Constants.ExportFileName;
				}
				else
				{
					filename = GetExportFileName();
					if(string.IsNullOrEmpty(filename))
						filename = SmartBinderConstants.Constants.ExportFileName;
				}
				if(!string.IsNullOrEmpty(_exportFileFolder))
					exportfilepath =  _exportFileFolder + "\\" + filename;
				else
					exportfilepath = SmartUtil.GetExportDirectory() + "\\" + filename;

				// Delete the existing file if the same name file is existing
				if(File.Exists(exportfilepath))
					File.Delete(exportfilepath);
				
				fs = new FileStream(exportfilepath , FileMode.Create, FileAccess.ReadWrite);

				string strXMLData = SmartBinderConstants.Constants.NODE_MAIL;
				//Ticket#57849 - handling space and empty tag issue
				string _body = _Body;
				// The body is normalised before encoding, and the field itself is overwritten, so
				// later sends and CreateEmlMessage see the changed text.
				if(!string.IsNullOrEmpty(_body))
				{
					_body = _body.Replace("&#xa0;", "&nbsp;");
					_body = _body.Replace("<br/>", "<br />");
					_Body = _body;
				}
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				
				builder.Append(SmartBinderConstants.Constants.NODE_FROM + SmartUtil.ReplaceSpeclCharsByEntityRef(GetOutlookRecipients(eRecipientType.FROM)) + SmartBinderConstants.Constants.NODE_FROM_END);
                builder.Append(SmartBinderConstants.Constants.NODE_TO + SmartUtil.ReplaceSpeclCharsByEntityRef(GetOutlookRecipients(eRecipientType.TO)) + SmartBinderConstants.Constants.NODE_TO_END);
				builder.Append(SmartBinderConstants.Constants.NODE_CC + SmartUtil.ReplaceSpeclCharsByEntityRef(GetOutlookRecipients(eRecipientType.CC)) + SmartBinderConstants.Constants.NODE_CC_END);
				builder.Append(SmartBinderConstants.Constants.NODE_BCC + SmartUtil.ReplaceSpeclCharsByEntityRef(GetOutlookRecipients(eRecipientType.BCC)) + SmartBinderConstants.Constants.NODE_BCC_END);
				builder.Append(SmartBinderConstants.Constants.NODE_REPLY + SmartUtil.ReplaceSpeclCharsByEntityRef(GetOutlookRecipients(eRecipientType.REPLY)) + SmartBinderConstants.Constants.NODE_REPLY_END);
				builder.Append(SmartBinderConstants.Constants.NODE_SUBJECT + SmartUtil.String2Base64(_Subject) + SmartBinderConstants.Constants.NODE_SUBJECT_END);
				builder.Append(SmartBinderConstants.Constants.NODE_BODY + SmartUtil.String2Base64(_Body) + SmartBinderConstants.Constants.NODE_BODY_END);
				builder.Append(SmartBinderConstants.Constants.NODE_BODYFORMAT + Convert.ToString((int)_BodyFormat) + SmartBinderConstants.Constants.NODE_BODYFORMAT_END);
				string strAttachments = string.Empty;
				// Every attachment path ends in ';', so two files give "A;B;" and an empty list
				// gives an empty string.
				foreach(object s in _Attachments)
					strAttachments += s + ";";
				builder.Append(SmartBinderConstants.Constants.NODE_ATTACH + SmartUtil.String2Base64(strAttachments) + SmartBinderConstants.Constants.NODE_ATTACH_END);
				
                builder.Append(SmartBinderConstants.Constants.NODE_CLSID);
                builder.Append(guid);
                builder.Append(SmartBinderConstants.Constants.NODE_CLSID_END);
				// The whole recipient, subject, body and attachment block is Base64-encoded again
				// inside the outer mail node, so the reader must decode twice for subject, body
				// and attachments.
				strXMLData += SmartUtil.String2Base64(builder.ToString());
				strXMLData += SmartBinderConstants.Constants.NODE_MAIL_END;

				// The byte count passed is the string's character count, not the UTF-8 byte
				// length, so it matches only while the text is single-byte; the Base64 payload
				// keeps most of the content inside that range.
				fs.Write(System.Text.Encoding.UTF8.GetBytes(strXMLData),0,strXMLData.Length);
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			finally
			{
				if(fs != null)
				{
					fs.Flush();
					fs.Close();
				}
			}

			return exportfilepath;
		}

        private string GetExportFileName()
        {
            string exportfilename = string.Empty;

            try
            {
                string UniqueNum = Tortaza.SmartOffice.Client.SmartBinder.Util.SmartUtil.GetUniqueNo();
                string filenameext = @".xml";
                string filename = "SmartBinderExport" + UniqueNum + filenameext;
                exportfilename = filename;
            }
            catch (Exception Err)
            {
                _SIHelper.LogException(Err);
            }
            return exportfilename;
        }
		/// <summary>
		/// GetOutlookRecipients - Returns the Outlook compatible recipient list
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private string GetOutlookRecipients(eRecipientType type)
		{
			string rcpt = string.Empty;
			try
			{
				//Ticket#57849 - Creating friendly mailid using name
				//start
				if(_Recipient.ContainsKey(type))
				{
					ArrayList list = (ArrayList)_Recipient[type];
					foreach(object s in list)
					{
						string displayName = string.Empty;
						string emailAddress = string.Empty;
						SmartUtil.GetMailAddress((string) s, ref displayName, ref emailAddress);
						if (string.IsNullOrEmpty(emailAddress))
						{
							//EXCHNAGE SERVER ISSUE SOLUTION WITH EMAIL ADDRESS bug #45406
							if( displayName.Length > 0 ) rcpt += displayName + ";";
							else rcpt += s + ";";
						}
						else
						{
							// A parsed address goes out as "address (name);"; with no address the
							// display name, or the raw entry, is used instead.
							rcpt += emailAddress + " (" + displayName + ");";
						}
					}
				}
				//end
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
			return rcpt;
		}

		// This method sets the values for the COM object and processes the email message
		// This code module is required as it is not possible to access a SendMail method on the MAPI interface
		// so alternative solution implemented.  The method SendMail creates a class instance of the MAPI servers
		// Recipients, as well as copies of the data that was passed in.  It also creates a single COM which is a
		// session of the MAPI interface.  This server is set to visible -> true, and the method
		// ConfirmMapiInterface call confirms that the interface was constructed and correctly created.

		// Source:  http://www.codeguru.com/Csharp/.NET/net_interopartners/article.php/c5969/Programmatically-Sending-Email-via-MAPI-and-C--using-InteropServices.htm
		private bool SendUsingMapi()
		{
			bool status = false;
			try
			{
				Mapi32Ex mapi32Ex = new Mapi32Ex();
				//Ticket#57849
				//Mapi32Ex.RecipientType.MAPI_ORIG to set OE in email 
				//to avoid copy issue while sending email from scan
				AddMapiRecipient(ref mapi32Ex, eRecipientType.ORIG);
				AddMapiRecipient(ref mapi32Ex, eRecipientType.TO);
				AddMapiRecipient(ref mapi32Ex, eRecipientType.CC);
				AddMapiRecipient(ref mapi32Ex, eRecipientType.BCC);
				
				//Add all Attachments
				foreach(object filename in _Attachments)
				{
					mapi32Ex.AddAttachment((string)filename);
				}
				
				//Body
				//Ticket#57849 - handling space and empty tag issue
				string _body = _Body;
				if(!string.IsNullOrEmpty(_body))
				{
					_body = _body.Replace("&#xa0;", "&nbsp;");
					_body = _body.Replace("<br/>", "<br />");
					_Body = _body;
				}
	
				// send mail to the server based upon OpenComposeUI
				int lRetvalue = _OpenComposeUI ? 
					// Should be opened up the Compose UI
					mapi32Ex.SendMailPopup(_Subject, _Body) :
					// Otherwise just send the message to the mail server
					mapi32Ex.SendMailDirect(_Subject, _Body);
				
				// Any positive MAPI return code is a failure and its error text is logged.
				if(lRetvalue > 0)
					_SIHelper.LogException(mapi32Ex.GetLastError());
                else
                        status = true;

			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}

			return status;
		}

		/// <summary>
		/// AddMapiRecipient - Adds recipients to the MAPI object
		/// </summary>
		/// <param name="mapi"></param>
		/// <param name="type"></param>
		private void AddMapiRecipient(ref Mapi32Ex mapi, eRecipientType type)
		{
			try
			{
				if(_Recipient.ContainsKey(type))
				{
					ArrayList list = (ArrayList)_Recipient[type];
					foreach(object recipient in list)
					{
						string strDisplayName = string.Empty;
						string strAddress = string.Empty;

						SmartUtil.GetMailAddress((string)recipient, ref strDisplayName, ref strAddress);
						
						// Types with no MAPI match, such as REPLY and FROM, are not passed here;
						// the default TO would apply if they were.
						Mapi32Ex.RecipientType mapiRecipientType = Mapi32Ex.RecipientType.MAPI_TO;
						switch(type)
						{
							case eRecipientType.ORIG: mapiRecipientType = Mapi32Ex.RecipientType.MAPI_ORIG;	break;
							case eRecipientType.TO: mapiRecipientType = Mapi32Ex.RecipientType.MAPI_TO;		break;
							case eRecipientType.CC: mapiRecipientType = Mapi32Ex.RecipientType.MAPI_CC;		break;
							case eRecipientType.BCC: mapiRecipientType = Mapi32Ex.RecipientType.MAPI_BCC;	break;
						}

						mapi.AddRecipient(strAddress,strDisplayName,mapiRecipientType);
					}
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
		}

		/// <summary>
		/// InitializeNotesLib - Initializes the Remote COM interface with the
		/// NotesMail 
		/// </summary>
		/// <returns></returns>
		private bool InitializeNotesLib()
		{
			bool status = true;
			try
			{
				// The Notes object is created once per instance; after a failed Initialize it
				// stays set, so later calls return true without retrying.
				if(_NotesMail == null)
				{
					_NotesMail = new NotesMail();
					status = _NotesMail.Initialize();
					if(!status)
						_SIHelper.LogException(_NotesMail.GetLastError());
				}
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
				status = false;
			}
			return status;

		}
       
		
		/// <summary>
		/// This method will fetch the signature for the default profile in Outlook
		/// </summary>
		/// <returns></returns>
		private string GetOutlookSignature()
		{
			string sSignature = string.Empty;
            
			RegistryKey Key = null;
			RegistryKey Key1 = null;

			RegistryKey regCU = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Registry.CurrentUser);
			
			try
			{
				bool bUseDefaultProfile = false;

				// if default profile path is not available do not go further
				RegistryKey regpath = regCU.OpenSubKey(@"Software\Microsoft\Exchange\Client\Options", false);

				if (regpath == null)
					bUseDefaultProfile = true;
				else
				{
					string value = string.Empty;

					value = (string) regpath.GetValue("PickLogonProfile");

					// Only a missing or "0" PickLogonProfile lets the search go on; any other
					// value means the user picks a profile at logon, so no default signature is
					// returned.
					if (string.IsNullOrEmpty(value) || value.Equals("0",StringComparison.OrdinalIgnoreCase))
						bUseDefaultProfile = true;

					regpath.Close();
				}

				if(! bUseDefaultProfile)
				{
					_SIHelper.LogMessage("Default Profile not selected for Signature retrieval");
					return sSignature;
				}
				
				string odefaultProfile = string.Empty;
				string oKeyPath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";

				RegistryKey regpath1 = regCU.OpenSubKey(oKeyPath, false);
				int version = Convert.ToInt32(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetOutlookVersion());
                
                // Versions above 14 always use the Office profile path, even when the messaging
                // subsystem key exists; the profile path then gets "\Profiles" so the signature
                // key is built under it.
                if (regpath1 == null || version > 14)
                {
                    if (regpath1 == null)
                        _SIHelper.LogMessage("Profile key not available for Signature retrieval");
                    
                       _SIHelper.LogMessage("for office above 2010(v14) looking at alternative path for Signature retrieval");
                   
                    oKeyPath = @"Software\Microsoft\Office\" + version + ".0\\Outlook";
                    regpath1 = regCU.OpenSubKey(oKeyPath, false);
                    if (regpath1 != null)
                    {
                        odefaultProfile = Convert.ToString(regpath1.GetValue("DefaultProfile"));
                        oKeyPath = oKeyPath + @"\Profiles";
                        regpath1.Close();
                    }
                }
				else
				{
					odefaultProfile  = (string) regpath1.GetValue("DefaultProfile");
					regpath1.Close();
				}
    
				if(string.IsNullOrEmpty(odefaultProfile))
				{	
					_SIHelper.LogMessage("Default Profile name not available for Signature retrieval");
					return sSignature;
				}				

				string fileName = string.Empty;
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				string signatureKeyPath = oKeyPath + @"\" + odefaultProfile + @"\9375CFF0413111d3B88A00104B2A6676";

				Key = regCU.OpenSubKey(signatureKeyPath);

				if(Key != null)
				{
                    string[] names = Key.GetValueNames();
                    foreach (string name in names)
                    {
                        if (name.StartsWith("{"))
                        {
                            // Only the first byte of each value is kept, as a decimal string, so a
                            // first byte of 3 adds "3" and later matches a subkey whose name ends
                            // in '3'.
                            byte[] value = (byte[]) Key.GetValue(name);
                            if (value != null && value.Length != 0)
                                list.Add(Convert.ToString(value[0]));
                        }
                    }

					
                    string[] subKeyNames = Key.GetSubKeyNames();
					
					for (int i = 0; i < subKeyNames.Length; i++)
						{
						Key1 = Key.OpenSubKey(subKeyNames[i]);
                        // The last character of the subkey's full path is matched against the
                        // first byte of each "{"-named value, so only subkeys whose name ends in a
                        // listed digit are read; a subkey that fails to open gives null here and
                        // throws before the null check below, ending the search through the outer
                        // catch.
                        if (! list.Contains(Key1.Name.Substring(Key1.Name.Length - 1)))
                            continue;
						if(Key1 != null)
						{
                            object value = Key1.GetValue("New Signature");
                            if (value is byte[])
                            {
                                byte[] bytes = (byte[])Key1.GetValue("New Signature");
                                if (bytes != null && bytes.Length != 0)
                                    fileName = System.Text.Encoding.Unicode.GetString(bytes);
                            }
                            else if (value is string)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(Key1.GetValue("New Signature"))))
                                    fileName = Convert.ToString(Key1.GetValue("New Signature"));
                                _SIHelper.LogMessage("FileName using string value : "+ fileName);
							}
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                try
                                {
                                    // The stored name is read up to its first NUL; when there is
                                    // none, IndexOf gives -1 and Substring throws, so the catch
                                    // keeps the whole name and trims it only for versions above
                                    // 14.
                                    fileName = fileName.Substring(0, fileName.IndexOf('\0'));
                                }
                                catch (System.Exception)
                                {
                                    if (version > 14)
                                        fileName = fileName.Trim();
                                }
								// The first matching subkey with a usable signature name wins and
								// the rest are not read.
								break;
							}
						}
					}
				}

				if(string.IsNullOrEmpty(fileName))
				{
					_SIHelper.LogMessage("File not available for Signature retrieval");
					return sSignature;
				}

				//%appdata%\Microsoft\Signatures
				string appDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				appDataPath = System.IO.Path.Combine(appDataPath, @"Microsoft\Signatures\");

                if (!System.IO.Directory.Exists(appDataPath))
                {
                    _SIHelper.LogMessage("Directory not available for Signature retrieval");
                    return sSignature;
                }   

				// The extensions are tried in the order .rtf, .htm, .txt; the method returns the
				// full path of the first file found, or empty when none exists, and never the
				// signature text.
				string signFile = System.IO.Path.Combine(appDataPath, fileName + ".rtf");

				if(! System.IO.File.Exists(signFile))
				{
					signFile = System.IO.Path.Combine(appDataPath, fileName + ".htm");
					if(! System.IO.File.Exists(signFile))
					{
						signFile = System.IO.Path.Combine(appDataPath, fileName + ".txt");
						if(! System.IO.File.Exists(signFile))
							signFile = string.Empty;
					}
				}

				sSignature = signFile;
			}
			catch(Exception Err)
			{
				_SIHelper.LogException(Err);
			}
            finally
            {
			if (Key1 != null)
				Key1.Close();

			if (Key != null)
				Key.Close();

			if (regCU != null)
				regCU.Close();
            }

			return sSignature;
		}

		/// <summary>
		/// This method will return the Email Message object on success or throw an exception on failure
		/// </summary>
		/// <returns></returns>
		public string CreateEmlMessage()
		{
			string sEmlMessage = string.Empty;

			try
			{
				Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage message = new Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage();
                
				//To
				message.AddRecipients(Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage.eRecipientType.TO,
										_Recipient[eRecipientType.TO]);
                
				//cc
				message.AddRecipients(Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage.eRecipientType.CC,
					_Recipient[eRecipientType.CC]);
                
				//bcc
				message.AddRecipients(Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage.eRecipientType.BCC,
					_Recipient[eRecipientType.BCC]);
                
				//reply
				message.AddRecipients(Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage.eRecipientType.REPLY,
					_Recipient[eRecipientType.REPLY]);
                
				//from
				message.AddRecipients(Tortaza.SmartOffice.Client.AsposeLibEx.EMailMessage.eRecipientType.FROM,
					_Recipient[eRecipientType.FROM]);
                
				//Subject
				message.Subject = _Subject;
                
				//body
				message.HtmlBody = _Body;
				// HtmlBody is always set; only the HTML format marks it as HTML.
				if(_BodyFormat == eBodyFormat.FormatHTML)
					message.IsHtmlBody = true;

				//Attachments
				message.Attachments = _Attachments;

				//Create Message
                sEmlMessage = message.CreateEmlMessage();
			}
			catch(Exception Err)
			{
                ErrorTracker et = ErrorTracker.Instance;
                et.LogException(Err);
				_SIHelper.LogException(Err);
				// Any failure gives an empty string rather than an exception.
				sEmlMessage = string.Empty;
			}

			return sEmlMessage;
		}
		#endregion
    }
}
