/*
 * Reads and writes MAPI properties on COM objects by calling MAPI32.DLL directly through P/Invoke
 * and raw memory layouts. Each instance initializes MAPI in its constructor and uninitializes it
 * only when the garbage collector finalizes it. GetSMTPAddress and GetMessageID query the object
 * for IMAPIProp and read one fixed ANSI string property with HrGetOneProp. SetHeader and GetHeader
 * first resolve a header name to a named-property tag with GetIDsFromNames, then write it with
 * SetProps and SaveChanges or read it with GetProps. Every path releases its COM references and
 * native buffers in a finally block, and logs failures instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    /// <summary>
    /// Not thread-aware: every method builds its own native buffers, so the only state shared
    /// between calls is the MAPI initialization tied to the instance lifetime.
    /// </summary>
    class Mapi64Ex
    {
        // Constants for Interface IDs.
        private const string
            IID_IMAPISession = "00020300-0000-0000-C000-000000000046",
            IID_IMAPIProp = "00020303-0000-0000-C000-000000000046",
            IID_IMAPITable = "00020301-0000-0000-C000-000000000046",
            IID_IMAPIMsgStore = "00020306-0000-0000-C000-000000000046",
            IID_IMAPIFolder = "0002030C-0000-0000-C000-000000000046",
            IID_IMAPISpoolerService = "0002031E-0000-0000-C000-000000000046",
            IID_IMAPIStatus = "0002031E-0000-0000-C000-000000000046",
            IID_IMessage = "00020307-0000-0000-C000-000000000046",
            IID_IAddrBook = "00020309-0000-0000-C000-000000000046",
            IID_IProfSect = "00020304-0000-0000-C000-000000000046",
            IID_IMAPIContainer = "0002030B-0000-0000-C000-000000000046",
            IID_IABContainer = "0002030D-0000-0000-C000-000000000046",
            IID_IMsgServiceAdmin = "0002031D-0000-0000-C000-000000000046",
            IID_IProfAdmin = "0002031C-0000-0000-C000-000000000046",
            IID_IMailUser = "0002030A-0000-0000-C000-000000000046",
            IID_IDistList = "0002030E-0000-0000-C000-000000000046",
            IID_IAttachment = "00020308-0000-0000-C000-000000000046",
            IID_IMAPIControl = "0002031B-0000-0000-C000-000000000046",
            IID_IMAPILogonRemote = "00020346-0000-0000-C000-000000000046",
            IID_IMAPIForm = "00020327-0000-0000-C000-000000000046";

        /// <summary>
        /// Only S_OK is compared by name; the other success checks in this class compare HRESULTs
        /// against a literal 0, which is the same value.
        /// </summary>
        private const int
            S_OK = 0;

        /// <summary>
        /// Property tags pack an identifier in the high 16 bits and a type from the PT_ values in
        /// the low 16 bits. For example, PR_BODY 0x1000001E carries type 0x001E (PT_STRING8), and
        /// PR_DISPLAY_NAME_W ends in 0x001F (PT_UNICODE).
        /// </summary>
        private const uint
            PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001E,
            PR_BODY = 0x1000001E,
            PR_BODY_HTML = 0x1013001E,
            PR_HTML = 0x10130102,
            MV_FLAG = 0x1000,
            PT_UNSPECIFIED = 0,
            PT_NULL = 1,
            PT_I2 = 2,
            PT_LONG = 3,
            PT_R4 = 4,
            PT_DOUBLE = 5,
            PT_CURRENCY = 6,
            PT_APPTIME = 7,
            PT_ERROR = 10,
            PT_BOOLEAN = 11,
            PT_OBJECT = 13,
            PT_I8 = 20,
            PT_STRING8 = 30,
            PT_UNICODE = 31,
            PT_SYSTIME = 64,
            PT_CLSID = 72,
            PT_BINARY = 0x102,
            PT_MV_TSTRING = PT_STRING8 | MV_FLAG,
            PR_SENDER_ADDRTYPE = 0x0C1E001E,
            PR_SENDER_EMAIL_ADDRESS = 0x0C1F001E,
            PR_SENDER_NAME = 0x0C1A001E,
            PR_ADDRTYPE = 0x3002001E,
            PR_ADDRTYPE_W = 0x3002001F,
            PR_EMAIL_ADDRESS = 0x3003001E,
            PR_EMAIL_ADDRESS_W = 0x3003001F,
            PR_DISPLAY_NAME = 0x3001001E,
            PR_DISPLAY_NAME_W = 0x3001001F,
            PR_ENTRYID = 0x0FFF0102,
            PR_EMS_AB_PROXY_ADDRESSES = 0x800F001E,
            PR_TRANSPORT_MESSAGE_HEADERS_A = 0x007D001E,
            PR_TRANSPORT_MESSAGE_HEADERS_W = 0x007D001F;

        // OLE Constants.
        private const uint
            MAPI_NEW_SESSION = 0x00000002,
            MAPI_FORCE_DOWNLOAD = 0x00001000,
            MAPI_LOGON_UI = 0x00000001,
            MAPI_ALLOW_OTHERS = 0x00000008,
            MAPI_EXPLICIT_PROFILE = 0x00000010,
            MAPI_EXTENDED = 0x00000020,
            MAPI_SERVICE_UI_ALWAYS = 0x00002000,
            MAPI_NO_MAIL = 0x00008000,
            MAPI_USE_DEFAULT = 0x00000040,
            AB_NO_DIALOG = 0x00000001,
            MAPI_DIALOG = 0x00000008,
            MAPI_UNICODE = 0x80000000,
            MAPI_CREATE = 0x00000002,
            MNID_STRING = 1,
            KEEP_OPEN_READONLY = 0x00000001,
            KEEP_OPEN_READWRITE = 0x00000002,
            FORCE_SAVE = 0x00000004,
            PR_SMTP_ADDRESS = PT_STRING8 | (0x39FE << 16),
            PR_INTERNET_MESSAGE_ID = 0x1035001E;

        //http://social.msdn.microsoft.com/Forums/vstudio/en-US/9ab21049-fcfc-4af8-89f0-26fdbca42e44/hrgetoneprop-import-from-mapi32dll?forum=netfxinterop

        [DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "HrGetOneProp", SetLastError = true)]
        static extern void HrGetOneProp(System.IntPtr pmp, uint ulPropTag, out System.IntPtr ppProp);

        /// <summary>
        /// These imports bind to MAPI32.DLL by name, so the DLL must be loadable in this process;
        /// if it is not, the first call throws, and callers catch and log that exception.
        /// HrGetOneProp and HrSetOneProp are declared void, so their HRESULT is discarded; callers
        /// judge success only by the out pointer.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "HrSetOneProp", SetLastError = true)]
        static extern void HrSetOneProp(System.IntPtr pmp, System.IntPtr pprop);

        /// <summary>
        /// MAPIFreeBuffer must be used for memory that MAPI allocated (the HrGetOneProp result, the
        /// GetIDsFromNames tag array, the GetProps value array), never for AllocHGlobal blocks.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "MAPIFreeBuffer", SetLastError = true)]
        static extern void MAPIFreeBuffer(System.IntPtr lpBuffer);

        /// <summary>
        /// MAPIInitialize is passed IntPtr.Zero, so no initialization options are supplied; its int
        /// result is ignored by the constructor.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        static extern int MAPIInitialize(System.IntPtr lpMapiInit);

        [DllImport("MAPI32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
        static extern void MAPIUninitialize();

        /// <summary>
        /// The table holds 27 messages, indexes 0 to 26, looked up by GetLastError; for example,
        /// code 3 maps to "MAPI login failure".
        /// </summary>
        readonly string[] MAPIerrors = { "OK", "User abort", "General MAPI failure", "MAPI login failure",
                                "Disk full", "Insufficient memory", "Access denied", "-unknown-",
                                "Too many sessions", "Too many files were specified",
                                "Too many recipients were specified", "A specified attachment was not found",
                                "Attachment open failure", "Attachment write failure", "Unknown recipient",
                                "Bad recipient type", "No messages", "Invalid message", "Text too large",
                                "Invalid session", "Type not supported",
                                "A recipient was specified ambiguously",
                                "Message in use", "Network failure",
                                "Invalid edit fields", "Invalid recipients",
                                "Not supported"};

        /// <summary>
        /// Passed to GetIDsFromNames as the property set GUID for every header name, so SetHeader
        /// and GetHeader resolve the same name to the same tag.
        /// </summary>
        private string magicGUID = "{00020386-0000-0000-C000-000000000046}";

        public Mapi64Ex()
        {
            try
            {
                // Initialization happens once per instance; any exception, such as MAPI32.DLL
                // failing to load, is logged and the object is still created, leaving later calls
                // to fail and log on their own.
                MAPIInitialize(System.IntPtr.Zero);
            }
            catch (System.Exception ex1)
            {
                // Add Exception to the log. 
                Util.LogException(ex1);
            }
        }

        /// <summary>
        /// The finalizer runs on the garbage collector's thread at an unpredictable time, so MAPI
        /// stays initialized for as long as this instance is reachable.
        /// </summary>
        ~Mapi64Ex()
        {
            // Uninitialize MAPI
            try
            {
                // Exceptions here are swallowed because nothing can be reported or rethrown safely
                // from a finalizer.
                MAPIUninitialize();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Returns the object's SMTP address as an ANSI string, or an empty string when the object
        /// is null, lacks IMAPIProp, the property is missing, or any step throws.
        /// </summary>
        public string GetSMTPAddress(System.Object oMAPIObject)
        {
            string strSMTPAddress = string.Empty;

            if (null == oMAPIObject)
            {
                return strSMTPAddress;
            }

            IntPtr hptrPropValue = IntPtr.Zero, ptrIUnknown = IntPtr.Zero, ptrIABIUnknown = IntPtr.Zero;

            // Progress entries go through LogException even though they are not errors, bracketing
            // each call in the log with the matching entry in the finally block.
            Util.LogException("Mapi64Ex - GetSMTPAddress Calling..");

            try
            {
                // GetIUnknownForObject adds a COM reference, which the finally block balances with
                // Marshal.Release.
                ptrIUnknown = Marshal.GetIUnknownForObject(oMAPIObject);

                Guid guidIIDIMAPIProp = new Guid(IID_IMAPIProp);

                // A nonzero HRESULT means the object is not a MAPI property object. The early
                // return still runs the finally block, so ptrIUnknown is released.
                if (0 != Marshal.QueryInterface(ptrIUnknown, ref guidIIDIMAPIProp, out ptrIABIUnknown))
                {
                    return strSMTPAddress;
                }

                // PR_SMTP_ADDRESS is built as PT_STRING8 | (0x39FE << 16) = 0x39FE0000 | 0x1E =
                // 0x39FE001E, so the value comes back as an 8-bit ANSI string pointer.
                HrGetOneProp(ptrIABIUnknown, PR_SMTP_ADDRESS, out hptrPropValue);

                // A zero pointer is the only failure signal from HrGetOneProp, because its HRESULT
                // is discarded by the void declaration.
                if (hptrPropValue == System.IntPtr.Zero)
                {
                    int lastWin32Error = 0;
                    // Readable here because the import sets SetLastError = true, which captures
                    // the error right after the native call.
                    lastWin32Error = Marshal.GetLastWin32Error();
                    // The Win32 code is looked up in the MAPIerrors table, so codes 0 to 26 print
                    // a table message and any other code prints the numeric fallback.
                    Util.LogException("\r\n\tMapi64Ex - LastWin32Error: " + GetLastError(lastWin32Error));

                    Util.LogException(string.Empty);
                }
                else
                {
                    // The returned SPropValue has a 4-byte ulPropTag and a 4-byte pad, so the
                    // string pointer sits 8 bytes in; ReadIntPtr reads a full pointer, which is 8
                    // bytes in a 64-bit process.
                    strSMTPAddress = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(hptrPropValue, sizeof(int) + sizeof(int)));
                }

            }
            catch (System.Exception exc)
            {
                Util.LogException(exc);
            }
            finally
            {
                //Freeing Resources
                if (hptrPropValue != IntPtr.Zero)
                {
                    // Freed with MAPIFreeBuffer because HrGetOneProp allocated it; it must be
                    // freed after the string has been copied out on the line above.
                    MAPIFreeBuffer(hptrPropValue);
                }

                if (ptrIABIUnknown != IntPtr.Zero)
                {
                    // QueryInterface handed back an extra reference on success, so both interface
                    // pointers need their own Release.
                    Marshal.Release(ptrIABIUnknown);
                }

                if (ptrIUnknown != IntPtr.Zero)
                {
                    Marshal.Release(ptrIUnknown);
                }

                Util.LogException("Mapi64Ex - GetSMTPAddress Calling Ended..");
            }

            return strSMTPAddress;
        }

        /// <summary>
        /// Same flow as GetSMTPAddress but reads PR_INTERNET_MESSAGE_ID. Its low word 0x001E is
        /// PT_STRING8, so the value is read as ANSI; an empty string means null input, no
        /// IMAPIProp, a missing property or a caught exception.
        /// </summary>
        public string GetMessageID(System.Object oMAPIObject)
        {
            string strSMTPAddress = string.Empty;

            if (null == oMAPIObject)
            {
                return strSMTPAddress;
            }

            IntPtr hptrPropValue = IntPtr.Zero, ptrIUnknown = IntPtr.Zero, ptrIABIUnknown = IntPtr.Zero;

            Util.LogException("Mapi64Ex - GetMessageID Calling..");

            try
            {
                ptrIUnknown = Marshal.GetIUnknownForObject(oMAPIObject);

                Guid guidIIDIMAPIProp = new Guid(IID_IMAPIProp);

                if (0 != Marshal.QueryInterface(ptrIUnknown, ref guidIIDIMAPIProp, out ptrIABIUnknown))
                {
                    return strSMTPAddress;
                }

                HrGetOneProp(ptrIABIUnknown, PR_INTERNET_MESSAGE_ID, out hptrPropValue);

                // A missing property is not logged here, unlike GetSMTPAddress; the result simply
                // stays empty.
                if (hptrPropValue != System.IntPtr.Zero)
                {
                    strSMTPAddress = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(hptrPropValue, sizeof(int) + sizeof(int)));
                }

            }
            catch (System.Exception exc)
            {
                Util.LogException(exc);
            }
            finally
            {
                //Freeing Resources
                if (hptrPropValue != IntPtr.Zero)
                {
                    MAPIFreeBuffer(hptrPropValue);
                }

                if (ptrIABIUnknown != IntPtr.Zero)
                {
                    Marshal.Release(ptrIABIUnknown);
                }

                if (ptrIUnknown != IntPtr.Zero)
                {
                    Marshal.Release(ptrIUnknown);
                }

                Util.LogException("Mapi64Ex - GetMessageID Calling Ended..");
            }

            return strSMTPAddress;
        }

        /// <summary>
        /// Writes value as an 8-bit string under the named property headerName. The work happens
        /// only when itemObj implements IMAPIProp; otherwise, or on any failure, nothing is saved
        /// and the call returns quietly.
        /// </summary>
        public void SetHeader(System.Object itemObj, string headerName, string value)
        {
            IMAPIProp propInterface = null;

            // Get a reference to the IMAPIProp Interface.
            propInterface = itemObj as IMAPIProp;
            if (propInterface != null)
            {
                // A pointer to the array of item IDs.
                IntPtr hptrGuid = IntPtr.Zero, hptrWStr = IntPtr.Zero, hptrArray = IntPtr.Zero, hptrIDArray = IntPtr.Zero, hptrPropValue = IntPtr.Zero, hptrAStr = IntPtr.Zero;
                // SPropValue
                SPropValue spv = new SPropValue();
                // MAPINAMEID
                MAPINAMEID nameid = new MAPINAMEID();

                // Native blocks are allocated one after another in this try; each pointer starts
                // as IntPtr.Zero, so the finally block touches only those that were actually
                // allocated.
                try
                {
                    // Parsing the braced GUID string gives the property set that, together with
                    // headerName, identifies the named property.
                    Guid guid = new Guid(magicGUID);

                    // Allocate a block of memory for MAPINAMEID.
                    hptrArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MAPINAMEID)));
                    // Allocate a block of memory for GUID.
                    hptrGuid = Marshal.AllocHGlobal(Marshal.SizeOf(guid));
                    // Copy data from structure to memory.
                    Marshal.StructureToPtr(guid, hptrGuid, false);
                    // Structure for named id's
                    nameid.lpguid = hptrGuid;                           // pointer to the GUID
                    nameid.ulKind = MNID_STRING;                        // named prop ID as strings
                    // StringToHGlobalUni is used because MAPINAMEID names are wide strings; this
                    // block must outlive the GetIDsFromNames call and is freed in finally.
                    hptrWStr = Marshal.StringToHGlobalUni(headerName);  // pointer to wide string
                    nameid.lpwstrName = hptrWStr;                       // convert string and place
                    // Copy data from structure to memory.
                    Marshal.StructureToPtr(nameid, hptrArray, false);  // location into struct

                    // One name is requested. The flag value passed is 2, the same numeric value as
                    // MAPI_CREATE, and a zero HRESULT means the returned tag array can be read.
                    if (propInterface.GetIDsFromNames(1, ref hptrArray, (uint)KEEP_OPEN_READWRITE, out hptrIDArray) == 0)
                    {
                        // The returned SPropTagArray starts with its count; anything but 1 means
                        // the name did not resolve to exactly one tag, and nothing is written.
                        if (Marshal.ReadInt32(hptrIDArray) == 1)
                        {
                            // Skip a sizeof(int) as you don't need to read '1'.
                            uint PropTag = (uint)Marshal.ReadInt32(hptrIDArray, sizeof(int));

                            // The identifier half of the resolved tag is kept and the type is
                            // forced to PT_STRING8. For example, a returned 0x80230000 becomes
                            // 0x8023001E.
                            PropTag = (PropTag & 0xFFFF0000) | PT_STRING8;

                            // Allocate block of memory for SPropValue structure.
                            hptrPropValue = Marshal.AllocHGlobal(Math.Max(Marshal.SizeOf(typeof(SPropValue)), sizeof(int) + sizeof(int) + IntPtr.Size));

                            spv.ulPropTag = PropTag;
                            // The pad keeps the value union at offset 8, matching the layout the
                            // readers in this class assume.
                            spv.dwAlignPad = 0;

                            // The ANSI copy of value must stay alive until SetProps and
                            // SaveChanges finish, so it is freed only in finally.
                            hptrAStr = Marshal.StringToHGlobalAnsi(value);
                            // The value slot is a uint, so the full ANSI string pointer is
                            // written into the block after the structure is copied.
                            spv.Value = (uint)(hptrAStr.ToInt64());

                            // The structure copy is done before WriteIntPtr, so the write at
                            // offset 8 overrides the truncated 32-bit Value with the full pointer.
                            Marshal.StructureToPtr(spv, hptrPropValue, false);
                            Marshal.WriteIntPtr(hptrPropValue, sizeof(int) + sizeof(int), hptrAStr);

                            IntPtr lppPropArray = new IntPtr();

                            // SetProps only stages the change; SaveChanges is what commits it, and
                            // it runs only when SetProps returns S_OK.
                            if (propInterface.SetProps(1, hptrPropValue, out lppPropArray) == S_OK)
                            {
                                // Passing KEEP_OPEN_READWRITE leaves the item open for further
                                // writes after saving.
                                propInterface.SaveChanges((int)KEEP_OPEN_READWRITE);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Util.LogException(e);
                }
                finally
                {
                    // The ANSI string is released first, because SaveChanges, the last consumer of
                    // it, has already returned by this point.
                    if (hptrAStr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(hptrAStr);
                    }

                    if (hptrPropValue != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrPropValue, typeof(SPropValue));
                    }

                    if (hptrIDArray != IntPtr.Zero)
                    {
                        // The tag array came from GetIDsFromNames, so MAPIFreeBuffer is the
                        // matching release.
                        MAPIFreeBuffer(hptrIDArray);
                    }

                    if (hptrGuid != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrGuid, typeof(Guid));
                    }

                    if (hptrWStr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(hptrWStr);
                    }

                    if (hptrArray != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrArray, typeof(MAPINAMEID));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the named property headerName and returns its text, or an empty string when
        /// itemObj lacks IMAPIProp, the name does not resolve, the property reports an error, or an
        /// exception is caught.
        /// </summary>
        public string GetHeader(System.Object itemObj, string headerName)
        {
            IMAPIProp propInterface = null;
            string headerValue = string.Empty;

            // Get a reference to the IMAPIProp Interface.
            propInterface = itemObj as IMAPIProp;
            if (propInterface != null)
            {
                // A pointer to the array of item IDs.
                IntPtr
                            hptrGuid = IntPtr.Zero,
                            hptrWStr = IntPtr.Zero,
                            hptrArray = IntPtr.Zero,
                            hptrIDArray = IntPtr.Zero,
                            hptrPropValue = IntPtr.Zero,
                            hptrArrayPV = IntPtr.Zero;
                // MAPINAMEID
                MAPINAMEID nameid = new MAPINAMEID();

                try
                {
                    Guid guid = new Guid(magicGUID);

                    // Allocate a block of memory for MAPINAMEID.
                    hptrArray = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MAPINAMEID)));
                    // Allocate a block of memory for GUID.
                    hptrGuid = Marshal.AllocHGlobal(Marshal.SizeOf(guid));
                    // Copy data from structure to memory.
                    Marshal.StructureToPtr(guid, hptrGuid, false);
                    // Structure for named id's
                    nameid.lpguid = hptrGuid;                           // pointer to the GUID
                    nameid.ulKind = MNID_STRING;                        // named prop ID as strings
                    hptrWStr = Marshal.StringToHGlobalUni(headerName);  // pointer to wide string
                    nameid.lpwstrName = hptrWStr;                       // convert string and place
                    // Copy data from structure to memory.
                    Marshal.StructureToPtr(nameid, hptrArray, false);  // location into struct

                    // Resolution uses the same GUID and name layout as SetHeader, so a header
                    // written there resolves to the same tag here.
                    if (propInterface.GetIDsFromNames(1, ref hptrArray, (uint)KEEP_OPEN_READWRITE, out hptrIDArray) == 0)
                    {
                        if (Marshal.ReadInt32(hptrIDArray) == 1)
                        {
                            uint cValues = 0;

                            // The tag array from GetIDsFromNames is passed straight back as the
                            // list of tags to fetch, since it already has the count-then-tags
                            // layout. MAPI_UNICODE asks for string values in wide form.
                            if (propInterface.GetProps(hptrIDArray, MAPI_UNICODE, out cValues, out hptrArrayPV) == 0)
                            {
                                // Exactly one value is expected because exactly one tag was
                                // requested.
                                if (cValues == 1)
                                {
                                    //Casting the Property type (propPtr) to ulPropTag.
                                    // ulPropTag = int
                                    int PT = Marshal.ReadInt32(hptrArrayPV) & 0xFFFF;
                                    // Masking with 0xFFFF keeps only the type half of the returned
                                    // tag; for example, 0x8023000A gives 0x000A, which is
                                    // PT_ERROR.
                                    switch (PT)
                                    {
                                        // PT_ERROR is how GetProps reports a property that is
                                        // absent or unreadable on this item, so headerValue stays
                                        // empty.
                                        case (int)PT_ERROR: //  If there is an error, the value stays empty.
                                            break;
                                        default:
                                            // The value pointer sits after ulPropTag and the
                                            // alignment pad, 8 bytes in. The full pointer is read
                                            // from it, and PtrToStringAuto reads it as a wide
                                            // string on Unicode platforms.
                                            headerValue = Marshal.PtrToStringAuto(Marshal.ReadIntPtr(hptrArrayPV, sizeof(int) + sizeof(int)));
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Util.LogException(e);
                }
                finally
                {
                    //Freeing Resources
                    if (hptrArrayPV != IntPtr.Zero)
                    {
                        // The value array was allocated by GetProps and must be freed by
                        // MAPIFreeBuffer, after headerValue has copied the string out.
                        MAPIFreeBuffer(hptrArrayPV);
                    }

                    if (hptrPropValue != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrPropValue, typeof(SPropValue));
                    }

                    if (hptrIDArray != IntPtr.Zero)
                    {
                        MAPIFreeBuffer(hptrIDArray);
                    }

                    if (hptrGuid != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrGuid, typeof(Guid));
                    }

                    if (hptrWStr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(hptrWStr);
                    }

                    if (hptrArray != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(hptrArray, typeof(MAPINAMEID));
                    }
                }
            }

            return headerValue;
        }

        /// <summary>
        /// Maps an error code to a readable message, with a numeric fallback for codes outside the
        /// table.
        /// </summary>
        public string GetLastError(int errorCode)
        {
            try
            {
                // A negative code passes this check and throws on the index; the empty catch
                // absorbs that, so it also reaches the fallback.
                if (errorCode < MAPIerrors.Length)
                {
                    return MAPIerrors[errorCode];
                }
            }
            catch (System.Exception)
            {

            }
            // For example, code 27 returns "Mapi64Ex - MAPI error [27]".
            return "Mapi64Ex - MAPI error [" + errorCode.ToString() + "]";
        }
    }
}
