/*
 * COM interop definitions of the Office ribbon callback interfaces. The host calls GetCustomUI to
 * fetch ribbon XML for a ribbon id, passes an IRibbonControl whose Id names the clicked control,
 * and hands over an IRibbonUI whose Invalidate makes it query the callbacks again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZENRELIX.SmartOffice.Interop.EZRibbon
{
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface IRibbonControl
    {
        [DispId(1)]
        string Id
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    [TypeIdentifier]
    [Guid("000C0396-0000-0000-C000-000000000046")]
    [ComImport]
    public interface IRibbonExtensibility
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([In][MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface IRibbonUI
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Invalidate();
    }
}
