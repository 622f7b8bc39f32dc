/*
 * Extracts zip archives into a folder beside them and builds new archives from files and folders
 * gathered with AddFile. Added paths stay in m_files after zipping, so each later MakeZip on the
 * same instance zips them again along with any new ones. UnZip and MakeZip log any failure and
 * return an empty string, while GetFileCount lets exceptions reach the caller.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace Tortaza.SmartOffice.Client.SmartDocumentViewer
{
    /// <summary>
    /// Makes and extracts zip archives (copy of the other parts' ZipHelper, on
    /// System.IO.Compression instead of the archive library), with GetFileCount added.
    /// </summary>
    internal class ZipHelper
    {
        private ArrayList m_files = new ArrayList();

        /// <summary>
        /// Extracts into a folder beside the archive named after it ("C:\a\b.zip" gives
        /// "C:\a\b"); empty when extraction fails.
        /// </summary>
        public string UnZip(string zipfilename)
        {
            string unziplocation = string.Empty;
            try
            {
                FileInfo zip = new FileInfo(zipfilename);
                // Only the last extension is dropped, so "b.tar.zip" extracts into a folder
                // "b.tar".
                DirectoryInfo unzip = new DirectoryInfo(Path.Combine(zip.DirectoryName, Path.GetFileNameWithoutExtension(zip.Name)));
                if (!unzip.Exists)
                    Directory.CreateDirectory(unzip.FullName);

                using (ZipArchive archive = ZipFile.OpenRead(zipfilename))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.Combine(unzip.FullName, entry.FullName);
                        // An entry with an empty Name ends in a slash and stands for a folder, so
                        // only the directory is made.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        // The parent folders are created first because ExtractToFile does not
                        // create them; overwrite true replaces files left by an earlier
                        // extraction.
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                // Reached only after every entry is extracted, so a failure part-way returns empty
                // even though some files may already be written.
                unziplocation = unzip.FullName;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return unziplocation;
        }

        /// <summary>
        /// Number of files in the archive (folder entries not counted).
        /// </summary>
        public int GetFileCount(string zipfilename)
        {
            // A missing or unreadable archive throws here instead of giving a default count.
            using (ZipArchive archive = ZipFile.OpenRead(zipfilename))
            {
                int count = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                    if (!string.IsNullOrEmpty(entry.Name)) count++;
                return count;
            }
        }

        public void AddFile(string filepath)
        {
            m_files.Add(filepath);
        }

        public string MakeZip(string filepath)
        {
            AddFile(filepath);
            return MakeZip();
        }

        /// <summary>
        /// Zips the added files and folders into a new archive in the temp folder; empty when
        /// zipping fails.
        /// </summary>
        public string MakeZip()
        {
            string zipfilename = string.Empty;
            try
            {
                // GetTempFileName creates an empty file, which is deleted; its name is reused with
                // a .zip extension, so "x.tmp" gives "x.zip".
                string tempfile = Path.GetTempFileName();
                File.Delete(tempfile);
                string target = Path.ChangeExtension(tempfile, ".zip");

                using (ZipArchive archive = ZipFile.Open(target, ZipArchiveMode.Create))
                {
                    foreach (string path in m_files)
                    {
                        // A single file goes in at the archive root under its bare name.
                        if (File.Exists(path))
                            archive.CreateEntryFromFile(path, Path.GetFileName(path));
                        else if (Directory.Exists(path))
                        {
                            // Entry names are made relative to the folder's parent, so they keep
                            // the folder's own name: "C:\logs\a\x.txt" under "C:\logs" gives
                            // "logs/a/x.txt". Trimming a trailing separator first keeps "C:\logs\"
                            // from taking "C:\logs" as its parent. Empty subfolders add no
                            // entries.
                            string root = Path.GetDirectoryName(Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar));
                            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                                archive.CreateEntryFromFile(file, file.Substring(root.Length + 1).Replace('\\', '/'));
                        }
                    }
                }
                zipfilename = target;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return zipfilename;
        }
    }
}
