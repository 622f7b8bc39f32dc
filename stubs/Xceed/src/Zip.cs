// Stand-in for Xceed.Zip (Xceed Zip for .NET is not served): the archive, QuickZip and licensing
// members that 006's Zip class (XceedLibEx.Zip) calls. The archive work is done by the served
// SharpZipLib; a password writes WinZip AES (or classic) encrypted entries as asked.
// The licence key is kept as given and checked by nothing here: no key is made or tested.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xceed.Compression;
using Xceed.FileSystem;
using SZip = ICSharpCode.SharpZipLib.Zip;

namespace Xceed.Zip
{
    public enum EncryptionMethod { Compatible = 0, WinZipAes = 1 }

    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }

    public class ZipEvents : FileSystemEvents
    {
    }

    /// <summary>A zip file seen as a folder: items copied into it become entries when the update ends.</summary>
    public class ZipArchive : AbstractFolder
    {
        private readonly AbstractFile _file;
        private readonly Dictionary<string, byte[]> _pending = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private int _updates;

        public ZipArchive(AbstractFile zipFile) { _file = zipFile; }

        public CompressionMethod DefaultCompressionMethod { get; set; } = CompressionMethod.Deflated;
        public string DefaultEncryptionPassword { get; set; } = string.Empty;
        public EncryptionMethod DefaultEncryptionMethod { get; set; } = EncryptionMethod.Compatible;
        /// <summary>
        /// In this stub the value is stored but nothing reads it, so an archive is never split into
        /// parts. Xceed spans the archive across volumes when this is set.
        /// </summary>
        public bool AllowSpanning { get; set; }

        public override string Name { get { return _file.Name; } }
        public override bool Exists { get { return _file.Exists; } }
        public override void Create() { _file.Create(); }
        public override AbstractFolder CreateFolder(string name) { return new ZipFolder(this, "").CreateFolder(name); }
        public override AbstractFolder GetFolder(string name) { return new ZipFolder(this, name + "/"); }
        /// <summary>
        /// Listing throws in this stub. Xceed's archive returns the items it holds.
        /// </summary>
        public override FileSystemItem[] GetItems(bool recursive) { throw new NotSupportedException("Listing an archive's items"); }
        protected internal override void WriteFile(string name, Stream content, bool replace) { Add(name, content, replace); }

        public void BeginUpdate() { _updates++; }

        public void EndUpdate()
        {
            if (_updates > 0 && --_updates == 0) Commit();
        }

        internal void Add(string entryName, Stream content, bool replace)
        {
            if (!replace && _pending.ContainsKey(entryName)) return;
            byte[] data = null;
            if (content != null)
            {
                var buffer = new MemoryStream();
                content.CopyTo(buffer);
                data = buffer.ToArray();
            }
            _pending[entryName] = data;
            if (_updates == 0) Commit();
        }

        private void Commit()
        {
            string path = ((DiskFile)_file).FullName;
            var entries = new List<KeyValuePair<string, byte[]>>();
            if (File.Exists(path) && new FileInfo(path).Length > 0)
            {
                using (var old = new SZip.ZipFile(path))
                {
                    if (!string.IsNullOrEmpty(DefaultEncryptionPassword)) old.Password = DefaultEncryptionPassword;
                    foreach (SZip.ZipEntry e in old)
                        if (!_pending.ContainsKey(e.Name))
                            entries.Add(new KeyValuePair<string, byte[]>(e.Name, e.IsDirectory ? null : ReadAll(old, e)));
                }
            }
            entries.AddRange(_pending);
            string temp = path + ".tmp";
            using (var zos = new SZip.ZipOutputStream(File.Create(temp)))
            {
                bool encrypt = !string.IsNullOrEmpty(DefaultEncryptionPassword);
                if (encrypt) zos.Password = DefaultEncryptionPassword;
                foreach (var e in entries)
                {
                    // Every entry written, including those carried over from the old archive, gets
                    // the current time here. Xceed leaves the entries an update does not touch as
                    // they were.
                    var entry = new SZip.ZipEntry(e.Value == null && !e.Key.EndsWith("/") ? e.Key + "/" : e.Key) { DateTime = DateTime.Now };
                    if (e.Value != null)
                    {
                        entry.Size = e.Value.Length;
                        if (DefaultCompressionMethod == CompressionMethod.Stored) entry.CompressionMethod = SZip.CompressionMethod.Stored;
                        if (encrypt && DefaultEncryptionMethod == EncryptionMethod.WinZipAes) entry.AESKeySize = 256;
                    }
                    zos.PutNextEntry(entry);
                    if (e.Value != null) zos.Write(e.Value, 0, e.Value.Length);
                    zos.CloseEntry();
                }
            }
            File.Delete(path);
            File.Move(temp, path);
            _pending.Clear();
        }

        internal static byte[] ReadAll(SZip.ZipFile zip, SZip.ZipEntry entry)
        {
            using (Stream s = zip.GetInputStream(entry))
            {
                var buffer = new MemoryStream();
                s.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }

    internal class ZipFolder : AbstractFolder
    {
        private readonly ZipArchive _archive;
        private readonly string _prefix;

        internal ZipFolder(ZipArchive archive, string prefix) { _archive = archive; _prefix = prefix; }

        public override string Name { get { return Path.GetFileName(_prefix.TrimEnd('/')); } }
        /// <summary>
        /// This is always true in this stub, whether or not the archive holds such a folder. Xceed
        /// checks the archive.
        /// </summary>
        public override bool Exists { get { return true; } }
        public override void Create() { _archive.Add(_prefix, null, true); }

        public override AbstractFolder CreateFolder(string name)
        {
            var folder = new ZipFolder(_archive, _prefix + name + "/");
            folder.Create();
            return folder;
        }

        public override AbstractFolder GetFolder(string name) { return new ZipFolder(_archive, _prefix + name + "/"); }
        public override FileSystemItem[] GetItems(bool recursive) { throw new NotSupportedException("Listing an archive's items"); }
        protected internal override void WriteFile(string name, Stream content, bool replace) { _archive.Add(_prefix + name, content, replace); }
    }

    /// <summary>One-call zip operations.</summary>
    public static class QuickZip
    {
        /// <summary>The names of the file entries that match one of the filters (in the root only unless recursive).</summary>
        public static string[] GetZipContents(string zipFileName, bool recursive, string[] filesToList)
        {
            using (var zip = new SZip.ZipFile(zipFileName))
                return zip.Cast<SZip.ZipEntry>().Where(e => e.IsFile && Matches(e.Name, recursive, filesToList)).Select(e => e.Name).ToArray();
        }

        public static void Unzip(string zipFileName, string destFolder, string password, bool replaceExistingFiles, bool recursive, bool preservePaths, string[] filesToUnzip)
        {
            using (var zip = new SZip.ZipFile(zipFileName))
            {
                if (!string.IsNullOrEmpty(password)) zip.Password = password;
                foreach (SZip.ZipEntry e in zip)
                {
                    if (!e.IsFile || !Matches(e.Name, recursive, filesToUnzip)) continue;
                    string target = Path.Combine(destFolder, preservePaths ? e.Name.Replace('/', Path.DirectorySeparatorChar) : Path.GetFileName(e.Name));
                    if (File.Exists(target) && !replaceExistingFiles) continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.WriteAllBytes(target, ZipArchive.ReadAll(zip, e));
                }
            }
        }

        private static bool Matches(string entryName, bool recursive, string[] filters)
        {
            if (!recursive && entryName.Contains("/")) return false;
            string name = Path.GetFileName(entryName);
            return filters.Any(f => f == "*" || f == "*.*" ||
                Regex.IsMatch(name, "^" + Regex.Escape(f).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
        }
    }
}
