/*
 * Wraps the XceedLibEx Zip class. UnZip extracts an archive into a folder beside it. AddFile,
 * AddFolder and MakeZip collect paths in one list and pack them into a single archive, using the
 * name and password set beforehand. The list is never cleared, so every MakeZip call includes all
 * paths added so far.
 */
using System;
using System.Collections;
using System.IO;          // FileInfo | DirectoryInfo
using Tortaza.SmartOffice.Client.XceedLibEx;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    class ZipHelper
    {
        private ArrayList _files;
        private string _zipfilename = String.Empty;
        private string _zippassword = String.Empty;

        public string ZipFileName
        {
            set { _zipfilename = value; }
        }

        public string ZipPassword
        {
            set { _zippassword = value; }
        }

        public ZipHelper()
        {
            _files = new ArrayList();
        }

        public string UnZip(string zipfilename, bool deleteSource = false)
        {
            string retVal = string.Empty;
            try
            {
                var fInfo = new FileInfo(zipfilename);
                // The folder is the archive's directory plus its name without the extension; for
                // example, C:\in\data.zip unpacks to C:\in\data.
                DirectoryInfo dInfo = new DirectoryInfo(Path.Combine(fInfo.DirectoryName, fInfo.Name.Replace(fInfo.Extension, string.Empty)));
                // if the output folder doesn't exist, we create a new one...
                if (!dInfo.Exists)
                {
                    Directory.CreateDirectory(dInfo.FullName);
                }

                try
                {
                    var objZip = new Zip();
                    objZip.UnZip(zipfilename, dInfo.FullName);
                }
                catch (Exception e)
                {
                    // Logged here and rethrown to the outer catch, which logs again and returns an
                    // empty string without deleting the source.
                    Util.LogException("Unable to unzip using XceedLibEx.");
                    throw e;
                }
                retVal = dInfo.FullName;

                // if the caller chose to delete the source file
                if (deleteSource)
                {
                    // retVal is already set, so a failed delete still returns the folder path.
                    File.Delete(zipfilename);
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }

            return retVal;
        }

        public void AddFile(string filepath)
        {
            try
            {
                // Each file path is added only once; AddFolder does no such check.
                if (!_files.Contains(filepath))
                {
                    _files.Add(filepath);
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }

        public void AddFolder(string folderpath)
        {
            try
            {
                _files.Add(folderpath);
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }

        public string MakeZip(string filepath)
        {
            AddFile(filepath);
            // Zips everything collected so far, not only filepath.
            return MakeZip();
        }

        public string MakeZip()
        {
            string retVal = string.Empty;
            try
            {
                // Name and password are read at this moment, so set ZipFileName and ZipPassword
                // before calling; on any failure the result is an empty string.
                var objZip = new Zip { ZipFileName = _zipfilename, ZipPassword = _zippassword };
                retVal = objZip.MakeZip((string[])_files.ToArray(typeof(string)));
               
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
            return retVal;
        }
    }
}
