/*
 * Answers configuration queries from the config cache file and returns each match wrapped in
 * return and a devcpp-prefixed element name. Whenever the file is loaded or reloaded, the
 * sodownloads section of a second cache file is copied into the loaded document before any query
 * runs, so queries see the merged result. Each load builds a new document, so the merge is redone
 * on every reload. Failures at any step are logged and give an empty string.
 */
using System;
using System.Xml;
using System.IO;

namespace Tortaza.SmartOffice.Client.SOCacheLib
{
    internal class Config : CacheFile
    {
        /// <summary>
        /// Get config node for devcpp
        /// </summary>
        /// <param name="Node">Node Name e.g. Node =  tracking.functionlevelloging will return
        ///                     <return><devcpp.tracking.functionlevelloging>Node InnerXml</devcpp.tracking.functionlevelloging></return>
        /// </param>
        /// <returns>Returns string.Empty if error</returns>
        public string GetSOConfig(string Node)
        {
            string strReturn = string.Empty;
            try
            {
                bool blnSuccess = true;
                if (!IsFileLoaded)
                {
                    // The merge must come right after the load, because it edits the document
                    // LoadFile just created. It runs only when the load succeeded, and a failed
                    // merge does not stop the query.
                    blnSuccess = LoadFile(Constants.FILE_NAME_CONFIG);
                    if (blnSuccess)
                    {
                        MergeSODownloads();
                    }
                }
                if (blnSuccess)
                {
                    if (!String.IsNullOrEmpty(Node))
                    {
                        // Example: Node tracking.functionlevelloging becomes the XPath
                        // return/devcpp/tracking/functionlevelloging, so each dot in Node marks
                        // one element level.
                        string strNode = "return.devcpp." + Node;
                        strNode = strNode.Replace(".", "/");
                        XmlNode nData = Document.SelectSingleNode(strNode);
                        if (nData != null)
                        {
                            // A null or empty Node, or a path that matches no element, leaves the
                            // result empty; only the first match is used.
                            strReturn = String.Format("<return><devcpp.{0}>{1}</devcpp.{2}></return>", Node, nData.InnerXml, Node);
                        }
                    }
                }
                else
                {
                    Util.LogMessage("File load fail " + Constants.FILE_NAME_CONFIG);
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
            return strReturn;
        }

        /// <summary>
        /// Copies the inner XML of the element named devcpp.sodownloads under return in the
        /// downloads file into a new sodownloads element appended under return/devcpp. A missing
        /// downloads file or source element leaves the loaded document unchanged.
        /// </summary>
        private void MergeSODownloads()
        {
            try
            {
                //merge sodownloads
                string soversion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetSOVersion();
                string sodownloadpath = string.Format(@"{0}\{1}\{2}\{3}\{4}",
                                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                    Constants.DIR_ROOT_NAME,
                                    Constants.DIR_SBDXO_CACHEFOLDER_NAME,
                                    soversion,
                                    Constants.FILE_NAME_SODOWNLOADS);
                if (File.Exists(sodownloadpath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(sodownloadpath);
                    XmlNode nDown = doc.SelectSingleNode("return/devcpp.sodownloads");
                    if (nDown != null)
                    {
                        string strDownInnerXML = nDown.InnerXml;
                        XmlNode nDevCPP = Document.SelectSingleNode("return/devcpp");
                        XmlNode nDevdowns = nDevCPP.SelectSingleNode("sodownloads");
                        if (nDevdowns != null)
                        {
                            // Removing the existing element first leaves one sodownloads section,
                            // the downloaded one, instead of the file's own plus a copy.
                            nDevCPP.RemoveChild(nDevdowns);
                        }
                        nDevdowns = Document.CreateNode(XmlNodeType.Element, "sodownloads", string.Empty);                        
                        nDevdowns.InnerXml = strDownInnerXML;
                        nDevCPP.AppendChild(nDevdowns);
                    }
                }
            }
            catch (Exception exc)
            {
                Util.LogException(exc);
            }
        }       
    }
}
