/*
 * Fetches one stored document, Ezmail message or Ezmail attachment from the server, writes it to
 * disk, opens it with its associated program and, when the watch folder is local, watches the copy
 * so that saved edits can be sent back. The Load handler attaches the close and visibility
 * handlers, creates the SmartFileWatcher unless the watch folder is on the network, loads settings
 * through SIHelper and calls Run. Run reads the values set through the write-only properties,
 * which therefore must be set before the form loads. Downloads are decoded into a temp folder by
 * GetFileFromBytes, and watched files are keyed by image id in _FilesToWatch and
 * _FilesReadonlyMode. Modify events lead through UploadFile and GetImageData to an update request,
 * close events drop entries, and CloseApp closes the form once nothing is left to watch, except in
 * service mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
	#region IMPLEMENTATION - CLASS FORM_MAIN
	internal class Form_Main : Form
	{
		#region Public properties
		/// <summary>
		/// Run gives EzmailId priority, then uses EzmailAttachId only while ImageId is empty;
		/// otherwise ImageId selects the stored document to download.
		/// </summary>
		public string ImageId{set{_ImageId = value;}}
		public string EzmailAttachId{set{_EzmAttachId = value;}}
		public string EzmailId{set{_EzmailId = value;}}
		public string LinkId{set{_LinkId = value;}}
		public string LinkTable{set{_LinkTable = value;}}
		public string LinkType{set{_LinkType = value;}}
		/// <summary>
		/// Copied into _FilesReadonlyMode when watching starts; a later modify event for that file
		/// then shows a message and stops watching instead of offering an upload.
		/// </summary>
		public bool Readonly{set{_Readonly = value;}}

		#endregion

		#region Private data

		private string _ImageId = string.Empty;
		private string _EzmAttachId = string.Empty;
		private string _EzmailId = string.Empty;
		private string _LinkId = string.Empty;
		private string _LinkTable = string.Empty;
		private string _LinkType = string.Empty;
		private bool _Readonly = false;
		/// <summary>
		/// Set by DownloadFile for link type "2", where the stored URL is used in place; Run then
		/// opens that path without copying or watching it.
		/// </summary>
		private bool _LocalFile = false;
		/// <summary>
		/// Set by DownloadFile for link type "6" when the URL is an existing directory; Run then
		/// opens the URL itself, and OpenFile skips its file-exists check.
		/// </summary>
		private bool _LocalFolder = false;
		/// <summary>
		/// Image id to the SmartObject built by DownloadFile, holding the watched path,
		/// description, keyword, compression and archive flags and any link. A count of zero is the
		/// signal to close.
		/// </summary>
		private Hashtable _FilesToWatch = new Hashtable();
		/// <summary>
		/// Image id to the read-only flag; entries are added and removed together with
		/// _FilesToWatch, so the cast in OnFileModified_Event finds one for each watched id.
		/// </summary>
		private Hashtable _FilesReadonlyMode = new Hashtable();
		/// <summary>
		/// File path to bool, present only while OnFileModified_Event handles that file; true means
		/// a close event arrived meanwhile and the entries must be dropped when the handler ends.
		/// </summary>
		private Hashtable _LockedFile = new Hashtable();
		private SIHelper _SIHelper = SIHelper.Instance;
		/// <summary>
		/// Stays null when the watch folder is on the network; then nothing is watched and Run only
		/// opens files.
		/// </summary>
		private SmartFileWatcher _SmartWatcher = null;

		#endregion

		#region Constructor
		public Form_Main()
		{
			// Only Load is attached here; the close and visibility handlers are attached when
			// loading starts.
			Load += new EventHandler(Form_Main_Load);
		}
		#endregion

		#region Form's Load, Closed and LostFocus method

		private void Form_Main_Load(object sender, EventArgs e)
		{
			try
			{
				FormClosed += new FormClosedEventHandler(Form_Main_Closed);
				// Visible_Changed minimises and hides the form on every visibility change, so it
				// never appears as a window.
				this.VisibleChanged += new EventHandler(Visible_Changed);

				// With a network watch folder no watcher exists, so Run takes the open-only
				// branches and StartWatching is never reached.
				if(!Config.Instance.IsWatchFolderOnNetwork)
				{
					_SmartWatcher = new SmartFileWatcher();
					_SmartWatcher.OnFileModified += new SmartFileWatcher.FileModifiedEvent(OnFileModified_Event);
					_SmartWatcher.OnFileClosed += new SmartFileWatcher.FileClosedEvent(OnFileClosed_Event);
					_SmartWatcher.OnWatchListEmpty += new SmartFileWatcher.WatchListEmpty(OnWatchListEmpty_Event);
				}
				// Settings must be loaded before Run, which reads IsServerActive, FileTypesToTrack
				// and, later, UploadFileSize.
				_SIHelper.LoadSmartOfficeInfo();
				Run();
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

		private void Form_Main_Closed(object sender, EventArgs e)
		{
			try
			{
				// Handlers are detached before Dispose so the watcher raises no further events
				// into the closing form.
				if(_SmartWatcher != null)
				{
					_SmartWatcher.OnFileModified -= new SmartFileWatcher.FileModifiedEvent(OnFileModified_Event);
					_SmartWatcher.OnFileClosed -= new SmartFileWatcher.FileClosedEvent(OnFileClosed_Event);
					_SmartWatcher.OnWatchListEmpty -= new SmartFileWatcher.WatchListEmpty(OnWatchListEmpty_Event);
					_SmartWatcher.Dispose();
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			finally
			{
				// Runs whether or not the watcher cleanup threw, so the progress bar is ended and
				// the log flushed on every close.
				Util.ProgressBar.End();
				Util.LogFlush();
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Setting Visible to false raises VisibleChanged once more; that second run finds it
		/// already false, so the chain stops.
		/// </summary>
		private void Visible_Changed(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
			this.Visible = false;
		}

		/// <summary>
		/// RemoveWatch is the answer passed back to the watcher: true stops watching this file,
		/// false keeps it. On a read-only file or a completed upload both table entries are removed
		/// and true is returned.
		/// </summary>
		private void OnFileModified_Event(object sender, SmartFileWatcherEventArgs e, ref bool RemoveWatch)
		{
			// Shadows the field on purpose: this is the id of the file that changed, found by
			// path, while the field keeps the id requested at start.
			string _ImageId = string.Empty;

			try
			{
                // Marks the file as being handled, so a close that arrives while the dialogs below
                // are open is recorded and not applied at once. The watcher passes on no second
                // modify event for the same file while this one is open.
                _LockedFile.Add(e.FileName, false);

				// With no active server session the helper is opened and the form closed without
				// uploading; the finally block still clears the lock.
				if(!_SIHelper.IsServerActive)
				{
					SBDXOHelper.OpenSBDXO();
					CloseApp();
					return;
				}

				_ImageId = GetImageId(e.FileName);
                // An empty id means the path is no longer in _FilesToWatch, for example after a
                // close removed it; the event is ignored.
                if (String.IsNullOrEmpty(_ImageId)) return;

				bool bReadonly = (bool) _FilesReadonlyMode[_ImageId];
				// Only the quoted file name replaces USERINPUT_1; for a path ending in Report.docx
				// the message shows "Report.docx" with its quotes.
				string filename =  string.Format("\"{0}\"", new FileInfo(e.FileName).Name);
				string msg;

				if(bReadonly)
				{
					string msg_readonly = ResourceHelper.MSG_FILE_READONLY;
					msg_readonly = msg_readonly.Replace(Constants.USERINPUT_1, filename);
					MessageBoxEx.Show(msg_readonly, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					_FilesToWatch.Remove(_ImageId);
					_FilesReadonlyMode.Remove(_ImageId);
					// A read-only file is dropped after its first change, so later saves of it go
					// unnoticed.
					RemoveWatch = true;
					return;
				}

				msg = ResourceHelper.MSG_SAVE_FILE_NOW.Replace(Constants.USERINPUT_1, filename);
				DialogResult result = MessageBoxEx.Show(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				
				// Answering No leaves RemoveWatch as the watcher passed it and keeps both table
				// entries, so the file stays tracked.
				if(result == DialogResult.No) return;

				if(UploadFile(e.FileName))
				{
					// The watch folder is shown relative to the parent of the Personal folder:
					// with Personal at C:\Users\A\Documents and FolderToWatch at
					// C:\Users\A\Documents\Watch, the text is "Documents\Watch" with quotes.
					string documentspath =  System.IO.Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).FullName;
					string foldertowatch = Config.Instance.FolderToWatch.Remove(0, documentspath.Length+1);
					foldertowatch = "\"" + foldertowatch + "\"";
			
					msg = ResourceHelper.MSG_FILE_SAVE_CONFIRMATION.Replace(Constants.USERINPUT_1, filename);
					msg = msg.Replace(Constants.USERINPUT_2, foldertowatch);
					MessageBoxEx.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					_FilesToWatch.Remove(_ImageId);
					_FilesReadonlyMode.Remove(_ImageId);
					RemoveWatch = true;
				}
				else
				{
					// A failed upload keeps the file watched so a later save can try again.
					RemoveWatch = false;
				}
			}
			catch(System.Exception ex)
			{
				Util.LogException(ex);
			}
			finally
			{
				// _LockedFile is set to true by OnFileClosed_Event when the file closes while this
				// handler is still running (for example while a message box waits). In that case
				// the watch entry is dropped here whatever the upload outcome.
				if((bool) _LockedFile[e.FileName])
				{
					_FilesToWatch.Remove(_ImageId);
					_FilesReadonlyMode.Remove(_ImageId);
				}

				// Always removed so the next modify event for this path can add the entry again.
				_LockedFile.Remove(e.FileName);

				// Closes once the last watched file has been dealt with, covering the case where
				// OnWatchListEmpty_Event was skipped because this handler held a lock.
				if(_FilesToWatch.Count == 0)
					CloseApp();
			}
		}

		/// <summary>
		/// A close during a running modify handler only sets the flag, which that handler acts on
		/// in its finally block; otherwise the entries go at once. For an untracked path GetImageId
		/// returns an empty string and both removals find nothing.
		/// </summary>
		private void OnFileClosed_Event(object sender, SmartFileWatcherEventArgs e)
		{
			try
			{
				if(_LockedFile.Contains(e.FileName))
				{
					_LockedFile[e.FileName] = true;
				}
				else
				{
                    string id = GetImageId(e.FileName);
					_FilesToWatch.Remove(id);
					_FilesReadonlyMode.Remove(id);
				}
			}
			catch(System.Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Closing is deferred while any modify handler holds a lock; that handler closes the form
		/// itself when the table is empty. Run also calls this directly after opening a file it
		/// does not watch.
		/// </summary>
		private void OnWatchListEmpty_Event()
		{
			if(_LockedFile.Count <= 0)
				CloseApp();
		}
		#endregion

		#region Main functionalities
		/// <summary>
		/// In service mode nothing happens and the form stays loaded. Otherwise the watcher
		/// releases all files before Close, which then triggers Form_Main_Closed.
		/// </summary>
		public void CloseApp()
		{
			try
			{
				//When Client is in Application mode then only close SDV
				if(!Config.Instance.IsServiceMode)
				{
					if(_SmartWatcher != null) _SmartWatcher.ReleaseAll();
					this.Close();
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Each branch that opens a file without watching it calls OnWatchListEmpty_Event while the
		/// table is empty, so the form closes right after the file is handed to its program.
		/// </summary>
		public void Run()
		{
			try
			{
				//Retrieve image from Database
				if(!_SIHelper.IsServerActive)
				{
					SBDXOHelper.OpenSBDXO();
					CloseApp();
					return;
				}
				
				if(!string.IsNullOrEmpty(_EzmailId))
				{
					// OpenEzmail adds nothing to _FilesToWatch, so the check that follows leads to
					// closing after the message is opened.
					OpenEzmail();
					if(_FilesToWatch.Count == 0)
						OnWatchListEmpty_Event();
					return;
				}

				if(string.IsNullOrEmpty(_ImageId))
				{
					if(!string.IsNullOrEmpty(_EzmAttachId))
					{
						// The attachment is decoded without decompression and opened, never
						// watched.
						string linkedfile =  GetLinkedFile(_EzmAttachId, false);
						if(!string.IsNullOrEmpty(linkedfile) &&  File.Exists(linkedfile))
						{
							OpenFile(linkedfile);
						}
					}
					if(_FilesToWatch.Count == 0)
						OnWatchListEmpty_Event();
				}
				else
				{
					// An image id already being watched is not downloaded a second time.
					if(_FilesToWatch.ContainsKey(_ImageId))
					{
						MessageBoxEx.Show(ResourceHelper.MSG_FILE_ALREADY_OPEN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}

					// The first attempt picks the request by server version; on no result the old
					// request is tried, and only that attempt shows a file-not-found message.
					SmartObject SOImage = DownloadFile(false);
					if(SOImage == null)
                    {
                        SOImage = DownloadFile(true);
                        if (SOImage == null)
                        {
                            if (_FilesToWatch.Count == 0)
                                OnWatchListEmpty_Event();
                            return;
                        }
                    }

                    if (_LocalFolder)
                    {
                        // For a folder the URL is opened, since DownloadFile sets no FILETOWATCH
                        // attribute in that case.
                        string filePath = SOImage.GetAttrValue(ImageObject.URL);
                        OpenFile(filePath);
                        if (_FilesToWatch.Count == 0)
                            OnWatchListEmpty_Event();
                        return;
                    }

                    string filename = SOImage.GetAttrValue(ImageObject.FILETOWATCH);

                    if (_LocalFile)
                    {
                        OpenFile(filename);
                        if (_FilesToWatch.Count == 0)
                            OnWatchListEmpty_Event();
                        return;
                    }

					FileInfo fInfo = new FileInfo(filename);
					// Extension without its dot, lowercased: "Report.DOCX" gives "docx". With no
					// extension Remove throws, the catch logs it and nothing is opened.
					string ext = fInfo.Extension.Remove(0,1).ToLower();
					// An empty track list means every type is watched; otherwise a type not in the
					// list is opened without watching.
					if(_SIHelper.FileTypesToTrack.Count > 0 && !_SIHelper.FileTypesToTrack.Contains(ext))
					{
						OpenFile(filename);
						if(_FilesToWatch.Count == 0)
							OnWatchListEmpty_Event();
						return;
					}
					if(Config.Instance.IsWatchFolderOnNetwork)
					{
						OpenFile(filename);
						if(_FilesToWatch.Count == 0)
							OnWatchListEmpty_Event();
					}
					else
					{
						// The copy in the watch folder is what the watcher reports, so FILETOWATCH
						// is updated for GetImageId to match those paths.
						filename = MoveFileToWatchFolder(filename);
						SOImage.SetAttrValue(ImageObject.FILETOWATCH, filename);
						// Only a successful OpenAndWatch records the id; on false the file is not
						// tracked and Run does not close the form.
						if(StartWatching(filename))
						{
							_FilesToWatch.Add(_ImageId, SOImage);
							_FilesReadonlyMode.Add(_ImageId,_Readonly);
						}	
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			finally
			{
				Util.ProgressBar.End();
			}
		}

		/// <summary>
		/// Copies the file into FolderToWatch and returns the new path. On an exception it returns
		/// the destination computed so far, or an empty string if none was.
		/// </summary>
		private string MoveFileToWatchFolder(string filepath)
		{
			string destfilepath = string.Empty;
			try
			{
				FileInfo fInfo = new FileInfo(filepath);
				destfilepath = Config.Instance.FolderToWatch + Path.DirectorySeparatorChar + fInfo.Name ;

                // A name clash gets a new subfolder named by a unique date-time string, giving
                // FolderToWatch\<unique>\Report.docx.
                if (File.Exists(destfilepath))
                {
                    //If a file with same name exists, copy the file to a unique folder
                    string uniqueId = Util.SmartUtil.GetUniqueDateTimeString();
                    string destFolder = Config.Instance.FolderToWatch + Path.DirectorySeparatorChar + uniqueId;
                    if (!Directory.Exists(destFolder))
                        Directory.CreateDirectory(destFolder);

                    destfilepath = destFolder + Path.DirectorySeparatorChar + fInfo.Name;
                }

				File.Copy(filepath, destfilepath, true);
				string filedir = fInfo.DirectoryName;

				///Added this condition to avoid exceptions When the folder is locked by any other process
				try
				{
					if(!String.IsNullOrEmpty(filedir))
					{
						// The temp check is a case-insensitive substring match on the source
						// directory path.
						if(Directory.Exists(filedir) && filedir.IndexOf(Util.SmartUtil.GetTempDirectory(), StringComparison.OrdinalIgnoreCase) >= 0)
						{
							// Deletes the whole source directory, which for downloads is a
							// per-document unique temp folder. A stored file outside the temp
							// folder keeps its folder. Failure is ignored so the copied file can
							// still be opened.
							Directory.Delete(filedir, true);
						}
					}
				}
				catch(Exception){}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return destfilepath;
		}

		/// <summary>
		/// Returns false when OpenAndWatch throws; only called when the watcher was created.
		/// </summary>
		private bool StartWatching(string filename)
		{
			bool bStarted = false;
			try
			{
				bStarted = _SmartWatcher.OpenAndWatch(filename);
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return bStarted;
		}

        /// <summary>
        /// With bUseOldReqResp the old search request is always used. Otherwise the newer one is
        /// chosen only when the server version string is numeric and at least SOVersion_7; an empty
        /// or non-numeric version keeps the old request.
        /// </summary>
        private SmartObject DownloadFile(bool bUseOldReqResp)
		{
			SmartObject SOImage = null;
			try
			{
				Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_DOWNLOADING);

                string strReqtId = SIRequestResponseIds.ImageSearchOld;
                if (!bUseOldReqResp)
                {
                    //use version param to decide which method to call
                    string SOVer = _SIHelper.GetSOVersion();
                    if (!string.IsNullOrEmpty(SOVer) && Util.SmartUtil.IsNumeric(SOVer))
                    {
                        int partnerVersion = Convert.ToInt32(SOVer);
                        if (partnerVersion >= Constants.SOVersion_7)
                            strReqtId = SIRequestResponseIds.ImageSearch;
                    }
                }
                XmlNode request = _SIHelper.GetRequestXML(strReqtId);
                _SIHelper.SetNodeValue(request, ImageSearch.xpathImageId, _ImageId);
                SmartObjectArray SOArrImages = _SIHelper.ProcessRequest(request, strReqtId);

				// After the error message the code still goes on to read the result array.
				if(!_SIHelper.IsResponseStatusOK)
				{
					Util.ProgressBar.End();
					MessageBoxEx.Show(_SIHelper.GetLastErrorMessage()); 
				}

				// Only the first row is used.
				if(SOArrImages.Count > 0)
				{
					_LocalFile = false;
                    bool bLinkedFile = false;
					SmartObject SOResult = SOArrImages.GetAt(0);
					
					bool bCompressed = Util.SmartUtil.ToBool(SOResult.GetAttrValue(ImageSearch.COL_ISCOMPRESSED));
					string MIMEType = SOResult.GetAttrValue(ImageSearch.COL_MIMETYPE);
					string Description = SOResult.GetAttrValue(ImageSearch.COL_DESCRIPTION);
					string Keyword = SOResult.GetAttrValue(ImageSearch.COL_KEYWORD);
					string Link = SOResult.GetAttrValue(ImageSearch.COL_LINK);
					string LinkType = SOResult.GetAttrValue(ImageSearch.COL_LINKTYPE);
					string URL = SOResult.GetAttrValue(ImageSearch.COL_URL);
					string ImageDataInBase64 = SOResult.GetAttrValue(ImageSearch.COL_IMAGEDATA);
					
					string FileToWatch = string.Empty;

					bool	IsArchiveFile = false;
					int		NoOfFilesInArchive = 0;

					// The content source is chosen in this order: inline base64 data, link type
					// "4" with a link, link type "2", link type "6", and otherwise the URL read as
					// a path.
					if(!string.IsNullOrEmpty(ImageDataInBase64))
					{	
						string documentname = GetFileName(URL, MIMEType, Description);
						byte[] ImageData = Convert.FromBase64String(ImageDataInBase64);
						FileToWatch = GetFileFromBytes(ref ImageData, documentname, bCompressed);
					}
                    else if (LinkType.Equals("4") && !string.IsNullOrEmpty(Link))
					{
						// The content is fetched as an Ezmail attachment; Link is stored on the
						// object so UploadFile sends changes back as an attachment update.
						FileToWatch = GetLinkedFile(Link, bCompressed);
                        bLinkedFile = true;
                    }
                    else if (LinkType.Equals("2"))
                    {
                        FileToWatch = URL;
                        _LocalFile = true;
                    }
                    else if (LinkType.Equals("6"))
                    {
                        // FileToWatch stays empty here; a folder is recognised by _LocalFolder
                        // below.
                        if(Directory.Exists(URL))
                            _LocalFolder = true;
                    }

					else FileToWatch = URL;

                    string archiveFilename = string.Empty;
                    // A zip with one entry is replaced by its extracted file, while a zip with
                    // several entries stays as is; IsArchiveFile is true for both, and the count
                    // drives the re-zipping in GetImageData.
                    if (!_LocalFolder && GetArchiveInfo(FileToWatch, ref NoOfFilesInArchive, ref archiveFilename))
					{
						IsArchiveFile = true;
						FileToWatch = archiveFilename;
					}
					if(File.Exists(FileToWatch))
					{
						SOImage = new SmartObject();
						// These attributes are what UploadFile and GetImageData later read back
						// from _FilesToWatch.
						SOImage.SetAttrValue(ImageObject.FILETOWATCH, FileToWatch);
						SOImage.SetAttrValue(ImageObject.DESCRIPTION, Description);
						SOImage.SetAttrValue(ImageObject.KEYWORD, Keyword);
						SOImage.SetAttrValue(ImageObject.URL, URL);
						SOImage.SetAttrValue(ImageObject.MIMETYPE, MIMEType);
                        SOImage.SetAttrValue(ImageObject.ISCOMPRESSED, Convert.ToString(bCompressed));
                        SOImage.SetAttrValue(ImageObject.ISARCHIVEFILE,Convert.ToString(IsArchiveFile));
						SOImage.SetAttrValue(ImageObject.FILESINARCHIVE,Convert.ToString(NoOfFilesInArchive));
                        SOImage.SetAttrValue(ImageObject.LINKTYPE, LinkType);
                        if(bLinkedFile) SOImage.SetAttrValue(ImageObject.LINK, Link);
					}
                    else if (_LocalFolder)
                    {
                        // A folder object carries only its URL.
                        SOImage = new SmartObject();
                        SOImage.SetAttrValue(ImageObject.URL, URL);
                    }
					else
					{
                        // The first attempt only logs, so the user sees one message after the
                        // retry.
                        if (bUseOldReqResp)
                        {
					        string msg_filenotfound = ResourceHelper.MSG_FILE_NOT_FOUND.Replace(Constants.USERINPUT_1, FileToWatch);
					        MessageBoxEx.Show(msg_filenotfound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else Util.LogMessage(FileToWatch + "  could not be opened.");
                        // The return inside try still runs the finally block, which ends the bar
                        // again.
                        Util.ProgressBar.End();
                        return null;
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			finally
			{
				Util.ProgressBar.End();
			}
			// Null also when no rows came back or an exception was logged.
			return SOImage;
		}

		/// <summary>
		/// Decodes the first attachment row into a file under the temp folder and returns its path,
		/// or an empty string when there is no row, no content or an error.
		/// </summary>
		private string GetLinkedFile(string LinkId,bool Compressed)
		{
			string filepath = string.Empty;
			try
			{
				XmlNode request = _SIHelper.GetRequestXML(SIRequestResponseIds.EzMailAttachmentSearch);
				_SIHelper.SetNodeValue(request, EzMailAttachmentSearch.xpathAttachmentId, LinkId);
				SmartObjectArray SOArrEzMailAttachments = _SIHelper.ProcessRequest(request, SIRequestResponseIds.EzMailAttachmentSearch);

				if(!SmartObjectArray.IsNullOrEmpty(SOArrEzMailAttachments))
				{
					SmartObject so = SOArrEzMailAttachments.GetAt(0);
					string name			 = so.GetAttrValue(EzMailAttachmentSearch.COL_NAME);
					string contenttype	 = so.GetAttrValue(EzMailAttachmentSearch.COL_CONTENTTYPE);
					string attachment	 = so.GetAttrValue(EzMailAttachmentSearch.COL_ATTACHMENT);

					if(!String.IsNullOrEmpty(attachment))
					{
						// An empty URL makes GetFileName build the name from the attachment name
						// and content type.
						string filename = GetFileName(string.Empty, contenttype, name);
						byte[] filedata = Convert.FromBase64String(attachment);

						filepath = GetFileFromBytes(ref filedata, filename, Compressed);
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}

			return filepath;
		}

		/// <summary>
		/// Uses the last segment of URL when it parses. Otherwise it takes Description, or a random
		/// four-character string when that is empty, and appends the MIME extension unless already
		/// present: if GetExtnByMIMEType gives ".pdf", "Invoice" becomes "Invoice.pdf" and
		/// "Invoice.PDF" stays.
		/// </summary>
		private string GetFileName(string URL, string MIMEType, string Description)
		{
			string filename = String.Empty;
			try
			{
				if(!string.IsNullOrEmpty(URL))
				{
					try
					{
						FileInfo fInfo = new FileInfo(URL);
						filename = fInfo.Name;
					}
					catch(Exception ex)
					{
						Util.LogException(ex);
					}
				}

				if(string.IsNullOrEmpty(filename))
				{
					if(string.IsNullOrEmpty(Description))
						Description = Util.SmartUtil.GetUniqueString(4);

					string ext = Util.SmartUtil.GetExtnByMIMEType(MIMEType);
					if(!string.IsNullOrEmpty(ext))
					{
						if(!Description.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
							filename = Description + ext;
						else
							filename = Description;
					}
					else
						filename = Description;

					// Only built names are cleaned; a name taken from the URL is used as FileInfo
					// returned it.
					Util.SmartUtil.MakeValidFileName(ref filename);
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return filename;
		}

		/// <summary>
		/// Writes the bytes to temp\&lt;u&gt;\documentname. With zip set, it writes
		/// temp\Image_&lt;u&gt;.zip instead, extracts it, copies the first top-level file to
		/// temp\&lt;u&gt;\documentname, then deletes the zip and the extraction folder. Returns the
		/// path, or an empty string on failure.
		/// </summary>
		private string GetFileFromBytes(ref byte[] data, string documentname, bool zip)
		{
			string filepath = string.Empty;
			try
			{
				string destination = Util.SmartUtil.GetTempDirectory(false, false);
				string folder = Util.SmartUtil.GetUniqueString(4);
				string filename = destination + @"\" + folder + @"\" + documentname;
				string zipfile = destination + @"\Image_" + folder + ".zip";


				if(!Directory.Exists(destination+"\\"+folder)) Directory.CreateDirectory(destination+"\\"+folder);
				FileInfo fileObj = new FileInfo(zip ? zipfile : filename);
				// The stale file is deleted first because OpenOrCreate does not truncate, so
				// shorter data would leave old trailing bytes.
				if(fileObj.Exists)fileObj.Delete();

				FileStream objfilestream = new FileStream(zip ? zipfile : filename, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				objfilestream.Write(data, 0, data.Length);
				objfilestream.Close();

				if(zip)
				{
					ZipHelper zh = new ZipHelper();
					string unZip = zh.UnZip(zipfile);
					string[] files = Directory.GetFiles(unZip,"*",SearchOption.TopDirectoryOnly);
					// Only the first top-level file is taken, and it is renamed to documentname.
					fileObj = new FileInfo(files[0]);
					fileObj.CopyTo(filename);
					fileObj.Delete();

					FileInfo zipinfo = new FileInfo(zipfile);
					if(zipinfo.Exists)zipinfo.Delete();
					DirectoryInfo zipdir = new DirectoryInfo(unZip);
					zipdir.Delete(true);
				}
				filepath= filename;
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return filepath;
		}

		/// <summary>
		/// Checks the session, finds the id by path, builds base64 data and its size through
		/// GetImageData, applies the size limit and sends one update request. Returns true only
		/// when the response status is OK.
		/// </summary>
		private bool UploadFile(string filename)
		{
			lock(new object() )
			{
				bool bUploaded = false;
				try
				{
					if(!_SIHelper.IsServerActive)
					{
						Util.ProgressBar.End();
						MessageBoxEx.Show(ResourceHelper.MSG_SIERROR_INVALID_SESSION, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return bUploaded;
					}

					string ImageId = GetImageId(filename);
					if(string.IsNullOrEmpty(ImageId)) return bUploaded;
			
					Util.ProgressBar.Start(ResourceHelper.MSG_PBAR_CHECKING_FILESIZE);
			
					string ImageData = string.Empty;
					double FileSize = GetImageData(ImageId, ref ImageData);
					// Zero covers an unknown id, a failed repackaging or read, and an empty file.
					if(FileSize == 0)
					{
						Util.ProgressBar.End();
						MessageBoxEx.Show(ResourceHelper.MSG_FILE_SAVE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return bUploaded;
					}

					// A limit of -1 means no limit. FileSize is bytes divided by 1024000, so
					// 2,048,000 bytes give 2.0, which is compared directly with UploadFileSize.
					if(_SIHelper.UploadFileSize != -1 && FileSize > _SIHelper.UploadFileSize)
					{
						Util.ProgressBar.End();
						MessageBoxEx.Show(ResourceHelper.MSG_FILESIZE_EXCEED_LIMIT, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return bUploaded;
					}
			
					string msg = ResourceHelper.MSG_PBAR_UPLOADING.Replace(Constants.USERINPUT_1, new FileInfo(filename).Name);
					Util.ProgressBar.SetText(msg);

					SmartObject SOImage = (SmartObject) _FilesToWatch[ImageId];
					string LinkId = SOImage.GetAttrValue(ImageObject.LINK);
					// Without a link the image is updated with its stored keyword and description,
					// which are resent unchanged.
					if(string.IsNullOrEmpty(LinkId))
					{
						string Keyword = SOImage.GetAttrValue(ImageObject.KEYWORD);
						string Description = SOImage.GetAttrValue(ImageObject.DESCRIPTION);

						XmlNode request = _SIHelper.GetRequestXML(SIRequestResponseIds.ImageUpdate);
						_SIHelper.SetNodeValue(request, ImageUpdate.xpathImageId, ImageId);
						_SIHelper.SetNodeValue(request, ImageUpdate.xpathKeyword, Keyword);
						_SIHelper.SetNodeValue(request, ImageUpdate.xpathDescription, Description);
						_SIHelper.SetNodeValue(request, ImageUpdate.xpathImageData, ImageData);
						// The returned array is not used; success is read from IsResponseStatusOK
						// below.
						_SIHelper.ProcessRequest(request, null);
					}
					else
					{
						XmlNode request = _SIHelper.GetRequestXML(SIRequestResponseIds.EzMailAttachmentUpdate);
						_SIHelper.SetNodeValue(request, EzMailAttachmentUpdate.xpathAttachmentId, LinkId);
						_SIHelper.SetNodeValue(request, EzMailAttachmentUpdate.xpathAttachment, ImageData);
						_SIHelper.ProcessRequest(request, null);
					}

					if(!_SIHelper.IsResponseStatusOK)
					{
						Util.ProgressBar.End();
						MessageBoxEx.Show(_SIHelper.GetLastErrorMessage(), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else bUploaded = true;
				}
				catch(Exception ex)
				{
					Util.LogException(ex);
					Util.ProgressBar.End();
					MessageBoxEx.Show(ResourceHelper.MSG_FILE_SAVE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					Util.ProgressBar.End();
				}
				return bUploaded;	
			}
		}

        /// <summary>
        /// Scans _FilesToWatch for an entry whose FILETOWATCH matches the path, ignoring case. The
        /// id is reset after each miss, so the result is empty when nothing matches.
        /// </summary>
        private string GetImageId(string filename)
        {
            string imageid = string.Empty;
            try
            {
                foreach (string id in _FilesToWatch.Keys)
                {
                    imageid = id;
                    SmartObject SOImage = (SmartObject)_FilesToWatch[imageid];
                    string watchedfile = SOImage.GetAttrValue(ImageObject.FILETOWATCH);
                    if (watchedfile.Equals(filename, StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                    imageid = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return imageid;
        }

        /// <summary>
        /// use the file path, read the file into ImageData as base64
        /// </summary>
        /// <param name="ImageId"></param>
        /// <param name="ImageData"></param>
        ///  <returns>Returns file size</returns>
        private double GetImageData(string ImageId, ref string ImageData)
        {
            // Size is bytes divided by 1024000.0, so 512,000 bytes give 0.5. It stays 0 when the
            // id is unknown, re-zipping yields nothing, or an exception is logged.
            double FileSize = 0;
			try
			{
                if (!_FilesToWatch.ContainsKey(ImageId)) return FileSize;

                SmartObject SOImage = (SmartObject)_FilesToWatch[ImageId];
                bool iscompressed = Convert.ToBoolean(SOImage.GetAttrValue(ImageObject.ISCOMPRESSED));
                bool isarchivefile = Convert.ToBoolean(SOImage.GetAttrValue(ImageObject.ISARCHIVEFILE));
                int filesinarchive = Convert.ToInt32(SOImage.GetAttrValue(ImageObject.FILESINARCHIVE));
                string filepath = SOImage.GetAttrValue(ImageObject.FILETOWATCH);

                FileInfo fInfo = null;
                // A single-entry archive was unpacked on download, so the extracted file is zipped
                // again for upload. The work copy in the temp log folder is removed, and
                // FILETOWATCH then points to the new zip.
                if (isarchivefile && filesinarchive == 1)
                {
                    fInfo = new FileInfo(filepath);
                    string copypath = string.Empty;
                    // Temp path followed by the root, log and temp directory names from Constants.
                    string logPath = System.IO.Path.GetTempPath()
                                            + Constants.DIR_ROOT_NAME + @"\"
                                            + Constants.DIR_LOG_NAME + @"\"
                                            + Constants.DIR_TEMP_NAME;

                    copypath = logPath + @"\" + fInfo.Name;

                    File.Copy(filepath, copypath, true);
					
					filepath = GetZipFile(copypath);

					fInfo = new FileInfo(copypath);
					fInfo.Delete();
					fInfo = null;

					if(string.IsNullOrEmpty(filepath)) return FileSize;
					SOImage.SetAttrValue(ImageObject.FILETOWATCH,filepath);
				}

                // Compressed content is zipped before sending; the size is measured on the zip,
                // which is deleted after reading.
                if (iscompressed)
                {
                    ZipHelper objZipHelper = new ZipHelper();
                    string zipfilepath = objZipHelper.MakeZip(filepath);

                    ImageData = GetFileData(zipfilepath);

                    fInfo = new FileInfo(zipfilepath);
                    FileSize = fInfo.Length / 1024000.0;
                    fInfo.Delete();
                }
                else
                {	
					//If file is outside the temp folder then copy it into new directory
					fInfo = new FileInfo(filepath);
					string root = Util.SmartUtil.GetTempDirectory(true, false);

					// The Delete below removes the file that was read; for a file outside the temp
					// directory that is the fresh copy, so the original stays.
					if(fInfo.DirectoryName.IndexOf(root, StringComparison.OrdinalIgnoreCase) < 0)
					{
						root = root + "\\" + Util.SmartUtil.GetUniqueString(4);
						
						Directory.CreateDirectory(root);

						string path = root + "\\" + fInfo.Name;

						//Copy to file wherever it is to newly created directory
						File.Copy(filepath, path, true);
						filepath = path;
					
					}
					ImageData = GetFileData(filepath);

					fInfo = new FileInfo(filepath);
					FileSize = fInfo.Length / 1024000.0;
					fInfo.Delete();
                }			                
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return FileSize;
		}

		/// <summary>
		/// Reads the whole file with one Read call and returns it as base64, or an empty string on
		/// failure.
		/// </summary>
		private string GetFileData(string FilePath)
		{
			string ImageData = string.Empty;
			try
			{
				FileStream file = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
				int byteLength = (int)file.Length;
				byte[] bytes = new byte[byteLength];
				file.Read(bytes, 0, byteLength);
				file.Close();
				ImageData = Convert.ToBase64String(bytes);
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return ImageData;
		}

        /// <summary>
        /// Hands the path to the shell, which opens a file with its associated program or a folder
        /// in its browser. The process is not waited on.
        /// </summary>
        private void OpenFile(string filename)
        {
            try
            {
                Util.LogMessage("OpenFile called");
                //ignore if local folder is opened containing nested sub folders (File Not Found exception kills SDVP process)
                if (!_LocalFolder && !File.Exists(filename)) 
                {
                    Util.LogMessage(string.Format("File {0} not found.", filename));
                    return;
                }
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.EnableRaisingEvents = false;
                process.StartInfo.FileName = filename;
                process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }
            catch (Exception e)
			{
                Util.LogMessage(string.Format("Exception when opening File {0}.", filename));
				Util.LogException(e);
			}
		}

        /// <summary>
        /// Returns true for any .zip and sets fileCount. A single entry is extracted and
        /// FileToWatch set to it, while several entries leave FileToWatch on the zip. Other
        /// extensions return false with both refs untouched, and an empty path throws inside, is
        /// logged and returns false.
        /// </summary>
        private bool GetArchiveInfo(string inputArchiveFile, ref int fileCount, ref string FileToWatch)
		{
			bool isArchiveFile = false;
			try
			{
                FileInfo fileInfo = new FileInfo(inputArchiveFile);
                if (fileInfo.Extension.Equals(".zip", StringComparison.OrdinalIgnoreCase))
				{
					ZipHelper objZipHelper = new ZipHelper();
                    fileCount = objZipHelper.GetFileCount(inputArchiveFile);
					if(fileCount == 1)
					{
                        string sFolderPath = objZipHelper.UnZip(inputArchiveFile);
                        string[] files = Directory.GetFiles(sFolderPath, "*", SearchOption.TopDirectoryOnly);
						fileInfo = new FileInfo(files[0]);
						FileToWatch = fileInfo.FullName;
					}
					else FileToWatch = inputArchiveFile;
					isArchiveFile = true;
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return isArchiveFile;
		}

		/// <summary>
		/// handle the zipping
		/// </summary>
		/// <param name="filepath"></param>
        private string GetZipFile(string filepath)
        {
			// Zips the file and renames the result to the source name with its extension replaced
			// by ".ZIP", in the folder MakeZip wrote to: "Report.docx" gives "Report.ZIP". Returns
			// an empty string when MakeZip gives nothing or on error.
			string zipfile = string.Empty;
			try
			{
				ZipHelper objZipHelper = new ZipHelper();

				string filezip = objZipHelper.MakeZip(filepath);
				if(string.IsNullOrEmpty(filezip)) return zipfile;

                FileInfo fInfo = new FileInfo(filepath);
                string filename = fInfo.Name.Replace(fInfo.Extension,".ZIP");

				fInfo = new FileInfo(filezip);
				string filedir = fInfo.DirectoryName;
                zipfile = string.Format(@"{0}\{1}", filedir, filename);
				// An existing target is deleted first because MoveTo throws when the destination
				// exists.
				if(File.Exists(zipfile)) File.Delete(zipfile);
				fInfo.MoveTo(zipfile);
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return zipfile;
		}
        #endregion

		#region Load and Save Ezmails

		/// <summary>
		/// Opens the first Ezmail row as a file and never watches it. The stored mail is always
		/// passed as compressed, so GetFileFromBytes unzips it.
		/// </summary>
		private void OpenEzmail()
		{
			try
			{
				XmlNode request = _SIHelper.GetRequestXML(SIRequestResponseIds.EzMailSearch);
				_SIHelper.SetNodeValue(request, EzMailSearch.xpathEzmailId, _EzmailId);
				SmartObjectArray SOArrEzmail = _SIHelper.ProcessRequest(request, SIRequestResponseIds.EzMailSearch);

				if(!SmartObjectArray.IsNullOrEmpty(SOArrEzmail))
				{
					SmartObject so = SOArrEzmail.GetAt(0);
					string subject = so.GetAttrValue(EzMailSearch.COL_SUBJECT);
					string mail = so.GetAttrValue(EzMailSearch.COL_MAIL);
					string mailtype = so.GetAttrValue(EzMailSearch.COL_MAILTYPE);

					if(!string.IsNullOrEmpty(mail))
					{

                        if (!string.IsNullOrEmpty(subject))
                        {
							// The subject is stored as base64 and decoded before it becomes a file
							// name; without a subject the id is used with dots made underscores,
							// so "12.3" gives "12_3".
							subject = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.Base64ToString(subject);
							Util.SmartUtil.MakeValidFileName(ref subject);
						}
                        else
                            subject = _EzmailId.Replace(".", "_");
						// Mail type 1 gives a .msg name and any other number gives .eml; a
						// non-numeric type makes Convert.ToInt32 throw, so the catch logs it and
						// nothing opens.
						string mailname = string.Format("{0}.{1}", subject, Convert.ToInt32(mailtype) == 1 ? "msg" : "eml");
						byte[] filedata = Convert.FromBase64String(mail);
						string filepath = GetFileFromBytes(ref filedata, mailname, true);
						
						if(!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
						{
							OpenFile(filepath);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}			
		}

		#endregion
	}
	#endregion
}
