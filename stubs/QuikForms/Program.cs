// Stand-in for the Quik! Forms program, a host program that cannot be had here.
// mono Quik.exe /install   does its installer's part: HKLM\SOFTWARE\QuikForms InstallPath = its folder
//                          (with backslashes and a trailing one, as on Windows).
// mono Quik.exe <data file> records the data file it was started with: one line
//                          "<data file>\t<number of bytes read from it, -1 if none>" is appended to
//                          Quik.log in the install folder.
using System;
using System.IO;
using Microsoft.Win32;

namespace QuikForms
{
    static class Program
    {
        const string InstallKey = @"SOFTWARE\QuikForms";

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/install")
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory.Replace('/', '\\').TrimEnd('\\') + "\\";
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallKey))
                {
                    key.SetValue("InstallPath", folder);
                }
                return 0;
            }
            string installPath = AppDomain.CurrentDomain.BaseDirectory;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallKey))
            {
                if (key != null && key.GetValue("InstallPath") is string value)
                {
                    installPath = value;
                }
            }
            string data = args.Length > 0 ? args[0] : string.Empty;
            if (!File.Exists(data))
            {
                // Mono splits a started program's command line with shell rules, which drop a lone
                // backslash: "<folder>\<file>" arrives as "<folder><file>". The folder is the data
                // folder (LocalDBPath) of System\Quik.ini, so the separator is put back after it.
                string folder = DataFolder(installPath + @"System\Quik.ini").TrimEnd('\\', '/');
                if (folder.Length > 0 && data.Length > folder.Length && data.StartsWith(folder, StringComparison.Ordinal))
                {
                    data = folder + @"\" + data.Substring(folder.Length);
                }
            }
            long size = File.Exists(data) ? File.ReadAllBytes(data).Length : -1;
            File.AppendAllText(installPath + "Quik.log", data + "\t" + size + Environment.NewLine);
            return size >= 0 ? 0 : 1;
        }

        static string DataFolder(string iniPath)
        {
            if (File.Exists(iniPath))
            {
                foreach (string line in File.ReadAllLines(iniPath))
                {
                    if (line.StartsWith("LocalDBPath=", StringComparison.Ordinal))
                    {
                        return line.Substring("LocalDBPath=".Length);
                    }
                }
            }
            return string.Empty;
        }
    }
}
