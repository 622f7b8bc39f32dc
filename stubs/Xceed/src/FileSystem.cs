// Stand-in for Xceed.FileSystem (Xceed Zip for .NET is not served): disk files and folders, and the
// folders of a zip archive, with the members that 006's Zip class (XceedLibEx.Zip) calls.
using System;
using System.IO;

namespace Xceed.FileSystem
{
    public delegate void ByteProgressionEventHandler(object sender, ByteProgressionEventArgs e);

    public class ByteProgressionInfo
    {
        public long Processed { get; internal set; }
        public long Total { get; internal set; }
        public int Percent { get { return Total <= 0 ? 100 : (int)(Processed * 100 / Total); } }
    }

    public class ByteProgressionEventArgs : EventArgs
    {
        public FileSystemItem CurrentItem { get; internal set; }
        public ByteProgressionInfo AllFilesBytes { get; internal set; }
        public object UserData { get; internal set; }
    }

    public class FileSystemEvents
    {
        public event ByteProgressionEventHandler ByteProgression;

        internal void RaiseByteProgression(FileSystemItem item, long processed, long total, object userData)
        {
            ByteProgression?.Invoke(this, new ByteProgressionEventArgs
            {
                CurrentItem = item,
                AllFilesBytes = new ByteProgressionInfo { Processed = processed, Total = total },
                UserData = userData
            });
        }
    }

    public abstract class FileSystemItem
    {
        public abstract string Name { get; }
        public abstract bool Exists { get; }
        public abstract FileAttributes Attributes { get; }
        public abstract void Create();

        /// <summary>Copies this item (a file, or a folder with its contents) into destFolder.</summary>
        public void CopyTo(FileSystemEvents events, object userData, AbstractFolder destFolder, bool replaceExistingFiles)
        {
            if (this is AbstractFolder folder)
            {
                AbstractFolder target = destFolder.CreateFolder(Name);
                foreach (FileSystemItem item in folder.GetItems(false))
                    item.CopyTo(events, userData, target, replaceExistingFiles);
                return;
            }
            var file = (AbstractFile)this;
            long length = file.Size;
            using (Stream source = file.OpenRead())
                destFolder.WriteFile(Name, source, replaceExistingFiles);
            // In this stub, progress is raised once per copied file, after the file is written,
            // with that file's own length as both processed and total. Xceed raises it while the
            // copy runs, with byte counts summed over all the files in the operation.
            events?.RaiseByteProgression(this, length, length, userData);
        }
    }

    public abstract class AbstractFile : FileSystemItem
    {
        public abstract long Size { get; }
        public abstract Stream OpenRead();
    }

    public abstract class AbstractFolder : FileSystemItem
    {
        public override FileAttributes Attributes { get { return FileAttributes.Directory; } }
        public abstract AbstractFolder CreateFolder(string name);
        public abstract AbstractFolder GetFolder(string name);
        public abstract FileSystemItem[] GetItems(bool recursive);
        protected internal abstract void WriteFile(string name, Stream content, bool replace);
    }

    public class DiskFile : AbstractFile
    {
        public DiskFile(string fullName) { FullName = Path.GetFullPath(fullName); }
        public string FullName { get; }
        public override string Name { get { return Path.GetFileName(FullName); } }
        public override bool Exists { get { return File.Exists(FullName); } }
        public override FileAttributes Attributes { get { return File.GetAttributes(FullName); } }
        public override long Size { get { return new FileInfo(FullName).Length; } }
        /// <summary>Creates the file, and its parent folders when they are missing (as Xceed does).</summary>
        public override void Create() { Directory.CreateDirectory(Path.GetDirectoryName(FullName)); File.Create(FullName).Dispose(); }
        public override Stream OpenRead() { return File.OpenRead(FullName); }
    }

    public class DiskFolder : AbstractFolder
    {
        public DiskFolder(string fullName) { FullName = Path.GetFullPath(fullName); }
        public string FullName { get; }
        public override string Name { get { return Path.GetFileName(FullName.TrimEnd(Path.DirectorySeparatorChar)); } }
        public override bool Exists { get { return Directory.Exists(FullName); } }
        public override void Create() { Directory.CreateDirectory(FullName); }

        public override AbstractFolder CreateFolder(string name)
        {
            var folder = new DiskFolder(Path.Combine(FullName, name));
            folder.Create();
            return folder;
        }

        public override AbstractFolder GetFolder(string name) { return new DiskFolder(Path.Combine(FullName, name)); }

        public override FileSystemItem[] GetItems(bool recursive)
        {
            var option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            var items = new System.Collections.Generic.List<FileSystemItem>();
            foreach (string d in Directory.GetDirectories(FullName, "*", option)) items.Add(new DiskFolder(d));
            foreach (string f in Directory.GetFiles(FullName, "*", option)) items.Add(new DiskFile(f));
            return items.ToArray();
        }

        protected internal override void WriteFile(string name, Stream content, bool replace)
        {
            string path = Path.Combine(FullName, name);
            if (File.Exists(path) && !replace) return;
            using (Stream target = File.Create(path)) content.CopyTo(target);
        }
    }
}
