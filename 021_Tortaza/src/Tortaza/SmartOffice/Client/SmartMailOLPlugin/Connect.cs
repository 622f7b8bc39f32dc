/*
 * Implements an Outlook COM add-in that posts mail items to an external service through helper
 * classes, and that fills in new mail windows from files handed over by a companion application.
 * Outlook calls OnConnection, and then OnStartupComplete, which OnConnection calls itself when the
 * add-in is loaded after startup. OnStartupComplete writes or repairs the default posting options,
 * builds the legacy command bar on older Outlook versions and records the user's default address;
 * the ribbon callbacks answer from the same fields. Send events and button clicks go through
 * VerifySOPosting to read the item's origin. DownloadMailAttachments then fills _MailAttachmentMap
 * before PostMail turns the item into a SmartObject, and the map is cleared in finally blocks
 * after each action.
 */
using ZENRELIX.SmartOffice.Interop.EZRibbon;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Forms;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
using Microsoft.Win32;
using Registry = Microsoft.Win32.Registry;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    /// <summary>
    /// The object for implementing an Add-in.
    /// The following interfaces must also be implemented:
    /// IDTExtensibility2 - for connect
    /// IRibbonExtensibility - for custom ribbons
    /// </summary>
    /// 
    [GuidAttribute("D402371F-78D6-4A2F-BE15-8FD213F7295A"), ProgId("SmartOffice.SmartMailOLPlugin.Connect")]
    public partial class Connect : Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Outlook application passed to OnConnection. Every helper that creates items, reads the
        /// session or builds an OutlookHelper goes through this reference.
        /// </summary>
        private Outlook.Application m_ApplicationObject;
        /// <summary>
        /// Legacy command bar controls, used only on the path where _OutlookVersion is at or below
        /// Constants.OUTLOOK2007. OnFolderSwitch_ExplorerEvents enables or disables them to match
        /// the current folder.
        /// </summary>
        private Office.CommandBarPopup m_SmartMailPopup;
        private Office.CommandBarButton m_SmartMailButton;
        private Office.CommandBarButton m_GoToContactButton;
        private Office.CommandBarButton m_SmartMailOptionButton;
        private Office.CommandBarButton m_SmartMailViewLog;
        private Office.CommandBarButton m_SmartMailEmailLog;
        private Office.CommandBarButton m_SmartMailHelpButton;
        private Office.CommandBarButton m_SmartMailRefreshButton;
        private Office.CommandBarButton m_SmartMailPolicyPCMButton;
        /// <summary>
        /// Legacy command bar whose placement LoadBarPosition restores from the key_POSITION
        /// posting option and SaveBarPosition writes back when the explorer closes.
        /// </summary>
        private Office.CommandBar m_SmartBar;
        /// <summary>
        /// Explorer read by IsTabVisible and OnFolderSwitch_ExplorerEvents. While it is null, both
        /// methods throw inside their try blocks and only log the error; IsTabVisible then returns
        /// its default of true.
        /// </summary>
        private Outlook.Explorer m_Explorer = null;
        private Outlook.Inspectors m_Inspectors;
        /// <summary>
        /// Add-in instance object that Outlook passes to OnConnection, kept as received.
        /// </summary>
        private object m_AddInInstance;
        /// <summary>
        /// When false, PostMail blanks the context id on the built mail object before posting.
        /// ItemSend sets it to true, and the single-item context prompt sets it to true or false.
        /// The value stays as last set across later actions.
        /// </summary>
        private bool m_EnableContextPosting = false;
        /// <summary>
        /// Origin flag of the item most recently checked by VerifySOPosting, recomputed on every
        /// call. It is true only when that item carries the USERPROP_FROMSO user property with a
        /// true value.
        /// </summary>
        private bool m_SentFromSO = false;
        /// <summary>
        /// Starts false, so the policy button is hidden unless GetPolicyButtonValue finds a stored
        /// hide option that is false. Controls the policy button and its separator on the ribbon,
        /// and the policy command bar button on older versions.
        /// </summary>
        private bool m_ShowPolicyButton = false;
        /// <summary>
        /// Maps a mail item's EntryID to the folder its attachments were saved into.
        /// DownloadMailAttachments fills it, each OutlookHelper receives it, and the finally blocks
        /// clear it so an entry never outlives one posting action.
        /// </summary>
        private Hashtable _MailAttachmentMap = new Hashtable();
        /// <summary>
        /// Outlook version reduced to major.minor as a double. It stays 0.0 until OnConnection
        /// runs, and every comparison with Constants.OUTLOOK2007 uses it to choose between the
        /// command bar path and the ribbon path.
        /// </summary>
        double _OutlookVersion = 0.0;
        /// <summary>
        /// Ribbon handle received in OnLoadCustomUI. Calling Invalidate on it makes Outlook call
        /// the visibility and image callbacks again.
        /// </summary>
        private IRibbonUI _RibbonUIObject = null;
        /// <summary>
        /// Passed to SmartPostHelper to decide whether its posting dialog is shown. The PROMPT
        /// posting option and the button handler set it to true; NOPROMPT and a Yes to the context
        /// prompt set it to false.
        /// </summary>
        private bool m_EnablePostingDialog = true;
        /// <summary>
        /// Turns on visual styles for the forms and message boxes this add-in shows.
        /// SetCompatibleTextRenderingDefault throws once any window exists in the process, and
        /// inside Outlook that is likely, so failures are ignored.
        /// </summary>
        public Connect()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (Exception ex)
            { }
        }

        #region - Register Unregister -
        /// <summary>
        /// Runs during COM registration of this assembly. It writes the Outlook add-in key named
        /// after the class ProgId so that Outlook can find and load the class. A LoadBehavior of 3
        /// asks Outlook to load the add-in at startup. Any failure, such as missing rights on the
        /// machine-wide hive, is swallowed, so registration still succeeds without the key.
        /// </summary>
        [ComRegisterFunction()]
        public static void CustomRegister(Type t)
        {
            try
            {
                // The key is opened writable. If it does not exist, rk is null and the next line
                // throws; the catch ignores that, so no add-in entry is written.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins", true);
                RegistryKey rk2 = rk.CreateSubKey("SmartOffice.SmartMailOLPlugin.Connect");
                rk2.SetValue("FriendlyName", "SmartOffice Mail Posting Add-in for Outlook");
                rk2.SetValue("Description", "SmartMailOLPlugin Post E-mails to SmartOffice.");
                rk2.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                rk2.Close();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Reverses the registration: Util cleanup first, then the add-in key, then the per-user
        /// posting options. All steps share one try block, so an exception in an earlier step skips
        /// the later ones. For example, a missing Addins key leaves the posting options in place.
        /// </summary>
        [ComUnregisterFunction()]
        public static void CustomUnregister(Type t)
        {
            try
            {
                Util.CleanRegistry(t);
                Util.ClearProfile();

                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins", true);
                rk.DeleteSubKeyTree("SmartOffice.SmartMailOLPlugin.Connect");
                rk.Close();

                // Same base path that CheckAndSetDefaults probes. Once this tree is deleted, the
                // next startup finds no key and writes fresh defaults.
                string strBaseKey = @"SOFTWARE\" + "Tortaza Inc" + @"\SmartMail\PostingOptions";
                Registry.CurrentUser.DeleteSubKeyTree(strBaseKey);
            }
            catch (Exception ex)
            { }
        }
        #endregion

        #region - Add-In Interface Methods -
        /// <summary>
        /// Stores the application first, because GetOutlookVersion and everything after it read
        /// m_ApplicationObject. The version is computed before OnStartupComplete, which uses it to
        /// choose the command bar path. When the add-in is loaded after Outlook has already
        /// started, Outlook does not call OnStartupComplete, so it is called here. Event handlers
        /// are attached next, and the policy option is read last, after the startup work has run.
        /// </summary>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                m_ApplicationObject = (Outlook.Application)application;
                m_AddInInstance = addInInst;

                _OutlookVersion = GetOutlookVersion();
                if (connectMode != Extensibility.ext_ConnectMode.ext_cm_Startup)
                {
                    this.OnStartupComplete(ref custom);
                }
                AttachEventHandlers();
                GetPolicyButtonValue();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// On host shutdown, Outlook calls OnBeginShutdown itself before OnDisconnection. It is
        /// forwarded here only when the add-in is unloaded while Outlook keeps running, so the
        /// shutdown work runs exactly once on either path.
        /// </summary>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                if (disconnectMode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    this.OnBeginShutdown(ref custom);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// No work is needed when the set of loaded add-ins changes.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        { }

        /// <summary>
        /// Order matters. Defaults are written first so that later steps read complete posting
        /// options. The command bar is built only on older versions, the companion application may
        /// then be launched, and the default address is stored last. Each failure is logged and
        /// ends the remaining steps.
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            try
            {
                CheckAndSetDefaults();
                // At or below the 2007 constant, the legacy command bar is built. Newer versions
                // get their controls from the XML that GetCustomUI returns.
                if (_OutlookVersion <= Constants.OUTLOOK2007)
                {
                    AddButton();
                }
                LaunchSBDXO();

                //Getting default mail address from outlook.
                GetDefaultMailAddress();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Keeps the ribbon so that OnFolderSwitch_ExplorerEvents can invalidate it and have the
        /// visibility callbacks evaluated again for the new folder.
        /// </summary>
        public void OnLoadCustomUI(IRibbonUI ribbon)
        {
            _RibbonUIObject = ribbon;
        }

        /// <summary>
        /// Outlook asks once per ribbon type. Only the main explorer and the read-mail window
        /// receive XML. Every other id, and any failure, yields an empty string, which leaves that
        /// ribbon without custom controls.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string strRibbonUI = string.Empty;
            try
            {
                switch (ribbonID)
                {
                    case "Microsoft.Outlook.Explorer":
                        strRibbonUI = TransformXml(Resource.RibbonUI);
                        break;
                    case "Microsoft.Outlook.Mail.Read":
                        strRibbonUI = TransformXml(Resource.RibbonMailReadUI);
                        break;
                    default:
                        strRibbonUI = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strRibbonUI;
        }

        /// <summary>
        /// Parses the ribbon XML held in resources and replaces the label and screentip attribute
        /// values with localized strings, then serializes the result. If the XML does not parse,
        /// the error is logged and an empty string is returned, so that ribbon shows no custom
        /// controls.
        /// </summary>
        private string TransformXml(string rawxml)
        {
            string xml = string.Empty;
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(rawxml);
                string[] attribs = { Constants.ATTR_LABEL, Constants.ATTR_SCREENTIP };
                System.Xml.XmlNodeList list = doc.ChildNodes;

                // Starts from the document's own children, so the root element is processed as
                // well.
                UpdateAttrValue(ref list, attribs);

                xml = doc.OuterXml;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return xml;
        }

        /// <summary>
        /// Walks the tree depth first: child nodes are updated before the node's own attributes.
        /// Each attribute value is used as a resource key, and it is replaced only when the lookup
        /// returns a non-empty string. For example, label="BtnPost" becomes the resource text for
        /// BtnPost, while a key with no resource keeps its original text.
        /// </summary>
        private void UpdateAttrValue(ref System.Xml.XmlNodeList list, string[] attribs)
        {
            try
            {
                foreach (System.Xml.XmlNode node in list)
                {
                    if (node.HasChildNodes)
                    {
                        System.Xml.XmlNodeList childNodes = node.ChildNodes;
                        UpdateAttrValue(ref childNodes, attribs);
                    }

                    // Text, comment and declaration nodes have no attribute collection, so they
                    // are skipped here but their children are still visited.
                    if (node.Attributes != null)
                    {
                        foreach (string attrib in attribs)
                        {
                            System.Xml.XmlNode n = node.Attributes.GetNamedItem(attrib);
                            if (n != null)
                            {
                                string temp_val = ResourceHelper.GetString(n.Value);
                                if (!string.IsNullOrEmpty(temp_val))
                                {
                                    n.Value = temp_val;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon image callback. The XML gives image ids as numeric strings, and each listed id
        /// maps to one resource bitmap. An unlisted id returns null and the control shows no image.
        /// A non-numeric id makes Convert.ToInt32 throw, which is logged, and null is returned.
        /// </summary>
        public stdole.IPictureDisp GetImage(string imageid)
        {
            stdole.IPictureDisp pict = null;
            try
            {
                switch (Convert.ToInt32(imageid))
                {
                    case 11:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.SmartMailBtn);
                        break;
                    case 12:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.newbus);
                        break;
                    case 13:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.OptionBtn);
                        break;
                    case 14:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.GotoContact);
                        break;
                    case 21:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.logtrace);
                        break;
                    case 22:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.EmaillogBtn);
                        break;
                    case 31:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.Help_48);
                        break;
                    case 32:
                        pict = ImageToPictureConverter.ImageToPictureDisp(Resource.refresh);
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return pict;
        }

        /// <summary>
        /// Visible by default. The policy button follows m_ShowPolicyButton. The setup wizard
        /// button and its separator appear only when the setup URL registry value is non-empty; a
        /// missing value converts to an empty string and hides them.
        /// </summary>
        public bool IsBtnVisible(IRibbonControl button)
        {
            bool isVisible = true;
            try
            {
                string control_id = button.Id;
                if (control_id == Constants.BTN_POSTEMAILTOPOLICY)
                {
                    if (!m_ShowPolicyButton)
                    {
                        isVisible = false;
                    }
                }
                else if (control_id == Constants.BTN_SETUPWIZARD || control_id == Constants.SetupWizardSeperator)
                {
                    object url = SmartOfficeClientLib.Registry.GetRegValue(Registry.CurrentUser, Constants.RegPath_SOASetupUrl, Constants.RegKey_SOASetupUrl);
                    isVisible = !string.IsNullOrEmpty(Convert.ToString(url));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return isVisible;
        }
        /// <summary>
        /// The main tab appears only in folders whose default item type is mail and whose display
        /// name is not the DELETED_ITEMS constant. The contact tab is limited to mail folders,
        /// deleted items included, and only above the 2007 version. Any other control, or any
        /// exception such as a null explorer, keeps the default of true.
        /// </summary>
        public bool IsTabVisible(IRibbonControl control)
        {
            bool isVisible = true;
            try
            {
                string control_id = control.Id;

                Outlook.MAPIFolder folder = m_Explorer.CurrentFolder;
                Outlook.OlItemType folderType = m_Explorer.CurrentFolder.DefaultItemType;

                if (control_id == Constants.TAB_SMARTOFFICE) // SmartOffice
                {
                    // The deleted items folder is recognized by comparing its display name with
                    // the constant, not by folder identity.
                    bool isDelItem = folder.Name == Constants.DELETED_ITEMS;
                    isVisible = (folderType == Outlook.OlItemType.olMailItem && !isDelItem) ? true : false;
                }
                else if (control_id == Constants.TAB_SMARTOFFICECONTACTPLUGIN && _OutlookVersion > Constants.OUTLOOK2007) // SmartOffice Contact Posting.
                {
                    isVisible = (folderType == Outlook.OlItemType.olMailItem) ? true : false;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return isVisible;
        }

        /// <summary>
        /// Only Separator1 can be shown, and it follows the policy button flag so it is never left
        /// beside a hidden button. Every other separator id, and any exception, returns false.
        /// </summary>
        public bool IsSeparatorVisible(IRibbonControl control)
        {
            try
            {
                string control_id = control.Id;
                if (control_id == Constants.Separator1)
                {
                    return m_ShowPolicyButton;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return false;
        }
        #endregion

        #region - PluginHelper functions -

        /// <summary>
        /// Opens the per-user options key read-only just to test whether it exists. If it is
        /// absent, full defaults are written; if it is present, RepairSettings runs and the key is
        /// closed. Only the second branch has an open key to close.
        /// </summary>
        private void CheckAndSetDefaults()
        {
            try
            {
                string strBaseKey = @"SOFTWARE\" + "Tortaza Inc" + @"\SmartMail\PostingOptions";
                RegistryKey prefKey = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.OpenBaseKey(Registry.CurrentUser)
                                                                                             .OpenSubKey(strBaseKey, false);
                if (prefKey == null)
                {
                    Setting.SetDefaultSettings();
                }
                else
                {
                    Setting.RepairSettings();
                    prefKey.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Expects seven comma-separated integers in the order SaveBarPosition writes them: left,
        /// top, row index, height, width, position, visible. For example, "10,20,1,26,300,1,1"
        /// places the bar at left 10, top 20 in row 1 with position value 1, and shows it. Fewer
        /// fields or a non-number throws, the error is logged, and the bar keeps its current state.
        /// </summary>
        private void LoadBarPosition()
        {
            try
            {
                string posInfo = Util.GetPostingOption(Setting.key_POSITION);
                if (!string.IsNullOrEmpty(posInfo))
                {
                    string[] posData = posInfo.Split(new string[] { "," }, StringSplitOptions.None);
                    int BarLeft = Convert.ToInt32(posData[0]);
                    int BarTop = Convert.ToInt32(posData[1]);
                    int BarRowIndex = Convert.ToInt32(posData[2]);
                    int BarHeight = Convert.ToInt32(posData[3]);
                    int BarWidth = Convert.ToInt32(posData[4]);
                    int BarPosition = Convert.ToInt32(posData[5]);
                    int BarVisible = Convert.ToInt32(posData[6]);

                    // Protection is removed and the bar hidden while it moves; visibility is then
                    // set from the stored flag.
                    m_SmartBar.Protection = Office.MsoBarProtection.msoBarNoProtection;
                    m_SmartBar.Visible = false;
                    m_SmartBar.Position = (Office.MsoBarPosition)BarPosition;
                    m_SmartBar.RowIndex = BarRowIndex;
                    m_SmartBar.Top = BarTop;
                    m_SmartBar.Left = BarLeft;
                    m_SmartBar.Visible = (BarVisible == 1) ? true : false;
                }
                else
                {
                    m_SmartBar.Visible = true;
                    m_SmartBar.Enabled = true;
                    m_SmartBar.Position = Microsoft.Office.Core.MsoBarPosition.msoBarTop;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Serializes the bar's geometry in the order LoadBarPosition parses it, with visibility
        /// written as 1 or 0. For example, a visible bar at left 10, top 20, row 1, height 26,
        /// width 300, position 1 becomes "10,20,1,26,300,1,1". Does nothing when no bar was
        /// created.
        /// </summary>
        private void SaveBarPosition()
        {
            try
            {
                if (m_SmartBar == null)
                {
                    return;
                }

                string posData = string.Empty;
                posData = Convert.ToString(m_SmartBar.Left) + Constants.COMMA;
                posData = posData + Convert.ToString(m_SmartBar.Top) + Constants.COMMA;
                posData = posData + Convert.ToString(m_SmartBar.RowIndex) + Constants.COMMA;
                posData = posData + Convert.ToString(m_SmartBar.Height) + Constants.COMMA;
                posData = posData + Convert.ToString(m_SmartBar.Width) + Constants.COMMA;
                posData = posData + Convert.ToString((int)m_SmartBar.Position) + Constants.COMMA;
                posData += Convert.ToString((m_SmartBar.Visible) ? 1 : 0);

                if (!string.IsNullOrEmpty(posData))
                {
                    Util.SetPostingOption(Setting.key_POSITION, posData);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// At or above the 2007 version, the bar button gets a picture together with a mask bitmap,
        /// and the mask supplies the transparent areas; below that version the button shows only
        /// its caption. Only icons 1 to 4 have bitmaps here. Any other id leaves both images null,
        /// and the conversion or assignment that follows then fails into the catch.
        /// </summary>
        private void AddButtonIcon(Office.CommandBarButton oCommandBarButton, eIcon eIconId)
        {
            try
            {
                if (_OutlookVersion >= Constants.OUTLOOK2007)
                {
                    Image btnIcon = null;
                    Image Mask = null;

                    switch (eIconId)
                    {
                        case eIcon.ICON_ID_1:
                            btnIcon = Image.FromHbitmap(Resource.SmartMailBtn.GetHbitmap());
                            Mask = Image.FromHbitmap(Resource.SmartMailBtnMask.GetHbitmap());
                            break;
                        case eIcon.ICON_ID_2:
                            btnIcon = Image.FromHbitmap(Resource.OptionBtn.GetHbitmap());
                            Mask = Image.FromHbitmap(Resource.OptionBtnMask.GetHbitmap());
                            break;
                        case eIcon.ICON_ID_3:
                            btnIcon = Image.FromHbitmap(Resource.logtrace.GetHbitmap());
                            Mask = Image.FromHbitmap(Resource.logtrace_mask.GetHbitmap());
                            break;
                        case eIcon.ICON_ID_4:
                            btnIcon = Image.FromHbitmap(Resource.GotoContact.GetHbitmap());
                            Mask = Image.FromHbitmap(Resource.GotoContactMask.GetHbitmap());
                            break;
                    }

                    stdole.IPictureDisp std1 = ImageToPictureConverter.ImageToPictureDisp(btnIcon);
                    stdole.IPictureDisp std2 = ImageToPictureConverter.ImageToPictureDisp(Mask);

                    oCommandBarButton.Picture = std1;
                    oCommandBarButton.Mask = std2;
                    oCommandBarButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                }
                else
                {
                    oCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonCaption;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        //since ribbon do not support ImageMso call, we will have to revert back to action image data 
        private void AddButtonIcon2(Office.CommandBarButton oCommandBarButton, eIcon eIconId)
        {
            try
            {
                if (_OutlookVersion >= Constants.OUTLOOK2007)
                {
                    Bitmap bmp = null;
                    switch (eIconId)
                    {
                        case eIcon.ICON_ID_3:
                            bmp = Resource.logtrace;
                            break;
                        case eIcon.ICON_ID_4:
                            bmp = Resource.GotoContactMask;
                            break;
                        case eIcon.ICON_ID_5:
                            bmp = Resource.newbus;
                            break;
                        case eIcon.ICON_ID_6:
                            bmp = Resource.Help_24;
                            break;
                        case eIcon.ICON_ID_7:
                            bmp = Resource.refresh16;
                            break;
                    }
                    // Opaque magenta (255, 0, 255) is the key color the resource bitmaps use for
                    // their background.
                    Color targetColor = System.Drawing.Color.FromArgb(255, 255, 0, 255);
                    //Getting background color of Menu from scheme.
                    Util.ReplaceColor(ref bmp, targetColor, SystemColors.MenuBar);

                    oCommandBarButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                    oCommandBarButton.Picture = ImageToPictureConverter.ImageToPictureDisp(bmp);
                }
                else
                {
                    oCommandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonCaption;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Same key color replacement as AddButtonIcon2, but for a bitmap the caller supplies.
        /// Below the 2007 version, nothing is changed, not even the button style.
        /// </summary>
        private void AddButtonIcon3(Office.CommandBarButton oCommandBarButton, Bitmap bmp)
        {
            try
            {
                if (_OutlookVersion >= Constants.OUTLOOK2007)
                {
                    Color targetColor = System.Drawing.Color.FromArgb(255, 255, 0, 255);
                    //Getting background color of Menu from scheme.
                    Util.ReplaceColor(ref bmp, targetColor, SystemColors.MenuBar);

                    oCommandBarButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
                    oCommandBarButton.Picture = ImageToPictureConverter.ImageToPictureDisp(bmp);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Takes the first element with the tag anywhere in the document and returns its text,
        /// including the text of nested elements. Returns an empty string when the tag is absent or
        /// on failure.
        /// </summary>
        string GetXElementValue(XDocument xdoc, string elementTagName)
        {
            string value = string.Empty;
            try
            {
                var elemnt = (from xml in xdoc.Descendants(elementTagName) select xml).FirstOrDefault();
                if (elemnt != null)
                {
                    value = elemnt.Value;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return value;
        }

        /// <summary>
        /// Returns the element's inner markup instead of its text, so nested mail data stays XML
        /// that SmartObject.FromXml can parse. For example, &lt;MailData&gt;&lt;a
        /// x="1"/&gt;&lt;/MailData&gt; yields &lt;a x="1"/&gt;.
        /// </summary>
        string GetXElementXml(XDocument xdoc, string elementTagName)
        {
            string value = string.Empty;
            try
            {
                var elemnt = (from xml in xdoc.Descendants(elementTagName) select xml).FirstOrDefault(); ;
                if (elemnt != null)
                {
                    System.Xml.XmlReader reader = elemnt.CreateReader();
                    reader.MoveToContent();
                    value = reader.ReadInnerXml();
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return value;
        }

        /// <summary>
        /// Reads the handoff file and takes the first mail element's text as base64 encoded UTF-8.
        /// It decodes that text, wraps it in a root element and fills each ref parameter from its
        /// tag; missing tags become empty strings. sAttachment stays null unless the attachments
        /// tag has content. The file is deleted only after everything has been read, so a failure
        /// leaves it on disk.
        /// </summary>
        private void ImportMailDetails(string filepath, ref string sComposeType, ref string sMailData,
                                    ref string sTo, ref string sCc, ref string sBcc, ref string sSubject, ref string[] sAttachment
                                    , ref string sEnableMailChain, ref string ContextID)
        {
            try
            {
                XDocument xdoc = null;
                string strContents = (from arr in XDocument.Load(filepath).Descendants(Constants.TAG_MAIL) select arr).FirstOrDefault().Value;
                // The decoded payload holds several top-level elements, which is not a valid XML
                // document on its own, so a single <mail> root is added before parsing.
                string xml = "<mail>" + Encoding.UTF8.GetString(Convert.FromBase64String(strContents)) + "</mail>";

                Util.LogException("\r\nSmartOffice Param's: " + xml + "\r\n");

                xdoc = XDocument.Parse(xml);
                sComposeType = GetXElementValue(xdoc, Constants.TAG_COMPOSETYPE);
                sMailData = GetXElementXml(xdoc, Constants.TAG_MAILDATA);
                sTo = GetXElementValue(xdoc, Constants.TAG_TO);
                sCc = GetXElementValue(xdoc, Constants.TAG_CC);
                sBcc = GetXElementValue(xdoc, Constants.TAG_BCC);
                sSubject = GetXElementValue(xdoc, Constants.TAG_SUBJECT);
                ContextID = GetXElementValue(xdoc, Constants.TAG_CONTEXT);
                string strAttachmenets = GetXElementValue(xdoc, Constants.TAG_ATTACHMENTS);
                if (!string.IsNullOrEmpty(strAttachmenets))
                {
                    // Paths are split on Constants.Separator and empty entries are dropped. For
                    // example, "a.pdf", two separators and "b.doc" give two paths.
                    sAttachment = strAttachmenets.Split(new string[] { Constants.Separator }, StringSplitOptions.RemoveEmptyEntries);
                }
                sEnableMailChain = GetXElementValue(xdoc, Constants.TAG_ENABLE_MAILCHAIN);

                // Removing the file keeps the same handoff from being applied again when another
                // window opens.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Fills a newly opened mail item from the handoff file. A missing compose type counts as
        /// 1. New mails get their recipients, subject and attachment files copied directly. Reply,
        /// reply-all and forward rebuild the item from stored mail XML. If that XML does not parse,
        /// the item is blanked and false is returned; otherwise the item is tagged with user
        /// properties that VerifySOPosting reads at send time.
        /// </summary>
        private bool ValidateItem_PostedFromSO(ref Outlook.MailItem oMailItem, string filepath)
        {
            bool blnResult = true;
            try
            {
                //Please do not re-order paramemter in function ImportMailDetails
                string sComposeType = string.Empty, sMailData = string.Empty, sTo = string.Empty;
                string sCc = string.Empty, sBcc = string.Empty, sSubject = string.Empty;
                string[] sAttachment = null;
                string sEnableMailChain = string.Empty; string ContextID = string.Empty;

                ImportMailDetails(filepath, ref sComposeType, ref sMailData, ref sTo, ref sCc, ref sBcc, ref sSubject, ref sAttachment, ref sEnableMailChain, ref ContextID);
                bool bMailNotFound = false;

                // A compose type that matches no case leaves the item as opened, but it still
                // receives the origin property below.
                int dMailComposeType = 1;
                if (!string.IsNullOrEmpty(sComposeType))
                {
                    dMailComposeType = Convert.ToInt32(sComposeType);
                }

                string ContextSubject = Util.GetSubjectFromContextID(ContextID);
                switch (dMailComposeType)
                {
                    case (int)eMailComposeType.NEW:
                        oMailItem.To = sTo;
                        oMailItem.CC = sCc;
                        oMailItem.BCC = sBcc;
                        // The context subject is appended only when mail chaining is "1" and a
                        // context subject exists. For example, subject "Quote" with context
                        // subject "Renewal" becomes "Quote; Renewal".
                        if (!string.IsNullOrEmpty(sEnableMailChain) && sEnableMailChain.Equals("1") && !string.IsNullOrEmpty(ContextSubject))
                        {
                            sSubject = sSubject + "; " + ContextSubject;
                        }
                        oMailItem.Subject = sSubject;

                        if (sAttachment != null)
                        {
                            foreach (string attachment in sAttachment)
                            {
                                oMailItem.Attachments.Add(attachment, Type.Missing, Type.Missing, Type.Missing);
                            }
                        }
                        break;
                    case (int)eMailComposeType.REPLY:
                        SmartObject oReply = SmartObject.FromXml(sMailData);
                        if (oReply != null)
                        {
                            CopyMail(ref oMailItem, oReply, eMailComposeType.REPLY);
                        }
                        else
                        {
                            bMailNotFound = true;
                        }
                        break;
                    case (int)eMailComposeType.REPLYALL:
                        SmartObject oReplyAll = SmartObject.FromXml(sMailData);
                        if (oReplyAll != null)
                        {
                            CopyMail(ref oMailItem, oReplyAll, eMailComposeType.REPLYALL);
                        }
                        else
                        {
                            bMailNotFound = true;
                        }
                        break;
                    case (int)eMailComposeType.FORWARD:
                        SmartObject oForward = SmartObject.FromXml(sMailData);
                        if (oForward != null)
                        {
                            CopyMail(ref oMailItem, oForward, eMailComposeType.FORWARD);
                        }
                        else
                        {
                            bMailNotFound = true;
                        }
                        break;
                }
                // Only the reply, reply-all and forward branches can set this flag, when their
                // stored mail data does not parse.
                if (bMailNotFound)
                {
                    blnResult = false;
                    CopyMail(ref oMailItem, null);
                    Util.LogException("\r\n\t" + ResourceHelper.Msg_MailNotFound);
                }
                else
                {
                    // Missing.Value fills the optional COM parameters of UserProperties.Add.
                    object missing = System.Reflection.Missing.Value;
                    Outlook.UserProperties props = oMailItem.UserProperties;
                    // This yes/no property is what VerifySOPosting later looks up to treat the
                    // item as sent from the companion application, which selects the SENT_FROM_SO
                    // posting option.
                    props.Add(Constants.USERPROP_FROMSO, Outlook.OlUserPropertyType.olYesNo, missing, missing).Value = true;
                    if (!string.IsNullOrEmpty(ContextID))
                    {
                        props.Add(Constants.USERPROP_CONTEXTID, Outlook.OlUserPropertyType.olText, missing, missing).Value = ContextID;
                    }
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                Util.LogException(ex);
            }
            return blnResult;
        }

        /// <summary>
        /// A null source blanks the recipients and subject; ValidateItem_PostedFromSO uses this
        /// when the stored mail cannot be parsed. Otherwise, resolved addresses per recipient type,
        /// the subject, the HTML body and the format are copied. Each attachment is saved to the
        /// temp folder, added, and then deleted, since Add copies the file contents into the item.
        /// </summary>
        private void CopyMail(ref Outlook.MailItem desMail, Outlook.MailItem srcMail)
        {
            try
            {
                if (srcMail == null)
                {
                    desMail.To = string.Empty;
                    desMail.CC = string.Empty;
                    desMail.BCC = string.Empty;
                    desMail.Subject = string.Empty;
                }
                else
                {
                    desMail.To = GetResolvedAddress(srcMail, Outlook.OlMailRecipientType.olTo);
                    desMail.CC = GetResolvedAddress(srcMail, Outlook.OlMailRecipientType.olCC);
                    desMail.BCC = GetResolvedAddress(srcMail, Outlook.OlMailRecipientType.olBCC);
                    desMail.Subject = srcMail.Subject;
                    desMail.HTMLBody = srcMail.HTMLBody;
                    desMail.BodyFormat = srcMail.BodyFormat;

                    foreach (Outlook.Attachment Attachment in srcMail.Attachments)
                    {
                        // GetAttachmentPath throws for a name that does not resolve to a file
                        // inside the folder. That exception ends the loop, so the remaining
                        // attachments are not copied.
                        string path = GetAttachmentPath(Path.GetTempPath(), Attachment.FileName);
                        Attachment.SaveAsFile(path);
                        desMail.Attachments.Add(path, Type.Missing, Type.Missing, Type.Missing);
                        System.IO.File.Delete(path);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a reply, reply-all or forward from a stored mail object. For the subject, every
        /// forward-prefix-plus-colon and then every reply-prefix-plus-colon is removed, wherever it
        /// appears, and one fresh prefix is added. With reply text R and forward text F, "R: F:
        /// Budget" becomes " Budget" after trimming and "R: Budget" at the end. The replacement is
        /// case-sensitive.
        /// </summary>
        private void CopyMail(ref Outlook.MailItem desMail, SmartObject srcMail, eMailComposeType eComposeType)
        {
            try
            {
                string sSubject = string.Empty;
                switch (eComposeType)
                {
                    case eMailComposeType.REPLY:
                        desMail.To = srcMail.GetAttrValue(EzMail.From);
                        sSubject = srcMail.GetAttrValue(EzMail.Subject);
                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", string.Empty);
                            if (!string.IsNullOrEmpty(sSubject))
                            {
                                sSubject = sSubject.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", string.Empty);
                            }
                        }
                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Trim();
                        }

                        sSubject = ResourceHelper.MAIL_REPLY_TEXT + ": " + sSubject;
                        desMail.Subject = sSubject;
                        desMail.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
                        desMail.HTMLBody = GetMailBody(srcMail.GetAttrValue(EzMail.Body));
                        break;
                    case eMailComposeType.REPLYALL:
                        // Reply-all sends to the old recipients plus the old sender. The joined
                        // list is split on commas and joined with semicolons, so old To "a@x,b@x"
                        // and From "c@x" give "a@x;b@x;c@x". With no old To, the sender string is
                        // used as is.
                        String sTo = srcMail.GetAttrValue(EzMail.From);
                        String sOldTo = srcMail.GetAttrValue(EzMail.To);
                        if (!string.IsNullOrEmpty(sOldTo))
                        {
                            sTo = sOldTo + "," + sTo;
                            String[] sContactList = sTo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            sTo = string.Join(";", sContactList);
                        }
                        desMail.To = sTo;

                        // Cc is converted the same way, and it is set only when the stored mail
                        // had one.
                        String sCc = srcMail.GetAttrValue(EzMail.Cc);
                        if (!string.IsNullOrEmpty(sCc))
                        {
                            String[] sContactList = sCc.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            sCc = string.Join(";", sContactList);
                            desMail.CC = sCc;
                        }
                        sSubject = srcMail.GetAttrValue(EzMail.Subject);

                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", string.Empty);
                            if (!string.IsNullOrEmpty(sSubject))
                            {
                                sSubject = sSubject.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", string.Empty);
                            }
                        }

                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Trim();
                        }
                        sSubject = ResourceHelper.MAIL_REPLY_TEXT + ": " + sSubject;
                        desMail.Subject = sSubject;
                        desMail.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
                        desMail.HTMLBody = GetMailBody(srcMail.GetAttrValue(EzMail.Body));
                        break;
                    case eMailComposeType.FORWARD:
                        // A forward starts with no recipients; only the subject, body and
                        // attachments are carried over.
                        desMail.To = string.Empty;
                        sSubject = srcMail.GetAttrValue(EzMail.Subject);
                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Replace(ResourceHelper.MAIL_FORWARD_TEXT + ":", string.Empty);
                            if (!string.IsNullOrEmpty(sSubject))
                            {
                                sSubject = sSubject.Replace(ResourceHelper.MAIL_REPLY_TEXT + ":", string.Empty);
                            }
                        }
                        if (!string.IsNullOrEmpty(sSubject))
                        {
                            sSubject = sSubject.Trim();
                        }
                        sSubject = ResourceHelper.MAIL_FORWARD_TEXT + ": " + sSubject;

                        desMail.Subject = sSubject;
                        desMail.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
                        desMail.HTMLBody = GetMailBody(srcMail.GetAttrValue(EzMail.Body));

                        // Stored attachments are base64 decoded into files in a subfolder of the
                        // temp directory named from the current time, with no zero padding. Month
                        // 1 day 12 and month 11 day 2 therefore both begin "112" before the year.
                        // An existing folder with that name is reused. The files are added to the
                        // mail and left on disk here.
                        SmartObjectArray soAttach = srcMail.GetArrayByName(EzMail.EZMailAttachments);
                        if (soAttach != null)
                        {
                            DateTime now = DateTime.Now;
                            string FolderName = String.Format("{0}{1}{2}_{3}{4}{5}", now.Month, now.Day, now.Year, now.Hour, now.Minute, now.Second);
                            string subFolderName = Path.Combine(Util.GetTempDirPath(), FolderName);
                            if (!Directory.Exists(subFolderName))
                                Directory.CreateDirectory(subFolderName);

                            int acount = soAttach.Count;
                            for (int i = 0; i < acount; i++)
                            {
                                SmartObject soNode = soAttach.GetAt(i);
                                string filepath = GetAttachmentPath(subFolderName, soNode.GetAttrValue("Name"));
                                byte[] data = Convert.FromBase64String(soNode.GetAttrValue("Attachment"));
                                FileStream fOut = File.Create(filepath);
                                fOut.Write(data, 0, data.GetLength(0));
                                fOut.Close();
                                desMail.Attachments.Add(filepath, Type.Missing, Type.Missing, Type.Missing);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Keeps only the file-name part of the given name and builds the full path under folder.
        /// The result must lie strictly inside the folder. A name of ".." resolves to the parent
        /// folder, and an empty or null name resolves to the folder itself; both fail the length or
        /// prefix check and raise IOException. Callers catch that exception.
        /// </summary>
        private static string GetAttachmentPath(string folder, string fileName)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string path = Path.GetFullPath(Path.Combine(root, Path.GetFileName(fileName ?? string.Empty)));
            if (path.Length <= root.Length || !path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Attachment name is not valid: " + fileName);
            }
            return path;
        }

        /// <summary>
        /// The stored body is base64 text. After decoding, encoded CR LF character references are
        /// replaced with a single space. A decoding failure is logged and returns an empty body.
        /// </summary>
        private string GetMailBody(string data)
        {
            string html = string.Empty;
            try
            {
                string body = Util.Base64ToString(data);
                if (!string.IsNullOrEmpty(body))
                {
                    body = body.Replace("&#13;&#10;", " ");
                }
                html = body;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return html;
        }

        /// <summary>
        /// Resolves all recipients, then walks the one-based collection and keeps the addresses
        /// whose type matches. The trailing comma is removed. For example, two To recipients and
        /// one Cc recipient, asked for To, give "a@x,b@x". Returns an empty string when no
        /// recipient has the type.
        /// </summary>
        private string GetResolvedAddress(Outlook.MailItem oMailItem, Outlook.OlMailRecipientType RecipientType)
        {
            string strContacts = string.Empty;
            try
            {
                Outlook.Recipients recips = oMailItem.Recipients;

                recips.ResolveAll();
                int ReceipCount = recips.Count;

                for (int i = 1; i <= ReceipCount; i++)
                {
                    Outlook.Recipient recip = recips[i];
                    recip.Resolve();

                    if (recip.Type == (int)RecipientType)
                    {
                        strContacts += recip.Address + Constants.COMMA;
                    }
                }
                if (strContacts.Length > 0)
                {
                    strContacts = strContacts.Remove(strContacts.Length - 1, 1);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strContacts;
        }

        /// <summary>
        /// Reads both stored options and returns the one that matches the mail's origin. A missing
        /// option falls back to PROMPT, and so does any conversion error, because iOption keeps its
        /// initial PROMPT value when the catch runs.
        /// </summary>
        private int GetPostingOption(bool bSentFromSmartOffice)
        {
            int iOption = (int)ePostingOptions.PROMPT;
            try
            {
                int iOpt_Sent_From_OL = (int)ePostingOptions.PROMPT;
                int iOpt_Sent_From_SO = (int)ePostingOptions.PROMPT;

                object posting = Util.GetPostingOption(Setting.key_SENT_FROM_SO);
                if (posting != null)
                {
                    iOpt_Sent_From_SO = Convert.ToInt32(posting);
                }
                posting = Util.GetPostingOption(Setting.key_SENT_FROM_OL);
                if (posting != null)
                {
                    iOpt_Sent_From_OL = Convert.ToInt32(posting);
                }
                iOption = (bSentFromSmartOffice) ? iOpt_Sent_From_SO : iOpt_Sent_From_OL;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return iOption;
        }

        /// <summary>
        /// PROMPT and NOPROMPT both require a login that is checked without prompting the user; if
        /// no user is logged in, false is returned at once. PROMPT asks with No as the default
        /// button. NOPROMPT posts without asking and turns off the posting dialog. NOPOSTING and
        /// unknown values return false and leave the dialog flag unchanged.
        /// </summary>
        private bool ProcessPostingOptions(bool bSentFromSO)
        {
            bool bProcessPosting = false;
            try
            {
                int iOption = GetPostingOption(bSentFromSO);
                switch (iOption)
                {
                    case (int)ePostingOptions.PROMPT:
                        if (!Util.IsUserLoggedIn(false))
                        {
                            return bProcessPosting;
                        }
                        bProcessPosting = (MessageBoxEx.Show(ResourceHelper.Msg_Confirmation,
                                                     ResourceHelper.AppName,
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Question,
                                                     MessageBoxDefaultButton.Button2, null) == DialogResult.Yes);
                        m_EnablePostingDialog = true;
                        break;
                    case (int)ePostingOptions.NOPROMPT:
                        if (!Util.IsUserLoggedIn(false))
                        {
                            return bProcessPosting;
                        }
                        bProcessPosting = true;
                        m_EnablePostingDialog = false;
                        break;
                    case (int)ePostingOptions.NOPOSTING:
                        bProcessPosting = false;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bProcessPosting;
        }

        /// <summary>
        /// Callers run DownloadMailAttachments first. OutlookHelper is given the shared map so it
        /// can find the saved attachment files by EntryID. If no mail object can be built, an error
        /// box is shown and nothing is posted. The context id is blanked unless context posting was
        /// enabled for this action.
        /// </summary>
        private void PostMail(Outlook._MailItem oMailItem, bool bFromSendEvent)
        {
            try
            {
                Util.LogMessage("PostMail called.");
                int iAdvancedOpt = GetAdvancedOptions();
                OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject)
                {
                    MailAttachmentMap = _MailAttachmentMap
                };
                int iAdvancedPostingOpt = oOutlookHelper.GetAdvancePostingOpt();
                SmartObject oMailObject = oOutlookHelper.GetSmartObject(oMailItem, bFromSendEvent);
                if (oMailObject == null)
                {
                    MessageBoxEx.Show(ResourceHelper.MSG_ERROR_CREATING_MAIL_OBJECT, ResourceHelper.AppName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        null);
                    return;
                }

                //Removing contextID from object, <ContextID = "">, so that latest context can be used while posting from outlook.
                if (!m_EnableContextPosting)
                {
                    oMailObject.SetAttrValue(Constants.USERPROP_CONTEXTID, string.Empty);
                }

                SmartPostHelper oPostHelper = new SmartPostHelper();
                oPostHelper.PostMail(oMailObject, m_EnablePostingDialog, iAdvancedOpt, iAdvancedPostingOpt);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Differs from PostMail in three ways: it downloads the attachments itself, it does not
        /// blank the context id, and it passes 0 as the last argument where PostMail passes the
        /// advanced posting option.
        /// </summary>
        private void PostMailToPolicyPCMNotes(Outlook._MailItem oMailItem, bool bFromSendEvent)
        {
            try
            {
                Util.LogMessage("PostMailToPolicyPCMNotes called.");
                int iAdvancedOpt = GetAdvancedOptions();
                DownloadMailAttachments(oMailItem);
                OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject)
                {
                    MailAttachmentMap = _MailAttachmentMap
                };
                SmartObject oMailObject = oOutlookHelper.GetSmartObject(oMailItem, bFromSendEvent);
                if (oMailObject == null)
                {
                    MessageBoxEx.Show(ResourceHelper.MSG_ERROR_CREATING_MAIL_OBJECT, ResourceHelper.AppName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        null);
                    return;
                }

                SmartPostHelper oPostHelper = new SmartPostHelper();
                oPostHelper.PostMailToPolicy(oMailObject, iAdvancedOpt,0);

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a bit set from three stored flags: 256 for posting contacts, 512 for no
        /// confirmation message and 1024 for adding the e-mail to the contact. The three branches
        /// equal the OR of the first two flags. For example, contacts on, confirmation shown and
        /// add e-mail on give 256 + 1024 = 1280. Failures return 0.
        /// </summary>
        private int GetAdvancedOptions()
        {
            int iOptions = 0;
            try
            {
                bool postContacts = false, NoConfirmationMsg = false;

                postContacts = Util.ToBool(Util.GetPostingOption(Setting.key_TAG_CONTACTS));
                NoConfirmationMsg = Util.ToBool(Util.GetPostingOption(Setting.key_CONFIRMATION_MSG));

                bool AddEmailInSmartOffice = Util.ToBool(Util.GetPostingOption(Setting.key_AddEmailToSOContact));

                if (postContacts && !NoConfirmationMsg)
                {
                    iOptions = 256;//POST_CONTACTS; 
                }
                else if (!postContacts && NoConfirmationMsg)
                {
                    iOptions = 512;//SO_CONFIRMATION;
                }
                else if (postContacts && NoConfirmationMsg)
                {
                    iOptions = (256 + 512);
                }

                if(AddEmailInSmartOffice)
                    iOptions += 1024;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return iOptions;

        }
        /// <summary>
        /// Posts a whole array with one set of advanced options and the current dialog flag. Each
        /// entry was already built with its own attachments, so the map is not needed per item
        /// here.
        /// </summary>
        private void PostMultipleMailItem(SmartObjectArray oSmartObjectArray)
        {
            try
            {
                int iAdvancedOpt = GetAdvancedOptions();
                OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject)
                {
                    MailAttachmentMap = _MailAttachmentMap
                };
                int iAdvancedPostingOpt = oOutlookHelper.GetAdvancePostingOpt();
                SmartPostHelper oPostHelper = new SmartPostHelper();
                oPostHelper.PostMultipleMailItems(oSmartObjectArray, m_EnablePostingDialog, iAdvancedOpt, iAdvancedPostingOpt);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// The stored value means "hide", so it is negated. A missing or empty value leaves the
        /// default of false, which keeps the policy button hidden. Errors are ignored without
        /// logging.
        /// </summary>
        private void GetPolicyButtonValue()
        {
            try
            {
                string hidePolicyButton = Util.GetPostingOption(Setting.key_HidePolicyButton);
                if (!string.IsNullOrEmpty(hidePolicyButton))
                {
                    m_ShowPolicyButton = !Util.ToBool(hidePolicyButton);
                }
            }
            catch (Exception)
            {
            }
        }

        private double GetOutlookVersion()
        {
            double version = 0;
            try
            {
                String[] vers = m_ApplicationObject.Version.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                if (vers != null)
                {
                    version = Util.ToDouble(vers[0] + "." + vers[1]);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return version;
        }

        /// <summary>
        /// For a mail with attachments, creates a folder with a five-character unique name under
        /// the attachment directory and maps the item's EntryID to it, replacing any earlier entry.
        /// Each attachment with a file name is saved there, except OLE objects and embedded items.
        /// A save failure is logged and skips only that attachment. Items without attachments get
        /// no map entry.
        /// </summary>
        private void DownloadMailAttachments(Outlook._MailItem oMailItem)
        {
            try
            {
                Outlook.Attachments attachments = oMailItem.Attachments;
                int numattachments = attachments.Count;
                string strFolder = string.Empty;
                if (numattachments > 0)
                {
                    string FolderName = SmartOfficeClientLib.Util.GetUniqueString(5);
                    strFolder = Path.Combine(Util.GetAttachmentDirPath(), FolderName);
                    DirectoryInfo Folder = new DirectoryInfo(strFolder);
                    if (!Folder.Exists)
                    {
                        Directory.CreateDirectory(Folder.FullName);
                    }

                    // Hashtable.Add throws on a duplicate key, so an older entry for the same item
                    // is removed first.
                    if (_MailAttachmentMap.ContainsKey(oMailItem.EntryID))
                    {
                        _MailAttachmentMap.Remove(oMailItem.EntryID);
                    }

                    _MailAttachmentMap.Add(oMailItem.EntryID, strFolder);
                }

                for (int i = 1; i <= numattachments; i++)
                {
                    Outlook.Attachment attachment = attachments[i];
                    if (attachment.Type != Outlook.OlAttachmentType.olOLE
                        && attachment.Type != Outlook.OlAttachmentType.olEmbeddeditem
                        && !string.IsNullOrEmpty(attachment.FileName))
                    {
                        try
                        {
                            string path = GetAttachmentPath(strFolder, attachment.FileName);
                            attachment.SaveAsFile(path);
                            //Setting creation date as now, to avoide deletion by antivirus.
                            File.SetCreationTime(path, DateTime.Now);
                            File.SetLastWriteTime(path, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            Util.LogException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// The companion application is started only when no session is active and the per-user
        /// launch flag converts to true. A flag stored as something other than a string fails the
        /// cast, and the error is logged.
        /// </summary>
        private void LaunchSBDXO()
        {
            try
            {
                if (!SIManager.Instance.CheckSession)
                {
                    object objFlag = SmartOfficeClientLib.Registry.GetRegValue(Registry.CurrentUser, Constants.RegPath_SODI, Constants.RegKey_Launch_SBDXO_With_Office);
                    if ((objFlag != null) && Converter.ToBool((string)objFlag))
                    {
                        SBDXOHelper.OpenSBDXO();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Stores the current user's address after OutlookHelper converts it to SMTP form. It then
        /// finds the first account whose SMTP address matches exactly, case included, and stores a
        /// type code: 1 for Exchange, 2, 3 or 4 for the three listed domains, and 0 otherwise. The
        /// domain tests ignore case. If no account matches, the stored type code is not changed.
        /// </summary>
        private void GetDefaultMailAddress()
        {
            try
            {
                string defaultEmail = m_ApplicationObject.Session.CurrentUser.Address;

                OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject);

                defaultEmail = oOutlookHelper.GetSMTPAddress(defaultEmail);
                
                SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_OLDefaultEmailAddress, defaultEmail, RegistryValueKind.String);

                //Getting accounts
                foreach (Outlook.Account acct in m_ApplicationObject.Session.Accounts)
                {
                    string smtpAddress = acct.SmtpAddress;
                    if (string.Equals(defaultEmail, smtpAddress))
                    {
                        if (acct.AccountType == Outlook.OlAccountType.olExchange)
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_EmailType, "1", RegistryValueKind.String);
                        }
                        else if (smtpAddress.IndexOf("@gmail.com", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_EmailType, "2", RegistryValueKind.String);
                        }
                        else if (smtpAddress.IndexOf("@Outlook.com", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_EmailType, "3", RegistryValueKind.String);
                        }
                        else if (smtpAddress.IndexOf("@Hotmail.com", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_EmailType, "4", RegistryValueKind.String);
                        }
                        else
                        {
                            SmartOfficeClientLib.Registry.SetRegValue(Registry.CurrentUser, Constants.RegPath_System, Constants.RegKey_EmailType, "0", RegistryValueKind.String);
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region - Explorer Events -
        /// <summary>
        /// Handles newly opened mail windows. A handoff window carries a base64 encoded file path
        /// in its To field. The path must decode to a non-empty, existing file; the user must be
        /// logged in; and the file must contain the class GUID. Only then is the item filled from
        /// that file. On every other path, the finally block releases the COM item.
        /// </summary>
        private void NewInspector_InspectorEvents(Outlook.Inspector oInspector)
        {
            object oItem = null;
            bool bSkipRelease = true;
            try
            {
                oItem = oInspector.CurrentItem;
                if (oItem is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    Microsoft.Office.Interop.Outlook.MailItem mailItem = (Outlook.MailItem)oItem;
                    string filePath = mailItem.To;
                    // An ordinary mail's To field does not decode to a path, so the window is left
                    // alone.
                    filePath = Util.Base64ToString(filePath);
                    if (string.IsNullOrEmpty(filePath))
                    {
                        Util.LogException("FilePath is missing");
                        return;
                    }
                    if (File.Exists(filePath))
                    {
                        if (!Util.IsUserLoggedIn(false))
                        {
                            return;
                        }
                        FileStream fsRead = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        if (fsRead == null)
                        {
                            Util.LogException("Could not open the export file: " + filePath);
                            return;
                        }
                        // The whole file is read into memory and decoded as UTF-8 before the GUID
                        // check.
                        Byte[] bytes = new Byte[fsRead.Length];
                        fsRead.Read(bytes, 0, (int)fsRead.Length);
                        fsRead.Close();
                        string ReceivedData = Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                        if (string.IsNullOrEmpty(ReceivedData) || !ReceivedData.Contains("D402371F-78D6-4A2F-BE15-8FD213F7295A"))
                        {
                            Util.LogException("Data does not contain the right ID: " + ReceivedData);
                            return;
                        }
                        ValidateItem_PostedFromSO(ref mailItem, filePath);
                        // Release is skipped once the item has been filled, so the item the window
                        // shows is not released.
                        bSkipRelease = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (oItem != null && bSkipRelease)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oItem);
                    System.GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// On older versions, the legacy controls are enabled only in mail folders other than
        /// deleted items, and the policy button is touched only while it is shown. On newer
        /// versions, invalidating the ribbon makes Outlook call IsTabVisible and the other
        /// callbacks again for the new folder.
        /// </summary>
        private void OnFolderSwitch_ExplorerEvents()
        {
            try
            {
                if (_OutlookVersion <= Constants.OUTLOOK2007)
                {
                    Outlook.MAPIFolder folder = m_Explorer.CurrentFolder;
                    Outlook.OlItemType folderType = m_Explorer.CurrentFolder.DefaultItemType;
                    bool isDelItem = folder.Name == Constants.DELETED_ITEMS;

                    m_SmartMailButton.Enabled = (folderType == Outlook.OlItemType.olMailItem && !isDelItem) ? true : false;
                    if (m_ShowPolicyButton)
                    {
                        m_SmartMailPolicyPCMButton.Enabled = (folderType == Outlook.OlItemType.olMailItem && !isDelItem) ? true : false;
                    }
                    m_GoToContactButton.Enabled = (folderType == Outlook.OlItemType.olMailItem && !isDelItem) ? true : false;
                    m_SmartMailPopup.Enabled = (folderType == Outlook.OlItemType.olMailItem && !isDelItem) ? true : false;
                }
                else
                {
                    if (_RibbonUIObject != null)
                    {
                        _RibbonUIObject.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion

        #region - Application Events -

        /// <summary>
        /// Adds this add-in's page to Outlook's Options dialog under the localized title.
        /// </summary>
        private void OptionsPagesAdd_ApplicationEvents(Outlook.PropertyPages Pages)
        {
            try
            {
                Pages.Add(new OptionPage(), ResourceHelper.OptionPageTitle);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Saves an unsaved item first, so that it has an EntryID and its user properties can be
        /// read. m_SentFromSO is reset and then set from the origin property. With
        /// CheckforPostingOption, the stored posting option decides the result; otherwise the
        /// result is just the origin flag. Any exception returns false.
        /// </summary>
        private bool VerifySOPosting(Outlook._MailItem oMailItem, bool CheckforPostingOption = true)
        {
            bool bResFlag = false;
            try
            {
                if (!oMailItem.Saved) { oMailItem.Save(); }
                Outlook.UserProperty oUserProp = null;
                m_SentFromSO = false;
                oUserProp = ((Outlook.MailItem)oMailItem).UserProperties.Find(Constants.USERPROP_FROMSO, true);
                if (oUserProp != null && oUserProp.IsUserProperty)
                {
                    m_SentFromSO = (bool)(oUserProp.Value);
                }

                if (CheckforPostingOption)
                {
                    bResFlag = ProcessPostingOptions(m_SentFromSO);
                }
                else
                {
                    bResFlag = m_SentFromSO;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return bResFlag;
        }

        /// <summary>
        /// bCancel is never changed, so the send continues whether or not posting happens. Posting
        /// a sent item keeps its context id, and its attachments are saved before PostMail builds
        /// the object. The map is cleared and the log flushed even on failure.
        /// </summary>
        private void ItemSend_ApplicationEvents(object oMailItem, ref bool bCancel)
        {
            try
            {
                if (oMailItem is Outlook._MailItem)
                {
                    if (!VerifySOPosting((Outlook._MailItem)oMailItem))
                    {
                        return;
                    }
                    m_EnableContextPosting = true;
                    DownloadMailAttachments((Outlook._MailItem)oMailItem);
                    PostMail((Outlook._MailItem)oMailItem, true);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the command bar handler with a null button, so both
        /// entry points share one implementation.
        /// </summary>
        public void SmartMailViewLogButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                Util.LogException(string.Empty);
                this.SmartMailViewLogButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Opens Windows Explorer on the parent of the log directory. Nothing happens if that
        /// folder does not exist.
        /// </summary>
        private void SmartMailViewLogButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                string strDirpath = Util.GetLogDirPath();
                strDirpath = Directory.GetParent(strDirpath).FullName;
                if (Directory.Exists(strDirpath))
                {
                    Process myProcess = new Process();
                    string strWinDir = System.Environment.GetEnvironmentVariable(Constants.WINDIR);
                    myProcess.StartInfo.FileName = strWinDir + "\\explorer.exe";
                    myProcess.StartInfo.Arguments = strDirpath;
                    myProcess.StartInfo.UseShellExecute = true;
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the command bar handler with a null button.
        /// </summary>
        public void SmartMailEmailLogButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                Util.LogException(string.Empty);
                this.SmartMailEmailLogButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Opens a new high-importance mail with the zipped log attached under its file name.
        /// Display(false) shows the mail without blocking Outlook. Nothing is created when the zip
        /// file does not exist.
        /// </summary>
        private void SmartMailEmailLogButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                SmartPostHelper oPostHelper = new SmartPostHelper();
                FileInfo fileinfo = new FileInfo(oPostHelper.GetZipLogFile());

                if (fileinfo.Exists)
                {
                    object missingType = Type.Missing;
                    object display = false;
                    Outlook._MailItem oMailItem = (Outlook.MailItem)m_ApplicationObject.CreateItem
                                                (Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                    oMailItem.Subject = ResourceHelper.EmailLogSubject;
                    oMailItem.Body = ResourceHelper.EmailLogBody;
                    oMailItem.Attachments.Add(fileinfo.FullName, missingType, missingType, fileinfo.Name);
                    oMailItem.Importance = Outlook.OlImportance.olImportanceHigh;
                    oMailItem.Display(display);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the command bar handler with a null button.
        /// </summary>
        public void SmartMailOptionButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.SmartMailOptionButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Refreshes the server information when the server is active, so the options form shows
        /// current values, and then opens the form modally.
        /// </summary>
        private void SmartMailOptionButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                if (SIManager.Instance.IsServerActive)
                {
                    SIManager.Instance.LoadSmartOfficeInfo();
                }

                FormOptionPage f = new FormOptionPage();
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback for the main post button. The attachment map is cleared again here as
        /// well as in the handler.
        /// </summary>
        public void SmartMailButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.SmartMailButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
            }
        }
        /// <summary>
        /// Posts the selected mails. With several items selected, mails from both origins are
        /// refused; otherwise the count is checked against the server's limit. A login is required,
        /// with a prompt. Several items are posted together, and any item with a context stops the
        /// whole batch. A single item with a context asks whether to post to that context. A
        /// selected non-mail item fails the conversion, and the error is logged.
        /// </summary>
        private void SmartMailButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                Outlook.Explorer oExplorer = m_ApplicationObject.ActiveExplorer();
                Outlook.OlItemType folderType = oExplorer.CurrentFolder.DefaultItemType;

                int mailSentFromSO = 0, mailSentFromOutlook = 0;
                if (folderType == Outlook.OlItemType.olMailItem)
                {
                    // Each click starts with the posting dialog on; only the single-item context
                    // prompt turns it off.
                    m_EnablePostingDialog = true;
                    Outlook.Selection selection = oExplorer.Selection;
                    Outlook._MailItem oMailItem = null;
                    int itemSelectedCount = selection.Count;
                    if (itemSelectedCount > 1)
                    {
                        for (int i = 1; i <= itemSelectedCount; i++)
                        {
                            oMailItem = selection[i];
                            if (oMailItem != null)
                            {
                                if (VerifySOPosting(oMailItem, false))
                                {
                                    mailSentFromSO++;
                                }
                                else
                                {
                                    mailSentFromOutlook++;
                                }
                            }
                        }
                        if (mailSentFromSO > 0 && mailSentFromOutlook > 0)
                        {
                            MessageBoxEx.Show(ResourceHelper.MSG_SENTFROMSO, ResourceHelper.AppName,
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Asterisk,
                                              null);
                            return;
                        }
                        else
                        {
                            // Server information is reloaded so the limit is current. For example,
                            // with a limit of 10, selecting 12 items shows the count message and
                            // posts nothing.
                            SIManager.Instance.LoadSmartOfficeInfo();
                            int maxEmails = SIManager.Instance.MultipleEmailPostingSize;
                            if (itemSelectedCount > maxEmails)
                            {
                                MessageBoxEx.Show(string.Format(ResourceHelper.MSG_MAIL_POSTING_COUNT, maxEmails), ResourceHelper.AppName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Asterisk,
                                               null);
                                return;
                            }
                        }
                    }
                    else if (itemSelectedCount == 1)
                    {
                        oMailItem = selection[1];
                        if (oMailItem != null)
                        {
                            // Called only for its side effect of setting m_SentFromSO for this
                            // item.
                            VerifySOPosting(oMailItem, false);
                        }
                    }
                    if (!Util.IsUserLoggedIn(true))
                    {
                        return;
                    }
                    if (itemSelectedCount > 1)
                    {
                        SmartObjectArray oSmartObjectArray = new SmartObjectArray();
                        oSmartObjectArray.Name = "Mails";
                        for (int i = 1; i <= itemSelectedCount; i++)
                        {
                            oMailItem = selection[i];
                            if (oMailItem != null)
                            {
                                DownloadMailAttachments(oMailItem);
                                OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject);
                                oOutlookHelper.MailAttachmentMap = _MailAttachmentMap;

                                string strContext = oOutlookHelper.GetContextFromMailItem(oMailItem);
                                if (!string.IsNullOrEmpty(strContext))
                                {
                                    MessageBoxEx.Show(ResourceHelper.Msg_MultiMailSelect_ContextPosting, ResourceHelper.AppName,
                                                      MessageBoxButtons.OK,
                                                      MessageBoxIcon.Asterisk,
                                                      null);
                                    return;
                                }

                                SmartObject oMailObject = oOutlookHelper.GetSmartObject(oMailItem, false);
                                if (oMailObject == null)
                                {
                                    MessageBoxEx.Show(ResourceHelper.MSG_ERROR_CREATING_MAIL_OBJECT, ResourceHelper.AppName,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error,
                                        null);
                                    return;
                                }
                                oSmartObjectArray.Add(oMailObject);
                                // The map is cleared after each item, so the next item's
                                // OutlookHelper sees only its own attachment folder.
                                _MailAttachmentMap.Clear();
                            }
                        }
                        PostMultipleMailItem(oSmartObjectArray);
                    }
                    else if (itemSelectedCount == 1)
                    {
                        oMailItem = selection[1];
                        if (oMailItem != null)
                        {
                            DownloadMailAttachments(oMailItem);
                            OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject);
                            oOutlookHelper.MailAttachmentMap = _MailAttachmentMap;
                            string strContext = oOutlookHelper.GetContextFromMailItem(oMailItem);
                            if (!string.IsNullOrEmpty(strContext))
                            {
                                DialogResult res = MessageBoxEx.Show(ResourceHelper.Msg_Context_Post_Confirmation,
                                                      ResourceHelper.AppName,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question,
                                                      null);
                                if (res == DialogResult.Yes)
                                {
                                    m_EnablePostingDialog = false;
                                    m_EnableContextPosting = true;
                                }
                                else
                                {
                                    m_EnablePostingDialog = true;
                                    m_EnableContextPosting = false;
                                }
                            }
                            PostMail(oMailItem, false);
                        }
                    }
                    else
                    {
                        MessageBoxEx.Show(ResourceHelper.Msg_NoRecordSelected, ResourceHelper.AppName,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk,
                                          null);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
                Util.LogFlush();
            }
        }

        /// <summary>
        /// Ribbon callback for the policy button; it clears the attachment map after the handler
        /// returns.
        /// </summary>
        public void SmartMailPolicyPCMButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.SmartMailPolicyPCMButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
            }
        }
        /// <summary>
        /// Posts one mail to policy notes. With several items selected, the user is asked; Yes
        /// takes only the first selected item, and No posts nothing. VerifySOPosting is called only
        /// to set m_SentFromSO.
        /// </summary>
        private void SmartMailPolicyPCMButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                Outlook.Explorer oExplorer = m_ApplicationObject.ActiveExplorer();
                Outlook.OlItemType folderType = oExplorer.CurrentFolder.DefaultItemType;
                if (folderType == Outlook.OlItemType.olMailItem)
                {
                    Outlook.Selection selection = oExplorer.Selection;
                    Outlook._MailItem oMailItem = null;
                    int itemSelectedCount = selection.Count;

                    if (itemSelectedCount > 1)
                    {
                        if (MessageBoxEx.Show(ResourceHelper.Msg_MultipleSelection, ResourceHelper.AppName,
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question,
                                                      null) == DialogResult.Yes)

                        {
                            oMailItem = selection[1];
                        }
                        if (oMailItem != null)
                        {
                            VerifySOPosting(oMailItem, false);
                            PostMailToPolicyPCMNotes(oMailItem,false);
                        }
                    }
                    else if (itemSelectedCount == 1)
                    {
                        oMailItem = selection[1];
                        if (oMailItem != null)
                        {
                            VerifySOPosting(oMailItem, false);
                            PostMailToPolicyPCMNotes(oMailItem, false);
                        }
                    }
                    else
                    {
                        MessageBoxEx.Show(ResourceHelper.Msg_NoRecordSelected, ResourceHelper.AppName,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Asterisk,
                                          null);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
                Util.LogFlush();
            }
        }


        /// <summary>
        /// Requires a login, with a prompt, and then resolves the sender of the first selected item
        /// to an SMTP address.
        /// </summary>
        private void GoToContactButton_Click_Event(Office.CommandBarButton cmdBarbutton, ref bool cancel)
        {
            try
            {
                Outlook.Explorer oExplorer = m_ApplicationObject.ActiveExplorer();
                Outlook.OlItemType folderType = oExplorer.CurrentFolder.DefaultItemType;
                if (folderType == Outlook.OlItemType.olMailItem)
                {
                    if (!Util.IsUserLoggedIn(true))
                    {
                        return;
                    }

                    Outlook.Selection selection = oExplorer.Selection;
                    int itemSelectedCount = selection.Count;
                    if (itemSelectedCount > 0)
                    {
                        Outlook._MailItem oMailItem = selection[1];
                        string strAddress = oMailItem.SenderEmailAddress;
                        OutlookHelper oOutlookHelper = new OutlookHelper(m_ApplicationObject);
                        strAddress = oOutlookHelper.GetSMTPAddress(strAddress);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the command bar handler with a null button.
        /// </summary>
        public void GoToContactButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.GoToContactButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the help handler; it clears the attachment map
        /// afterwards.
        /// </summary>
        public void SmartMailHelpButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.SmartMailHelpButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                _MailAttachmentMap.Clear();
            }
        }
        /// <summary>
        /// Passes the help URL to the shell, which opens it in the default handler.
        /// </summary>
        private void SmartMailHelpButton_Click_Event(Office.CommandBarButton Ctrl, ref bool cancel)
        {
            try
            {
                Process.Start(Constants.HELP_URL);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Ribbon callback that forwards to the command bar handler with a null button.
        /// </summary>
        public void SmartMailRefreshButton_Click_Event(IRibbonControl control)
        {
            try
            {
                bool cancel = false;
                this.SmartMailRefreshButton_Click_Event(null, ref cancel);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Looks for the updater in a "Common Files" folder beside the parent of the add-in's
        /// directory and starts it with the "-rc" argument. Nothing starts if the file is missing.
        /// </summary>
        private void SmartMailRefreshButton_Click_Event(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                String strUpdaterPath = Path.Combine(Directory.GetParent(Util.GetAssemblyPath()).FullName
                                                      , "Common Files", "SOUpdater.exe");
                Util.LogException("SOUpdater called : " + strUpdaterPath);
                if (File.Exists(strUpdaterPath))
                {
                    Process MyProcess = new Process();
                    MyProcess.StartInfo.FileName = strUpdaterPath;
                    MyProcess.StartInfo.Arguments = "-rc";
                    MyProcess.StartInfo.UseShellExecute = true;
                    MyProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    MyProcess.EnableRaisingEvents = true;
                    MyProcess.Start();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// On older versions, the command bar placement is saved when the explorer closes, so
        /// LoadBarPosition can restore it later. The log is flushed either way.
        /// </summary>
        private void OnClose_ExplorerEvents()
        {
            try
            {
                if (_OutlookVersion <= Constants.OUTLOOK2007)
                {
                    SaveBarPosition();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                Util.LogFlush();
            }
        }
        #endregion

        /// <summary>
        /// Icon ids start at 1. AddButtonIcon handles ids 1 to 4 and AddButtonIcon2 handles ids 3
        /// to 7; ids 3 and 4 select different bitmaps in each method.
        /// </summary>
        private enum eIcon
        {
            ICON_ID_1 = 1,
            ICON_ID_2,
            ICON_ID_3,
            ICON_ID_4,
            ICON_ID_5,
            ICON_ID_6,
            ICON_ID_7
        };
    };
}
