// Example runner of an installer custom action: does the setup program's part for the suite's
// installer classes (003 SODILibInstaller) and no more. Mono's installutil finds no installers and
// passes no /name=value parameters, so this creates each [RunInstaller(true)] class of the assembly,
// gives it the context parameters named on the command line, runs Install then Commit and keeps the
// state dictionary in <assembly>.InstallState (beside the assembly, or in InstallStateDir=<folder>);
// Uninstall and Rollback run with that saved state.
//   mono out/InstallerHost.exe <assembly> <install|uninstall|rollback> [/name=value ...]
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Examples.InstallerHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: InstallerHost <assembly> <install|uninstall|rollback> [/name=value ...]");
                return 2;
            }
            var context = new InstallContext(null, new string[0]);
            foreach (string arg in args.Skip(2).Where(a => a.IndexOf('=') > 0))
                context.Parameters[arg.Substring(0, arg.IndexOf('=')).TrimStart('/', '-')] = arg.Substring(arg.IndexOf('=') + 1);
            string assembly = Path.GetFullPath(args[0]);
            string stateFile = Path.Combine(context.Parameters["InstallStateDir"] ?? Path.GetDirectoryName(assembly), Path.GetFileNameWithoutExtension(assembly) + ".InstallState");
            // One state dictionary per installer class, by its name.
            var states = File.Exists(stateFile) ? (Hashtable)Load(stateFile) : new Hashtable();
            try
            {
                foreach (Type type in Assembly.LoadFrom(assembly).GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t) && t.GetCustomAttributes<RunInstallerAttribute>().Any(a => a.RunInstaller)))
                {
                    var installer = (Installer)Activator.CreateInstance(type);
                    installer.Context = context;
                    Console.WriteLine("== " + args[1] + " " + type.FullName);
                    switch (args[1].ToLowerInvariant())
                    {
                        case "install":
                            var state = new Hashtable();
                            states[type.FullName] = state;
                            installer.Install(state);
                            installer.Commit(state);
                            break;
                        case "uninstall": installer.Uninstall((IDictionary)states[type.FullName]); break;
                        case "rollback": installer.Rollback((IDictionary)states[type.FullName]); break;
                        default: Console.Error.WriteLine("unknown action " + args[1]); return 2;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
            finally
            {
                using (var file = File.Create(stateFile)) new BinaryFormatter().Serialize(file, states);
                Console.WriteLine("state: " + stateFile);
            }
        }

        static object Load(string file)
        {
            using (var stream = File.OpenRead(file)) return new BinaryFormatter().Deserialize(stream);
        }
    }
}
