/*
 * Managed declaration of the COM IObjectSafety interface, bound to its fixed IID, through which a
 * host asks a component which safety options it supports and asks it to enable them; Instance
 * implements it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartDocumentBridge
{
    [ComImport(), Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig makes the HRESULT come back as the int result rather than being turned into
        /// an exception.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int GetInterfaceSafetyOptions(
                        ref Guid riid,
                        [MarshalAs(UnmanagedType.U4)] out int pdwSupportedOptions,
                        [MarshalAs(UnmanagedType.U4)] out int pdwEnabledOptions);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int SetInterfaceSafetyOptions(
                        ref Guid riid,
                        [MarshalAs(UnmanagedType.U4)] int dwOptionSetMask,
                        [MarshalAs(UnmanagedType.U4)] int dwEnabledOptions);
    }
}
