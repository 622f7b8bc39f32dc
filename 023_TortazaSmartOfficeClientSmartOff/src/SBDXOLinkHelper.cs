/*
 * Connects this client to a COM object found in the Windows Running Object Table, and sends XML
 * requests on its behalf. Most public calls look the object up fresh. They then either read
 * session values straight from it or build an XML request from an embedded template and exchange
 * it over HTTP. Templates are parsed once per instance into _ResquestsMap. SendRequest turns the
 * template text into a request file and hands it to SendFile, which gets encrypted credentials
 * from the COM object, retries through ExecuteRequest, trims and writes the reply, and grades it
 * with SIRequestStatus. Role, licence, lookup-relation and config queries use a lazily created
 * SOCacheLibHelper, and most methods log exceptions and return an empty or default value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SBDXOLink;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Keeps no COM reference between calls. Each instance owns its own template cache, its
    /// last-error fields and its cache helper.
    /// </summary>
    public class SBDXOLinkHelper
    {
        /// <summary>
        /// This field and _LastErrorCode are cleared and then set only by the private
        /// ValidateResponse, so they describe the most recently checked reply.
        /// </summary>
        private string _LastErrorText = string.Empty;
        /// <summary>
        /// Maps a template id to the first descendant element of the SIRequest element with that
        /// id. GetRequestXML fills it on first use.
        /// </summary>
        private Dictionary<string, XElement> _ResquestsMap;
        /// <summary>
        /// Appended to the request URL as the AppName value and passed to HttpClient on every
        /// attempt.
        /// </summary>
        private string _AppName = string.Empty;
        private int _LastErrorCode;
        /// <summary>
        /// Null until a role, licence, lookup-relation or config call needs it, then reused for the
        /// life of this instance.
        /// </summary>
        private SOCacheLibHelper _SOCacheHelper;

        public SBDXOLinkHelper(string AppName)
        {
            // A null or empty name falls back to Constants.APP_NAME before spaces are replaced.
            // For example, "My App" becomes "My_App".
            _AppName = string.IsNullOrEmpty(AppName) ? Constants.APP_NAME : AppName;
            _AppName = _AppName.Replace(" ", "_");
            _ResquestsMap = new Dictionary<string, XElement>();
        }

        #region Private methods

        /// <summary>
        /// Rewrites the request file in place so that its first header element holds only a
        /// KeepSession element. SendFile calls it from its finally block, so this runs after every
        /// send, whether it failed or not. A file with no header element is left as it is, and load
        /// or save errors are only logged.
        /// </summary>
        private void RemoveCustomFileHeader(string RequestFileName)
        {
            try
            {
                //Ticket #955841. Dec 29, 2014: If there are multiple active sessions in SI, its throwing an error saying multiple session found. 
                //To avoid this behaviour removed current Session details from request file. 
                XmlDocument doc = new XmlDocument();
                doc.Load(RequestFileName);
                XmlNodeList lstHeaders = doc.GetElementsByTagName("header");
                if (lstHeaders != null && lstHeaders.Count > 0)
                {
                    string str = "<KeepSession/>";
                    // Setting InnerXml drops every existing child of the header, not just session
                    // data.
                    lstHeaders[0].InnerXml = str;
                    doc.Save(RequestFileName);
                }
            }
            catch(Exception ex) { 
                LogWriterFactory.GetLogWriter("").LogException(ex);
            }
        }
        /// <summary>
        /// Fills linfo from the credential blob the COM object returns. It returns true only when
        /// the blob is non-empty and decrypts to non-empty XML. It returns false when the object is
        /// absent, the blob is empty, or anything throws, such as decrypted text that isn't XML; in
        /// that last case linfo may already be partly filled.
        /// </summary>
        private bool GetDetailFromSBDXOLink(ref LoginInfo linfo)
        {
            bool status = false;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();

                if (isbdx != null)
                {
                    // A fixed key sent with name; the COM object's answer for this pair is the
                    // encrypted blob.
                    string guidKey = "YOUR-CREDENTIAL-KEY-GUID";
                    // A new 10-character string from Util.GetUniqueString goes to the COM call and
                    // is reused below as the decryption key, so each call decrypts with the string
                    // it asked with.
                    string name = Util.GetUniqueString(10);
                    string guidValue = isbdx.GetLoginCredential(guidKey, name);
                    if (!string.IsNullOrEmpty(guidValue))
                    {
                        Encryption enc = new Encryption();
                        enc.EncryptionKey = name;
                        guidValue = enc.Decrypt(guidValue);
                        if (!string.IsNullOrEmpty(guidValue))
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(guidValue);
                            linfo.xmlengineurl = Xml.GetNodeValue(xmlDoc.DocumentElement, "url");
                            linfo.officename = Xml.GetNodeValue(xmlDoc.DocumentElement, "office");
                            linfo.username = Xml.GetNodeValue(xmlDoc.DocumentElement, "user");
                            linfo.password = Xml.GetNodeValue(xmlDoc.DocumentElement, "password");
                            linfo.dxourl = Xml.GetNodeValue(xmlDoc.DocumentElement, "dxourl");
                            linfo.sitename = Xml.GetNodeValue(xmlDoc.DocumentElement, "sitename");
                            linfo.dxousername = Xml.GetNodeValue(xmlDoc.DocumentElement, "dxousername");
                            linfo.adpname = Xml.GetNodeValue(xmlDoc.DocumentElement, "adpname");
                            linfo.adpuser = Xml.GetNodeValue(xmlDoc.DocumentElement, "adpuser");
                            linfo.adppwd = Xml.GetNodeValue(xmlDoc.DocumentElement, "adppwd");
                            // The presence of DXO credentials is judged from sitename alone.
                            // SendFile uses this flag to choose dxourl over xmlengineurl.
                            linfo.HasDXOCredential = string.IsNullOrEmpty(linfo.sitename) ? false : true;

                            status = true;
                        }
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return status;
        }

        /// <summary>
        /// Scans the ROT moniker by moniker and returns the first object whose display name
        /// contains the fixed id string, cast to ISBDXOLink. A moniker whose name lookup, object
        /// fetch or cast throws is skipped, and the scan goes on. It returns null if nothing
        /// matches or the table can't be read.
        /// </summary>
        private ISBDXOLink GetSBDXOLinkFromROT()
        {
            //Ticket#  965609 - Support for the 64bit version of SmartOffice. 
            ISBDXOLink ibsxo = null;
            try
            {
                IBindCtx bndCtx;
                // The bind context supplies the ROT and is also needed by GetDisplayName below.
                Native.CreateBindCtx(0, out bndCtx);

                IRunningObjectTable ROT;
                bndCtx.GetRunningObjectTable(out ROT);
                IEnumMoniker monikers;
                ROT.EnumRunning(out monikers);
                // A one-slot array with IntPtr.Zero as the fetched-count pointer pulls one moniker
                // per Next call. Next returns 0 (S_OK) while it still fetched one.
                IMoniker[] rotMoniker = new IMoniker[1];
                IntPtr pNumwFetched = IntPtr.Zero;

                while (monikers.Next(1, rotMoniker, pNumwFetched) == 0)
                {
                    try
                    {
                        string monikerName;
                        rotMoniker[0].GetDisplayName(bndCtx, null, out monikerName);
                        // A case-insensitive substring test, so any display name containing the id
                        // matches, and the first in enumeration order wins.
                        if (monikerName.IndexOf("{A5077E75-CCBA-4C18-917C-0C4D9CBB0289}", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            object comObject;
                            ROT.GetObject(rotMoniker[0], out comObject);

                            ibsxo = (ISBDXOLink)comObject;
                            break;
                        }
                    }
                    catch (Exception) { ibsxo = null; }
                }
                // Reached only when the scan ends normally. An exception thrown outside the inner
                // try jumps past it.
                bndCtx.ReleaseBoundObjects();
            }
            catch (Exception) { }
            finally
            {
                // Logging sits in finally so that both "no match" and "table unreadable" are
                // recorded.
                if (ibsxo == null)
                {
                    LogWriterFactory.GetLogWriter("").LogException("SmartBridgeDXOLink not found in ROT.");
                }
            }
            return ibsxo;
        }

        /// <summary>
        /// Returns a detached XmlNode for the template with RequestId. On first use, every
        /// SIRequest element in Resources.Request is stored under its id attribute. A duplicate id
        /// makes Add throw; that is logged, and the map keeps only the entries added before it.
        /// Because Count is then above zero, the map is never rebuilt.
        /// </summary>
        private XmlNode GetRequestXML(string RequestId)
        {
            XmlNode node = null;
            try
            {
                if (_ResquestsMap.Count <= 0)
                {
                    foreach (XElement gleaningElement in XDocument.Parse(Resources.Request).Descendants("SIRequest"))
                    {
                        string id = gleaningElement.Attribute("id").Value;
                        _ResquestsMap.Add(id, gleaningElement.Descendants().FirstOrDefault());
                    }
                }
                if (_ResquestsMap.ContainsKey(RequestId))
                {
                    XElement rElement = _ResquestsMap[RequestId];
                    // GetXmlNode returns the whole XmlDocument. Since the element's string form
                    // has no declaration, ChildNodes.Item(0) is the template element itself.
                    node = GetXmlNode(rElement).ChildNodes.Item(0);
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return node.Clone();
        }

        /// <summary>
        /// Moves an XElement into the DOM API by reparsing its string form into a new XmlDocument.
        /// There is no exception handling here, so parse errors reach the caller.
        /// </summary>
        private XmlNode GetXmlNode(XElement element)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(element.ToString());
            return xmlDoc;
        }

        /// <summary>
        /// Connects in-memory XML to the file-based SendFile. Util supplies a request file for
        /// requestXml and a response file path, SendFile does the exchange, and the response file
        /// is read back. SendFile's status is discarded, so callers judge success from the text
        /// alone; any exception yields an empty string.
        /// </summary>
        private string SendRequest(string requestXml)
        {
            string response = string.Empty;
            try
            {
                Util util = new Util();
                string reqFileName = util.GetRequestFile(requestXml);
                string resFileName = util.GetResponseFile();
                SendFile(reqFileName, resFileName);

                FileEx fileEx = new FileEx();
                fileEx.Read(resFileName, ref response);
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return response;
        }

        /// <summary>
        /// Sends the request up to three times. It succeeds on the first reply that HttpClient
        /// reports as sent and that holds a response element. Waits are delay times power, with
        /// power doubling: 5 s after the first failure and 10 s after the second. The third failure
        /// stores that last reply in responsexml and returns false. On success, responsexml gets
        /// the reply and retry is zeroed to end the loop.
        /// </summary>
        private bool ExecuteRequest(LoginInfo linfo, string requestxml, ref string responsexml)
        {
            bool status = false;
            try
            {
                int delay = 5000;//5 seconds
                int retry = 3;
                int power = 1;

                do
                {
                    // The request text is never changed, so every attempt sends the same bytes.
                    string request = requestxml;
                    string response = string.Empty;

                    // The project's own HttpClient type: it takes LoginInfo and the app name and
                    // returns the reply through ref.
                    HttpClient httpClient = new HttpClient();
                    if (httpClient.SendRequest(linfo, _AppName, request, ref response) && HasRequestExecuted(response))
                    {
                        status = true;
                        retry = 0;
                        responsexml = response;
                    }
                    else
                    {
                        retry--;
                        if (retry > 0)
                        {
                            int delayTime = delay * power;

                            LogWriterFactory.GetLogWriter("").LogMessage(response, true);
                            LogWriterFactory.GetLogWriter("").LogMessage(string.Format("Retrying request after {0} seconds.", delayTime / 1000));

                            System.Threading.Thread.Sleep(delayTime);
                            power *= 2;
                        }
                        else
                        {
                            responsexml = response;
                        }
                    }
                } while (retry > 0);
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return status;
        }

        /// <summary>
        /// Finds the file registered for the given ProgID, then starts the executable named here
        /// from that same folder with "/logoff". It does not wait for the process to exit. Failures
        /// such as an empty or missing path are logged only.
        /// </summary>
        private void LogOffSBDXO()
        {
            try
            {
                //Ticket #988694 - EA - DxoSi Communication fix. 
                string DxoSibrowserPath = Registry.GetPathFromProgid("SmartOffice.SBDXOLink");
                FileInfo fInfo = new FileInfo(DxoSibrowserPath);

                // Only the directory of the registered path is kept; the file name is swapped for
                // the executable to launch.
                DxoSibrowserPath = Path.Combine(fInfo.Directory.FullName, "SmartBridgeDXO.exe");

                ProcessStartInfo processStartInfo = new ProcessStartInfo(DxoSibrowserPath, "/logoff");
                Process.Start(processStartInfo);

            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
        }

        /// <summary>
        /// Resets the last error, then returns false in two cases. The first is when the reply
        /// contains the service-unavailable text; the code is then set to 503. The second is when
        /// the reply has an error element; its text is taken, and its code attribute if present.
        /// Otherwise it returns true. Empty or non-XML text makes XDocument.Parse throw, which is
        /// logged and returns false with the error fields still clear.
        /// </summary>
        private bool ValidateResponse(string xmlresponse)
        {
            bool status = true;
            try
            {
                //Clear
                _LastErrorCode = 0;
                _LastErrorText = string.Empty;

                // Check whether the service is available
                if (! string.IsNullOrEmpty(xmlresponse))
                {
                    string pageNotFoundHTMLSign = Constants.SIERROR_TXT_SERVICE_UNAVAILABLE;

                    if(xmlresponse.Contains(pageNotFoundHTMLSign) == true)
                    {
                        // A fixed 503 here, whereas SIRequestStatus.ValidateResponse takes its
                        // code from Constants.SIERROR_CODE_SERVICE_UNAVAILABLE.
                        _LastErrorCode = 503;
                        _LastErrorText = "ERROR_SERVICE_UNAVAILABLE";
                        return false;
                    }
                }

                IEnumerable<XElement> element = XDocument.Parse(xmlresponse).Descendants(Constants.TXT_ERROR);

                // Only the first error element is read; any later ones are ignored.
                if (element.Count() > 0)
                {
                    status = false;
                    XElement errorNode = element.ElementAt(0);
                    if (errorNode != null)
                    {
                        //Pickup Error Text
                        _LastErrorText = errorNode.Value;

                        //Pickup Error Code
                        XAttribute errorAttrib = errorNode.Attribute(Constants.TXT_CODE);
                        if (errorAttrib != null)
                        {
                            _LastErrorCode = Converter.ToInt(errorAttrib.Value);
                        }
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); status = false; }

            return status;
        }

        /// <summary>
        /// Returns true when the reply is non-empty, parses as XML and has a response element at
        /// any depth. An error element inside doesn't matter here, so a well-formed error reply
        /// still counts as executed and stops ExecuteRequest's retries. Text that fails to parse is
        /// logged and counts as not executed, which causes a retry.
        /// </summary>
        private bool HasRequestExecuted(string xmlresponse)
        {
            bool status = false;
            try
            {
                if (!string.IsNullOrEmpty(xmlresponse) &&
                    XDocument.Parse(xmlresponse).Descendants("response").FirstOrDefault() != null)
                {
                    status = true;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return status;
        }
        #endregion

        /// <summary>
        /// Returns true only when the COM object is missing from the ROT while at least one process
        /// with the given name is running. If the object is found, the process list isn't checked.
        /// </summary>
        public bool HasROTIssue()
        {
            bool status = false;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx == null)
                {
                    // GetProcessesByName takes the name without the ".exe" extension.
                    Process[] process = Process.GetProcessesByName("SmartBridgeDXO");
                    status = process.Length > 0;//Indicates that SmartBridgeDXO process running in the system, which leads to a ROT issue.
                }
            }
            catch (Exception ex) {  LogWriterFactory.GetLogWriter("").LogException(ex);  }
            return status;
        }
        /// <summary>
        /// Reads reqFile as UTF-8 and sends it with credentials from the COM object. It then writes
        /// the reply, possibly trimmed, to resFile and grades it into the returned SIRequestStatus.
        /// That status starts as Error, so an early return for missing credentials, or any
        /// exception, gives Error with code 0 and empty text. The finally block rewrites the
        /// request header on every path, including that early return.
        /// </summary>
        public SIRequestStatus SendFile(string reqFile, string resFile)
        {
            SIRequestStatus sirequest = new SIRequestStatus();
            string xmlurl = string.Empty;
            try
            {
                // A missing response file is replaced by a fresh path from Util. The new path
                // lives only in this call and is never returned to the caller.
                if(!File.Exists(resFile))
                {
                    Util util = new Util();
                    resFile = util.GetResponseFile();
                }

                LoginInfo linfo = new LoginInfo();

                if (!GetDetailFromSBDXOLink(ref linfo))
                {
                    LogWriterFactory.GetLogWriter("").LogException("Fail to get login credintial from SBDXOLink.");
                    return sirequest;
                }
                // if dxocredential do not hit Xml Engine
                xmlurl = linfo.HasDXOCredential ? linfo.dxourl : linfo.xmlengineurl;

                if(xmlurl.Contains("?AppName="))
                {
                    xmlurl = xmlurl.Substring(0, xmlurl.IndexOf("?AppName="));
                }
                xmlurl = xmlurl + "?AppName=" + _AppName;

                string request = File.ReadAllText(reqFile, Encoding.UTF8);
                string response = string.Empty;

                // The boolean result is ignored. After a failure the last reply, which may be
                // empty, is still written and graded.
                ExecuteRequest(linfo, request, ref response);
                // E1022559, Shrink SI xml packet.
                if (linfo.HasDXOCredential && !string.IsNullOrEmpty(response))
                {
                    XDocument xDoc = XDocument.Parse(response);
                    string dxocost = string.Empty;
                    // Get dxoproxy comment node
                    foreach(XComment comment in xDoc.DescendantNodes().OfType<XComment>())
                    {
                        if(comment.Parent.Name == "dxoproxy-response" && comment.Value.Contains("Cost"))
                        {
                            dxocost = "DxoProxy " + comment.Value;
                            break;
                        }
                    }

                    XElement responseNode = xDoc.Descendants("response").FirstOrDefault();
                    if (responseNode != null)
                    {
                        if (!string.IsNullOrEmpty(dxocost))
                        {
                            responseNode.Add(new XComment(dxocost));
                        }

                        response = responseNode.ToString();
                    }
                }

                FileEx fileEx = new FileEx();
                // Passed by ref, so FileEx.Write can change the path it writes to.
                fileEx.Write(ref resFile, response);

                // Grading uses the same trimmed text that was written to resFile.
                sirequest.ValidateResponse(response);

                if(sirequest.Status == SIRequestStatus.eStatus.Error)
                {
                    //Client ticket#883709 Logoff (MessageBox instance) after every call to Net Transact only when user got logged-off from Smart Office.
                    if (sirequest.ErrorCode == Constants.SIERROR_CODE_LOGINFAILED || sirequest.ErrorCode == Constants.SIERROR_CODE_ACCTLOCKED)
                    {
                        LogOffSBDXO();
                    }

                    LogWriterFactory.GetLogWriter("").LogMessage("Url being Hit :: " + xmlurl);
                }
            }
            catch (Exception ex)
            {
                LogWriterFactory.GetLogWriter("").LogMessage("Url being Hit :: " + xmlurl);
                LogWriterFactory.GetLogWriter("").LogException(ex);
            }
            finally
            {
                //Ticket #955841. Dec 29, 2014
                RemoveCustomFileHeader(reqFile);
            }
            return sirequest;
        }

        /// <summary>
        /// Returns true only when the COM object exists, reports a live session itself, and a
        /// SESSION_CHECK request comes back without an error element or the service-unavailable
        /// text. An empty reply from SendRequest fails to parse in ValidateResponse and gives
        /// false.
        /// </summary>
        public bool CheckSession()
        {
            bool status = false;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null && isbdx.CheckSession())
                {
                    XmlNode xmlNode = GetRequestXML(SIRequestResponse.RequestID_SESSION_CHECK);
                    string response = SendRequest(xmlNode.OuterXml);
                    status = ValidateResponse(response);
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return status;
        }

        /// <summary>
        /// Like the getters that follow it and GetSOURL, looks the COM object up fresh on each call
        /// and returns its value. It returns an empty string when the object is absent or the call
        /// throws.
        /// </summary>
        public string GetOfficeID()
        {
            var officeId = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    officeId = isbdx.GetOfficeID();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return officeId;
        }

        public string GetOfficeIDStr()
        {
            var officeIdstr = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    officeIdstr = isbdx.GetOfficeIDStr();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return officeIdstr;
        }

        public string GetOfficeName()
        {
            string officename = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    officename = isbdx.GetOfficeName();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return officename;
        }

        public string GetUserID()
        {
            string userid = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    userid = isbdx.GetUserID();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return userid;
        }

        public string GetUserIDStr()
        {
            string useridstr = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    useridstr = isbdx.GetUserIDStr();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return useridstr;
        }

        public string GetUserName()
        {
            string username = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    username = isbdx.GetUserName();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return username;
        }

        public string GetSiteName()
        {
            string sitename = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    sitename = isbdx.GetSiteName();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return sitename;
        }

        /// <summary>
        /// Asks the COM object when it is present and reports a live session. Otherwise it asks
        /// SOCacheLibHelper and converts the answer with Convert.ToBoolean. Any exception,
        /// including a value Convert.ToBoolean rejects, gives false.
        /// </summary>
        public bool HasUserRole(string RoleId)
        {
            bool hasRole = false;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null && isbdx.CheckSession())
                {
                    hasRole = isbdx.HasUserRole(RoleId);
                }
                else
                {
                    if (_SOCacheHelper == null) _SOCacheHelper = new SOCacheLibHelper();
                    hasRole = Convert.ToBoolean(_SOCacheHelper.HasUserRole(RoleId));
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return hasRole;
        }
        /// <summary>
        /// The same two-source rule as HasUserRole, applied to licence ids.
        /// </summary>
        public bool HasUserLicense(string LisenseId)
        {
            bool hasLisense = false;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null && isbdx.CheckSession())
                {
                    hasLisense = isbdx.HasUserLicense(LisenseId);
                }
                else
                {
                    if (_SOCacheHelper == null) _SOCacheHelper = new SOCacheLibHelper();
                    hasLisense = Convert.ToBoolean(_SOCacheHelper.HasUserLicense(LisenseId));
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return hasLisense;
        }

        /// <summary>
        /// Sends USER_RIGHTS for the COM object's current user and joins one
        /// "ModuleID,CanAdd,CanUpdate,CanDelete,CanRunReport" group per ModuleACL element with ";".
        /// A missing child leaves its slot empty. For example, ModuleID 7, CanAdd true, CanUpdate
        /// false, no CanDelete and CanRunReport true gives "7,true,false,,true". It returns empty
        /// when the object is absent, there are no ModuleACL elements, or anything throws.
        /// </summary>
        public string GetUserRights()
        {
            string RightsStr = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();
                if (isbdx != null)
                {
                    string request = GetRequestXML(SIRequestResponse.RequestID_USER_RIGHTS).OuterXml;

                    #region Replace Input
                    // Every occurrence of the User_Input1 token in the template is replaced by the
                    // user id.
                    request = request.Replace(Constants.User_Input1, isbdx.GetUserID());
                    #endregion

                    LogWriterFactory.GetLogWriter("").LogMessage(request, true);
                    string response = SendRequest(request);
                    LogWriterFactory.GetLogWriter("").LogMessage(response, true);

                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(response);

                    XmlNodeList nodelist = xd.GetElementsByTagName("ModuleACL");
                    if (nodelist != null && nodelist.Count > 0)
                    {
                        foreach (XmlNode childNode in nodelist)
                        {
                            string moduleRights = string.Empty;
                            XmlNode xnTemp = childNode.SelectSingleNode("ModuleID");
                            moduleRights += xnTemp != null ? xnTemp.InnerText + "," : ",";
                            xnTemp = childNode.SelectSingleNode("CanAdd");
                            moduleRights += xnTemp != null ? xnTemp.InnerText + "," : ",";
                            xnTemp = childNode.SelectSingleNode("CanUpdate");
                            moduleRights += xnTemp != null ? xnTemp.InnerText + "," : ",";
                            xnTemp = childNode.SelectSingleNode("CanDelete");
                            moduleRights += xnTemp != null ? xnTemp.InnerText + "," : ",";
                            xnTemp = childNode.SelectSingleNode("CanRunReport");
                            moduleRights += xnTemp != null ? xnTemp.InnerText : "";
                            RightsStr += moduleRights + ";";
                        }
                        // Drops the trailing ";" that the loop leaves after the last group.
                        RightsStr = RightsStr.TrimEnd(new char[] { ';' });
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return RightsStr;
        }

        /// <summary>
        /// Gets a new rights string through a full USER_RIGHTS request on every call. It finds the
        /// group whose first field equals ModuleId and converts the field at index (int)AccessRole,
        /// so ModuleAccessRole values act as field positions. It returns true when the string is
        /// empty or the module isn't listed. It returns false only from the matched field or from
        /// an exception, such as an index past the end.
        /// </summary>
        public bool HasUserRights(string ModuleId, ModuleAccessRole AccessRole)
        {
            bool hasRight = true;
            try
            {
                string RightsStr = GetUserRights();
                if (!string.IsNullOrEmpty(RightsStr))
                {
                    foreach (string ModuleRight in RightsStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] ModulyArr = ModuleRight.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (ModulyArr[0].Equals(ModuleId))
                        {
                            hasRight = Converter.ToBool(ModulyArr[(int)AccessRole]);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); hasRight = false; }

            return hasRight;
        }

        /// <summary>
        /// Sends LOOKUP_SEARCH with LookupId in place of User_Input1 and returns the outer XML of
        /// the first lookup element. It returns empty when there is none; an empty reply fails
        /// LoadXml, is logged, and also gives empty.
        /// </summary>
        public string GetLookup(string LookupId)
        {
            string Lookup = string.Empty;
            try
            {
                string xmlreq = GetRequestXML(SIRequestResponse.RequestID_LOOKUP_SEARCH).OuterXml;

                #region Replace Input
                xmlreq = xmlreq.Replace(Constants.User_Input1, LookupId);
                #endregion

                LogWriterFactory.GetLogWriter("").LogMessage(xmlreq, true);
                string xmlresponse = SendRequest(xmlreq);
                LogWriterFactory.GetLogWriter("").LogMessage(xmlresponse, true);

                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xmlresponse);

                XmlNodeList nodelist = xd.GetElementsByTagName("lookup");
                if (nodelist != null && nodelist.Count > 0)
                {
                    Lookup = nodelist[0].OuterXml;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return Lookup;
        }

        /// <summary>
        /// Prefers the cache helper's relation data. A null or empty answer falls back to a live
        /// GetLookup for the whole lookup, which doesn't use ParentLookupIndex.
        /// </summary>
        public string GetLookupRelation(string LookupId, string ParentLookupIndex)
        {
            string respString = string.Empty;
            try
            {
                if (_SOCacheHelper == null) _SOCacheHelper = new SOCacheLibHelper();

                respString = _SOCacheHelper.GetLookupRelation(LookupId, ParentLookupIndex);

                if (string.IsNullOrEmpty(respString))
                    respString = GetLookup(LookupId);

            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return respString;
        }

        /// <summary>
        /// Sends CATALOG_SEARCH with ObjectName in place of User_Input3 and returns the first
        /// element whose tag equals ObjectName. The object name therefore also picks the element to
        /// extract.
        /// </summary>
        public string GetCatalog(string ObjectName)
        {
            string catalog = string.Empty;
            try
            {
                string xmlreq = GetRequestXML(SIRequestResponse.RequestID_CATALOG_SEARCH).OuterXml;

                #region Replace Input
                xmlreq = xmlreq.Replace(Constants.User_Input3, ObjectName);
                #endregion

                LogWriterFactory.GetLogWriter("").LogMessage(xmlreq, true);
                string xmlresponse = SendRequest(xmlreq);
                // Only the logged copy is stripped by Xml.RemoveSOJSessionInfo; the full reply is
                // what gets parsed below.
                string aud = string.IsNullOrEmpty(xmlresponse) ? "Empty response from SI" : Xml.RemoveSOJSessionInfo(xmlresponse);
                LogWriterFactory.GetLogWriter("").LogMessage(aud, true);

                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xmlresponse);
                XmlNodeList nodelist = xd.GetElementsByTagName(ObjectName);
                if (nodelist != null && nodelist.Count > 0)
                {
                    catalog = nodelist[0].OuterXml;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }

            return catalog;
        }

        /// <summary>
        /// Same fresh-lookup pattern and empty-string fallback as the getters above.
        /// </summary>
        public string GetSOURL()
        {
            string SoUrl = string.Empty;
            try
            {
                ISBDXOLink isbdx = GetSBDXOLinkFromROT();

                if (isbdx != null)
                {
                    SoUrl = isbdx.GetSOURL();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return SoUrl;
        }


        /// <summary>
        /// To get SO configuration information String
        /// </summary>
        public string GetSOConfigInfo(string strNodeName)
        {
            // Reads only through the cache helper, never from the COM object or a request, and
            // gives empty on failure.
            string strReturnnodeValue = string.Empty;
            try
            {
                if (_SOCacheHelper == null)
                    _SOCacheHelper = new SOCacheLibHelper();

                strReturnnodeValue = _SOCacheHelper.GetSOConfig(strNodeName);
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return strReturnnodeValue;
        }


    }

    #region class LoginInfo
    /// <summary>
    /// Holds the values decrypted in GetDetailFromSBDXOLink. SendFile creates a new one per call,
    /// and ExecuteRequest passes it to HttpClient.
    /// </summary>
    class LoginInfo
    {
        public string xmlengineurl { get; set; }
        public string officename { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string dxourl { get; set; }
        public string sitename { get; set; }
        public string dxousername { get; set; }
        public string adpname { get; set; }
        public string adpuser { get; set; }
        public string adppwd { get; set; }
        public bool HasDXOCredential { get; set; }
    }
    #endregion

    #region SIRequestResponse

    /// <summary>
    /// These values are looked up against the id attributes of SIRequest elements in the embedded
    /// request resource by GetRequestXML.
    /// </summary>
    class SIRequestResponse
    {
        public static readonly string RequestID_DXO_TEMPLATE = "DXO_TEMPLATE";
        public static readonly string RequestID_SESSION_CHECK = "SESSION_CHECK";
        public static readonly string RequestID_USER_OFFICE_INFO = "USER_OFFICE_INFO";
        public static readonly string RequestID_SO_CONFIG_INFO = "SO_CONFIG_INFO";
        public static readonly string RequestID_USER_ROLES = "USER_ROLES";
        public static readonly string RequestID_USER_RIGHTS = "USER_RIGHTS";
        public static readonly string RequestID_LOOKUP_SEARCH = "LOOKUP_SEARCH";
        public static readonly string RequestID_CATALOG_SEARCH = "CATALOG_SEARCH";
        public static readonly string RequestID_LICENSE_SEARCH = "LICENSE_SEARCH";
    }

    #endregion

    /// <summary>
    /// Result of one SendFile exchange. Status starts as Error and becomes OK only when
    /// ValidateResponse finds no error marker. An instance never validated, or validated with an
    /// empty string, therefore reads as Error.
    /// </summary>
    public class SIRequestStatus
    {
        #region Enum
        public enum eStatus
        {
            /// <summary>
            /// Several names share each value, so OK, SUCCESS, Success and kOk compare equal, as do
            /// Error and VALIDATION_FAILED.
            /// </summary>
            OK = 0,
            SUCCESS = OK,
            Success = OK,
            kOk = OK,
            Error = 1,
            VALIDATION_FAILED = Error
        }
        #endregion

        #region Private variables
        private string _errortext = string.Empty;
        private int _errorcode;
        private eStatus _status = eStatus.Error;
        #endregion

        #region Public methods
        /// <summary>
        /// Setters are internal, so only code in this assembly sets a result.
        /// </summary>
        public int ErrorCode { get { return _errorcode; } internal set { _errorcode = value; } }
        public string ErrorText { get { return _errortext; } internal set { _errortext = value; } }
        public eStatus Status { get { return _status; } internal set { _status = value; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Checks three error forms in order. First is the service-unavailable text anywhere in the
        /// raw string. Second is an error element, with its code read from an attribute. Third is
        /// an error-code element with an optional description element. The first match sets Error
        /// with its code and text; with no match, Status becomes OK. An empty string changes
        /// nothing, and text that isn't XML throws in Parse, is logged, and leaves the fields as
        /// they were.
        /// </summary>
        public void ValidateResponse(string SIResponseXml)
        {
            try
            {
                if (!string.IsNullOrEmpty(SIResponseXml))
                {
                    //Ticket #1322236. 
                    //Desc: Added support for the Xml Engine error response message "Service Unavailable :: Please try again later."
                    if (SIResponseXml.Contains(Constants.SIERROR_TXT_SERVICE_UNAVAILABLE))
                    {
                        _status = eStatus.Error;
                        _errorcode = Constants.SIERROR_CODE_SERVICE_UNAVAILABLE;
                        _errortext = Constants.SIERROR_TXT_SERVICE_UNAVAILABLE;
                    }
                    else
                    {
                        XDocument xd = XDocument.Parse(SIResponseXml);
                        XElement xelementErrorNode = xd.Descendants(Constants.TXT_ERROR).FirstOrDefault();
                        if (xelementErrorNode != null)
                        {
                            _status = eStatus.Error;
                            _errorcode = Converter.ToInt(xelementErrorNode.Attribute(Constants.TXT_CODE).Value);
                            _errortext = xelementErrorNode.Value;
                        }
                        else
                        {
                            //Ticket #1277168. Formatted XML Response from SI is not validated.
                            XElement xeErrorCodeNode = xd.Descendants(Constants.TXT_ERRORCODE).FirstOrDefault();
                            if (xeErrorCodeNode != null)
                            {
                                _status = eStatus.Error;
                                // In this form the code is the element's text rather than an
                                // attribute. The text stays empty if there is no description
                                // element.
                                _errorcode = Converter.ToInt(xeErrorCodeNode.Value);
                                XElement xeErrorTextNode = xd.Descendants(Constants.TXT_ERRORDESCRIPTION).FirstOrDefault();
                                if (xeErrorTextNode != null)
                                {
                                    _errortext = xeErrorTextNode.Value;
                                }
                            }
                            else
                            {
                                _status = eStatus.OK;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
        }
        #endregion

    }
}
