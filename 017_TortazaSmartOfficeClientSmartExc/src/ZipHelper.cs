/*
 * Collects file and folder paths, then zips them with the set archive name and password through
 * the XceedLibEx Zip class, showing progress as it goes. It also extracts an archive into a folder
 * beside it. Failures are logged and yield an empty string.
 */
using System;
using System.Collections;
using System.IO;

using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
	internal class ZipHelper
	{
		#region Properties
		
		private string m_zipfilename = string.Empty;
		public string ZipFileName
		{
			set
			{
				m_zipfilename = value;
			}
		}

		private string m_zippassword = string.Empty;
		public string ZipPassword
		{
			set
			{
				m_zippassword = value;
			}
		}

		#endregion //

		#region Variables

        /// <summary>
        /// Holds the paths added by AddFile and AddFolder, in the order they were added; MakeZip
        /// converts them to a string array.
        /// </summary>
        private ArrayList m_files;

		#endregion //

		public ZipHelper()
		{
			m_files = new ArrayList();
		}

		public string UnZip(string zipfilename)
		{
		  
			string _unZippedFolderPath = string.Empty;

			try
			{
				FileInfo _fileInfo = new FileInfo(zipfilename);
				// The extraction folder is the archive's path without its extension, so
				// C:\out\data.zip extracts into C:\out\data.
				DirectoryInfo _distdir = new DirectoryInfo( _fileInfo.DirectoryName+"\\"+_fileInfo.Name.Replace(_fileInfo.Extension,string.Empty));

				if(!_distdir.Exists)
					Directory.CreateDirectory(_distdir.FullName);

				new Tortaza.SmartOffice.Client.XceedLibEx.Zip().UnZip(zipfilename, _distdir.FullName);

				_unZippedFolderPath = _distdir.FullName;
			}
			catch(Exception unzipEx)
			{ 
				SmartUtil.LogException(unzipEx);
			}
            return _unZippedFolderPath;
		}

		public void AddFile(string filepath)
		{
			try
			{
				m_files.Add(filepath);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public void AddFolder(string folderpath)
		{
			try
			{
				m_files.Add(folderpath);
			}
			catch(Exception ex)
			{
				SmartUtil.LogException(ex);
			}
		}

		public string MakeZip()
		{

			string _ZipFile = string.Empty;

			try
			{
				Tortaza.SmartOffice.Client.XceedLibEx.Zip zip = new Tortaza.SmartOffice.Client.XceedLibEx.Zip();
				// The name and password stay empty unless their setters are called before MakeZip.
				zip.ZipFileName = m_zipfilename;
				zip.ZipPassword = m_zippassword;

				ProgressBar.Start("Starting zipping files...");

				//add event handler for archiving completion rate tracking
				zip.OnZipProgressEvent += new Tortaza.SmartOffice.Client.XceedLibEx.Zip.ZipProgressEventHandler(zip_OnZipProgressEvent);

				_ZipFile = zip.MakeZip((string[])m_files.ToArray(typeof(string)));
			}
			catch(Exception zipEx)
			{
				SmartUtil.LogException(zipEx);
			}
			finally
			{
				// Closing the progress display in finally means it ends even when zipping throws.
				ProgressBar.End();
			}

			return _ZipFile;
		}
		#region ZipEvent

		private	void zip_OnZipProgressEvent(string ArchivingFileName, int ProgressPercent)
		{
			try {
				// Each event restarts the display with a new message, such as "Archiving a.txt.
				// (40%)"; display errors are ignored so zipping continues.
				ProgressBar.Start("Archiving " + ArchivingFileName + ". (" + Convert.ToString(ProgressPercent) + "%)");
			}
			catch (System.Exception) {	}

		}

		#endregion /*ZipEvent*/

	}
}
