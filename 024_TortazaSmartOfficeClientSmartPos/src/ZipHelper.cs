/*
 * Wraps the XceedLibEx Zip class: paths gathered with AddFile and AddFolder, together with the
 * name and password set through the write-only properties, go to Zip.MakeZip in one call, while
 * UnZip extracts an archive into a folder beside it. Set the properties and add paths before
 * calling MakeZip. Failures are logged and reported as an empty return string.
 */
using System;
using System.IO;
using System.Collections;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.XceedLibEx;


namespace Tortaza.SmartOffice.Client.SmartPost
{
    class ZipHelper
    {
        private string m_zipfilename = string.Empty;
        private string m_zippassword = string.Empty;
        /// <summary>
        /// File and folder paths share this list in the order added, with no distinction kept
        /// between them.
        /// </summary>
        private ArrayList m_files = null;
        
        public string ZipFileName
        {
            set { m_zipfilename = value; }
        }
        public string ZipPassword
        {
            set { m_zippassword = value; }
        }

        public ZipHelper()
        {
            m_files = new ArrayList();
        }
        public string UnZip(string zipfilename)
        {
            string extractDirectoryPath = string.Empty;
            try
            {
                FileInfo zipfile_info = new FileInfo(zipfilename);
                // The target folder sits next to the archive and takes its name without extension,
                // e.g. C:\data\a.zip extracts into C:\data\a.
                DirectoryInfo extractDirectory = new DirectoryInfo(zipfile_info.DirectoryName + "\\" + zipfile_info.Name.Replace(zipfile_info.Extension, string.Empty));
                if (!extractDirectory.Exists) System.IO.Directory.CreateDirectory(extractDirectory.FullName);

                Zip oZip = new Zip();
                oZip.UnZip(zipfilename, extractDirectory.FullName);

                // Set only after extraction returns, so any failure leaves the empty string as the
                // result.
                extractDirectoryPath = extractDirectory.FullName;
            }
            catch (Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            return extractDirectoryPath;
        }
        public void AddFile(string filepath)
        {
            try
            {
                m_files.Add(filepath);
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        public void AddFolder(string folderpath)
        {
            try
            {
                m_files.Add(folderpath);
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
        }
        public string MakeZip()
        {
            string strzipfile = string.Empty;
            try
            {
                Zip oZip = new Zip();
                oZip.ZipFileName = m_zipfilename;
                oZip.ZipPassword = m_zippassword;
                ProgressBar.Start("Starting zipping files...");
                oZip.OnZipProgressEvent += new Zip.ZipProgressEventHandler(zip_OnZipProgressEvent);
                strzipfile = oZip.MakeZip((string[])m_files.ToArray(typeof(string)));
            }
            catch (System.Exception oException)
            {
                SmartUtil.LogException(oException);
            }
            finally
            {
                // Runs even when zipping throws, so the progress display started above is always
                // ended.
                ProgressBar.End();
            }
            return strzipfile;
        }

        /// <summary>
        /// Each progress report restarts ProgressBar with text such as "Archiving a.txt. (40%)";
        /// exceptions are swallowed so a display problem cannot abort the archive.
        /// </summary>
        private void zip_OnZipProgressEvent(string ArchivingFileName, int ProgressPercent)
        {
            try
            {
                string statusinfo = "Archiving " + ArchivingFileName + ". (" + Convert.ToString(ProgressPercent) + "%)";
                ProgressBar.Start(statusinfo);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
