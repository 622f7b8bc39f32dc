/*
 * Wraps the Xceed zip library. A Zip collects file and folder paths, and MakeZip writes them into
 * one archive, using a temp .zip when no name was set. It encrypts with WinZip AES when a password
 * is given and relays byte progress through OnZipProgressEvent. The UnZip overloads extract into a
 * given folder or, by default, into a folder named after the archive next to it. Errors are
 * rethrown to the caller rather than logged.
 */
using System;
using System.Windows;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using Xceed.Zip;
using Xceed.FileSystem;
using Xceed.Compression;
using Tortaza.SmartOffice.Client.SmartAnalyser8;

namespace Tortaza.SmartOffice.Client.XceedLibEx
{
    /// <summary>
    /// Class to ZIP files
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// Queued paths for MakeZip. AddFile and AddFolder skip duplicates, but MakeZip(string[])
        /// appends without checking. The list is never cleared, so a second MakeZip archives the
        /// earlier paths again.
        /// </summary>
        private System.Collections.ArrayList _files = new ArrayList();
        #region "Properties"

        private string _zipfilename = string.Empty;
        public string ZipFileName
        {
            set { _zipfilename = value; }
        }

        private string _zippassword = string.Empty;
        public string ZipPassword
        {
            set { _zippassword = value; }
        }

        #endregion

        public delegate void ZipProgressEventHandler(string ArchivingFileName, int ProgressPercent);

        public event ZipProgressEventHandler OnZipProgressEvent;

        /// <summary>
        ///  Initialize the Zip class
        /// </summary>
        public Zip()
        {
            // The library license key is set before any zip call on this instance.
            Licenser.LicenseKey = Constants.XCEEDZIP_LICIENSE_KEY;
        }


