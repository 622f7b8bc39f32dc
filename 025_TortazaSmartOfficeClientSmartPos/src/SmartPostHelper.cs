using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartPostEXPlugin
{
    /// <summary>
    /// Hands "|"-separated paths to SmartPost.exe: writes them as a "File" SmartObject (FileProp
    /// and ItemProp keys) to a UTF-8 parameter file and starts the program registered for
    /// SmartOffice.SmartPost.SmartPostClass with the Base64 of that file's path, which SmartPost
    /// decodes and posts. An upload from SmartOffice (SmartDocPost) also passes its contact,
    /// context and link.
    /// </summary>
    class SmartPostHelper
    {
        /// <summary>
        /// The single item is a folder: it is posted with its subfolders as a linked directory.
        /// </summary>
        public bool IsDirectorySelected { get; set; }
        public bool InvokeFromSO { get; set; }
        public string CurrentContact { get; set; }
        public string CurrentContext { get; set; }
        public string LinkId { get; set; }
        public string LinkTable { get; set; }
        public string AlwaysZip { get; set; }

        public void PostToSO(string files)
        {
            try
            {
                string[] items = files.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                bool multiple = items.Length > 1;

                SmartObject oFile = new SmartObject();
                oFile.Name = "File";
                oFile.SetAttrValue(FileProp.AppName, ResourceHelper.APPNAME);
                oFile.SetAttrValue(FileProp.MakeZip, multiple ? "1" : "0");
                oFile.SetAttrValue(FileProp.Description, multiple || items.Length == 0 ? string.Empty : Path.GetFileName(items[0].TrimEnd('\\', '/')));
                oFile.SetAttrValue(FileProp.ZipFilePath, string.Empty);
                oFile.SetAttrValue(FileProp.ZipPassword, string.Empty);
                oFile.SetAttrValue(FileProp.LinkOnly, "0");
                oFile.SetAttrValue(FileProp.LinkedDirectory, IsDirectorySelected ? "1" : "0");
                oFile.SetAttrValue(FileProp.LinkId, LinkId ?? string.Empty);
                oFile.SetAttrValue(FileProp.LinkTable, LinkTable ?? string.Empty);
                // A link given by SmartOffice names the record, so no contact is asked for.
                oFile.SetAttrValue(FileProp.HideContactUI, string.IsNullOrEmpty(LinkId) ? "0" : "1");
                oFile.SetAttrValue(FileProp.AlwaysZip, AlwaysZip ?? string.Empty);
                oFile.SetAttrValue(FileProp.InvokeFromSO, InvokeFromSO ? "1" : "0");
                oFile.SetAttrValue(FileProp.CurrentContact, CurrentContact ?? string.Empty);
                oFile.SetAttrValue(FileProp.CurrentContext, CurrentContext ?? string.Empty);
                // Tag contacts, link only and make zip are offered.
                oFile.SetAttrValue("__UIOptions", "352");

                SmartObjectArray oItems = new SmartObjectArray();
                oItems.Name = FileProp.Items;
                foreach (string item in items)
                {
                    SmartObject oItem = new SmartObject();
                    oItem.SetAttrValue(ItemProp.URL, Path.GetFullPath(item));
                    oItem.SetAttrValue(ItemProp.IncludeSubDir, IsDirectorySelected ? "1" : "0");
                    oItems.Add(oItem);
                }
                // No path (an upload without a browse): one item with an empty URL, which SmartPost
                // takes as a posting whose files are picked in its own form.
                if (items.Length == 0)
                {
                    SmartObject oItem = new SmartObject();
                    oItem.SetAttrValue(ItemProp.URL, string.Empty);
                    oItem.SetAttrValue(ItemProp.IncludeSubDir, "0");
                    oItems.Add(oItem);
                }
                oFile.AppendSmartObjectArray(oItems);

                string paramFile = Util.GetParamFilePath();
                File.WriteAllBytes(paramFile, Encoding.UTF8.GetBytes(oFile.ToXml()));
                Util.LogMessage("Parameter file: " + paramFile);

                RunSmartPost(paramFile);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void RunSmartPost(string paramFile)
        {
            string path = Registry.GetPathFromProgid("SmartOffice.SmartPost.SmartPostClass");
            if (!File.Exists(path))
            {
                Util.LogMessage("SmartPost.exe not found.");
                return;
            }
            Process process = new Process();
            process.StartInfo.FileName = path;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Arguments = "\"" + paramFile.String2Base64() + "\"";
            process.Start();
        }
    }
}
