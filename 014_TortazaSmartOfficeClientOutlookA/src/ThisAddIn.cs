using System;
using Microsoft.Office.Tools;
using Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.PaneView.Controls;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// The add-in as Outlook's VSTO runtime starts it: on start-up it adds the mail task pane
    /// (OLPluginPane) and passes each selection change of the explorer on to it.
    /// </summary>
    public sealed partial class ThisAddIn
    {
        private OLPluginPane _PluginPane;
        private Outlook.Explorer _Explorer;

        /// <summary>
        /// The task pane that shows the selected mail's details (Show/Hide Pane toggles it).
        /// </summary>
        internal CustomTaskPane OlPane { get; private set; }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            try
            {
                _PluginPane = new OLPluginPane();
                OlPane = CustomTaskPanes.Add(_PluginPane, ResourceHelper.TXT_OLPLUGIN);
                OlPane.Visible = true;
                _Explorer = Application.ActiveExplorer();
                if (_Explorer != null)
                {
                    _Explorer.SelectionChange += new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(Explorer_SelectionChange);
                }
                TelemetryHelper.Instance.TrackEvent("Startup");
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void Explorer_SelectionChange()
        {
            try
            {
                if (OlPane != null && OlPane.Visible)
                {
                    _PluginPane.GetDetailsForMail();
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            if (_Explorer != null)
            {
                _Explorer.SelectionChange -= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(Explorer_SelectionChange);
            }
        }

        #region VSTO generated code
        private void InternalStartup()
        {
            this.Startup += new EventHandler(ThisAddIn_Startup);
            this.Shutdown += new EventHandler(ThisAddIn_Shutdown);
        }
        #endregion
    }
}
