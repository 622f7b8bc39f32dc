/*
 * COM-visible entry object: a host creates it by ProgId and calls Open with an XML string, which
 * is written to a fixed param.xml in the temp folder and passed by path to SmartDocumentViewer.exe
 * beside this assembly. OpenSIClientAdapter instead quotes a caller-supplied argument and starts
 * SIClientAdapter.exe from a Common Files folder one level above the assembly's folder. The
 * registration hooks tie the sodoc extension to this assembly and remove its COM keys on
 * unregistration. Failures are swallowed or only logged, so callers get no error back.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartDocumentBridge
{
    [Guid("758FECB1-FADA-4d04-A189-959C450D4937")]
    [ProgId("SmartOffice.SmartDocumentBridge.Instance")]
    public class Instance : IObjectSafety
    {
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002;
        private const int S_OK = 0;

        /// <summary>
        /// Ignores riid and reports both option bits as supported and enabled, returning S_OK.
        /// </summary>
        int IObjectSafety.GetInterfaceSafetyOptions
               (ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return S_OK;
        }

        /// <summary>
        /// Accepts any mask without storing it, so later Get calls answer the same way.
        /// </summary>
        int IObjectSafety.SetInterfaceSafetyOptions
              (ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return S_OK;
        }

        /// <summary>
        /// SetCompatibleTextRenderingDefault throws once a window already exists in the process,
        /// and the empty catch absorbs that.
        /// </summary>
        public Instance()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (Exception /*error*/)
            {
            }
        }

        /// <summary>
        /// Runs during COM registration and associates the sodoc extension with this assembly's
        /// file location.
        /// </summary>
        [ComRegisterFunction()]
        public static void CustomRegister(Type t)
        {
            Registry.RegisterExtn(Constants.APP_EXTN, 
                $"SmartDocumentBridge input file", 
                Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Removes the extension association first, then the CLSID and ProgId keys for the
        /// registered type.
        /// </summary>
        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {
            Registry.UnRegisterExtn(Constants.APP_EXTN);
            Util.CleanRegistry(t);
        }

        /// <summary>
        /// CreateParamFile returns the path even if writing failed, and OpenSmartDocViewer checks
        /// only for an empty string, not whether the file exists.
        /// </summary>
        public void Open(string inputxml)
        {
            try
            {
                string param = CreateParamFile(inputxml);
                OpenSmartDocViewer(param);
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
        }

        public void OpenSIClientAdapter(string param)
        {
            try
            {
                if (string.IsNullOrEmpty(param))
                    return;
                // Takes the assembly's folder and then its parent, so an assembly in X\Bridge
                // gives X\Common Files\SIClientAdapter.exe; a missing file starts nothing and logs
                // nothing.
                string fullname = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                string filepath = Path.Combine(Directory.GetParent(fullname).FullName, "Common Files\\SIClientAdapter.exe");
                if (File.Exists(filepath))
                {
                    // The whole param goes to the adapter as one argument quoted by QuoteArgument.
                    Process process = new Process()
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = filepath,
                            Arguments = QuoteArgument(param),
                            WindowStyle = ProcessWindowStyle.Normal,
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                }
            }
            catch (Exception exception)
            {
                Util.LogException(exception);
            }
        }

        /// <summary>
        /// Wraps value in double quotes using the Windows command-line rules: backslashes are held
        /// back, then doubled plus one before a quote, copied as-is before other characters, and
        /// doubled at the end so they don't escape the closing quote. Example: a\"b becomes
        /// "a\\\"b", and C:\dir\ becomes "C:\dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Has no session check and no logging: exceptions are dropped, and only an empty param
        /// stops the launch before the File.Exists check on the viewer.
        /// </summary>
        private void OpenSmartDocViewer(string param)
        {
            try
            {
                if (string.IsNullOrEmpty(param))
                    return;
                string filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName), "SmartDocumentViewer.exe");
                if (File.Exists(filepath))
                {
                    Process process = new Process()
                    {
                        EnableRaisingEvents = false,
                        StartInfo =
                        {
                            FileName = filepath,
                            Arguments = $"\"{param}\"",
                            WindowStyle = ProcessWindowStyle.Normal,
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                }
            }
            catch (Exception /*ex*/)
            {
            }
        }

        /// <summary>
        /// Uses one fixed name, so each call deletes and replaces the previous param.xml. The path
        /// is assigned before writing, so a failure later in the try still returns it; a null
        /// inputxml makes GetBytes throw after the file is already created.
        /// </summary>
        private string CreateParamFile(string inputxml)
        {
            string paramfile = string.Empty;

            try
            {
                paramfile = Util.GetTempDirectory() + "\\" + Constants.TEMP_PARAM_FILE;
                if (File.Exists(paramfile))
                    File.Delete(paramfile);

                FileStream fs = File.Create(paramfile);
                byte[] data = Encoding.UTF8.GetBytes(inputxml);
                fs.Write(data, 0, data.Length);
                fs.Close();
                fs.Dispose();
            }
            catch (Exception /*ex*/)
            {
            }
            return paramfile;
        }
    }
}
