using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    /// <summary>
    /// Upload from SmartOffice: SmartDocumentBridge finds this exe by the ProgId below and starts it
    /// with "/u &lt;param.xml&gt;", the file holding the request's upload element
    /// (uid, currentcontact, currentcontext, LinkId, LinkTable, AlwaysZip, ShowBrowse). ShowBrowse
    /// "1" asks for files, "2" for a folder; otherwise SmartPost's own form picks them. The
    /// selection goes to SmartPost with the contact and context of the upload.
    /// </summary>
    [Guid("5C1D1A3E-7B0F-4C53-9A43-2E7C3F1D8B64")]
    [ProgId("SmartOffice.SmartPostEXPlugin.SmartDocPost")]
    public class SmartDocPost
    {
        public void Run(string paramFile)
        {
            try
            {
                XElement upload = null;
                if (File.Exists(paramFile))
                {
                    XDocument doc = XDocument.Load(paramFile);
                    upload = doc.Descendants("upload").FirstOrDefault();
                }
                if (upload == null)
                {
                    Util.LogMessage("No upload element in " + paramFile);
                    EzMessageBox.ShowMessage(ResourceHelper.MSG_ERROR_IN_PARAM, ResourceHelper.SMARTDOCPOST_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string files = string.Empty;
                bool isDirectory = false;
                string showBrowse = Attr(upload, Constants.ShowBrowse);
                if (showBrowse == "1")
                {
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        dialog.Title = ResourceHelper.SEL_FILE2POST;
                        dialog.Multiselect = true;
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;
                        files = string.Join("|", dialog.FileNames);
                    }
                }
                else if (showBrowse == "2")
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        dialog.Description = ResourceHelper.SEL_FOLDER2POST;
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;
                        files = dialog.SelectedPath;
                        isDirectory = true;
                    }
                }

                SmartPostHelper helper = new SmartPostHelper();
                helper.IsDirectorySelected = isDirectory;
                helper.InvokeFromSO = true;
                helper.CurrentContact = Attr(upload, "currentcontact");
                helper.CurrentContext = Attr(upload, "currentcontext");
                helper.LinkId = Attr(upload, Constants.LinkId);
                helper.LinkTable = Attr(upload, Constants.LinkTable);
                helper.AlwaysZip = Attr(upload, Constants.AlwaysZip);
                helper.PostToSO(files);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        static string Attr(XElement element, string name)
        {
            XAttribute attr = element.Attribute(name);
            return attr == null ? string.Empty : attr.Value;
        }
    }
}
