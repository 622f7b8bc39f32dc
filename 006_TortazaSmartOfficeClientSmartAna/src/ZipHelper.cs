/*
 * Builds and extracts archives by handing work to a new Zip for each call, passing along the name,
 * password and queued paths, and showing ProgressBar messages while zipping. Errors are logged and
 * an empty string is returned instead of throwing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using System.IO;
using Tortaza.SmartOffice.Client.XceedLibEx;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
	internal class ZipHelper
	{
		private ArrayList m_files;

		private string m_zipfilename=string.Empty;
		public string ZipFileName
		{
			set{m_zipfilename=value;}
		}

		private string m_zippassword = string.Empty;
		public string ZipPassword
		{
			set{m_zippassword=value;}
		}

		public ZipHelper()
		{
			m_files=new ArrayList();
		}

		public string UnZip(string zipfilename)
		{
			string retVal=string.Empty;

			try
			{
				System.IO.FileInfo FLInfo=new System.IO.FileInfo(zipfilename);

				DirectoryInfo dirInfo=new DirectoryInfo(FLInfo.DirectoryName+"\\"+FLInfo.Name.Replace(FLInfo.Extension,string.Empty));

				if(!dirInfo.Exists)
				{
					Directory.CreateDirectory(dirInfo.FullName);
				}

				Zip zip=new Zip();
				zip.UnZip(zipfilename,dirInfo.FullName);
				retVal=dirInfo.FullName;

			}
			catch(Exception ex)
			{
				Util.LogException( ex);
			}
			return retVal;
		}

		public void AddFile(string filepath)
		{

			try
			{
				// No duplicate check happens here, and Zip.MakeZip(string[]) adds the paths as
				// given.
				m_files.Add(filepath);
			}
			catch(Exception ex)
			{
				Util.LogException( ex);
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
				Util.LogException( ex);
			}
			
		}
		public string MakeZip()
		{
			string retVal=string.Empty;
			try
			{
				
				Zip zip=new Zip();
				zip.ZipFileName=m_zipfilename;
                zip.ZipPassword = m_zippassword;
				ProgressBar.Start("Starting zipping files...");
				zip.OnZipProgressEvent += new Zip.ZipProgressEventHandler(zip_OnZipProgressEvent);
				// The progress handler is attached before zipping starts. ProgressBar.End in the
				// finally block runs even when zipping fails.
				retVal=zip.MakeZip((string[])m_files.ToArray(typeof(string)));

			}
			catch(Exception ex)
			{
				Util.LogException( ex);
			}
			finally
			{
				ProgressBar.End();
			}
			return retVal;
		}

		private void zip_OnZipProgressEvent(string ArchivingFileName, int ProgressPercent)
		{
			try
			{
				// Each progress event restarts the bar with a message built from the file name and
				// percent, for example "Archiving a.txt. (40%)".
				ProgressBar.Start("Archiving " + ArchivingFileName + ". (" +Convert.ToString(ProgressPercent) +"%)" );

			}
			catch(Exception)
			{
			}
		}

    }
}
