/*
 * RunSync runs a quick sync of the open Outlook appointment or task through an external engine
 * process. After the user confirms, it saves the item and records its dates, identifier and
 * recurrence state in fields shared with the rest of the partial class. It then writes a parameter
 * XML file to the temp directory and launches the engine with that file's path. A progress bar
 * covers the work and is closed on both the success path and the exception path.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using OlRecurrenceState = Microsoft.Office.Interop.Outlook.OlRecurrenceState;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    internal partial class SOClientTask : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        #region "Quick Sync"
        private void RunSync()
        {
            // Tracks whether ProgressBar.Start has run, so the catch block ends the bar only when
            // it was actually shown.
            bool blnProgressStarted = false;
            try
            {
                String strMessageBoxstr = MessageBox.Show(ResourceHelper.MSG_SYNC, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString();
                // Compares the DialogResult's name, so a No answer skips all the work without any
                // message.
                if (strMessageBoxstr == "Yes")
                {
                    ProgressBar.Start(ResourceHelper.MSG_PROCESSING);
                    blnProgressStarted = true;

                    DateTime dtCurrent = DateTime.Now;

                    String m_EntryId = String.Empty;
                    // _Module 2 handles appointments and 3 handles tasks; any other value leaves
                    // m_EntryId empty and _Guid unchanged.
                    if (_Module == 2)
                    {
                        // Saving first means a newly created item has an EntryID and stored values
                        // before they are read.
                        Appntitem.Save();

                        StartDate = Appntitem.Start;

                        DueDate = Appntitem.End;
                        m_EntryId = Appntitem.EntryID;
                        DateTime oApptStart = Appntitem.Start;
                        String dttime = String.Empty;
                        if (Appntitem.IsRecurring)
                        {
                            if (Appntitem.AllDayEvent)
                            {
                                // All-day occurrences are keyed by their local calendar date at a
                                // fixed noon, because converting local midnight to UTC could move
                                // the key to the previous or next day.
                                dttime = String.Format("{0:yyyy-MM-dd 12:00:00}", oApptStart);
                                oActivityHelper.IsAllDayEvent = true;
                            }
                            else
                            {
                                // Timed occurrences are keyed by their start time converted to
                                // UTC.
                                dttime = String.Format("{0:" + Constants.UTCDBDateFormat + "}", oApptStart.ToUniversalTime());
                            }

                            // Every occurrence of a series shares one GlobalAppointmentID, so
                            // appending the start stamp gives each occurrence its own key.
                            _Guid = Appntitem.GlobalAppointmentID + "_" + dttime;

                            // Occurrences and exceptions count as single occurrences and the
                            // master as the whole series; any other state leaves the previous flag
                            // value in place.
                            if (Appntitem.RecurrenceState == OlRecurrenceState.olApptOccurrence
                                || Appntitem.RecurrenceState == OlRecurrenceState.olApptException)
                            {
                                _IsRecurringOccurence = true;
                            }
                            else if (Appntitem.RecurrenceState == OlRecurrenceState.olApptMaster)
                            {
                                _IsRecurringOccurence = false;
                            }
                        }
                        else
                        {
                            //Assigning GlobalAppointmentId, if the appointment is not recurring.
                            _Guid = Appntitem.GlobalAppointmentID;
                            _IsRecurringOccurence = false;
                            if (Appntitem.AllDayEvent)
                            {
                                oActivityHelper.IsAllDayEvent = true;
                            }
                        }
                    }
                    else if (_Module == 3)
                    {
                        taskitem.Save();
                        StartDate = taskitem.StartDate;
                        DueDate = taskitem.DueDate;
                        m_EntryId = taskitem.EntryID;
                        // Tasks have no global appointment ID, so their EntryID serves as the key.
                        _Guid = m_EntryId;
                    }

                    #region "Quick Sync UI Arguments"
                    // The formatted result must be well-formed XML, because it is parsed on the
                    // next step.
                    String strParam_QuickSync = String.Format(Constants.Param_QuickSync, "2", "1", _Module.ToString(), "1", 
                                                                m_EntryId);
                    #endregion

                    #region "Creating Temp QuickSync XML File"
                    // Date parts are not zero-padded, so 9:05 yields "95". Two syncs within the
                    // same minute share a file name, and the second save overwrites the first.
                    String strXMLFileName = Constants.QuickSyncExportFile + "_" + dtCurrent.Month + "-" + dtCurrent.Day + "-" + dtCurrent.Year + " " + dtCurrent.Hour + dtCurrent.Minute + ".xml";
                    String strXMLFilePath = System.IO.Path.Combine(Util.GetTempDirPath(), strXMLFileName);

                    // Parse throws on malformed XML, and the catch block below reports that error.
                    System.Xml.Linq.XDocument xDoc = System.Xml.Linq.XDocument.Parse(strParam_QuickSync);  
                    xDoc.Save(strXMLFilePath);
                    #endregion

                    //Creating Quicksync arguments.
                    String strQuickSyncArgs = String.Format(Constants.CLArgs_QuickSync, "1", "2", strXMLFilePath);

                    // The engine's executable path is looked up from its registered ProgID.
                    String strLink_Path = SmartOfficeClientLib.Registry.GetPathFromProgid(Constants.PROGID_SMARTLINK_ENGINE);
                    Process QuickSyncProc = new Process();
                    QuickSyncProc.StartInfo.FileName = strLink_Path;
                    // Exited is raised only when EnableRaisingEvents is true.
                    QuickSyncProc.EnableRaisingEvents = true;
                    QuickSyncProc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    QuickSyncProc.StartInfo.UseShellExecute = true;
                    QuickSyncProc.StartInfo.Arguments = strQuickSyncArgs;
                    QuickSyncProc.Exited += new EventHandler(Process_Exited);                    
                    QuickSyncProc.Start();                    
                    // Waits at most 20000 ms (20 seconds). If the engine is still running, the
                    // progress bar closes anyway and the process keeps running.
                    QuickSyncProc.WaitForExit(20000);

                    ProgressBar.End();
                    blnProgressStarted = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, the progress bar is closed if it was started, and the
                // user is told.
                _siManager.LogException(ex);
                if (blnProgressStarted)
                {
                    ProgressBar.End();
                }
                MessageBox.Show(ex.Message, ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
