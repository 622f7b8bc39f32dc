using System;

namespace Tortaza.SmartOffice.Client.SOUpdater
{
    /// <summary>
    /// SOUpdater.exe: started with -rc (refresh cache) by the Outlook and Word add-ins.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0].Equals("-rc", StringComparison.OrdinalIgnoreCase))
                SIHelper.Instance.UpdateLocalCache();
        }
    }
}
