using System;
using System.IO;
using System.Net;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// Uploads a user's log archive to the support FTP site named by the "ftp_url" value of
    /// HKCU\Software\Tortaza Inc\ApplicationUrls, under UserLog\&lt;user&gt;.
    /// </summary>
    internal class FTPConnect
    {
        /// <summary>Uploads %TEMP%\Tortaza Inc\UserLog\zipFileName; false when no site is set or the upload fails.</summary>
        public bool Upload(string userName, string zipFileName)
        {
            try
            {
                string site = Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.RegPath_ApplicationUrls, "ftp_url"));
                if (string.IsNullOrEmpty(site))
                    return false;

                string localFile = Path.Combine(Path.GetTempPath(), Constants.FTP_USERLOG_DIR, zipFileName);
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(site.TrimEnd('/') + "/UserLog/" + userName + "/" + zipFileName);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                using (Stream target = request.GetRequestStream())
                using (Stream source = File.OpenRead(localFile))
                    source.CopyTo(target);
                using (request.GetResponse())
                    return true;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                return false;
            }
        }
    }
}
