/*
 * Packs the application's temp log folder into a zip, uploads it to an Azure blob container, and
 * then opens the mail client through Util.SendMail. UploadtoCloud drives the whole flow. CreateZip
 * builds the archive, the storage account details come from an XML config node fetched through
 * SIHelper, and the blob name is built from the server URL, office, user and today's date. If the
 * account name or key is empty, or a step throws after the zip exists, the folder holding the zip
 * is opened instead so the user can reach it. ProgressBar text is updated along the way, and
 * ProgressBar.End is called on every path.
 */
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    class CloudHelper
    {
        public CloudHelper()
        {

        }

        internal void UploadtoCloud()
        {
            string zipfilepath = string.Empty;
            try
            {

                //Compress SO log files and stopwatch file
                ProgressBar.SetText("Compressing log files...");
                // CreateZip returns an empty string on failure, and File.Exists on an empty path
                // is false, so the method stops here without touching storage.
                zipfilepath = CreateZip();
                if (!File.Exists(zipfilepath))
                {
                    return;
                }

                //Retrieve storage account from connection-string             
                var configxml = XDocument.Parse(SIHelper.Instance.GetSOConfigInfo(Constants.SOCONFIG_AZURE_SDI_LOGS));
                // If a node is absent, FirstOrDefault gives null and .Value throws; the catch
                // below then logs the error and opens the zip folder.
                string endpoint = configxml.Descendants(Constants.SOCONFIG_NODE_END_POINT).FirstOrDefault().Value;
                string accountname = configxml.Descendants(Constants.SOCONFIG_NODE_ACCOUNT_NAME).FirstOrDefault().Value;
                string accountkey = configxml.Descendants(Constants.SOCONFIG_NODE_ACCOUNT_KEY).FirstOrDefault().Value;
                // Only the account name and key are required; an empty endpoint falls back to the
                // default one below.
                if (string.IsNullOrEmpty(accountname) || string.IsNullOrEmpty(accountkey))
                {
                    //Azure not configured, log files will be saved to Temp. and gets opened in file explorer.
                    Process.Start(Directory.GetParent(zipfilepath).FullName);
                    return;
                }
                // The account is reached at the configured blob end point, or over https with the
                // default endpoint suffix built by the storage library when none is set.
                CloudStorageAccount storageAccount = CloudStorageAccount.Parse(string.Format("DefaultEndpointsProtocol=https;AccountName={0};AccountKey={1}", accountname, accountkey) + (string.IsNullOrEmpty(endpoint) ? string.Empty : ";BlobEndpoint=" + endpoint));

                //// Create the blob client.
                CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();


                //Retrieve a reference to container.
                CloudBlobContainer container = blobClient.GetContainerReference(Constants.AZURE_CONTAINER_NAME);

                //// Create a new container, if it does not exist.
                container.CreateIfNotExists();


                string serveravailable = SIHelper.Instance.SOUrl;
                Uri requris = new Uri(serveravailable);
                serveravailable = requris.Host;
                foreach (string urlpath in requris.Segments)
                {
                    string segmentpath = urlpath.Trim(new char[] { '/' });
                    serveravailable = serveravailable + ((!string.IsNullOrEmpty(segmentpath)) ? "_" + segmentpath : string.Empty);
                }
                Util.LogMessage("Server: " + serveravailable);

                string officename = SIHelper.Instance.SOOfficeName;
                string username = SIHelper.Instance.SOUserName;

                // The blob name is server/office/user/yyyy_MM_dd/<COMPANY_NAME>.zip, where the
                // slashes act as virtual folders in the container. The invariant culture keeps the
                // date format fixed whatever the user's locale. A second upload by the same user
                // on the same day targets the same blob name.
                string folderpath = string.Format("{0}/{1}/{2}/{3}/{4}", serveravailable, officename, username, DateTime.Now.ToString("yyyy_MM_dd", System.Globalization.CultureInfo.InvariantCulture), Constants.COMPANY_NAME + ".zip");
                Util.LogMessage("Complete Path: " + folderpath);


                //// Retrieve reference to a blob (foldername/filename)
                CloudBlockBlob blockBlob = container.GetBlockBlobReference(folderpath);

                //// Upload filearchive to the blob.

                if (File.Exists(zipfilepath))
                {
                    Util.LogMessage("Uploading to cloud.");
                    ProgressBar.SetText("Uploading compressed logs...");
                    using (FileStream stream = File.OpenRead(zipfilepath))
                    {
                        blockBlob.UploadFromStream(stream);
                    }
                }
                ProgressBar.SetText("Opening email client...");
                // The mail client is opened only when no exception occurred above.
                Util.SendMail(officename, username);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                // The folder is opened only if the zip exists, so the user can still reach the
                // archive after a failed upload.
                if (File.Exists(zipfilepath))
                {
                    Process.Start(Directory.GetParent(zipfilepath).FullName);
                }
            }
            finally
            {
                // This also runs after the early returns, so the progress bar is closed on every
                // path.
                ProgressBar.End();
                Util.LogMessage("Upload to cloud completed");
            }
        }

        /// <summary>
        /// Zips the temp subfolder named by Constants.COMPANY_NAME into
        /// &lt;temp&gt;\&lt;DIR_ZIPLOG_FOLDER_NAME&gt;\&lt;COMPANY_NAME&gt;.zip and returns that
        /// path, or an empty string if anything throws.
        /// </summary>
        private string CreateZip()
        {
            string zipfilepath = string.Empty;
            try
            {
                Util.LogMessage("Zipping started");

                string folderToBeZipped = Path.Combine(Path.GetTempPath(), Constants.COMPANY_NAME);
                string zipLocation = Path.Combine(Path.GetTempPath(), Constants.DIR_ZIPLOG_FOLDER_NAME);
                // The archive goes into a sibling temp folder, so it does not sit inside the
                // folder being zipped.
                if (!Directory.Exists(zipLocation))
                {
                    Directory.CreateDirectory(zipLocation);
                }
                string zipFileName = Path.Combine(zipLocation, Constants.COMPANY_NAME) + ".zip";

                // ZipFile.CreateFromDirectory throws if the destination file already exists, so an
                // archive from an earlier run is removed first.
                if (File.Exists(zipFileName))
                {
                    File.Delete(zipFileName);
                }
                // The final true makes the base folder itself the top-level entry in the archive.
                ZipFile.CreateFromDirectory(folderToBeZipped, zipFileName, CompressionLevel.Optimal, true);
                zipfilepath = zipFileName;

                Util.LogMessage("Zipping Done");
                Util.LogMessage("ZipFileName : " + zipFileName);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return zipfilepath;
        }
    }
}
