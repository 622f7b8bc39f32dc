/*
 * Declares the COM IObjectSafety interface and an implementation that reports both
 * untrusted-caller and untrusted-data options as supported and enabled. PreserveSig makes each
 * method return its HRESULT as an int instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SBDXOLink
{
    [ComImport]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        [PreserveSig]
        int GetInterfaceSafetyOptions(ref Guid riid,
            out int pdwSupportedOptions,
            out int pdwEnabledOptions);

        [PreserveSig]
        int SetInterfaceSafetyOptions(ref Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions);
    }

    public class ObjectSafetyImpl : IObjectSafety
    {
        public int GetInterfaceSafetyOptions(ref System.Guid riid,
         out int pdwSupportedOptions,
         out int pdwEnabledOptions)
        {
            const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
            const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;

            // The riid argument is never read, so every interface gets the same answer: 0x1 | 0x2
            // = 0x3 in both outputs.
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
              INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER |
              INTERFACESAFE_FOR_UNTRUSTED_DATA;

            return 0;
        }


        public int SetInterfaceSafetyOptions(ref System.Guid riid,
            int dwOptionSetMask,
            int dwEnabledOptions)
        {
            // The mask is not stored, so later Get calls still return the fixed 0x3 options.
            return 0;
        }

    }


}
