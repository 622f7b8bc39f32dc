/*
 * Reads the decrypted input XML and works out whether it carries a login element, a process
 * element or a reference to stored data, then launches the matching desktop program. Run calls
 * ReadInputInfo to classify the input and to fill the user, site, creation time, expiration and
 * reference fields. Depending on the case, it then checks or creates a user session through
 * SBDXOHelper, writes the chosen element encrypted to a temp file with GetFile, and starts the
 * program for that file's extension with LaunchApp. The class carries a COM Guid and ProgID, and
 * its registration hooks associate the sopro extension and protocol with this assembly.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    [Guid("BC1E4FBA-DC2D-47D8-A371-D985C338D4CB")]
    [ProgId("SmartOffice.SOProLauncher")]
    public class SOProLauncher
    {
        /// <summary>
        /// These fields are filled by ReadInputInfo from the sopro element and its sbdxo and ref
        /// children. GetFile, IsFileExpired and the session checks in Run read them, so
        /// ReadInputInfo must run first.
        /// </summary>
        private string _userid = string.Empty;
        private string _sitename = string.Empty;
        private string _createdon = string.Empty;
        private string _expiration = string.Empty;
        private string _soprodataId = string.Empty;
        private string _InputXml = string.Empty;

        public SOProLauncher()
        {

        }

        public string InputXml
        {
            // Write-only; set it before Run, which returns false while it is empty.
            set { _InputXml = value; }
        }

        /// <summary>
        /// Classifies the input by the root's direct children. An sbdxo child becomes the login
        /// element, a ref child supplies the stored-data id, and any other child becomes the
        /// process element, with the last one winning if there are several. The uid and createdon
        /// values from the sopro element, which may sit at any depth, are stamped onto the login
        /// and process elements so they travel into the written files. A parse error, or no sopro
        /// element at all, gives EMPTY.
        /// </summary>
        private eInputInfo ReadInputInfo(ref XElement xLogin, ref XElement xProcess)
        {
            eInputInfo ret = eInputInfo.EMPTY;

            try
            {
                xLogin = null;
                xProcess = null;

                XDocument xRoot = XDocument.Parse(_InputXml);
                XElement xSOPRO = xRoot.Descendants(Constants.APP_EXTN).FirstOrDefault();
                if (xSOPRO != null)
                {
                    _userid = xSOPRO.GetAttributeValue("", "uid");
                    _createdon = xSOPRO.GetAttributeValue("", "createdon");
                    _expiration = xSOPRO.GetAttributeValue("", "expiration");

                    var uElements = xRoot.Root.Elements().ToList();

                    for (int i = 0; i < uElements.Count; i++)
                    {
                        if (uElements[i].Name.ToString().Equals("sbdxo"))
                        {
                            xLogin = uElements[i];
                            xLogin.SetAttributeValue("uid", _userid);
                            xLogin.SetAttributeValue("createdon", _createdon);
                            _sitename = uElements[i].GetAttributeValue("dxo", "sitename");
                        }
                        else if (uElements[i].Name.ToString().Equals("ref"))
                        {
                            Util.LogMessage("'ref' node found.");
                            _soprodataId = uElements[i].GetAttributeValue("", "id");
                        }
                        else
                        {
                            xProcess = uElements[i];
                            xProcess.SetAttributeValue("uid", _userid);
                            xProcess.SetAttributeValue("createdon", _createdon);
                        }
                    }

                    // A ref id counts as a process because GetFile can fetch it. For example,
                    // sbdxo plus ref gives LOGIN_N_PROCESS, a lone ref gives ONLY_PROCESS, and a
                    // lone sbdxo gives ONLY_LOGIN.
                    bool phaseTwo = (xProcess != null || !string.IsNullOrEmpty(_soprodataId));
                    ret = (xLogin != null && phaseTwo) ? eInputInfo.LOGIN_N_PROCESS :
                            (xLogin != null) ? eInputInfo.ONLY_LOGIN :
                            (phaseTwo) ? eInputInfo.ONLY_PROCESS : eInputInfo.EMPTY;
                }
            }
            catch (Exception ex) { Util.LogException(ex); }

            return ret;
        }

        /// <summary>
        /// Writes the given element, encrypted as UTF-8 text, to a new temp file whose extension is
        /// the element's name, and returns that path. The result is an empty string when an
        /// exception is caught.
        /// </summary>
        private string GetFile(XElement xelement)
        {
            string inputFile = string.Empty;

            try
            {
                //_SOPROData fetching...
                if (xelement == null && !string.IsNullOrEmpty(_soprodataId))
                {
                    Util.LogMessage("Fetching full sopro.");
                    XElement xrequest = XElement.Parse(string.Format(XDocument.Parse(Resources.Request).Root
                                        .GetNodeByAttribute("SIRequest", "id", Constants.REQUESTID_GET_SOPRODATA)
                                        .Descendants("request").FirstOrDefault().ToString(), _soprodataId));


                    string request = Util.GetRequestFile(xrequest.ToString());
                    string response = Util.GetResponseFile();

                    Util.LogMessage(xrequest.ToString(), true);

                    new SBDXOLinkHelper(Constants.REQUEST_APP_NAME).SendFile(request, response);

                    string resxml = File.ReadAllText(response);
                    Util.LogMessage(resxml);
                    XElement soproData = XDocument.Parse(resxml).Descendants("SOProData").FirstOrDefault();
                    if (soproData != null)
                    {
                        // The SOProData value is Base64 text of a whole sopro document. Its first
                        // child not named sbdxo becomes the process element and is stamped with
                        // uid and createdon, as in ReadInputInfo.
                        string soprofile = soproData.Value.Base64ToString();
                        var sxElements = XDocument.Parse(soprofile).Root.Elements().ToList();

                        for (int i = 0; i < sxElements.Count; i++)
                        {
                            if (!sxElements[i].Name.ToString().Equals("sbdxo"))
                            {
                                xelement = sxElements[i];
                                xelement.SetAttributeValue("uid", _userid);
                                xelement.SetAttributeValue("createdon", _createdon);
                                break;
                            }
                        }
                    }
                }

                
                // The element name sets the extension: an soxls element is written as
                // <unique>.soxls, which LaunchApp then maps to its program.
                string path = Util.GetInputFilePath(xelement.Name.ToString());
                string encrypted = new AESEncryption().Encrypt(xelement.ToString());
                File.WriteAllText(path, encrypted, Encoding.UTF8);
                inputFile = path;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return inputFile;
        }

        /// <summary>
        /// Returns true when the input was handled. For ONLY_LOGIN that is always the case, even
        /// when expired; otherwise it is true only when the process was launched. Program deletes
        /// the .sopro file when true comes back.
        /// </summary>
        public bool Run()
        {
            bool bRet = false;

            try
            {
                if (string.IsNullOrEmpty(_InputXml))
                {
                    return bRet;
                }

                XElement xLogin = null;
                XElement xProcess = null;

                eInputInfo inputinfo = ReadInputInfo(ref xLogin, ref xProcess);

                switch (inputinfo)
                {
                    case eInputInfo.ONLY_LOGIN:
                        // The login file is written even when the input has expired. Only the
                        // launch is skipped, and true is still returned.
                        string sDXO = GetFile(xLogin);
                        if (!IsFileExpired())
                        {
                            LaunchApp(sDXO);
                        }
                        bRet = true;
                        break;

                    case eInputInfo.ONLY_PROCESS:
                        SBDXOHelper sbdxo = new SBDXOHelper();
                        // ONLY_PROCESS relies on an existing session for the user. Any status
                        // other than the three handled below lets the process launch.
                        SBDXOHelper.eSessionStatus sessionStatus = sbdxo.CheckUserSession(_userid, true);
                        if (sessionStatus == SBDXOHelper.eSessionStatus.HAS_ROT_ISSUE)
                        {
                            MessageBox.Show(ResourceHelper.MSG_ROT_ISSUE, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Util.LogMessage("ROT issue.");
                        }
                        else if (sessionStatus == SBDXOHelper.eSessionStatus.SESSION_NOT_FOUND)
                        {
                            MessageBox.Show(ResourceHelper.MSG_NOSESSION_FOUND, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Util.LogMessage("No session found.");
                        }
                        else if (sessionStatus == SBDXOHelper.eSessionStatus.SESSION_NOT_VALID)
                        {
                            MessageBox.Show(ResourceHelper.MSG_WRONG_CREDENTIAL, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Util.LogMessage("Session not valid.");
                        }
                        else
                        {
                            //Launch new file
                            string processFile = GetFile(xProcess);
                            bRet = LaunchApp(processFile);
                        }
                        break;

                    case eInputInfo.LOGIN_N_PROCESS:
                        sbdxo = new SBDXOHelper();
                        // An existing valid session for the user and site is reused. Otherwise,
                        // unless the input has expired, the login file is written and passed to
                        // CheckUserSessionSSO to create a session.
                        sessionStatus = sbdxo.ValidateSession(_userid, _sitename);

                        if (sessionStatus != SBDXOHelper.eSessionStatus.SESSION_VALID)
                        {
                            if (IsFileExpired())
                            {
                                // Expired input ends with false, showing only the message from
                                // IsFileExpired.
                                return bRet;
                            }

                            //Authenticate and Create New Session
                            sDXO = GetFile(xLogin);
                            sessionStatus = sbdxo.CheckUserSessionSSO(_userid, _sitename, sDXO);
                        }

                        if (sessionStatus == SBDXOHelper.eSessionStatus.SESSION_VALID)
                        {
                            string processPath = GetFile(xProcess);
                            bRet = LaunchApp(processPath);
                        }
                        else if (sessionStatus == SBDXOHelper.eSessionStatus.HAS_ROT_ISSUE)
                        {
                            MessageBox.Show(ResourceHelper.MSG_ROT_ISSUE, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Util.LogMessage("ROT issue.");
                        }
                        else
                        {
                            MessageBox.Show(ResourceHelper.MSG_WRONG_CREDENTIAL_SSO, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Util.LogMessage("Session not valid.");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return bRet;
        }

        /// <summary>
        /// Picks the program from the lowercased file extension and looks up each program's path
        /// from its ProgID. A .process file has no program path. It runs ProcessEx instead, with a
        /// ProcessInfo parsed from the whole input XML rather than from the written file.
        /// </summary>
        private bool LaunchApp(string filepath)
        {
            bool bRet = false;

            try
            {
                bool bComRequired = false;
                string intAppPath = string.Empty;

                // Quoted so that a path containing spaces reaches the program as a single
                // argument.
                string fname = "\"" + filepath + "\"";
                string fextn = Path.GetExtension(filepath).ToLower();

                switch (fextn)
                {
                    case ".sbdxo":
                        intAppPath = Registry.GetPathFromProgid("SmartOffice.SmartBridgeDXO");
                        break;

                    case ".sbpro":
                        intAppPath = Registry.GetPathFromProgid("SmartOffice.SmartBinderPro");
                        break;

                    case ".sodoc":
                        intAppPath = Registry.GetPathFromProgid("SmartOffice.SmartDocumentBridge.Instance");
                        break;

                    case ".soxls":
                    case ".soelb":
                        intAppPath = Registry.GetPathFromProgid("SmartOffice.SmartExportPro");
                        break;

                    case ".fidreport":
                        intAppPath = Registry.GetPathFromProgid("SmartOffice.SmartFIDReport");
                        break;

                    case ".process":
                        bComRequired = true;
                        break;
                }

                // File.Exists is false for the empty path left by .process and by unknown
                // extensions, which sends them to the branches below.
                if (File.Exists(intAppPath))
                {
                    Util.LogMessage(string.Format("Launching application for: {0}{1}Application: {2}{1}Parameter: {3}", fextn, Environment.NewLine, intAppPath, fname));
                    new System.Diagnostics.Process()
                    {
                        StartInfo = { FileName = intAppPath, Arguments = fname, UseShellExecute = true, WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal }
                    }.Start();

                    bRet = true;
                }
                else if(bComRequired)
                {
                    Util.LogMessage("Launching ActiveX call.");
                    ProcessInfo pInfo = new ProcessInfo();
                    if(pInfo.Parse(_InputXml))
                    {
                        ProcessEx pEx = new ProcessEx(pInfo);
                        pEx.Run();
                        bRet = true;
                    }
                }
                else
                {
                    Util.LogMessage("Application path not found for extension " + fextn);
                }
            }
            catch (Exception ex) { Util.LogException(ex); }

            return bRet;
        }

        /// <summary>
        /// Input counts as expired when more seconds have passed since createdon than the
        /// expiration attribute allows. It falls back to 120 when that attribute is missing, zero,
        /// negative or not a number, since ToInt gives 0 or int.MinValue. For example, created
        /// 10:00:00, now 10:03:00, no expiration: 180 &gt; 120, so expired. An unparsable createdon
        /// is logged and treated as not expired.
        /// </summary>
        private bool IsFileExpired(bool showMsg = true)
        {
            bool bRet = false;
            try
            {
                DateTime createdTime = DateTime.Parse(_createdon);
                DateTime currentTime = Client.SmartOfficeClientLib.Util.GetUTCNow();

                Util.LogMessage(string.Format("File created on: {0}, Current time: {1}",createdTime.ToString("yyyy-MM-dd HH:mm:ss"), currentTime.ToString("yyyy-MM-dd HH:mm:ss")));

                int expSeconds = _expiration.ToInt() <= 0 ? Constants.SOPRO_FILE_EXPIRATION_TIME : _expiration.ToInt();
                bRet = currentTime.Subtract(createdTime).TotalSeconds > expSeconds;

                if (showMsg && bRet)
                {
                    MessageBox.Show(ResourceHelper.MSG_SOPRO_EXPIRED, ResourceHelper.APP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex) { Util.LogException(ex); }

            return bRet;
        }

        /// <summary>
        /// Run acts on ONLY_LOGIN, ONLY_PROCESS and LOGIN_N_PROCESS; other values fall through the
        /// switch and Run returns false.
        /// </summary>
        enum eInputInfo
        {
            EMPTY, EXPIRED, ONLY_LOGIN, ONLY_PROCESS, LOGIN_N_PROCESS
        }

        /// <summary>
        /// Called during COM registration of the assembly. It registers the sopro file extension
        /// and URL protocol against this assembly's location through the Registry helper.
        /// </summary>
        [ComRegisterFunction]
        public static void CustomRegister(Type t)
        {
            Registry.RegisterExtn(Constants.APP_EXTN, "SmartOfficePro input file", Assembly.GetExecutingAssembly().Location);
            Registry.RegisterProtocol(Constants.APP_EXTN, Assembly.GetExecutingAssembly().Location);
            Util.LogMessage("SOProLauncher Registered");
        }

        /// <summary>
        /// Reverses CustomRegister during COM unregistration.
        /// </summary>
        [ComUnregisterFunction]
        public static void CustomUnregister(Type t)
        {
            Registry.UnRegisterExtn(Constants.APP_EXTN);
            Registry.UnRegisterProtocol(Constants.APP_EXTN);
            Util.LogMessage("SOProLauncher UnRegistered");
        }
    }
}
