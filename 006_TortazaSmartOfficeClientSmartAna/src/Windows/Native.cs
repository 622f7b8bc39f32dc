/*
 * Declares the Win32 calls the analyzer uses and wipes the WinINet URL cache. CleanCache walks the
 * cache with the find-first and find-next calls, growing one buffer to fit each entry. It deletes
 * each entry through the URL pointer it reads from that buffer. The two public wrappers differ
 * only in where that pointer sits.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8.Windows
{
    /// <summary>
    /// Win32 calls of the analyzer: screen and session metrics (user32), module lookups
    /// (kernel32) and the browser cache wipe (WinINet).
    /// </summary>
    internal static class Native
    {
        internal enum SystemMetric
        {
            SM_CXSCREEN = 0,
            SM_CYSCREEN = 1,
            /// <summary>
            /// SM_REMOTESESSION is nonzero when the process runs in a Remote Desktop session.
            /// </summary>
            SM_REMOTESESSION = 0x1000,
        }

        [DllImport("user32.dll")]
        internal static extern int GetSystemMetrics(SystemMetric smIndex);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        // INTERNET_CACHE_ENTRY_INFO: dwStructSize, lpszSourceUrlName, ... (pointers are 8 bytes in a
        // 64-bit process, which moves the URL pointer; both layouts read it at offset 4 or 8).
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "FindFirstUrlCacheEntry")]
        private static extern IntPtr FindFirstUrlCacheEntry(string lpszUrlSearchPattern, IntPtr lpFirstCacheEntryInfo, ref int lpdwFirstCacheEntryInfoBufferSize);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "FindNextUrlCacheEntry")]
        private static extern bool FindNextUrlCacheEntry(IntPtr hFind, IntPtr lpNextCacheEntryInfo, ref int lpdwNextCacheEntryInfoBufferSize);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "DeleteUrlCacheEntry")]
        private static extern bool DeleteUrlCacheEntry(IntPtr lpszUrlName);

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool FindCloseUrlCache(IntPtr hEnumHandle);

        private const int ERROR_NO_MORE_ITEMS = 259;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>Deletes every entry of the browser cache (32-bit process layout).</summary>
        internal static void CleanCacheEx()
        {
            // Offset 4: in a 32-bit process the URL pointer directly follows the 4-byte size
            // field.
            CleanCache(4);
        }

        /// <summary>Deletes every entry of the browser cache (64-bit process layout).</summary>
        internal static void CleanCacheEx64()
        {
            // Offset 8: a 64-bit process aligns the 8-byte pointer after the 4-byte size field.
            CleanCache(8);
        }

        private static void CleanCache(int urlOffset)
        {
            int size = 0;
            // This first call passes no buffer, only to learn the size the first entry needs. An
            // empty cache ends the method here with ERROR_NO_MORE_ITEMS.
            IntPtr hFind = FindFirstUrlCacheEntry(null, IntPtr.Zero, ref size);
            if (hFind == IntPtr.Zero && Marshal.GetLastWin32Error() == ERROR_NO_MORE_ITEMS)
                return;

            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // The same search is started again with a buffer of that size, which gives the
                // handle used for the rest of the walk.
                hFind = FindFirstUrlCacheEntry(null, buffer, ref size);
                while (true)
                {
                    if (hFind == IntPtr.Zero)
                        break;
                    DeleteUrlCacheEntry(Marshal.ReadIntPtr(buffer, urlOffset));

                    size = 0;
                    // Each next entry is sized first as well. The loop goes on only when the call
                    // reports an insufficient buffer, so any other result, including the end of
                    // the cache, ends the walk.
                    if (FindNextUrlCacheEntry(hFind, IntPtr.Zero, ref size) || Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)
                        break;
                    // ReAllocHGlobal returns the block to use from here on, and the finally block
                    // frees whichever block is current.
                    buffer = Marshal.ReAllocHGlobal(buffer, (IntPtr)size);
                    if (!FindNextUrlCacheEntry(hFind, buffer, ref size))
                        break;
                }
            }
            finally
            {
                if (hFind != IntPtr.Zero)
                    FindCloseUrlCache(hFind);
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
