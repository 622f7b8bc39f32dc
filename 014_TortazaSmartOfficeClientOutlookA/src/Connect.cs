using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// COM registration entry point of the plugin.
    /// </summary>
    [GuidAttribute("A2482B2D-D455-44DC-90A2-CFC58DFA45FB"), ProgId("SmartOffice.SmartClientOLPlugin.Connect")]
    public class Connect
    {
        public Connect()
        {
        }      
        /// <summary>
        /// To Add the Register the Plugin.
        /// </summary>
        /// <param name="t">Type.</param> 
        [ComRegisterFunction]
        public static void CustomRegister(Type t)
        {
            // Called by regasm when the assembly is registered for COM; the actual registry work
            // is done by Util.
            Util.CustomRegister(t);            
        }


        /// <summary>
        /// To unregister the Plugin.
        /// </summary>
        /// <param name="t">Type.</param> 
        [ComUnregisterFunction]
        public static void CustomUnregister(Type t)
        {
            // The registry is cleaned before the COM entries are removed.
            Util.CleanRegistry(t);           
            Util.CustomUnregister(t);
        }        
    }
}
