// Stand-in for the .NET Framework's regasm.exe (Windows COM registration of assemblies).
// Usage: mono RegAsm.exe [/u] [/codebase] assembly...
// For each public COM-visible class with [ProgId] or [Guid] it writes the keys regasm writes,
// HKCR\<ProgID>\CLSID and HKCR\CLSID\{guid}\InprocServer32 (LocalServer32 for an .exe) with the
// path, into Mono's registry (both under HKCR and HKLM\SOFTWARE\Classes, the view HKCR merges
// on Windows), then calls the class's [ComRegisterFunction]; /u calls [ComUnregisterFunction]
// and removes the keys.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ComStandIn
{
    static class RegAsm
    {
        static int Main(string[] args)
        {
            bool unregister = args.Contains("/u", StringComparer.OrdinalIgnoreCase);
            bool codebase = args.Contains("/codebase", StringComparer.OrdinalIgnoreCase);
            int failures = 0;
            // Only /u and /codebase are understood; other switches such as /tlb or /regfile are
            // skipped without effect in this stub, where regasm acts on them. An argument starting
            // with / is taken as a file when such a file exists, so absolute Unix paths pass.
            foreach (string file in args.Where(a => !a.StartsWith("/") || File.Exists(a)))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(file));
                    foreach (Type type in ComClasses(assembly))
                    {
                        if (unregister)
                        {
                            CallFunction(type, typeof(ComUnregisterFunctionAttribute));
                            Unregister(type);
                        }
                        else
                        {
                            Register(type, codebase);
                            CallFunction(type, typeof(ComRegisterFunctionAttribute));
                        }
                        Console.WriteLine("{0} {1} {2}", unregister ? "Unregistered" : "Registered", ProgId(type), Clsid(type));
                    }
                }
                catch (Exception ex)
                {
                    failures++;
                    Console.Error.WriteLine("RegAsm : error : {0}: {1}", file, ex.Message);
                }
            }
            return failures == 0 ? 0 : 100;
        }

        static Type[] ComClasses(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetExportedTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null && t.IsPublic).ToArray(); }
            catch (Exception) { return new Type[0]; }
            var assemblyVisible = assembly.GetCustomAttribute<ComVisibleAttribute>();
            return types.Where(t =>
            {
                try
                {
                    var visible = t.GetCustomAttribute<ComVisibleAttribute>();
                    // A COM-visible class needs [ProgId] or [Guid] to be registered here, whereas
                    // regasm also registers COM-visible public classes that have neither.
                    return t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                        && (visible ?? assemblyVisible)?.Value != false
                        && (t.IsDefined(typeof(ProgIdAttribute), false) || t.IsDefined(typeof(GuidAttribute), false));
                }
                catch (Exception) { return false; }
            }).ToArray();
        }

        static string ProgId(Type type)
        {
            var attribute = type.GetCustomAttribute<ProgIdAttribute>();
            return attribute != null ? attribute.Value : type.FullName;
        }

        /// <summary>[Guid], else one made from the names (Mono's Type.GUID is empty without it).</summary>
        static string Clsid(Type type)
        {
            Guid guid = type.GUID;
            if (guid == Guid.Empty)
            {
                guid = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(type.Assembly.GetName().Name + "," + type.FullName)));
            }
            return guid.ToString("B").ToUpperInvariant();
        }

        static void Register(Type type, bool codebase)
        {
            string clsid = Clsid(type), progId = ProgId(type);
            string path = type.Assembly.Location;
            foreach (RegistryKey root in Roots())
            {
                using (RegistryKey key = root.CreateSubKey(progId))
                {
                    key.SetValue("", type.FullName);
                    using (RegistryKey sub = key.CreateSubKey("CLSID")) sub.SetValue("", clsid);
                }
                using (RegistryKey key = root.CreateSubKey(@"CLSID\" + clsid))
                {
                    key.SetValue("", type.FullName);
                    using (RegistryKey sub = key.CreateSubKey("ProgId")) sub.SetValue("", progId);
                    if (path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    {
                        using (RegistryKey sub = key.CreateSubKey("LocalServer32")) sub.SetValue("", path);
                        continue;
                    }
                    using (RegistryKey sub = key.CreateSubKey("InprocServer32"))
                    {
                        // Windows names mscoree.dll here, which hosts the class; Mono has none, so the
                        // value names the assembly itself, as for a native in-process server.
                        sub.SetValue("", path);
                        sub.SetValue("ThreadingModel", "Both");
                        sub.SetValue("Class", type.FullName);
                        sub.SetValue("Assembly", type.Assembly.FullName);
                        sub.SetValue("RuntimeVersion", type.Assembly.ImageRuntimeVersion);
                        if (codebase) sub.SetValue("CodeBase", new Uri(path).AbsoluteUri);
                    }
                }
            }
        }

        static void Unregister(Type type)
        {
            foreach (RegistryKey root in Roots())
            {
                root.DeleteSubKeyTree(ProgId(type), false);
                root.DeleteSubKeyTree(@"CLSID\" + Clsid(type), false);
            }
        }

        static RegistryKey[] Roots()
        {
            return new[] { Registry.ClassesRoot, Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes") };
        }

        /// <summary>Calls the class's static [ComRegisterFunction] / [ComUnregisterFunction] method.</summary>
        static void CallFunction(Type type, Type attribute)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.IsDefined(attribute, false))
                {
                    // The Type is always passed, so a register function taking a string, which
                    // regasm also allows, fails here.
                    method.Invoke(null, new object[] { type });
                }
            }
        }
    }
}
