/*
 * A single-instance Windows Forms launcher that reads its command line and then either turns off
 * automatic startup under SSO, or registers the extension and runs a hidden main form, or hands
 * the request on to a process that already holds the named mutex. Main and the StartupNextInstance
 * handler both call ProcessArguments, which fills the shared static fields from the first
 * argument. Those fields then decide whether to log out, exit, load new dxo XML or show the form.
 * Errors are logged and not rethrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualBasic.ApplicationServices;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    static class Program
    {
        /// <summary>
        /// The mutex is created owned when the class initializes. The zero-timeout WaitOne in Main
        /// returns true when this process holds it and false when another running process already
        /// does.
        /// </summary>
        private static System.Threading.Mutex _Mutex = new System.Threading.Mutex(true, "B22A3295-D970-4b7a-A825-A60C898693F8");
        private static FormMain _FormMain;

        /// <summary>
        /// These fields are shared by Main and the next-instance handler. ProcessArguments resets
        /// _Exit, _LogOff and _InputDXOXml on every call, but it sets _WinStartup only when there
        /// are arguments, so an empty command line leaves it at its last value.
        /// </summary>
        private static bool _Exit = false;
        private static bool _LogOff = false;
        private static bool _WinStartup = false;
        private static string _InputDXOXml = string.Empty;

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Util.LogMessage("SmartBinderDXO launched.");

                //Set TLS to 1.0, 1.1 and 1.2
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                    | System.Net.SecurityProtocolType.Tls11
                    | System.Net.SecurityProtocolType.Tls12;

                ProcessArguments(args);

                // The profile is cleaned here even when the /u request will also be passed to a
                // running instance.
                if (_Exit)
                    Util.CleanProfile();

                // With /u, the code below runs only when this is false. So if no other process
                // holds the mutex, an uninstall just cleans the profile and ends.
                var _AppIsAnotherInstance = _Mutex.WaitOne(TimeSpan.Zero, true);
                if (_WinStartup 
                    && Util.IsSSOEnabled())
                {
                    // If Client is SSO enabled, suppress auto launch of SmartBroker.exe so it can redirect to SSO login page
                    Util.SetLaunchOnWinStartup(false);
                    Util.SetLaunchOnMSOStartup(false);
                }
                else if (_Exit == false || (_Exit == true && _AppIsAnotherInstance == false))
                {
                    //** If the input dxo file is not present, then also register the SOPro extension.
                    if (string.IsNullOrEmpty(_InputDXOXml))
                    {
                        // The sopro extension is registered only when the path looked up from this
                        // ProgID exists on disk.
                        string pathToLauncher = Registry.GetPathFromProgid("SmartOffice.SOProLauncher");

                        if (File.Exists(pathToLauncher))
                        {
                            Registry.RegisterExtn("sopro",
                                                     "SOProLauncher input file",
                                                     pathToLauncher);
                        }
                    }

                    if (string.IsNullOrEmpty(_InputDXOXml)
                        && Util.IsSSOEnabled())
                    {
                        // Show dialog if there are no parameters passed and user
                        // manually launches the exe when client is SSO enabled.
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);

                        MessageBox.Show(ResourceHelper.MSG_SSO_ENABLED, ResourceHelper.APP_NAME,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        ApplicationEx _AppEx = new ApplicationEx();
                        // Later launches raise StartupNextInstance with their command line, which
                        // AppEx_StartupNextInstance handles.
                        _AppEx.StartupNextInstance += new StartupNextInstanceEventHandler(AppEx_StartupNextInstance);

                        _FormMain = new FormMain();

                        //SmartBridgeDXO works as a executable and hence its size and chrome settings take effect. 
                        //To avoid that we changed the size of the main form at runtime
                        _FormMain.Size = new System.Drawing.Size(1, 1);
                        _FormMain.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        _FormMain.ShowInTaskbar = false;
                        _FormMain.Visible = false;
                        _FormMain.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;

                        if (!string.IsNullOrEmpty(_InputDXOXml))
                        {
                            _FormMain.InputDXOXml = _InputDXOXml;
                        }

                        // Run blocks until the main form closes.
                        _AppEx.Run(_FormMain);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // This runs in finally so the log is written even after a caught exception.
                Util.LogFlush();
            }
        }

        static void AppEx_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            try
            {
                // The incoming command line is copied into a string array so the same parsing is
                // reused; this overwrites the shared flags set by the earlier launch.
                ProcessArguments((string[])new ArrayList(e.CommandLine).ToArray(typeof(string)));

                // The branches are checked in priority order: exit, then logoff, then new dxo XML,
                // then a manual launch with no usable argument.
                if (_Exit)
                {
                    if (Constants._HasLoginDetail)
                        _FormMain.Logout();

                    Util.CleanProfile();
                    // The form is closed and the message loop is ended after the logout and
                    // profile cleanup.
                    _FormMain.Close();
                    Application.Exit();
                }
                else if (_LogOff)
                {
                    if (Constants._HasLoginDetail)
                        _FormMain.Logout();
                }
                else if (!string.IsNullOrEmpty(_InputDXOXml))
                {
                    // Any existing login is ended before the new XML is given to the form.
                    if (Constants._HasLoginDetail)
                        _FormMain.Logout();

                    _FormMain.InputDXOXml = _InputDXOXml;
                    _FormMain.FormShow();
                }
                //No additional arguments were passed to the exe file. 
                //It indicates that the exe file was executed manually. 
                else if (Util.IsSSOEnabled())
                {
                    // Show dialog if there are no parameters passed and user
                    // manually launches the exe when client is SSO enabled.
                    MessageBox.Show(ResourceHelper.MSG_SSO_ENABLED, ResourceHelper.APP_NAME,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    // Clearing the XML makes FormShow run without a dxo payload.
                    _FormMain.InputDXOXml = string.Empty;
                    _FormMain.FormShow();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private static void ProcessArguments(string[] args)
        {
            try
            {
                _Exit = false;
                _LogOff = false;
                _InputDXOXml = string.Empty;

                // Only args[0] is examined, and any further arguments are ignored.
                if (args.Length != 0)
                {
                    _Exit = args[0].Equals("/u");
                    _LogOff = args[0].Equals("/logoff");
                    _WinStartup = args[0].Equals("/winstartup");

                    // The argument is treated as a file path only when it is none of the switches
                    // and the file exists.
                    if (_Exit == false && _LogOff == false && _WinStartup == false && File.Exists(args[0]))
                    {
                        FileInfo fileInfo = new FileInfo(args[0]);
                        if (fileInfo.Extension.Equals("." + Constants.APP_EXTN, System.StringComparison.OrdinalIgnoreCase))
                        {
                            var fileContents = File.ReadAllText(fileInfo.FullName);
                            // The trimmed text is first decrypted with AES. If that yields null or
                            // empty, the raw contents are parsed as plain XML.
                            var xmlData = new AESEncryption().Decrypt(fileContents.Trim()); 
                            if (string.IsNullOrEmpty(xmlData))
                            {
                                xmlData = fileContents;
                            }
                            var doc = XDocument.Parse(xmlData);
                            // The root must be named by APP_EXTN and its first child node must be
                            // an element. If the root has another name, Element returns null, and
                            // the resulting exception is caught and logged with _InputDXOXml left
                            // empty.
                            if (doc.Element(Constants.APP_EXTN).FirstNode is XElement)
                            {
                                // This takes the first dxo element at any depth and serializes it
                                // with its children. If there is none, the XML stays empty.
                                XElement dxoXml = doc.Descendants("dxo").FirstOrDefault();
                                if (dxoXml != null) _InputDXOXml = dxoXml.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed read, decrypt or parse is only logged, so the flags keep the values
                // they had before the failure.
                Util.LogException(ex);
            }
        }
    }
}
