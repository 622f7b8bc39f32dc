/*
 * Sends one mail through Simple MAPI's MAPISendMail. AddRecipient and AddAttachment collect
 * descriptors in two lists, and SendMailPopup or SendMailDirect hands them all over in a single
 * call. SendMail copies the recipient and file descriptors into unmanaged arrays, points the
 * message at them, calls MAPI and frees the arrays afterwards. The lists are never cleared, so a
 * second send on the same instance goes to the same recipients with the same files. The return
 * code is kept in _LastError for GetLastError.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Simple MAPI (MAPISendMail in MAPI32.DLL) for SmartMailer's default-mail-client path:
    /// recipients and attachments are gathered, then the message goes out through the compose
    /// window or directly. MAPI32.DLL exists only on Windows; elsewhere the call throws and
    /// SmartMailer logs it.
    /// </summary>
    internal class Mapi32Ex
    {
        /// <summary>
        /// The values are the recipClass codes that MAPI expects, and MAPI_ORIG marks the sender.
        /// </summary>
        public enum RecipientType
        {
            MAPI_ORIG = 0,
            MAPI_TO = 1,
            MAPI_CC = 2,
            MAPI_BCC = 3
        }

        /// <summary>
        /// With MAPI_LOGON_UI the mail client may show its logon dialog when no session exists.
        /// Adding MAPI_DIALOG opens the compose window instead of sending at once.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;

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
            /// The value -1 tells MAPI that the attachment has no set place in the body text.
            /// </summary>
            public int position = -1;
            public string path;
            public string name;
            public IntPtr type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [DllImport("MAPI32.DLL")]
        private static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage message, int flg, int rsv);

        /// <summary>
        /// The table is indexed by the code that MAPISendMail returns, so its order must follow
        /// MAPI's error numbering. Its 27 texts cover codes 0 to 26.
        /// </summary>
        private static readonly string[] _Errors = new string[] {
            "OK", "User abort", "General MAPI failure", "MAPI login failure", "Disk full",
            "Insufficient memory", "Access denied", "-unknown-", "Too many sessions",
            "Too many files were specified", "Too many recipients were specified",
            "A specified attachment was not found", "Attachment open failure",
            "Attachment write failure", "Unknown recipient", "Bad recipient type", "No messages",
            "Invalid message", "Text too large", "Invalid session", "Type not supported",
            "A recipient was specified ambiguously", "Message in use", "Network failure",
            "Invalid edit fields", "Invalid recipients", "Not supported" };

        private ArrayList _Recipients = new ArrayList();
        private ArrayList _Attachments = new ArrayList();
        private int _LastError = 0;

        public Mapi32Ex()
        {
        }

        public void AddRecipient(string name, string address, RecipientType type)
        {
            MapiRecipDesc recipient = new MapiRecipDesc();
            recipient.recipClass = (int)type;
            // A recipient without a name is shown by its address. An empty address is passed as
            // null, so MAPI must resolve the name itself, while a given address gets the SMTP:
            // prefix.
            recipient.name = string.IsNullOrEmpty(name) ? address : name;
            recipient.address = string.IsNullOrEmpty(address) ? null : "SMTP:" + address;
            _Recipients.Add(recipient);
        }

        public void AddAttachment(string path)
        {
            _Attachments.Add(path);
        }

        public int SendMailPopup(string subject, string body)
        {
            return SendMail(subject, body, MAPI_LOGON_UI | MAPI_DIALOG);
        }

        public int SendMailDirect(string subject, string body)
        {
            return SendMail(subject, body, MAPI_LOGON_UI);
        }

        public string GetLastError()
        {
            // Code 1 gives "MAPI error [1]: User abort". A code outside the table, for example 30,
            // gives only "MAPI error [30]".
            if (_LastError >= 0 && _LastError < _Errors.Length)
                return "MAPI error [" + _LastError + "]: " + _Errors[_LastError];
            return "MAPI error [" + _LastError + "]";
        }

        private int SendMail(string subject, string body, int how)
        {
            MapiMessage msg = new MapiMessage();
            msg.subject = subject;
            msg.noteText = body;
            ArrayList blocks = new ArrayList();
            try
            {
                // Each unmanaged block is added to blocks before it is used, so the finally frees
                // it even when MAPISendMail throws, for example where MAPI32.DLL is missing.
                msg.recips = Marshal(_Recipients, blocks, out msg.recipCount);
                ArrayList files = new ArrayList();
                foreach (string path in _Attachments)
                {
                    MapiFileDesc file = new MapiFileDesc();
                    file.path = path;
                    file.name = Path.GetFileName(path);
                    files.Add(file);
                }
                msg.files = Marshal(files, blocks, out msg.fileCount);
                // Zero session and window handles leave MAPI to open a session of its own.
                _LastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, how, 0);
            }
            finally
            {
                foreach (IntPtr block in blocks)
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(block);
            }
            return _LastError;
        }

        /// <summary>
        /// Lays the descriptors out one after another in unmanaged memory (freed by the caller
        /// through blocks).
        /// </summary>
        private static IntPtr Marshal(ArrayList items, ArrayList blocks, out int count)
        {
            // Descriptors are copied back to back, size bytes apart, so every item must have the
            // type of items[0]. An empty list yields a null pointer and a count of 0, which MAPI
            // reads as no recipients or no files. For example, three recipients of size S take one
            // block of 3·S bytes, and the second one starts at offset S.
            count = items.Count;
            if (count == 0)
                return IntPtr.Zero;
            int size = System.Runtime.InteropServices.Marshal.SizeOf(items[0].GetType());
            IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(size * count);
            blocks.Add(block);
            for (int i = 0; i < count; i++)
                System.Runtime.InteropServices.Marshal.StructureToPtr(items[i], new IntPtr(block.ToInt64() + i * size), false);
            return block;
        }
    }
}
