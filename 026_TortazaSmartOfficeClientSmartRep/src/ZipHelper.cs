/*
 * Collects file and folder paths and packs them into one archive through the Zip class, using the
 * name and password set on this object when MakeZip runs. It also extracts an archive into a
 * folder beside it. Paths stay in the list after zipping, so later MakeZip calls include
 * everything added earlier. Errors are logged and reported as an empty string.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Tortaza.SmartOffice.Client.XceedLibEx;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    class ZipHelper
    {
        private string _zipfilename = string.Empty;
        private string _zippassword = string.Empty;
        private List<string> _files = new List<string>();

        public string ZipFileName
        {
            set { _zipfilename = value; }
        }

        public string ZipPassword
        {
            set { _zippassword = value; }
        }

        public string UnZip(string zipfilename, bool deleteSource = false)
        {
            string result = string.Empty;
            try
            {
                FileInfo fi = new FileInfo(zipfilename);
                // The output folder is the archive name without its extension, in the same
                // directory, so C:\data\report.zip extracts to C:\data\report.
                DirectoryInfo diOutput = new DirectoryInfo(Path.Combine(fi.DirectoryName, fi.Name.Replace(fi.Extension, string.Empty)));
                if (!diOutput.Exists)
                {
                    Directory.CreateDirectory(diOutput.FullName);
                }

                    try
                    {
                        XceedLibEx.Zip unzip = new XceedLibEx.Zip();
                        unzip.UnZip(zipfilename, diOutput.FullName);
                    }
                    catch (Exception ex)
                    {
                        Util.LogException("Unable to unzip using XceedLibEx.");
                        // The exception is rethrown so the outer catch skips setting the result
                        // and deleting the source. The caller then gets an empty string.
                        throw ex;
                    }
                result = diOutput.FullName;
                // The source is deleted only after extraction succeeded.
                if (deleteSource)
                {
                    File.Delete(zipfilename);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        public void AddFile(string filepath)
        {
            try
            {
                // A file path already in the list is ignored, whereas AddFolder adds a path even
                // when it is already listed.
                if (!_files.Contains(filepath))
                {
                    _files.Add(filepath);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public void AddFolder(string folderpath)
        {
            try
            {
                _files.Add(folderpath);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public string MakeZip(string filepath)
        {
            // The file stays in the list after this call, so it is also included in later archives
            // made by this instance.
            this.AddFile(filepath);
            return this.MakeZip();
        }

        public string MakeZip()
        {
            string result = string.Empty;
            try
            {
                Zip sbzip = new Zip() { ZipFileName = _zipfilename, ZipPassword = _zippassword };
                result = sbzip.MakeZip(_files.ToArray());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }
    }
}
