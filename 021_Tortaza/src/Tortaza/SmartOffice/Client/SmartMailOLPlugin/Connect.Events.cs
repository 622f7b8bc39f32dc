using System;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    /// <summary>
    /// The rest of the add-in: hooking Outlook's events, the toolbar of Outlook 2007 and earlier,
    /// and shutdown.
    /// </summary>
    public partial class Connect
    {
        /// <summary>
        /// msoControlButton and msoControlPopup, the control types of CommandBarControls.Add.
        /// </summary>
        private const int CONTROL_BUTTON = 1;
        private const int CONTROL_POPUP = 10;

        public void OnBeginShutdown(ref Array custom)
        {
            try
            {
                DetachEventHandlers();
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

        /// <summary>
        /// Sending (auto-post), the Options dialog (option page), the explorer's folder switch and
        /// close (ribbon or toolbar state, toolbar position) and new inspectors (compose requests
        /// of SmartOffice).
        /// </summary>
        private void AttachEventHandlers()
        {
            try
            {
                m_Explorer = m_ApplicationObject.ActiveExplorer();
                m_Inspectors = m_ApplicationObject.Inspectors;

                Outlook.ApplicationEvents_11_Event appEvents = (Outlook.ApplicationEvents_11_Event)m_ApplicationObject;
                appEvents.ItemSend += new Outlook.ApplicationEvents_11_ItemSendEventHandler(ItemSend_ApplicationEvents);
                appEvents.OptionsPagesAdd += new Outlook.ApplicationEvents_11_OptionsPagesAddEventHandler(OptionsPagesAdd_ApplicationEvents);

                if (m_Explorer != null)
                {
                    Outlook.ExplorerEvents_10_Event explorerEvents = (Outlook.ExplorerEvents_10_Event)m_Explorer;
                    explorerEvents.FolderSwitch += new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(OnFolderSwitch_ExplorerEvents);
                    explorerEvents.Close += new Outlook.ExplorerEvents_10_CloseEventHandler(OnClose_ExplorerEvents);
                }

                ((Outlook.InspectorsEvents_Event)m_Inspectors).NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(NewInspector_InspectorEvents);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void DetachEventHandlers()
        {
            if (m_ApplicationObject != null)
            {
                Outlook.ApplicationEvents_11_Event appEvents = (Outlook.ApplicationEvents_11_Event)m_ApplicationObject;
                appEvents.ItemSend -= new Outlook.ApplicationEvents_11_ItemSendEventHandler(ItemSend_ApplicationEvents);
                appEvents.OptionsPagesAdd -= new Outlook.ApplicationEvents_11_OptionsPagesAddEventHandler(OptionsPagesAdd_ApplicationEvents);
            }
            if (m_Explorer != null)
            {
                Outlook.ExplorerEvents_10_Event explorerEvents = (Outlook.ExplorerEvents_10_Event)m_Explorer;
                explorerEvents.FolderSwitch -= new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(OnFolderSwitch_ExplorerEvents);
                explorerEvents.Close -= new Outlook.ExplorerEvents_10_CloseEventHandler(OnClose_ExplorerEvents);
            }
            if (m_Inspectors != null)
            {
                ((Outlook.InspectorsEvents_Event)m_Inspectors).NewInspector -= new Outlook.InspectorsEvents_NewInspectorEventHandler(NewInspector_InspectorEvents);
            }
        }

        /// <summary>
        /// The SmartMail toolbar of Outlook 2007 and earlier: post, post to policy and go to
        /// contact, and a SmartMail menu with options, view log, e-mail log, help and refresh; each
        /// button runs the same handler as its ribbon twin. The bar goes where it was last saved.
        /// </summary>
        private void AddButton()
        {
            try
            {
                object missing = Type.Missing;
                Office.CommandBars oCommandBars = (Office.CommandBars)m_ApplicationObject.ActiveExplorer().CommandBars;
                m_SmartBar = oCommandBars.Add(ResourceHelper.OptionPopupName, Office.MsoBarPosition.msoBarTop, false, true);

                m_SmartMailButton = AddBarButton(m_SmartBar.Controls, ResourceHelper.PostButtonName, ResourceHelper.PostButtonToolTip, SmartMailButton_Click_Event);
                AddButtonIcon(m_SmartMailButton, eIcon.ICON_ID_1);

                m_SmartMailPolicyPCMButton = AddBarButton(m_SmartBar.Controls, ResourceHelper.PolicyPCMButtonName, ResourceHelper.PolicyPCMButtonToolTip, SmartMailPolicyPCMButton_Click_Event);
                AddButtonIcon2(m_SmartMailPolicyPCMButton, eIcon.ICON_ID_5);
                m_SmartMailPolicyPCMButton.Visible = m_ShowPolicyButton;

                m_GoToContactButton = AddBarButton(m_SmartBar.Controls, ResourceHelper.GoToContactButtonName, ResourceHelper.GoToContactButtonToolTip, GoToContactButton_Click_Event);
                AddButtonIcon(m_GoToContactButton, eIcon.ICON_ID_4);

                m_SmartMailPopup = (Office.CommandBarPopup)m_SmartBar.Controls.Add(CONTROL_POPUP, missing, missing, missing, true);
                m_SmartMailPopup.Caption = ResourceHelper.OptionPopupName;
                m_SmartMailPopup.Tag = ResourceHelper.OptionPopupName;

                m_SmartMailOptionButton = AddBarButton(m_SmartMailPopup.Controls, ResourceHelper.OptionButtonName, ResourceHelper.OptionButtonToolTip, SmartMailOptionButton_Click_Event);
                AddButtonIcon(m_SmartMailOptionButton, eIcon.ICON_ID_2);

                m_SmartMailViewLog = AddBarButton(m_SmartMailPopup.Controls, ResourceHelper.ViewLogButtonName, ResourceHelper.ViewLogButtonToolTip, SmartMailViewLogButton_Click_Event);
                m_SmartMailViewLog.BeginGroup = true;
                AddButtonIcon2(m_SmartMailViewLog, eIcon.ICON_ID_3);

                m_SmartMailEmailLog = AddBarButton(m_SmartMailPopup.Controls, ResourceHelper.EMailLogButtonName, ResourceHelper.EmailLogButtonToolTip, SmartMailEmailLogButton_Click_Event);
                AddButtonIcon3(m_SmartMailEmailLog, Resource.EmaillogBtn);

                m_SmartMailHelpButton = AddBarButton(m_SmartMailPopup.Controls, ResourceHelper.BTN_HELP_NAME, ResourceHelper.BTN_HELP_TOOLTIP, SmartMailHelpButton_Click_Event);
                m_SmartMailHelpButton.BeginGroup = true;
                AddButtonIcon2(m_SmartMailHelpButton, eIcon.ICON_ID_6);

                m_SmartMailRefreshButton = AddBarButton(m_SmartMailPopup.Controls, ResourceHelper.BTN_REFRESH_NAME, ResourceHelper.BTN_REFRESH_TOOLTIP, SmartMailRefreshButton_Click_Event);
                AddButtonIcon2(m_SmartMailRefreshButton, eIcon.ICON_ID_7);

                LoadBarPosition();
                OnFolderSwitch_ExplorerEvents();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private Office.CommandBarButton AddBarButton(Office.CommandBarControls controls, string caption, string tooltip, Office._CommandBarButtonEvents_ClickEventHandler click)
        {
            object missing = Type.Missing;
            Office.CommandBarButton button = (Office.CommandBarButton)controls.Add(CONTROL_BUTTON, missing, missing, missing, true);
            button.Caption = caption;
            button.Tag = caption;
            button.TooltipText = tooltip;
            button.Click += click;
            return button;
        }
    }
}
