/*
 * Copies a file after creating the destination's parent folder if it is missing. Returns true only
 * when the source exists and the copy finishes. A missing source, or any exception such as an
 * existing target with overwrite false, gives false, and exceptions are logged.
 */
using System;
using System.IO;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.IO
{
    public static class File
    {
        public static bool Copy(string sourceFilePath,string destinationFilePath , bool overwrite = true)
        {
            bool ret = false;
            try
            {
                if (System.IO.File.Exists(sourceFilePath))
                {
                    string parentDir = Directory.GetParent(destinationFilePath).FullName;
                    if(!Directory.Exists(parentDir))
                    {
                        Directory.CreateDirectory(parentDir);
                    }
                    System.IO.File.Copy(sourceFilePath, destinationFilePath, overwrite);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
            }
            return ret;
        }
    }
}
