using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// The hidden main window Program runs: once shown it starts the job of the input file
    /// (dynamic report or export list), which shows its own dialogs, and then closes, which ends
    /// the program. The first commit holds no template upload code, so an upload file only logs
    /// that and closes.
    /// </summary>
    internal class Form_Main : Form
    {
        internal EnumInfo.eProcessType ProcessType { get; set; }
        internal string InputXml { get; set; }

        public Form_Main()
        {
            Text = ResourceHelper.APPNAME;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-2000, -2000);
            Size = new Size(1, 1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                switch (ProcessType)
                {
                    case EnumInfo.eProcessType.DYNAMIC_REPORT:
                        new DynamicReport().Run(InputXml);
                        break;
                    case EnumInfo.eProcessType.EXPORT_LIST:
                        new ExportList().Run(InputXml);
                        break;
                    default:
                        Util.LogMessage(string.Format("No handling for {0}: {1}", ProcessType, InputXml));
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                Close();
            }
        }
    }
}
