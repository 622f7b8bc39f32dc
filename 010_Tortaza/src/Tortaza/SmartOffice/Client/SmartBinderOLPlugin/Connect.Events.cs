using System;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Office.Interop.Outlook;

namespace Tortaza.SmartOffice.Client.SmartBinderOLPlugin
{
    /// <summary>
    /// The rest of the add-in: the compose window that SmartBinder opens in Outlook
    /// ("OUTLOOK.EXE /c ipm.note /m &lt;param&gt;") carries in its To field the Base64 of
    /// "&lt;post&gt;&lt;clsid&gt;..&lt;/clsid&gt;&lt;path&gt;..&lt;/path&gt;&lt;/post&gt;". With this add-in's class id, a
    /// file path fills that window from the export file; a folder path sends its .eml files.
    /// </summary>
    public partial class Connect
    {
        public void OnBeginShutdown(ref Array custom)
        {
            try
            {
                if (_InspectorsObject != null)
                    ((InspectorsEvents_Event)_InspectorsObject).NewInspector -= new InspectorsEvents_NewInspectorEventHandler(NewInspector_InspectorsEvent);
                if (_MailItemObject != null)
                    ((ItemEvents_10_Event)_MailItemObject).Open -= new ItemEvents_10_OpenEventHandler(Open_MailItemEvent);
                _MailItemObject = null;
                _InspectorsObject = null;
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void AttachEventHandlers()
        {
            try
            {
                _InspectorsObject = _ApplicationObject.Inspectors;
                ((InspectorsEvents_Event)_InspectorsObject).NewInspector += new InspectorsEvents_NewInspectorEventHandler(NewInspector_InspectorsEvent);
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void NewInspector_InspectorsEvent(Inspector inspector)
        {
            try
            {
                MailItem mailItem = inspector.CurrentItem as MailItem;
                if (mailItem == null)
                    return;

                // Any other new mail (no Base64, no post element, another class id) is left alone.
                string param = Util.Base64ToString(mailItem.To).Trim().Trim('"');
                if (!param.StartsWith("<" + Constants.NODE_POST))
                    return;
                XDocument post = XDocument.Parse(param);
                string clsid = Util.GetXElementValue(post, Constants.NODE_CLSID).Trim('{', '}');
                if (!string.Equals(clsid, typeof(Connect).GUID.ToString(), StringComparison.OrdinalIgnoreCase))
                    return;
                string path = Util.GetXElementValue(post, Constants.NODE_PATH);
                m_ContexId = Util.GetXElementValue(post, Constants.NODE_CONTEXT);

                if (Directory.Exists(path))
                {
                    // Batch: the carrier window is closed and the folder's mails are sent in the
                    // background.
                    inspector.Close(1 /* olDiscard */);
                    Thread worker = new Thread(new ParameterizedThreadStart(StartMailProcess));
                    worker.SetApartmentState(ApartmentState.STA);
                    worker.Start(path);
                }
                else if (File.Exists(path))
                {
                    _MailItemObject = mailItem;
                    ValidateMailItem(path);
                    ((ItemEvents_10_Event)_MailItemObject).Open += new ItemEvents_10_OpenEventHandler(Open_MailItemEvent);
                }
                else
                {
                    Util.LogException("Export file not found: " + path);
                }
            }
            catch (System.Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
