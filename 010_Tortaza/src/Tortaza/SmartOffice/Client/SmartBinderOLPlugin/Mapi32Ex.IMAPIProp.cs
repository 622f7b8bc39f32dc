/*
 * Mirrors MAPI's native structures and the IMAPIProp COM interface so Mapi32Ex can marshal
 * named-property lookups and property reads and writes by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
    struct ADRENTRY
    {
        public uint ulReserved1;
        public uint cValues;
        public IntPtr rgPropVals;
    }

    struct ADRLIST
    {
        public uint cEntries;
        public ADRENTRY aEntries;
    }

    /// <summary>
    /// Value starts at offset 8, after ulPropTag and dwAlignPad; Mapi32Ex reads that slot as the
    /// address of the string data.
    /// </summary>
    struct SPropValue
    {
        public uint ulPropTag;
        public uint dwAlignPad;
        public uint Value;
    }

    /// <summary>
    /// Built in unmanaged memory by SetHeader and GetHeader: lpguid points at the property-set
    /// GUID, ulKind is MNID_STRING and lpwstrName points at a Unicode name.
    /// </summary>
    struct MAPINAMEID
    {
        public IntPtr lpguid;
        public uint ulKind;
        public IntPtr lpwstrName;
    }

    /// <summary>
    /// As an IUnknown-based interface its methods map to vtable slots in declaration order, so
    /// members must not be reordered; PreserveSig hands back each HRESULT as Int32 instead of
    /// throwing.
    /// </summary>
    [ComImport, Guid("00020303-0000-0000-C000-000000000046"), ComVisible(false), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IMAPIProp
    {
        [PreserveSig()]
        Int32 GetLastError(Int32 hResult, UInt32 ulFlags, out IntPtr lppMAPIError);
        [PreserveSig()]
        Int32 SaveChanges(UInt32 ulFlags);
        [PreserveSig()]
        Int32 GetProps(IntPtr lpPropTagArray, UInt32 ulFlags, out UInt32 lpcValues, out IntPtr lppPropArray);
        [PreserveSig()]
        Int32 GetPropList(UInt32 ulFlags, out IntPtr lppPropTagArray);
        [PreserveSig()]
        Int32 OpenProperty(UInt32 ulPropTag, ref Guid lpiid, UInt32 ulInterfaceOptions, UInt32 ulFlags, out IntPtr lppUnk);
        [PreserveSig()]
        Int32 SetProps(UInt32 cValues, IntPtr lpPropArray, out IntPtr lppProblems);
        [PreserveSig()]
        Int32 DeleteProps(IntPtr lpPropTagArray, out IntPtr lppProblems);
        [PreserveSig()]
        Int32 CopyTo(UInt32 ciidExclude, ref Guid rgiidExclude, IntPtr lpExcludeProps, UInt32 ulUIParam, IntPtr lpProgress, ref Guid lpInterface, IntPtr lpDestObj, UInt32 ulFlags, out IntPtr lppProblems);
        [PreserveSig()]
        Int32 CopyProps(IntPtr lpIncludeProps, UInt32 ulUIParam, IntPtr lpProgress, ref Guid lpInterface, IntPtr lpDestObj, UInt32 ulFlags, out IntPtr lppProblems);
        [PreserveSig()]
        Int32 GetNamesFromIDs(out IntPtr lppPropTags, ref Guid lpPropSetGuid, UInt32 ulFlags, out UInt32 lpcPropNames, out IntPtr lpppPropNames);
        [PreserveSig()]
        Int32 GetIDsFromNames(UInt32 cPropNames, ref IntPtr lppPropNames, UInt32 ulFlags, out IntPtr lppPropTags);
    }
}