        public int GetFileCount(string ZipFileName)
        {
            int retVal = 0;

            try
            {
                // Returns the number of entries QuickZip lists for the "*.*" mask.
                retVal = QuickZip.GetZipContents(ZipFileName, true, new string[] { "*.*" }).Length;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retVal;
        }

        public string UnZip(string ZipFileName)
        {
            string retVal = string.Empty;

            try
            {
                FileInfo FLInfo = new FileInfo(ZipFileName);
                // The target folder is the archive's directory plus its file name with the
                // extension text removed, for example C:\t\logs.zip gives C:\t\logs.
                DirectoryInfo dirInfo = new DirectoryInfo(FLInfo.DirectoryName + "\\" + FLInfo.Name.Replace(FLInfo.Extension, string.Empty));

                if ((!dirInfo.Exists))
                {
                    Directory.CreateDirectory(dirInfo.FullName);
                }
                UnZip(ZipFileName, dirInfo.FullName, string.Empty, new string[] { "*" });
                retVal = dirInfo.FullName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retVal;
        }

        public void UnZip(string ZipFileName, string DestinationFolder)
        {
            try
            {
                UnZip(ZipFileName, DestinationFolder, string.Empty, new string[] { "*" } );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UnZip(string ZipFileName, string DestinationFolder, string DecryptionPassword, string[] FilesToUnzip)
        {
            try
            {
                // Extracts only the entries matching FilesToUnzip. An empty password is passed
                // when no decryption password is set.
                QuickZip.Unzip(ZipFileName, DestinationFolder, DecryptionPassword, true, true, true, FilesToUnzip);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddFile(string FilePath)
        {

            try
            {
                if (!_files.Contains(FilePath))
                {
                    _files.Add(FilePath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void AddFolder(string FilePath)
        {

            try
            {
                if (!_files.Contains(FilePath))
                {
                    _files.Add(FilePath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public string MakeZip(string[] FilePaths)
        {
            string retVal = string.Empty;
            try
            {
                _files.AddRange(FilePaths);
                retVal = MakeZip();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retVal;
        }

        public string MakeZip()
        {
            string returnFileName = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(_zipfilename))
                {
                    // When no name was given, a temp .zip path is used and kept in _zipfilename,
                    // so later calls on this instance write to the same archive.
                    _zipfilename = GetTempZipFile();
                }
                DiskFile zipFile = new DiskFile(_zipfilename);

                if (((FileSystemItem)zipFile).Exists == false)
                {
                    ((FileSystemItem)zipFile).Create();
                }

                ZipArchive archive = new ZipArchive(zipFile);

                archive.DefaultCompressionMethod = CompressionMethod.Deflated;

                if (!string.IsNullOrEmpty(_zippassword))
                {
                    archive.DefaultEncryptionPassword = _zippassword;
                    archive.DefaultEncryptionMethod = EncryptionMethod.WinZipAes;
                }

               

                //Spanning
                archive.AllowSpanning = true;
                
                // One ZipEvents object is shared by every copy, so ByteProgression reports cover
                // all queued items in this run.
                ZipEvents zipevents = new ZipEvents();

                zipevents.ByteProgression +=
                    new Xceed.FileSystem.ByteProgressionEventHandler(ByteProgression_event);

                

                // All items are added between BeginUpdate and EndUpdate, and the archive is
                // written when EndUpdate runs.
                archive.BeginUpdate();

                // Each path is added as a file if one exists, otherwise as a folder if one exists,
                // and is skipped silently if neither exists.
                for (int i = 0; i < _files.Count; ++i)
                {
                    string sPath = (string)_files[i];
                    if (new FileInfo(sPath).Exists)
                    {
                        DiskFile diskFile = new DiskFile(sPath);
                        if (((FileSystemItem)diskFile).Exists)
                        {
                            ((FileSystemItem)diskFile).CopyTo(zipevents, "Zipping", archive, true);
                        }
                    }
                    else if (new DirectoryInfo(sPath).Exists)
                    {
                        DiskFolder df = new DiskFolder(sPath);
                        if (((FileSystemItem)df).Exists)
                        {
                            AddFolderToArchive(ref zipevents, archive, df);
                        }
                    }
                }


                archive.EndUpdate();

                returnFileName = _zipfilename;

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnFileName;
        }

        private void AddFolderToArchive(ref ZipEvents zipevents, AbstractFolder archiveFolder, AbstractFolder diskFolder)
        {
            try
            {
                // The folder is recreated in the archive under its own name, and its subfolders
                // are added recursively; any failure is passed on to the caller.
                AbstractFolder subFolder = archiveFolder.CreateFolder(((FileSystemItem)diskFolder).Name);
                FileSystemItem[] items = diskFolder.GetItems(false);

                for (int i = 0, len = items.Length; i < len; ++i)
                {
                    FileSystemItem item = items[i];
                    // Directory items recurse into a new archive subfolder, and everything else is
                    // copied into the current one.
                    if ((item.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        AddFolderToArchive(ref zipevents, subFolder, diskFolder.GetFolder(item.Name));
                    }
                    else
                    {
                        item.CopyTo(zipevents, "Zipping", subFolder, true);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ByteProgression_event(object o, ByteProgressionEventArgs e)
        {
            try
            {
                // The percentage is for all bytes of the run. With no subscriber the event is
                // null, and that exception, like any handler exception, is swallowed.
                OnZipProgressEvent(e.CurrentItem.Name, e.AllFilesBytes.Percent);
            }
            catch (Exception)
            {
            }
        }

        private string GetTempZipFile()
        { 
            string retVal = string.Empty;
            try
            {
                // GetTempFileName creates an empty .tmp file. Only its path is reused with the
                // extension swapped to .zip, and an empty string is returned on failure.
                FileInfo file = new FileInfo(Path.GetTempFileName());
                
                
                    retVal = file.FullName.Replace(file.Extension, ".zip");
                

            }
            catch (Exception)
            {
            }
            return retVal;
        }


    }
}
