/*
 * Takes a "|"-separated list of paths, refuses to start while any process named SmartPost runs,
 * and passes the list to SmartPostHelper when it meets the folder rules. One path is always
 * accepted, and it is marked as a folder when it is one; two or more paths are accepted only when
 * none of them is a folder. Exceptions are logged through Util.LogException and are not thrown to
 * the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    /// <summary>
    /// These attribute values fix the COM identity the class is registered and created under;
    /// changing them leaves callers that use the old values unable to find it.
    /// </summary>
    [Guid("3740FFFA-205B-4fdb-BB03-87B9518EB57E")]
    [ProgId("SmartOffice.SmartPostEXPlugin.Connect")]
    public class Connect
    {
        /// <summary>
        /// Stops at the first path that names an existing folder and returns false; an empty array
        /// returns true.
        /// </summary>
        private bool ValidateSelectedItems(string[] Items)
        {
            bool isValid = true;
            try
            {
                foreach (string itemPath in Items)
                {
                    if (Directory.Exists(itemPath))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return isValid;
        }
        public void PostToSO(string files)
        {
            try
            {
                //Double check if the posting has already running 
                //if click fastly multiple time then it can open multiple instance of SmartPost ( Only one instance should be open)
                if (!IsPostingDone())
                {
                    // Shown when a SmartPost process already exists; nothing is posted in that
                    // case.
                    EzMessageBox.ShowMessage(Tortaza.SmartOffice.Client.SmartPostEXPlugin.ResourceHelper.MSG_SMARTPOST_RUNNING,
                            Tortaza.SmartOffice.Client.SmartPostEXPlugin.ResourceHelper.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Get input files.
                string[] Items = files.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                bool isDirectory = false;
                bool isValid = false;
                // Empty entries were dropped, so "a.txt||b.txt" gives two items; input with no
                // paths gives zero items, which goes to the else branch and passes.
                if (Items.Length == 1)
                {
                    isValid = true;
                    if (Directory.Exists(Items[0]))
                    {
                        //Handling for folder drag drop
                        isDirectory = true;
                    }
                }
                else
                {
                    //Handling to avoid posting of multiple items at a time including folder
                    isValid = ValidateSelectedItems(Items);
                }
                // A rejected selection ends here with no message; the helper receives the original
                // joined string, not the split array.
                if (isValid)
                {
                    SmartPostHelper helper = new SmartPostHelper();
                    helper.IsDirectorySelected = isDirectory;
                    helper.PostToSO(files);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// This method will check if the posting has already been running.
        /// </summary>
        private bool IsPostingDone()
        {
            // Stays false if the process lookup throws, so a failed check blocks posting.
            bool isAllow = false;
            try
            {
                if (Process.GetProcessesByName("SmartPost").Length == 0)
                    isAllow = true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return isAllow;
        }

        [ComRegisterFunction]
        public static void CustomRegister(Type t)
        {
        }

        [ComUnregisterFunction]
        public static void CustomUnregister(Type t)
        {
        }
    }
}
