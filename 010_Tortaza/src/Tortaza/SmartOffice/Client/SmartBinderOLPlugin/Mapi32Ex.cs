/*
 * Reads and writes MAPI object properties through raw COM pointers and MAPI32.DLL exports. Each
 * instance initializes MAPI in its constructor and uninitializes it in its finalizer.
 * GetSMTPAddress and GetMessageID query an object's IUnknown for IMAPIProp and read one ANSI
 * string property with HrGetOneProp. SetHeader and GetHeader resolve a string-named property in a
 * fixed property set to a tag with GetIDsFromNames, then call SetProps and SaveChanges or
 * GetProps. Unmanaged buffers are released in finally blocks, exceptions go to Util.LogException,
 * and the getters fall back to an empty string.
 */
using System;
using System.Runtime.InteropServices;


namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
    class Mapi32Ex
    {
        //The used COM interfaces IDs are below
        private const string IID_IMAPISession = "00020300-0000-0000-C000-000000000046";
        /// <summary>
        /// IID_IMAPIProp is what GetSMTPAddress and GetMessageID pass to QueryInterface; it equals
        /// the Guid on the IMAPIProp interface, which SetHeader and GetHeader reach through an as
        /// cast instead.
        /// </summary>
        private const string IID_IMAPIProp = "00020303-0000-0000-C000-000000000046";
        private const string IID_IMAPITable = "00020301-0000-0000-C000-000000000046";
        private const string IID_IMAPIMsgStore = "00020306-0000-0000-C000-000000000046";
        private const string IID_IMAPIFolder = "0002030C-0000-0000-C000-000000000046";
        private const string IID_IMAPISpoolerService = "0002031E-0000-0000-C000-000000000046";
        private const string IID_IMAPIStatus = "0002031E-0000-0000-C000-000000000046";
        private const string IID_IMessage = "00020307-0000-0000-C000-000000000046";
        private const string IID_IAddrBook = "00020309-0000-0000-C000-000000000046";
        private const string IID_IProfSect = "00020304-0000-0000-C000-000000000046";
        private const string IID_IMAPIContainer = "0002030B-0000-0000-C000-000000000046";
        private const string IID_IABContainer = "0002030D-0000-0000-C000-000000000046";
        private const string IID_IMsgServiceAdmin = "0002031D-0000-0000-C000-000000000046";
        private const string IID_IProfAdmin = "0002031C-0000-0000-C000-000000000046";
        private const string IID_IMailUser = "0002030A-0000-0000-C000-000000000046";
        private const string IID_IDistList = "0002030E-0000-0000-C000-000000000046";
        private const string IID_IAttachment = "00020308-0000-0000-C000-000000000046";
        private const string IID_IMAPIControl = "0002031B-0000-0000-C000-000000000046";
        private const string IID_IMAPILogonRemote = "00020346-0000-0000-C000-000000000046";
        private const string IID_IMAPIForm = "00020327-0000-0000-C000-000000000046";
        /// <summary>
        /// Every PreserveSig and QueryInterface result is compared to this value; any other
        /// HRESULT, including other success codes, counts as failure.
        /// </summary>
        const int S_OK = 0x00000000;
        /// <summary>
        /// Tags pack the property ID in the upper 16 bits and the type in the lower 16; 0x007D001E
        /// is ID 0x007D with type 0x001E, PT_STRING8.
        /// </summary>
        const UInt32 PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001E;	// internet message headers (SMTP)
        const UInt32 PR_BODY = 0x1000001E;		// message body
        const UInt32 PR_BODY_HTML = 0x1013001E;
        const UInt32 PR_HTML = 0x10130102;	// message body, HTML or RTF
        /// <summary>
        /// Or-ed into a type to mark it multi-valued: PT_MV_TSTRING is 0x1000 | 30 = 0x101E.
        /// </summary>
        const UInt32 MV_FLAG = 0x1000;
        const UInt32 PT_UNSPECIFIED = 0;
        const UInt32 PT_NULL = 1;
        const UInt32 PT_I2 = 2;
        const UInt32 PT_LONG = 3;
        const UInt32 PT_R4 = 4;
        const UInt32 PT_DOUBLE = 5;
        const UInt32 PT_CURRENCY = 6;
        const UInt32 PT_APPTIME = 7;
        const UInt32 PT_ERROR = 10;
        const UInt32 PT_BOOLEAN = 11;
        const UInt32 PT_OBJECT = 13;
        const UInt32 PT_I8 = 20;
        const UInt32 PT_STRING8 = 30;
        const UInt32 PT_UNICODE = 31;
        const UInt32 PT_SYSTIME = 64;
        const UInt32 PT_CLSID = 72;
        const UInt32 PT_BINARY = 258;
        const UInt32 PT_MV_TSTRING = MV_FLAG | PT_STRING8;
        const UInt32 PR_SENDER_ADDRTYPE = 0x0C1E001E;
        const UInt32 PR_SENDER_EMAIL_ADDRESS = 0x0C1F001E;
        const UInt32 PR_SENDER_NAME = 0x0C1A001E;		// display name of message sender
        const UInt32 PR_ADDRTYPE = 0x3002001E;
        /// <summary>
        /// The _W variants differ only in type: 0x1F is PT_UNICODE (31) where the plain tags use
        /// 0x1E.
        /// </summary>
        const UInt32 PR_ADDRTYPE_W = 0x3002001F;
        const UInt32 PR_EMAIL_ADDRESS = 0x3003001E;
        const UInt32 PR_EMAIL_ADDRESS_W = 0x3003001F;
        const UInt32 PR_DISPLAY_NAME = 0x3001001E;
        const UInt32 PR_DISPLAY_NAME_W = 0x3001001F;		// display name of subrecipient 
        const UInt32 PR_ENTRYID = 0x0FFF0102;   // msgstore entryid
        const UInt32 PR_EMS_AB_PROXY_ADDRESSES = 0x800F101E;
        const UInt32 PR_TRANSPORT_MESSAGE_HEADERS_A = 0x7D001E;
        const UInt32 PR_TRANSPORT_MESSAGE_HEADERS_W = 0x7D001F;
        const UInt32 MAPI_NEW_SESSION = 0x00000002;
        const UInt32 MAPI_FORCE_DOWNLOAD = 0x00001000;
        const UInt32 MAPI_LOGON_UI = 0x00000001; // Display logon UI                   */
        const UInt32 MAPI_ALLOW_OTHERS = 0x00000008; // Allow other users to log on       */
        const UInt32 MAPI_EXPLICIT_PROFILE = 0x00000010; // Do not use default profile        */
        const UInt32 MAPI_EXTENDED = 0x00000020; // Extended MAPI logon               */
        const UInt32 MAPI_SERVICE_UI_ALWAYS = 0x00002000; // Display UI of default provider    */
        const UInt32 MAPI_NO_MAIL = 0x00008000; // Don't initialize MAPI subsystem   */
        const UInt32 MAPI_USE_DEFAULT = 0x00000040; // Use default store on open         */
        const UInt32 AB_NO_DIALOG = 0x00000001;
        const uint MAPI_DIALOG = 0x00000008;
        const UInt32 MAPI_UNICODE = 0x80000000;
        /// <summary>
        /// Equals 2, the flags value SetHeader and GetHeader pass literally to GetIDsFromNames.
        /// </summary>
        const UInt32 MAPI_CREATE = 0x00000002;
        const UInt32 MNID_STRING = 1;
        const UInt32 KEEP_OPEN_READONLY = 0x00000001;
        /// <summary>
        /// SetHeader passes this to SaveChanges so the item stays open for further writes after the
        /// commit.
        /// </summary>
        const UInt32 KEEP_OPEN_READWRITE = 0x00000002;
        const UInt32 FORCE_SAVE = 0x00000004;
        /// <summary>
        /// Both tags read through HrGetOneProp end in 0x001E, so the returned value is an ANSI
        /// string pointer, matching PtrToStringAnsi in the getters.
        /// </summary>
        const UInt32 PR_SMTP_ADDRESS = 0x39FE001E;
        const UInt32 PR_INTERNET_MESSAGE_ID = 0x1035001E;


        [DllImport("MAPI32.DLL", EntryPoint = "HrGetOneProp@12", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern void HrGetOneProp(IntPtr pmp, UInt32 ulPropTag, out IntPtr ppProp);

        [DllImportAttribute("MAPI32.DLL", EntryPoint = "HrSetOneProp@8", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern void HrSetOneProp(IntPtr pmp, IntPtr pprop);

        /// <summary>
        /// Frees memory MAPI allocated, such as HrGetOneProp, GetIDsFromNames and GetProps results;
        /// memory from Marshal's HGlobal calls goes through FreeHGlobal instead.
        /// </summary>
        [DllImport("MAPI32.DLL", EntryPoint = "MAPIFreeBuffer@4", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern void MAPIFreeBuffer(IntPtr lpBuffer);

        [DllImport("MAPI32.DLL", EntryPoint = "MAPIInitialize", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern int MAPIInitialize(IntPtr lpMapiInit);

        [DllImport("MAPI32.DLL", EntryPoint = "MAPIUninitialize", CharSet = CharSet.Ansi, SetLastError = true)]
        static extern void MAPIUninitialize();



        /// <summary>
        /// Indexed directly by error code, 0 through 26, in GetLastError; an entry's position is
        /// its code.
        /// </summary>
        private readonly string[] MAPIerrors = {
				"OK",
				"User abort",
				"General MAPI failure",
				"MAPI login failure",
				"Disk full",
				"Insufficient memory",
				"Access denied",
				"-unknown-",
				"Too many sessions",
				"Too many files were specified",
				"Too many recipients were specified",
				"A specified attachment was not found",
				"Attachment open failure",
				"Attachment write failure",
				"Unknown recipient",
				"Bad recipient type",
				"No messages",
				"Invalid message",
				"Text too large",
				"Invalid session",
				"Type not supported",
				"A recipient was specified ambiguously",
				"Message in use",
				"Network failure",
				"Invalid edit fields",
				"Invalid recipients",
				"Not supported"};



        /// <summary>
        /// Property-set GUID that SetHeader and GetHeader both place in MAPINAMEID; the same header
        /// name under the same set resolves to the same property.
        /// </summary>
        private string magicGUID = "{00020386-0000-0000-C000-000000000046}";

        /// <summary>
        /// Any HRESULT from MAPIInitialize is ignored; only an exception, such as the DLL failing
        /// to load, is logged. Pairs with MAPIUninitialize in the finalizer, one call per instance.
        /// </summary>
        public Mapi32Ex()
        {
            try
            {
                MAPIInitialize(IntPtr.Zero);
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }

        ~Mapi32Ex()
        {
            try
            {
                MAPIUninitialize();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty string for a null object, a failed QueryInterface, a missing property
        /// or any exception.
        /// </summary>
        public string GetSMTPAddress(object oMAPIObject)
        {
            string resString = String.Empty;
            if (oMAPIObject == null)
                return resString;
            IntPtr ptr = IntPtr.Zero;
            IntPtr pUnkn = IntPtr.Zero;
            IntPtr IMessage = IntPtr.Zero;
            try
            {
                // GetIUnknownForObject and QueryInterface each add a COM reference, released in
                // the finally; the early return below still passes through it.
                pUnkn = Marshal.GetIUnknownForObject(oMAPIObject);
                Guid iid = new Guid(IID_IMAPIProp);
                int iRet = Marshal.QueryInterface(pUnkn, ref iid, out IMessage);
                if (iRet != S_OK)
                    return resString;
                HrGetOneProp(IMessage, PR_SMTP_ADDRESS, out ptr);
                if (ptr == IntPtr.Zero)
                {
                    int lastError = 0;
                    lastError = Marshal.GetLastWin32Error();
                }
                else
                {
                    // The SPropValue's Value field holds the address of the ANSI string, which is
                    // copied into a managed string before MAPIFreeBuffer releases the block.
                    resString = Marshal.PtrToStringAnsi(new IntPtr((((SPropValue)Marshal.PtrToStructure(ptr, typeof(SPropValue))).Value)));
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    MAPIFreeBuffer(ptr);
                if (IMessage != IntPtr.Zero)
                    Marshal.Release(IMessage);
                if (pUnkn != IntPtr.Zero)
                    Marshal.Release(pUnkn);
            }

            return resString;
        }

        /// <summary>
        /// Same flow as GetSMTPAddress with PR_INTERNET_MESSAGE_ID; a missing property leaves the
        /// empty result.
        /// </summary>
        public string GetMessageID(object oMAPIObject)
        {
            string resString = String.Empty;
            if (oMAPIObject == null)
                return resString;
            IntPtr ptr = IntPtr.Zero;
            IntPtr pUnkn = IntPtr.Zero;
            IntPtr IMessage = IntPtr.Zero;
            try
            {
                pUnkn = Marshal.GetIUnknownForObject(oMAPIObject);
                Guid iid = new Guid(IID_IMAPIProp);
                int iRet = Marshal.QueryInterface(pUnkn, ref iid, out IMessage);
                if (iRet != S_OK)
                    return resString;
                HrGetOneProp(IMessage, PR_INTERNET_MESSAGE_ID, out ptr);
                if (ptr != IntPtr.Zero)
                {
                    resString = Marshal.PtrToStringAnsi(new IntPtr((((SPropValue)Marshal.PtrToStructure(ptr, typeof(SPropValue))).Value)));
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    MAPIFreeBuffer(ptr);
                if (IMessage != IntPtr.Zero)
                    Marshal.Release(IMessage);
                if (pUnkn != IntPtr.Zero)
                    Marshal.Release(pUnkn);
            }
            return resString;
        }

        /// <summary>
        /// Does nothing unless itemObj is a COM object whose cast to IMAPIProp succeeds. Resolves
        /// headerName in the magicGUID set with create flag 2, so the named property is created if
        /// absent, then writes value as an ANSI string and commits with SaveChanges.
        /// </summary>
        public void SetHeader(object itemObj, string headerName, string value)
        {
            IMAPIProp itemMAPI = null;
            itemMAPI = itemObj as IMAPIProp;
            if (itemMAPI != null)
            {
                IntPtr pguid = IntPtr.Zero;
                IntPtr pwstrPropName = IntPtr.Zero;
                IntPtr propIDs = IntPtr.Zero;
                IntPtr valptr = IntPtr.Zero;
                IntPtr results = IntPtr.Zero;
                IntPtr pValPtr = IntPtr.Zero;
                IntPtr nameid = IntPtr.Zero;
                SPropValue propValue = new SPropValue();
                MAPINAMEID mapinameid = new MAPINAMEID();
                try
                {
                    Guid propSet = new Guid(magicGUID);

                    // MAPINAMEID, its GUID and the Unicode name all live in HGlobal memory, since
                    // GetIDsFromNames takes raw pointers to them.
                    nameid = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MAPINAMEID)));
                    pguid = Marshal.AllocHGlobal(Marshal.SizeOf<Guid>(propSet));
                    Marshal.StructureToPtr<Guid>(propSet, pguid, false);
                    mapinameid.lpguid = pguid;
                    mapinameid.ulKind = MNID_STRING;
                    pwstrPropName = Marshal.StringToHGlobalUni(headerName);
                    mapinameid.lpwstrName = pwstrPropName;
                    Marshal.StructureToPtr<MAPINAMEID>(mapinameid, nameid, false);
                    // Passing nameid by ref hands MAPI the address of a one-element array of
                    // MAPINAMEID pointers.
                    if (itemMAPI.GetIDsFromNames(1, ref nameid, 2, out propIDs) == S_OK) // MAPI_CREATE
                    {
                        // The result is an SPropTagArray, a 4-byte count followed by the tags, so
                        // the single tag is read at offset 4.
                        var resCount = Marshal.ReadInt32(propIDs);
                        if (resCount == 1)
                        {
                            UInt32 propID = (UInt32)Marshal.ReadInt32(new IntPtr(propIDs.ToInt32() + 4));
                            // Keeps the property ID and forces the type to PT_STRING8: a returned
                            // tag 0x80230000 becomes 0x8023001E.
                            propID = (propID & 0xFFFF0000) | PT_STRING8; 
                            pValPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SPropValue)));
                            propValue.ulPropTag = propID;
                            propValue.dwAlignPad = 0;
                            valptr = Marshal.StringToHGlobalAnsi(value);
                            propValue.Value = (UInt32)valptr.ToInt64();
                            Marshal.StructureToPtr<SPropValue>(propValue, pValPtr, false);
                            // SetProps stages the value and SaveChanges commits it; if SetProps
                            // fails, nothing is saved.
                            if (itemMAPI.SetProps(1, pValPtr, out results) == S_OK)
                                if (itemMAPI.SaveChanges(KEEP_OPEN_READWRITE) == S_OK)
                                {
                                }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Util.LogException(exc);
                }
                finally
                {
                    if (valptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(valptr);
                    if (pValPtr != IntPtr.Zero)
                        Marshal.DestroyStructure(pValPtr, typeof(SPropValue));
                    // propIDs came from MAPI, so it goes back through MAPIFreeBuffer, while the
                    // strings from StringToHGlobal calls use FreeHGlobal.
                    if (propIDs != IntPtr.Zero)
                        MAPIFreeBuffer(propIDs);
                    if (pguid != IntPtr.Zero)
                        Marshal.DestroyStructure(pguid, typeof(Guid));
                    if (pwstrPropName != IntPtr.Zero)
                        Marshal.FreeHGlobal(pwstrPropName);
                    if (nameid != IntPtr.Zero)
                        Marshal.DestroyStructure(nameid, typeof(MAPINAMEID));
                }
            }
        }

        /// <summary>
        /// Resolves headerName exactly as SetHeader does, flag 2 included, so reading a header that
        /// was never set still creates its name mapping. Returns an empty string when the cast, the
        /// lookup or GetProps fails, when the property reports PT_ERROR, or on an exception.
        /// </summary>
        public string GetHeader(object itemObj, string headerName)
        {
            IMAPIProp itemMAPI = null;
            string val = String.Empty;
            itemMAPI = itemObj as IMAPIProp;
            if (itemMAPI != null)
            {
                IntPtr pguid = IntPtr.Zero;
                IntPtr pwstrPropName = IntPtr.Zero;
                IntPtr propIDs = IntPtr.Zero;
                IntPtr valptr = IntPtr.Zero;
                IntPtr results = IntPtr.Zero;
                IntPtr pValPtr = IntPtr.Zero;
                IntPtr nameid = IntPtr.Zero;
                IntPtr valPtr = IntPtr.Zero;
                MAPINAMEID mapinameid = new MAPINAMEID();                
                try
                {
                    Guid propSet = new Guid(magicGUID);
                    nameid = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MAPINAMEID)));
                    pguid = Marshal.AllocHGlobal(Marshal.SizeOf<Guid>(propSet));
                    Marshal.StructureToPtr<Guid>(propSet, pguid, false);
                    mapinameid.lpguid = pguid;
                    mapinameid.ulKind = MNID_STRING;
                    pwstrPropName = Marshal.StringToHGlobalUni(headerName);
                    mapinameid.lpwstrName = pwstrPropName;
                    Marshal.StructureToPtr<MAPINAMEID>(mapinameid, nameid, false);
                    if (itemMAPI.GetIDsFromNames(1, ref nameid, 2, out propIDs) == S_OK) // MAPI_CREATE
                    {
                        var resCount = Marshal.ReadInt32(propIDs);
                        if (resCount == 1)
                        {
                            var valCount = 0U;
                            // The tag array from GetIDsFromNames is passed straight in as the list
                            // of properties to read; MAPI_UNICODE asks for string values in
                            // Unicode form.
                            if (itemMAPI.GetProps(propIDs, MAPI_UNICODE, out valCount, out valPtr) == S_OK)
                            {
                                if (valCount == 1)
                                {
                                    // The low 16 bits of the first SPropValue's tag give its type;
                                    // PT_ERROR (10) means MAPI returned an error in place of a
                                    // value, and val stays empty.
                                    var propTypeTag = (uint)(Marshal.ReadInt32(valPtr) & (int)0xFFFF);
                                    uint check = PT_ERROR;
                                    if (propTypeTag == check)
                                    {
                                    }
                                    else
                                    {
                                        // The string pointer sits at offset 8, after ulPropTag and
                                        // dwAlignPad, matching the SPropValue layout.
                                        var retVal = Marshal.ReadInt32(new IntPtr(valPtr.ToInt32() + 8));
                                        val = Marshal.PtrToStringAuto(new IntPtr(retVal));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Util.LogException(exc);
                }
                finally
                {
                    // valPtr is the property array MAPI allocated in GetProps, so it is freed with
                    // MAPIFreeBuffer.
                    if (valPtr != IntPtr.Zero)
                        MAPIFreeBuffer(valPtr);
                    if (valptr != IntPtr.Zero)
                        Marshal.FreeHGlobal(valptr);
                    if (pValPtr != IntPtr.Zero)
                        Marshal.DestroyStructure(pValPtr, typeof(SPropValue));
                    if (propIDs != IntPtr.Zero)
                        MAPIFreeBuffer(propIDs);
                    if (pguid != IntPtr.Zero)
                        Marshal.DestroyStructure(pguid, typeof(Guid));
                    if (pwstrPropName != IntPtr.Zero)
                        Marshal.FreeHGlobal(pwstrPropName);
                    if (nameid != IntPtr.Zero)
                        Marshal.DestroyStructure(nameid, typeof(MAPINAMEID));
                }
            }
            return val;
        }

        /// <summary>
        /// Maps 0 to 26 to the text in MAPIerrors. Larger codes fail the check, and negative ones
        /// throw IndexOutOfRangeException, which is caught. Both then get "MAPI error [code]", e.g.
        /// "MAPI error [27]".
        /// </summary>
        public string GetLastError(int errorCode)
        {
            try
            {
                if (errorCode <= 26)
                    return MAPIerrors[errorCode];
            }
            catch (Exception)
            {
            }
            return "MAPI error [" + errorCode + "]";
        }

    }
}
