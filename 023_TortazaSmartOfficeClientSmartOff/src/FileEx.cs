using System;
using System.IO;
using System.Text;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Reads and writes whole text files as UTF-8. Failures are logged and leave the text or the
    /// file as they were.
    /// </summary>
    public class FileEx
    {
        public bool Read(string FilePath, ref string Text)
        {
            bool status = false;
            try
            {
                Text = File.ReadAllText(FilePath, Encoding.UTF8);
                status = true;
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return status;
        }

        /// <summary>
        /// An empty path is replaced by a new response file, whose name is handed back.
        /// </summary>
        public bool Write(ref string FilePath, string Text)
        {
            bool status = false;
            try
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    FilePath = new Util().GetResponseFile();
                }
                File.WriteAllText(FilePath, Text ?? string.Empty, new UTF8Encoding(false));
                status = true;
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return status;
        }
    }
}
