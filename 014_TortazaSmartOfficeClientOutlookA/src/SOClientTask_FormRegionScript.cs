/*
 * Handles a click on a form region's heading link by sending the open Outlook appointment or task
 * to the server as an activity. If the label's tag matches a set constant, it opens that view
 * instead and does nothing else. Otherwise it checks the session, saves the item, and fills the
 * shared oActivityInfo with a key, times, subject, type, contact ID and participants, read partly
 * from the item's user properties. After Util.InsertActivities, and only if _siManager reports an
 * OK response, the user properties that were read are removed through DeleteMarker and the item is
 * saved again.
 */
#pragma warning disable 1591
#pragma warning disable 108

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using OutlookHelper = Tortaza.SmartOffice.Client.SmartMailOLPlugin.OutlookHelper;
    using Office = Microsoft.Office.Core;
    using Microsoft.Office.Tools.Outlook;
    using Microsoft.Office.Tools;
    
    
    internal partial class SOClientTask : FormRegionBase
    {
        
        /// <summary>
        /// Convert.ToString turns a null Tag into an empty string, so the tag test never throws and
        /// compares without regard to case.
        /// </summary>
        private void lbl_Heading_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(string.Equals(Convert.ToString(lbl_Heading.Tag), Constants.TAG_SBDXO, StringComparison.OrdinalIgnoreCase))
            {
                SBDXOHelper.OpenSBDXO();
                return;
            }
            // Clears the clickable area so the label cannot be clicked again while the item is
            // processed; nothing in this method gives the link area back.
            lbl_Heading.LinkArea = new LinkArea(0,0);
            Outlook.UserProperty userProp = null;
            // These flags record which user properties were found with a value, so that only those
            // are deleted after a successful insert.
            bool deleteLinkedContact = false, deleteParticipants = false;
            try
            {
                if (!_siManager.CheckSession)
                {
                    MessageBox.Show(ResourceHelper.MSG_RELOGIN, "SmartOffice", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetTextforLinkLabel(ResourceHelper.MSG_SESSION_UNAVAILABLE, true, true);
                    // Applied again after SetTextforLinkLabel, so the label ends with no link area
                    // whatever that call left.
                    lbl_Heading.LinkArea = new LinkArea(0, 0);
                    ProgressBar.End();
                    return;
                }
                ProgressBar.Start(ResourceHelper.MSG_PROCESSING);

                if (this.OutlookItem is Outlook.AppointmentItem)
                {
                    Outlook.AppointmentItem currentAppointment = (Outlook.AppointmentItem)OutlookItem;
                    // The item is saved before any of its values are read, so the values below
                    // come from the stored item.
                    currentAppointment.Save();

                    // For a recurring appointment, the key is the global ID plus "_" and the
                    // occurrence start. All-day occurrences use the local start date with a fixed
                    // time of 12:00:00. Other occurrences use the UTC start in
                    // Constants.UTCDBDateFormat. A non-recurring appointment uses the global ID
                    // alone.
                    if (currentAppointment.IsRecurring)
                    {
                        ReadRecurrence();
                        if (currentAppointment.AllDayEvent)
                        {
                            _Guid = Appntitem.GlobalAppointmentID + "_" + string.Format("{0:yyyy-MM-dd 12:00:00}", currentAppointment.Start);
                            oActivityInfo.IsAllDayEvent = true;
                        }
                        else
                            _Guid = Appntitem.GlobalAppointmentID + "_" + string.Format("{0:" + Constants.UTCDBDateFormat + "}", currentAppointment.Start.ToUniversalTime());

                    }
                    else
                        _Guid = Appntitem.GlobalAppointmentID;

                    // Set for every appointment, recurring or not, so it reflects the item's
                    // current all-day state.
                    oActivityInfo.IsAllDayEvent = (currentAppointment.AllDayEvent ? true : false);

                    oActivityInfo.IsAppointmentItem = true;
                    oActivityInfo.StartTime = currentAppointment.Start;
                    oActivityInfo.EndTime = currentAppointment.End;
                    oActivityInfo.Subject = Util.StripContactNameinSubject(Appntitem.Subject);
                    oActivityInfo.Guid = _Guid;
                    // The activity type is "1" for appointments and "3" for tasks.
                    oActivityInfo.ActivityType = "1";

                    #region Contact Properties Delete
                    // Get LinkedContacts USER PROPERTY from appointment and set to NULL            
                    userProp = currentAppointment.UserProperties.Find(Constants.USERPROP_LINKEDCONTACT);

                    // Find returns null when the property is absent; an empty value is treated the
                    // same as absent, and the flag stays false.
                    if (userProp != null && !string.IsNullOrEmpty(userProp.Value))
                    {
                        _siManager.LogMessage(Constants.USERPROP_LINKEDCONTACT + " value is :: " + userProp.Value);
                        oActivityInfo.ActivityContactID = userProp.Value;
                        deleteLinkedContact = true;
                    }
                    else if (Converter.ToDouble(SmartOfficeClientLib.Util.GetOutlookVersion()) == 14.0 && currentAppointment.Links.Count >= 1)
                    {
                        Outlook.ContactItem contactItem = null;
                        foreach (Outlook.Link link in currentAppointment.Links)
                        {
                            contactItem =(Outlook.ContactItem)link.Item;
                            break;
                        }
                        ContactInfo cinfo = new ContactInfo();
                        OutlookHelper oHelper = new OutlookHelper(Globals.ThisAddIn.Application);
                        Util.ReadContactInfo(contactItem, cinfo, oHelper);
                        DataHelper dHelper = new DataHelper();
                        oActivityInfo.ActivityContactID = dHelper.GetContactID(cinfo);

                    }
                    #endregion

                    #region Atendee Properties Delete
                    // Get ParticipantList USER PROPERTY from appointment and set to NULL            
                    userProp = null;
                    userProp = currentAppointment.UserProperties.Find(Constants.USERPROP_PARTICIPANTLIST);

                    if (userProp != null && !string.IsNullOrEmpty(userProp.Value))
                    {
                        _siManager.LogMessage(Constants.USERPROP_PARTICIPANTLIST + " value is :: " + userProp.Value);
                        // Each '#'-separated piece becomes one participant ID: "a#b" gives two
                        // participants, and "a##b" gives three, one of them with an empty UserID.
                        String[] userPropList = userProp.Value.Split('#');
                        List<Participant> participants = new List<Participant>();
                        Participant participant;
                        foreach (String str in userPropList)
                        {
                            participant = new Participant();
                            participant.UserID = str;
                            participants.Add(participant);
                        }
                        oActivityInfo.Participants = participants;

                        deleteParticipants = true;
                    }

                    #endregion

                }
                else if (this.OutlookItem is Outlook.TaskItem)
                {

                    // taskitem is a field rather than a cast of OutlookItem; it is saved before
                    // reading for the same reason as the appointment.
                    taskitem.Save();

                    if (taskitem.IsRecurring)
                    {
                        ReadRecurrence();
                    }
                    // A task's key is its EntryID, with no occurrence suffix even when it recurs.
                    _Guid = taskitem.EntryID;

                    oActivityInfo.IsAppointmentItem = false;
                    oActivityInfo.StartTime = taskitem.StartDate;
                    oActivityInfo.EndTime = taskitem.DueDate;
                    oActivityInfo.Subject = Util.StripContactNameinSubject(taskitem.Subject);
                    oActivityInfo.Guid = _Guid;
                    // The task's start date and due date fill the same start and end fields that
                    // the appointment's times fill.
                    oActivityInfo.ActivityType = "3";

                    #region Contact Properties Delete
                    // Get LinkedContacts USER PROPERTY from task and set to NULL            
                    userProp = taskitem.UserProperties.Find(Constants.USERPROP_LINKEDCONTACT);

                    if (userProp != null && !string.IsNullOrEmpty(userProp.Value))
                    {
                        _siManager.LogMessage(Constants.USERPROP_LINKEDCONTACT + " value is :: " + userProp.Value);
                        oActivityInfo.ActivityContactID = userProp.Value;
                        deleteLinkedContact = true;
                    }
                    else if (Converter.ToDouble(SmartOfficeClientLib.Util.GetOutlookVersion()) == 14.0 && taskitem.Links.Count >= 1)
                    {
                        Outlook.ContactItem contactItem = null;
                        foreach (Outlook.Link link in taskitem.Links)
                        {
                            contactItem = (Outlook.ContactItem)link.Item;
                            break;
                        }
                        ContactInfo cinfo = new ContactInfo();
                        OutlookHelper oHelper = new OutlookHelper(Globals.ThisAddIn.Application);
                        Util.ReadContactInfo(contactItem, cinfo, oHelper);
                        DataHelper dHelper = new DataHelper();
                        oActivityInfo.ActivityContactID = dHelper.GetContactID(cinfo);

                    }
                    #endregion

                    #region Atendee Properties Delete
                    // Get ParticipantList USER PROPERTY from task and set to NULL            
                    userProp = null;
                    userProp = taskitem.UserProperties.Find(Constants.USERPROP_PARTICIPANTLIST);

                    if (userProp != null && !string.IsNullOrEmpty(userProp.Value))
                    {
                        _siManager.LogMessage(Constants.USERPROP_PARTICIPANTLIST + " value is :: " + userProp.Value);
                        String[] userPropList = userProp.Value.Split('#');
                        List<Participant> participants = new List<Participant>();
                        Participant participant;
                        foreach (String str in userPropList)
                        {
                            participant = new Participant();
                            participant.UserID = str;
                            participants.Add(participant);
                        }
                        oActivityInfo.Participants = participants;

                        deleteParticipants = true;
                    }

                    #endregion
                }

                // The markers are removed and saved only after the activity is inserted, so a
                // failed insert leaves them on the item.
                Util.InsertActivities(oActivityInfo);
                // The response status comes from _siManager after the insert. Markers are removed
                // only on an OK status, so a rejected insert leaves them in place for a later
                // click.
                if (_siManager.IsResponseStatusOK && this.OutlookItem is Outlook.AppointmentItem)
                {
                    Outlook.AppointmentItem insertedAppointment = (Outlook.AppointmentItem)OutlookItem;
                    if (deleteLinkedContact) DeleteMarker(insertedAppointment.UserProperties, Constants.USERPROP_LINKEDCONTACT, "appnt item");
                    if (deleteParticipants) DeleteMarker(insertedAppointment.UserProperties, Constants.USERPROP_PARTICIPANTLIST, "appnt item");
                    // The item is saved only if a property was actually deleted, which avoids a
                    // needless save.
                    if (deleteLinkedContact || deleteParticipants) insertedAppointment.Save();
                }
                else if (_siManager.IsResponseStatusOK && this.OutlookItem is Outlook.TaskItem)
                {
                    if (deleteLinkedContact) DeleteMarker(taskitem.UserProperties, Constants.USERPROP_LINKEDCONTACT, "task item");
                    if (deleteParticipants) DeleteMarker(taskitem.UserProperties, Constants.USERPROP_PARTICIPANTLIST, "task item");
                    if (deleteLinkedContact || deleteParticipants) taskitem.Save();
                }
                ProgressBar.End();

                // Reached whether or not the insert reported OK, as long as nothing threw.
                Run(string.Empty);
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed contact cast or a delete, ends the progress bar
                // and is logged. The link area stays cleared and Run is not called.
                ProgressBar.End();
                _siManager.LogException(ex);
            }
        }

        /// <summary>
        /// Deletes the named user property from the collection by indexer and logs before and after
        /// the delete, so a failure leaves only the first message in the log. Callers use it only
        /// for names that Find returned with a value earlier in the same click, so the entry is
        /// expected to exist.
        /// </summary>
        private void DeleteMarker(Outlook.UserProperties props, string name, string itemKind)
        {
            _siManager.LogMessage("Deleting " + name + " for " + itemKind);
            props[name].Delete();
            _siManager.LogMessage("Completed deleting " + name + " for " + itemKind);
        }
    }
}
