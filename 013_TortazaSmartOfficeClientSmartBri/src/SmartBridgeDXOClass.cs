using System.Runtime.InteropServices;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// Registered class of this program: the installer registers SmartBridgeDXO.exe, and the other
    /// programs find the exe through this ProgId (Registry.GetPathFromProgid) to start it.
    /// </summary>
    [ComVisible(true)]
    [Guid("3277676C-C3C0-41B6-AA8D-A301B4EE37DF")]
    [ProgId("SmartOffice.SmartBridgeDXO")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SmartBridgeDXOClass
    {
    }
}
