/*
 * Collects attachment paths, then hands them with a subject and body to Simple MAPI's MAPISendMail
 * so the default mail program shows a message window for the user to finish. SendMailPopup builds
 * an unmanaged array of file descriptors, makes the call, frees the array, and keeps the result
 * code for GetLastError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>Opens the default mail client's new-message window with attachments (Simple MAPI).</summary>
    internal class Mapi32Ex
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            /// <summary>
            /// A position of -1 means the attachment is not placed at any point in the body text.
            /// </summary>
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Combined as 0x9, these flags let MAPI show a logon prompt if needed and open the message
        /// dialog instead of sending at once. No recipients are set, so the user adds them in that
        /// dialog.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;

        private readonly List<string> _attachments = new List<string>();
        private int _lastError;

        public void AddAttachment(string path)
        {
            _attachments.Add(path);
        }

        /// <summary>Shows the message window; returns the MAPI result (0 is success, 1 is cancelled).</summary>
        public int SendMailPopup(string subject, string body)
        {
            MapiMessage message = new MapiMessage { subject = subject, noteText = body };
            int size = Marshal.SizeOf(typeof(MapiFileDesc));
            IntPtr files = IntPtr.Zero;
            try
            {
                if (_attachments.Count > 0)
                {
                    // One block holds the descriptors back to back. With 24-byte descriptors in a
                    // 32-bit process, three attachments take 72 bytes, at offsets 0, 24 and 48.
                    files = Marshal.AllocHGlobal(size * _attachments.Count);
                    for (int i = 0; i < _attachments.Count; i++)
                    {
                        MapiFileDesc file = new MapiFileDesc { path = _attachments[i], name = System.IO.Path.GetFileName(_attachments[i]) };
                        // The flag is false because the memory is newly allocated and holds no
                        // earlier structure to free.
                        Marshal.StructureToPtr(file, (IntPtr)((long)files + i * size), false);
                    }
                    message.files = files;
                    message.fileCount = _attachments.Count;
                }
                _lastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                if (files != IntPtr.Zero)
                {
                    // DestroyStructure frees the ANSI copies of path and name that StructureToPtr
                    // made, before the block itself is freed. This also runs when MAPISendMail
                    // throws.
                    for (int i = 0; i < _attachments.Count; i++)
                        Marshal.DestroyStructure((IntPtr)((long)files + i * size), typeof(MapiFileDesc));
                    Marshal.FreeHGlobal(files);
                }
            }
            return _lastError;
        }

        /// <summary>
        /// Reports only the last stored result code, which is 0 before any send.
        /// </summary>
        public string GetLastError()
        {
            return "MAPISendMail returned " + _lastError;
        }
    }
}
