/*
 * Finds where a named assembly sits in the global assembly cache. QueryAssemblyInfo creates a
 * Fusion cache object, asks it to fill a caller-supplied path buffer, and returns the path or an
 * empty string.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>Looks assemblies up in the global assembly cache through Fusion's IAssemblyCache.</summary>
    internal static class GACUtil
    {
        /// <summary>
        /// The methods around QueryAssemblyInfo are never called here but must stay declared,
        /// because an IUnknown interface maps its methods to slots in declaration order.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
        private interface IAssemblyCache
        {
            [PreserveSig] int UninstallAssembly();
            [PreserveSig] int QueryAssemblyInfo(int flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, ref ASSEMBLY_INFO assemblyInfo);
            [PreserveSig] int CreateAssemblyCacheItem();
            [PreserveSig] int CreateAssemblyScavenger();
            [PreserveSig] int InstallAssembly();
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ASSEMBLY_INFO
        {
            public int cbAssemblyInfo;
            public int dwAssemblyFlags;
            public long uliAssemblySizeInKB;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszCurrentAssemblyPathBuf;
            public int cchBuf;
        }

        [DllImport("fusion.dll")]
        private static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, int dwReserved);

        /// <summary>The file path of the named assembly in the GAC; empty when it is not there.</summary>
        internal static string QueryAssemblyInfo(string assemblyName)
        {
            IAssemblyCache cache;
            // A failure to create the cache throws, whereas a failed lookup below only returns an
            // empty string.
            Marshal.ThrowExceptionForHR(CreateAssemblyCache(out cache, 0));

            ASSEMBLY_INFO info = new ASSEMBLY_INFO();
            // The caller supplies the path buffer: 1024 null characters, with cchBuf giving its
            // length in characters and cbAssemblyInfo giving the size of the struct.
            info.cchBuf = 1024;
            info.pszCurrentAssemblyPathBuf = new string('\0', info.cchBuf);
            info.cbAssemblyInfo = Marshal.SizeOf(typeof(ASSEMBLY_INFO));
            int hr = cache.QueryAssemblyInfo(0, assemblyName, ref info);
            if (hr != 0)
                return string.Empty;
            // The marshaled buffer comes back padded with nulls after the path, and TrimEnd
            // removes them.
            return info.pszCurrentAssemblyPathBuf.TrimEnd('\0');
        }
    }
}
