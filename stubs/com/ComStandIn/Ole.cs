// Stand-in for Windows COM's Running Object Table (ole32 CreateBindCtx, oleaut32
// RegisterActiveObject/RevokeActiveObject). libcomstandin.so hands these calls on here.
// The table is a folder under the user's temp shared by all the user's processes (the Windows
// ROT is per logon session): each entry is a file named after the owner's pid and cookie,
// holding the moniker and the loopback port its object is served on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using BIND_OPTS = System.Runtime.InteropServices.ComTypes.BIND_OPTS;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace ComStandIn
{
    /// <summary>Entry points called by libcomstandin.so (mono_runtime_invoke).</summary>
    public static class Ole
    {
        public static IntPtr CreateBindCtx()
        {
            return Marshal.GetComInterfaceForObject(new BindCtx(), typeof(IBindCtx));
        }

        public static int RegisterActiveObject(IntPtr punk, IntPtr rclsid, int flags)
        {
            Guid clsid = (Guid)Marshal.PtrToStructure(rclsid, typeof(Guid));
            // The flags argument is ignored in this stub, whereas oleaut32 uses it to choose a
            // strong or weak registration; and the cookie is this method's result, where oleaut32
            // returns an HRESULT and writes the cookie through an out pointer.
            return Rot.Register(Marshal.GetObjectForIUnknown(punk), "!" + clsid.ToString("B").ToUpperInvariant());
        }

        public static int RevokeActiveObject(int cookie)
        {
            return Rot.Revoke(cookie) ? 0 : unchecked((int)0x80070057); // E_INVALIDARG
        }
    }

    /// <summary>One registration as read from the table's folder.</summary>
    class RotEntry
    {
        public string File, Name;
        public int Pid, Port, Cookie;
    }

    /// <summary>The table itself: entries in files, objects of this process served by Server.</summary>
    static class Rot
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "com-rot-" + Environment.UserName);
        static readonly int Pid = Process.GetCurrentProcess().Id;
        internal static readonly Dictionary<int, object> Objects = new Dictionary<int, object>();
        static int _lastCookie;

        static Rot()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => RevokeAll();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => RevokeAll();
        }

        static string EntryFile(int cookie) { return Path.Combine(Folder, Pid + "." + cookie); }

        public static int Register(object obj, string name)
        {
            int port = Server.Start();
            lock (Objects)
            {
                int cookie = ++_lastCookie;
                Objects[cookie] = obj;
                File.WriteAllLines(EntryFile(cookie), new[] { name, port.ToString() });
                return cookie;
            }
        }

        public static bool Revoke(int cookie)
        {
            lock (Objects)
            {
                File.Delete(EntryFile(cookie));
                return Objects.Remove(cookie);
            }
        }

        static void RevokeAll()
        {
            lock (Objects)
            {
                foreach (int cookie in Objects.Keys.ToList()) Revoke(cookie);
            }
        }

        /// <summary>Live entries; those left by processes that ended are dropped.</summary>
        public static List<RotEntry> Entries()
        {
            var result = new List<RotEntry>();
            foreach (string file in Directory.GetFiles(Folder))
            {
                try
                {
                    string[] id = Path.GetFileName(file).Split('.');
                    string[] lines = File.ReadAllLines(file);
                    var entry = new RotEntry { File = file, Name = lines[0], Port = int.Parse(lines[1]), Pid = int.Parse(id[0]), Cookie = int.Parse(id[1]) };
                    if (entry.Pid != Pid && !IsRunning(entry.Pid))
                    {
                        File.Delete(file);
                        continue;
                    }
                    result.Add(entry);
                }
                catch (Exception)
                {
                    // an entry being written or removed right now
                }
            }
            return result;
        }

        static bool IsRunning(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (Exception) { return false; }
        }

        /// <summary>The object of this process, else a proxy forwarding to its owner.</summary>
        public static object GetObject(RotEntry entry)
        {
            lock (Objects)
            {
                object obj;
                if (entry.Pid == Pid && Objects.TryGetValue(entry.Cookie, out obj)) return obj;
            }
            return new RemoteObject(entry.Port, entry.Cookie).GetTransparentProxy();
        }
    }

    /// <summary>
    /// In this bind context only GetRunningObjectTable does anything; ReleaseBoundObjects is empty
    /// and the other members throw NotImplementedException, where the Windows bind context
    /// implements them.
    /// </summary>
    class BindCtx : IBindCtx
    {
        public void GetRunningObjectTable(out IRunningObjectTable pprot) { pprot = new RunningObjectTable(); }
        public void ReleaseBoundObjects() { }
        public void RegisterObjectBound(object punk) { throw new NotImplementedException(); }
        public void RevokeObjectBound(object punk) { throw new NotImplementedException(); }
        public void SetBindOptions(ref BIND_OPTS pbindopts) { throw new NotImplementedException(); }
        public void GetBindOptions(ref BIND_OPTS pbindopts) { throw new NotImplementedException(); }
        public void RegisterObjectParam(string pszKey, object punk) { throw new NotImplementedException(); }
        public void GetObjectParam(string pszKey, out object ppunk) { throw new NotImplementedException(); }
        public void EnumObjectParam(out IEnumString ppenum) { throw new NotImplementedException(); }
        public int RevokeObjectParam(string pszKey) { throw new NotImplementedException(); }
    }

    class RunningObjectTable : IRunningObjectTable
    {
        public void EnumRunning(out IEnumMoniker ppenumMoniker) { ppenumMoniker = new EnumMoniker(Rot.Entries()); }

        public int GetObject(IMoniker pmkObjectName, out object ppunkObject)
        {
            var moniker = pmkObjectName as ItemMoniker;
            // Only monikers handed out by EnumMoniker are found: any other moniker gives null and
            // 1 (S_FALSE) here, whereas the Windows table looks up any registered moniker and
            // answers MK_E_UNAVAILABLE when none is running.
            ppunkObject = moniker == null ? null : Rot.GetObject(moniker.Entry);
            return ppunkObject == null ? 1 : 0; // S_FALSE when not running
        }

        /// <summary>
        /// Register, IsRunning, NoteChangeTime and GetTimeOfLastChange throw
        /// NotImplementedException in this stub, unlike the Windows table; registration goes only
        /// through Ole.RegisterActiveObject.
        /// </summary>
        public int Register(int grfFlags, object punkObject, IMoniker pmkObjectName) { throw new NotImplementedException(); }
        public void Revoke(int dwRegister) { Rot.Revoke(dwRegister); }
        public int IsRunning(IMoniker pmkObjectName) { throw new NotImplementedException(); }
        public void NoteChangeTime(int dwRegister, ref FILETIME pfiletime) { throw new NotImplementedException(); }
        public int GetTimeOfLastChange(IMoniker pmkObjectName, out FILETIME pfiletime) { throw new NotImplementedException(); }
    }

    class EnumMoniker : IEnumMoniker
    {
        readonly List<RotEntry> _entries;
        int _next;

        public EnumMoniker(List<RotEntry> entries) { _entries = entries; }

        public int Next(int celt, IMoniker[] rgelt, IntPtr pceltFetched)
        {
            int fetched = 0;
            while (fetched < celt && _next < _entries.Count) rgelt[fetched++] = new ItemMoniker(_entries[_next++]);
            if (pceltFetched != IntPtr.Zero) Marshal.WriteInt32(pceltFetched, fetched);
            return fetched == celt ? 0 : 1;
        }

        public int Skip(int celt) { _next += celt; return _next <= _entries.Count ? 0 : 1; }
        public void Reset() { _next = 0; }
        public void Clone(out IEnumMoniker ppenum) { ppenum = new EnumMoniker(_entries) { _next = _next }; }
    }

    /// <summary>The item moniker "!{CLSID}" that RegisterActiveObject registers under.</summary>
    class ItemMoniker : IMoniker
    {
        public readonly RotEntry Entry;

        public ItemMoniker(RotEntry entry) { Entry = entry; }

        public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName) { ppszDisplayName = Entry.Name; }
        /// <summary>
        /// Only GetDisplayName works on this moniker; every other IMoniker member throws
        /// NotImplementedException, where a Windows item moniker implements them.
        /// </summary>
        public void GetClassID(out Guid pClassID) { throw new NotImplementedException(); }
        public int IsDirty() { throw new NotImplementedException(); }
        public void Load(IStream pStm) { throw new NotImplementedException(); }
        public void Save(IStream pStm, bool fClearDirty) { throw new NotImplementedException(); }
        public void GetSizeMax(out long pcbSize) { throw new NotImplementedException(); }
        public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult) { throw new NotImplementedException(); }
        public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj) { throw new NotImplementedException(); }
        public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) { throw new NotImplementedException(); }
        public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) { throw new NotImplementedException(); }
        public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) { throw new NotImplementedException(); }
        public int IsEqual(IMoniker pmkOtherMoniker) { throw new NotImplementedException(); }
        public void Hash(out int pdwHash) { throw new NotImplementedException(); }
        public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) { throw new NotImplementedException(); }
        public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out FILETIME pFileTime) { throw new NotImplementedException(); }
        public void Inverse(out IMoniker ppmk) { throw new NotImplementedException(); }
        public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) { throw new NotImplementedException(); }
        public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) { throw new NotImplementedException(); }
        public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) { throw new NotImplementedException(); }
        public int IsSystemMoniker(out int pdwMksys) { throw new NotImplementedException(); }
    }
}
