/*
 * Imports the standard COM IObjectSafety interface by its fixed IID, so an object can report or
 * accept the scripting and initialization safety options a host queries.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    [ComImportAttribute]
    [GuidAttribute("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IObjectSafety
    {
        /// <summary>
        /// PreserveSig hands back the raw HRESULT as the int and doesn't turn failure codes into
        /// exceptions.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions(
            ref Guid riid,
            [Out] out int pdwSupportedOptions,
            [Out] out int pdwEnabledOptions);

        [PreserveSig]
        int SetInterfaceSafetyOptions(
            ref Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions);
    }
}
