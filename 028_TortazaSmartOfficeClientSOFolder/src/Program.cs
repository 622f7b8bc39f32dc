/*
 * Starts the setup window as the application's main form and handles later launches of the program
 * through the StartupNextInstance event. Command-line switches are parsed into shared static
 * fields: -u asks the form to exit and -a <dir> adds a directory. The first launch passes the exit
 * flag and directory to the form's constructor. Later launches reparse their arguments and then
 * either close the form or show it and add the directory.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using Tortaza.SmartOffice.Client.SOFolderWatch.Util;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SOFolderWatch
{
    class Program
    {
        static Form _MainForm;
        static bool _exit = false;
        static bool _adddir = false;
        static string _dir = string.Empty;

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // The second argument is not read, and the return value is ignored.
                ProcessArguments(args, true);

                ApplicationEx _MyApplication = new ApplicationEx();
                _MyApplication.StartupNextInstance += new StartupNextInstanceEventHandler(OnAppStartupNextInstance);

                _MainForm = new Form_Setup(_dir);
                ((Form_Setup)_MainForm).EXIT = _exit;
                _MyApplication.Run(_MainForm);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private static void OnAppStartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            try
            {
                // The event's command line is a read-only collection and is copied into a string
                // array so the same parser can be reused.
                ArrayList AL = new ArrayList(e.CommandLine);
                string[] arg = (string[])AL.ToArray(typeof(string));
                ProcessArguments(arg, false);

                if (_exit == true)
                    ((Form_Setup)_MainForm).ExitForm();
                else
                {
                    // Shown first: ShowUI reloads a hidden window's list from Config.xml.
                    ((Form_Setup)_MainForm).ShowUI();
                    if (_adddir == true)
                        ((Form_Setup)_MainForm).ValidateAndAddToList(_dir);
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private static bool ProcessArguments(string[] args, bool FromMain)
        {
            bool retVal = true;
            
            try
            {
                // With no arguments the flags and directory keep their values from the previous
                // launch.
                if (args.Length > 0)
                {
                    // Only the first argument is compared, without regard to case; any other value
                    // clears both flags.
                    _exit = (args[0].Equals("-u", StringComparison.OrdinalIgnoreCase));
                    _adddir = (args[0].Equals("-a", StringComparison.OrdinalIgnoreCase));
                    // If -a has no path after it, _dir keeps its earlier value.
                    if (_adddir == true)
                        if (args.Length > 1)
                            _dir = args[1];
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return retVal;
        }
    }
}
