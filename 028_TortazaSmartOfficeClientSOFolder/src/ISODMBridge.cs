/*
 * Declares a COM interface, bound by its GUID, whose five dispatch-numbered methods launch SODM,
 * report whether it is present, invoke its tray, check whether an application id has the latest
 * version, and download an application.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{

    /// <summary>
    /// udi of ISODMBridge
    /// </summary>
    [ComImport]
    [Guid("32AE3680-B1E0-43C9-BD11-E97ADE824E14")]
    internal interface ISODMBridge
    {
        [DispId(1)]
        void LaunchSODM();
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool HasSODM();
        [DispId(3)]
        void InvokeSODMTray();
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        Boolean HasLatestVersion([In] [MarshalAs(UnmanagedType.BStr)] String AppId);
        [DispId(5)]
        void DownloadApplication([In] [MarshalAs(UnmanagedType.BStr)] String AppId);
    }
}
