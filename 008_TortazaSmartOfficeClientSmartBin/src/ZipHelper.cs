/*
 * Gathers file and folder paths and packs them into one archive through the Zip wrapper, or
 * extracts an archive into a folder beside it. ZipFileName and ZipPassword are copied onto the Zip
 * object only inside MakeZip, so they must be set before it is called. Paths build up in m_files
 * across calls and are never cleared, so a later MakeZip also includes earlier paths. Failures are
 * logged and come back as an empty string instead of an exception.
 */
using System;
using System.Collections;
using System.IO;
using Tortaza.SmartOffice.Client.SmartBinder.Util;
using Tortaza.SmartOffice.Client.XceedLibEx;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
	/// <summary>
	/// This class implements functions for making and extracting zip archives
	/// </summary>
	internal class ZipHelper
	{
		public string ZipFileName { set { m_zipfilename = value; } }
        public string ZipPassword { set { m_zippassword = value; } }
		#region Local Data
		private String m_zipfilename = String.Empty;
        private String m_zippassword = String.Empty;
        private ArrayList	m_files=null;
		#endregion

		public ZipHelper()
		{
            m_files=new ArrayList();
		}
		#region Local Methods
		public string UnZip(string zipfilename)
		{
			string unziplocation=String.Empty;
            try
            {
                FileInfo zip=new FileInfo(zipfilename);
                // The target folder is the archive's name without its extension, e.g. C:\a\doc.zip
                // extracts into C:\a\doc.
                DirectoryInfo unzip=new DirectoryInfo(zip.DirectoryName + @"\" + zip.Name.Replace(zip.Extension,String.Empty));
               
                if(!unzip.Exists)
                    System.IO.Directory.CreateDirectory(unzip.FullName);
                try
                {
                    Zip z=new Zip();
                    z.UnZip(zipfilename,unzip.FullName);
                }catch(Exception e)
                {
                    SIHelper.Instance.LogException("\r\nUnable to unzip using XceedLibEx.");
                    // Rethrown so the outer catch logs it too; unziplocation is set only after
                    // success, so the caller gets an empty string.
                    throw e;
                }
                unziplocation=unzip.FullName;
            }catch(Exception e)
            {
                SIHelper.Instance.LogException(e);
            }
			return unziplocation;
		}
		#endregion
        public void AddFile(string filepath)
        {
            try
            {
                m_files.Add(filepath);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        public void AddFolder(string folderpath)
        {
            try
            {
                // Folders share the list with files, so Zip receives both in the order they were
                // added.
                m_files.Add(folderpath);
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }
        public string MakeZip(string filepath)
        {
            AddFile(filepath);
            return MakeZip();
        }
        public string MakeZip()
        {
            string zipfilename = string.Empty;

            try
            {
                try
                {
                    Zip z = new Zip();
                    z.ZipFileName = m_zipfilename;
                    z.ZipPassword = m_zippassword;
                    ProgressBar.Start(ResourceHelper.MSG_PBAR_PROCESSING);
                    z.OnZipProgressEvent += new Zip.ZipProgressEventHandler(zip_OnZipProgressEvent);
                    // The returned name comes from Zip; it stays empty if anything above throws.
                    zipfilename=z.MakeZip((string[])m_files.ToArray(typeof(string)));
                }
                catch (Exception ex)
                {
                    SIHelper.Instance.LogException(ex);
                }
            }
            finally
            {
                // Runs whether or not the zip was made, so the progress bar is always closed.
                ProgressBar.End();
            }
            return zipfilename;
        }

        private void zip_OnZipProgressEvent(string ArchivingFileName, int ProgressPercent)
        {
            try
            {
                
            }
            catch (Exception)
            {
            }
        }
	}
}
