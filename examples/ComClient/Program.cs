// Example client of the suite's COM-visible classes: finds a ProgId in the registry that the
// regasm stand-in (stubs/com/RegAsm) wrote, creates the class and calls one of its members, as a
// web page's script, an installer or another program does on Windows.
//   mono out/ComClient.exe <ProgId> <method or property> [args...] [-- <method or property> [args...]]...
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Examples.ComClient
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ComClient <ProgId> <method or property> [args...]");
                return 2;
            }
            try
            {
                object instance = Create(args[0]);
                // Several calls on the one object, separated by "--", as a script or agent keeps its object:
                //   ComClient <ProgId> AddMail -- Subject "Hello" -- AutoPostToECP
                var call = new System.Collections.Generic.List<string>();
                foreach (string arg in args.Skip(1).Concat(new[] { "--" }))
                {
                    if (arg != "--") { call.Add(arg); continue; }
                    Console.WriteLine(Show(Call(instance, call[0], call.Skip(1).ToArray())));
                    call.Clear();
                }
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return 1;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>ProgId -> CLSID -> InprocServer32 (Class, Assembly, CodeBase) or LocalServer32, as COM does.</summary>
        internal static object Create(string progId)
        {
            string clsid;
            using (var key = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID"))
                clsid = key?.GetValue("") as string ?? throw new ArgumentException("ProgId not registered: " + progId);
            using (var server = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\InprocServer32") ?? Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\LocalServer32"))
            {
                if (server == null) throw new ArgumentException("Class not registered: " + clsid);
                string className = server.GetValue("Class") as string;
                string codeBase = server.GetValue("CodeBase") as string;
                string assemblyName = server.GetValue("Assembly") as string;
                Assembly asm;
                if (codeBase != null) asm = Assembly.LoadFrom(new Uri(codeBase).LocalPath);
                else if (className == null) asm = Assembly.LoadFrom((string)server.GetValue(""));
                else asm = Assembly.Load(assemblyName);
                var guid = new Guid(clsid);
                Type type = className != null ? asm.GetType(className, true) : asm.GetTypes().First(t => t.GUID == guid);
                return Activator.CreateInstance(type);
            }
        }

        /// <summary>Calls the public method with that name and number of arguments, or reads/sets the property.</summary>
        internal static object Call(object instance, string member, string[] args)
        {
            Type type = instance.GetType();
            MethodInfo method = type.GetMethods().FirstOrDefault(m => string.Equals(m.Name, member, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                var ps = method.GetParameters();
                return method.Invoke(instance, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray());
            }
            PropertyInfo prop = type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                ?? throw new MissingMemberException(type.FullName, member);
            if (args.Length == 1) { prop.SetValue(instance, Convert(args[0], prop.PropertyType)); return null; }
            return prop.GetValue(instance);
        }

        static object Convert(string s, Type t)
        {
            if (t.IsByRef) t = t.GetElementType();
            if (t == typeof(string) || t == typeof(object)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        static string Show(object o) => o == null ? "(nothing)" : o is Array a ? string.Join(", ", a.Cast<object>().Select(Show)) : System.Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
    }
}
