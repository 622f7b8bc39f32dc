/*
 * Declares the COM-visible SmartExportPro class under a fixed GUID and ProgId, with empty COM
 * register and unregister hooks.
 */
using System;
using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    [Guid("BCD88E59-857C-45EB-9DF3-448CBB9A0ECB")]
    [ProgId("SmartOffice.SmartExportPro")]
    public class SmartExportPro
    {

        #region COM registration methods
        [ComRegisterFunction()]
        public static void CustomRegister(Type t)
        {
        }

        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {

        }
        #endregion
    }
}
