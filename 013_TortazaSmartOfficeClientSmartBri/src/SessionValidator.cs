/*
 * Validates a SmartOffice login by one of three routes: a DXO adapter authentication request, a
 * DXO proxy credential check, or an XmlEngine credential check. On success it keeps the connection
 * settings and loads details about the session. Each Validate method stores the URLs and names,
 * builds a credential XML string and replaces _requestHelper before calling BeginGetDetails, which
 * needs those fields already set. BeginGetDetails runs three fetches on thread-pool tasks and
 * blocks until they end; the session-detail fetch in turn starts license, role and session-timeout
 * fetches. These tasks write shared private fields that the public properties read, and every
 * failure is caught and logged, leaving the affected value at its default or previous content.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;


namespace Tortaza.SmartOffice.Client.SmartBridgeDXO
{
    /// <summary>
    /// Holds the state of the most recent successful login; a later successful Validate call
    /// overwrites the stored names, credential XML and request helper, while a rejected login
    /// leaves them as they were.
    /// </summary>
    internal class SessionValidator
    {
        #region ========================================================= Members
        /// <summary>
        /// Connection values copied from the last successful Validate call; BeginGetSessionDetail
        /// reads the office and user names to build its search and writes _so_url and _sitename
        /// into the session detail XML.
        /// </summary>
        private string _so_url = string.Empty;
        private string _so_officename = string.Empty;
        private string _so_username = string.Empty;
        private string _sitename = string.Empty;
        /// <summary>
        /// Office and user ids derived in BeginGetSessionDetail from the id attributes in the user
        /// search reply; _so_officeid must be set before BeginGetSBDXOSessionTimeout starts,
        /// because it fills that request.
        /// </summary>
        private string _so_officeid = string.Empty;
        private string _so_userid = string.Empty;
        private string _credential_xml = string.Empty;
        /// <summary>
        /// Comma-separated RoleID and LicenseID lists, written by BeginGetUserRoles and
        /// BeginGetUserLicenses on their own tasks and read only after those tasks have been waited
        /// on.
        /// </summary>
        private string _user_role = string.Empty;
        private string _user_lic = string.Empty;
        /// <summary>
        /// Start at the defaults in Constants; the fetches replace them only with a positive number
        /// read from the server, so 0 or a negative value falls back to the default.
        /// </summary>
        private int _sess_timeout = Constants.DefaultSessionTimeout;
        private int _login_timeout = Constants.DefaultLoginTimeout;
        /// <summary>
        /// Filled by the version fetch and the user search; each stays empty if its fetch fails.
        /// </summary>
        private string _so_ver = string.Empty;
        private string _ses_detail = string.Empty;
        /// <summary>
        /// Created by the Validate methods only after the credentials are accepted; every Begin
        /// fetch skips its work while this is null.
        /// </summary>
        private RequestHelper _requestHelper;


        /// <summary>
        /// Empty until a login succeeds; it then holds either the DXO form or the XmlEngine form
        /// built by the GetCredentialXml overloads.
        /// </summary>
        public string CredentialXml { get { return _credential_xml; } }

        public int SBDXOSessionTimeout { get { return _sess_timeout; } }

        public int LoginTimeOut { get { return _login_timeout; } }

        public string SOVersion { get { return _so_ver; } }

        public string SessionDetail { get { return _ses_detail; } }

        /// <summary>
        /// Taken from the user search reply in BeginGetSessionDetail rather than from the names
        /// passed to the Validate methods, so they stay null if that search fails.
        /// </summary>
        public string LoggedInOfficeName { get; internal set; }

        public string LoggedInUserName { get; internal set; }
        #endregion

        #region ========================================================= Methods

        /// <summary>
        /// Runs the session-detail, version and login-timeout fetches in parallel and blocks the
        /// caller until all three finish, so their values are stored before a Validate method
        /// returns. Each fetch catches its own exceptions, so these Wait calls are not the place
        /// where fetch errors surface.
        /// </summary>
        private void BeginGetDetails()
        {
            Task task_SessionDetail = Task.Run(async () => { await BeginGetSessionDetail(); });
            Task task_SOVersion = Task.Run(async () => { await BeginGetSOVersion(); });
            Task task_LoginTimeOut = Task.Run(async () => { await BeginGetLoginTimeOut(); });

            task_SessionDetail.Wait();
            task_SOVersion.Wait();
            task_LoginTimeOut.Wait();
        }

        /// <summary>
        /// Validate login.
        /// </summary>
        /// <param name="dxourl">DXO Url</param>
        /// <param name="sitename">SiteName</param>
        /// <param name="sourl">SO URL</param>
        /// <param name="officename">SO Office Name</param>
        /// <param name="username">SO Username</param>
        /// <param name="password">SO Password</param>
        /// <returns>bool</returns>
        public bool ValidateDXOAdpaterLogin(string dxourl, string sitename, string sourl, string officename, string username, string password)
        {
            bool valid_login = false;

            try
            {
                #region ========================================================= Check for nulls
                // Only the DXO URL and the site name are required; a null SO URL, office, user or
                // password is sent as an empty string instead.
                if (string.IsNullOrEmpty(dxourl) || string.IsNullOrEmpty(sitename))
                {
                    return valid_login;
                }
                #endregion

                #region ========================================================= Validate
                // Replaces every occurrence of proxy in the URL, so a DXO URL ending in /proxy is
                // sent to the matching /adapter endpoint.
                string adapter_url = dxourl.Replace("proxy", "adapter");

                // Takes the dxo-request template under the SIRequest whose id is the SO
                // authentication request; Single throws unless there is exactly one, and the catch
                // turns that into a false result. The template's placeholders {0} to {3} receive
                // the SO URL, office, user and password in that order.
                string requestxml = XDocument.Parse(Resources.SiRequests).Descendants("SIRequest")
                                                  .Where(el => (string)el.Attribute("id") == Constants.REQUESTID_SOUserAthentication)
                                                  .Descendants("dxo-request").Single().ToString();
                requestxml = string.Format(requestxml,
                                           (sourl ?? string.Empty).ToValidXmlString(),
                                           (officename ?? string.Empty).ToValidXmlString(),
                                           (username ?? string.Empty).ToValidXmlString(),
                                           (password ?? string.Empty).ToValidXmlString());

                // A copy of the request is passed through Xml.FormatXML with the critical columns
                // before logging; requestxml itself is sent unchanged, because only logText is
                // passed by ref.
                String logText = requestxml;
                Xml.FormatXML(ref logText, Constants.Critical_Columns);
                Util.LogMessage(logText, true);

                HttpConnect httpConnect = new HttpConnect(adapter_url);
                string responsexml = httpConnect.SendRequestDXO(requestxml, false);

                logText = responsexml;
                Xml.FormatXML(ref logText, Constants.Critical_Columns);
                Util.LogMessage(logText);
                // CheckResponse judges only the response element that GetResponseString cuts out,
                // not the full reply that was logged.
                responsexml = GetResponseString(responsexml);

                if (RequestHelper.CheckResponse(responsexml))
                {
                    valid_login = true;
                }
                #endregion

                #region ========================================================= Save data to class properties, if valid login
                // valid_login is already true here, so an exception while storing the settings
                // below is logged but the method still returns true.
                if (valid_login)
                {
                    _so_url = sourl;
                    _so_officename = officename;
                    _so_username = username;
                    _sitename = sitename;

                    // The DXO user name joins site, office and user with underscores, for example
                    // site S1, office Main and user ann give S1_Main_ann; the proxy login builds
                    // the same name.
                    string dxo_username = string.Format("{0}_{1}_{2}", sitename, officename, username);
                    // This route always uses the proxy adapter name, user and password from
                    // DXOHelper, because it takes none from the caller.
                    _credential_xml = GetCredentialXml(dxourl, sitename, dxo_username, DXOHelper.Instance.Proxy_AdpName, DXOHelper.Instance.Proxy_AdpUser, DXOHelper.Instance.Proxy_AdpPassword);

                    DXOInfo dxoInfo = new DXOInfo(dxourl, sitename, dxo_username, DXOHelper.Instance.Proxy_AdpName, DXOHelper.Instance.Proxy_AdpUser, DXOHelper.Instance.Proxy_AdpPassword);
                    // The helper must be in place before BeginGetDetails, whose fetches skip their
                    // work while _requestHelper is null.
                    _requestHelper = new RequestHelper(dxoInfo);

                    BeginGetDetails();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return valid_login;
        }

        /// <summary>
        /// Validate login.
        /// </summary>
        /// <param name="dxourl">DXO Url</param>
        /// <param name="sitename">SiteName</param>
        /// <param name="officename">SO Office Name</param>
        /// <param name="username">SO Username</param>
        /// <returns>bool</returns>
        public bool ValidateDXOProxyLogin(string dxourl, string sitename, string officename, string username, string adpname = "", string adpuser = "", string adppwd = "")
        {
            bool valid_login = false;

            try
            {
                // Built the same way as in the adapter login, for example S1_Main_ann, and used as
                // the DXO user both for the check and for the stored helper.
                string dxo_username = string.Format("{0}_{1}_{2}", sitename, officename, username);

                // Empty or null adapter arguments fall back to the DXOHelper proxy settings, so a
                // call with only the first four arguments uses those defaults.
                string adp_name = string.IsNullOrEmpty(adpname) ? DXOHelper.Instance.Proxy_AdpName : adpname;
                string adp_user = string.IsNullOrEmpty(adpuser) ? DXOHelper.Instance.Proxy_AdpUser : adpuser;
                string adp_pwd = string.IsNullOrEmpty(adppwd) ? DXOHelper.Instance.Proxy_AdpPassword : adppwd;

                DXOInfo dxoInfo = new DXOInfo(dxourl, sitename, dxo_username, adp_name, adp_user, adp_pwd);

                RequestHelper requestHelper = new RequestHelper(dxoInfo);

                // Nothing is stored unless CheckCredentials passes; a failed check leaves the
                // previous login's state untouched and returns false.
                if (requestHelper.CheckCredentials())
                {
                    // No SO URL is passed to this route, so it is looked up from the site details;
                    // it is empty if that lookup fails, and the login still succeeds.
                    _so_url = GetSOUrl(dxourl, sitename);
                    _so_officename = officename;
                    _so_username = username;
                    _sitename = sitename;

                    _credential_xml = GetCredentialXml(dxourl, sitename, dxo_username, adp_name, adp_user, adp_pwd);

                    _requestHelper = new RequestHelper(dxoInfo);

                    BeginGetDetails();

                    // Set only after the state is stored and the details are fetched, so an
                    // exception thrown while storing makes the method return false.
                    valid_login = true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return valid_login;
        }

        /// <summary>
        /// Validate login.
        /// </summary>
        /// <param name="xmlengineurl">XmlEngine Url</param>
        /// <param name="sourl">SO URL</param>
        /// <param name="officename">SO Office Name</param>
        /// <param name="username">SO Username</param>
        /// <param name="password">SO Password</param>
        /// <returns>bool</returns>
        public bool ValidateXmlEngineLogin(string xmlengineurl, string sourl, string officename, string username, string password)
        {
            bool valid_login = false;

            try
            {
                // XmlEngine logins use the office, user and password directly and have no DXO
                // site, so _sitename is cleared and the session detail carries an empty sitename.
                RequestHelper requestHelper = new RequestHelper(xmlengineurl, officename, username, password);
                if (requestHelper.CheckCredentials())
                {
                    _so_url = sourl;
                    _so_officename = officename;
                    _so_username = username;
                    _sitename = string.Empty;

                    // Uses the four-field credential form, which has no DXO URL, site or adapter
                    // elements.
                    _credential_xml = GetCredentialXml(xmlengineurl, officename, username, password);

                    _requestHelper = new RequestHelper(xmlengineurl, officename, username, password);

                    BeginGetDetails();

                    valid_login = true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return valid_login;
        }
        #endregion

        #region ========================================================= Helpers
        /// <summary>
        /// Builds the DXO credential form: the url, office, user and password elements are left
        /// empty, and the DXO URL, site, DXO user and adapter settings are filled. Empty adapter
        /// arguments are replaced by the DXOHelper proxy values, matching what
        /// ValidateDXOProxyLogin passes to DXOInfo.
        /// </summary>
        private string GetCredentialXml(string dxo_url, string dxo_sitename, string dxo_username, string dxo_proxy_adpname, string dxo_proxy_adpuser, string dxo_proxy_adppwd)
        {
            return string.Format("<credential><url/><office/><user/><password/><dxourl>{0}</dxourl><sitename>{1}</sitename><dxousername>{2}</dxousername><adpname>{3}</adpname><adpuser>{4}</adpuser><adppwd>{5}</adppwd></credential>",
                                    dxo_url.ToValidXmlString(),
                                    dxo_sitename.ToValidXmlString(),
                                    dxo_username.ToValidXmlString(),
                                    (string.IsNullOrEmpty(dxo_proxy_adpname) ? DXOHelper.Instance.Proxy_AdpName : dxo_proxy_adpname).ToValidXmlString(),
                                    (string.IsNullOrEmpty(dxo_proxy_adpuser) ? DXOHelper.Instance.Proxy_AdpUser : dxo_proxy_adpuser).ToValidXmlString(),
                                    (string.IsNullOrEmpty(dxo_proxy_adppwd) ? DXOHelper.Instance.Proxy_AdpPassword : dxo_proxy_adppwd).ToValidXmlString());
        }

        /// <summary>
        /// Builds the XmlEngine credential form from URL, office, user and password; only the URL
        /// is guarded against null here.
        /// </summary>
        private string GetCredentialXml(string xmlengine_url, string so_officename, string so_username, string so_pwd)
        {
            return string.Format("<credential><url>{0}</url><office>{1}</office><user>{2}</user><password>{3}</password></credential>",
                                    (xmlengine_url ?? string.Empty).ToValidXmlString(),
                                    so_officename.ToValidXmlString(),
                                    so_username.ToValidXmlString(),
                                    so_pwd.ToValidXmlString());
        }

        /// <summary>
        /// Searches for the logged-in user by name and office, then assembles the SessionDetail XML
        /// from the reply plus the licenses and roles, which are fetched on separate tasks once the
        /// user id is known.
        /// </summary>
        private async Task BeginGetSessionDetail()
        {
            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_UserDetailSearch),
                                                      (_so_username ?? string.Empty).ToValidXmlString(),
                                                      (_so_officename ?? string.Empty).ToValidXmlString());
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        XDocument xdoc_response = XDocument.Parse(responsexml);

                        string un_username = Xml.GetNodeValue(xdoc_response.Root, "search/User/UserName");
                        string un_contactid = Xml.GetNodeValue(xdoc_response.Root, "search/User/ContactID");
                        string un_officename = Xml.GetNodeValue(xdoc_response.Root, "search/User/Office/OfficeName");
                        string un_officeidString = Xml.GetAttributeValue(xdoc_response.Root, "search/User/Office", "id");
                        string un_useridstr = Xml.GetAttributeValue(xdoc_response.Root, "search/User", "id");

                        // The office id must be set before the session-timeout task starts below,
                        // because that task puts _so_officeid into its request.
                        _so_officeid = SmartOfficeClientLib.Util.GetSubStrByIndex(un_officeidString, ".", -1);
                        _so_userid = SmartOfficeClientLib.Util.GetSubStrByIndex(un_useridstr, ".", -1);

                        // The three lookups run while the fixed part of the detail is assembled;
                        // licenses and roles are waited for only just before their elements are
                        // appended.
                        Task task_user_lic = Task.Run(async () => { await BeginGetUserLicenses(un_useridstr); });
                        Task task_user_role = Task.Run(async () => { await BeginGetUserRoles(un_useridstr); });
                        Task task_SBDXOSessionTimeout = Task.Run(async () => { await BeginGetSBDXOSessionTimeout(); });

                        LoggedInOfficeName = un_officename;
                        LoggedInUserName = un_username;

                        System.Text.StringBuilder stb_SessionDetail = new System.Text.StringBuilder();
                        stb_SessionDetail.AppendLine("<root>");
                        // _so_url and _sitename come from the Validate call; the remaining values
                        // come from this search reply.
                        stb_SessionDetail.AppendLine(string.Format("<sourl>{0}</sourl>", string.IsNullOrEmpty(_so_url) ? string.Empty : _so_url));
                        stb_SessionDetail.AppendLine(string.Format("<sitename>{0}</sitename>", _sitename));
                        stb_SessionDetail.AppendLine(string.Format("<officeid>{0}</officeid>", _so_officeid));
                        stb_SessionDetail.AppendLine(string.Format("<officeidstr>{0}</officeidstr>", un_officeidString));
                        stb_SessionDetail.AppendLine(string.Format("<officename>{0}</officename>", un_officename.ToValidXmlString()));
                        stb_SessionDetail.AppendLine(string.Format("<userid>{0}</userid>", _so_userid));
                        stb_SessionDetail.AppendLine(string.Format("<useridstr>{0}</useridstr>", un_useridstr));
                        stb_SessionDetail.AppendLine(string.Format("<username>{0}</username>", un_username.ToValidXmlString()));
                        stb_SessionDetail.AppendLine(string.Format("<contactid>{0}</contactid>", un_contactid));

                        task_user_lic.Wait();
                        stb_SessionDetail.AppendLine(string.Format("<licenses>{0}</licenses>", _user_lic));

                        task_user_role.Wait();
                        stb_SessionDetail.AppendLine(string.Format("<roles>{0}</roles>", _user_role));

                        stb_SessionDetail.AppendLine("</root>");

                        // Round-tripping through XDocument.Parse checks that the assembled text is
                        // well-formed and reindents it; office and user names are escaped before
                        // insertion, and if parsing throws _ses_detail stays empty.
                        xdoc_response = XDocument.Parse(stb_SessionDetail.ToString());

                        _ses_detail = xdoc_response.ToString();

                        // The session-timeout task is waited on last, so when this path runs to
                        // completion BeginGetDetails does not return before _sess_timeout has its
                        // final value.
                        task_SBDXOSessionTimeout.Wait();
                    }
                    else
                    {
                        // A rejected search leaves SessionDetail, the ids and the logged-in names
                        // unchanged and starts none of the license, role or timeout lookups.
                        Util.LogException("Fail to get session detail.");
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Collects every LicenseID in the search reply into a comma-separated string. For example,
        /// IDs 3 and 7 build 3,7, and TrimEnd drops the trailing comma to give 3,7. _user_lic is
        /// assigned after the catch, so no IDs or any failure replace an earlier list with an empty
        /// string.
        /// </summary>
        private async Task BeginGetUserLicenses(string userid)
        {
            string licensesindex = string.Empty;

            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_UserLicenseSearch), userid);
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        IEnumerable<string> ls = from ele in XDocument.Parse(responsexml).Descendants("LicenseID") select ele.Value;
                        if (ls != null)
                        {
                            foreach (string item in ls)
                            {
                                licensesindex += item + ",";
                            }
                            licensesindex = licensesindex.TrimEnd(',');
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            _user_lic = licensesindex;
        }

        /// <summary>
        /// Mirrors BeginGetUserLicenses for RoleID elements and gives, for example, 1,4; the result
        /// is written to _user_role even when empty, so a failure clears any earlier list.
        /// </summary>
        private async Task BeginGetUserRoles(string userid)
        {
            string rolesindex = string.Empty;

            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_UserRoleSearch), userid);
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        IEnumerable<string> ls = from ele in XDocument.Parse(responsexml).Descendants("RoleID") select ele.Value;
                        if (ls != null)
                        {
                            foreach (string item in ls)
                            {
                                rolesindex += item + ",";
                            }
                            rolesindex = rolesindex.TrimEnd(',');
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            _user_role = rolesindex;
        }

        /// <summary>
        /// Asks the DXO adapter for the site's details and returns the trimmed SOUrl value. An
        /// empty or error reply, an exception or a blank SOUrl all give an empty string. Only
        /// /proxy is replaced here, unlike the adapter login, which replaces every proxy.
        /// </summary>
        private string GetSOUrl(string dxoproxyurl, string sitename)
        {
            string soUrl = string.Empty;

            try
            {
                string requestxml = XDocument.Parse(Resources.SiRequests).Descendants("SIRequest")
                                                  .Where(el => (string)el.Attribute("id") == Constants.REQUESTID_GetSiteDetails)
                                                  .Descendants("dxo-request").Single().ToString();
                requestxml = string.Format(requestxml, (sitename ?? string.Empty).ToValidXmlString());

                Util.LogMessage(requestxml, true);

                HttpConnect httpConnect = new HttpConnect(dxoproxyurl.Replace("/proxy", "/adapter"));
                string responsexml = httpConnect.SendRequestDXO(requestxml, false);

                Util.LogMessage(responsexml, true);

                if (!string.IsNullOrEmpty(responsexml))
                {
                    XDocument xdoc_response = XDocument.Parse(responsexml);
                    if (xdoc_response.Descendants("error").Any())
                    {
                        soUrl = string.Empty;
                    }
                    else if (xdoc_response.Descendants("response").Any())
                    {
                        // FirstOrDefault returns null when the reply has no SOUrl element; reading
                        // Value then throws, and the catch leaves the result empty.
                        string _soUrl = xdoc_response.Descendants("SOUrl").FirstOrDefault().Value.Trim();
                        if (!string.IsNullOrEmpty(_soUrl))
                        {
                            soUrl = _soUrl;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return soUrl;
        }

        private string GetResponseString(string value)
        {
            string resValue = string.Empty;

            try
            {
                // Cuts the first <response ...>...response> span out of the raw reply. A reply
                // that has no <response yields an empty string, which CheckResponse then rejects.
                int s_index = value.IndexOf("<response");

                if (s_index >= 0)
                {
                    // For <r><response status="0">ok</response></r>, s_index is 3 and the closing
                    // text starts at 28, so e_index is 37 and the 34 characters <response
                    // status="0">ok</response> are returned.
                    int e_index = value.IndexOf("response>", s_index) + "response>".Length;
                    if (e_index > s_index)
                    {
                        resValue = value.Substring(s_index, e_index - s_index);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            return resValue;
        }

        /// <summary>
        /// Reads the SmartOffice version from configuration. The GetConfiguration element's text is
        /// itself XML, so it is wrapped in a root element and parsed again to find the version
        /// node. _so_ver changes only when that node is found.
        /// </summary>
        private async Task BeginGetSOVersion()
        {
            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_GetConfiguration), Constants.ConfigNode_devcpp_soconfig_versioninfo);
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        XElement xel_GetConfiguration = XDocument.Parse(responsexml).Descendants("GetConfiguration").FirstOrDefault();
                        if (xel_GetConfiguration != null)
                        {
                            xel_GetConfiguration = XDocument.Parse(string.Format("<root>{0}</root>", xel_GetConfiguration.Value)).Descendants(Constants.ConfigNode_devcpp_soconfig_versioninfo_smartofficeversion).FirstOrDefault();

                            if (xel_GetConfiguration != null)
                            {
                                _so_ver = xel_GetConfiguration.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Uses the same two-step configuration read as BeginGetSOVersion for the login timeout. A
        /// value such as 30 is used as is, 0 or a negative number gives DefaultLoginTimeout, and
        /// non-numeric text makes Convert.ToInt32 throw, which is logged and leaves the current
        /// value.
        /// </summary>
        private async Task BeginGetLoginTimeOut()
        {
            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_GetConfiguration), Constants.ConfigNode_devcpp_smartbridgedxo);
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        XElement xel_GetConfiguration = XDocument.Parse(responsexml).Descendants("GetConfiguration").FirstOrDefault();

                        if (xel_GetConfiguration != null)
                        {
                            xel_GetConfiguration = XDocument.Parse(string.Format("<root>{0}</root>", xel_GetConfiguration.Value)).Descendants(Constants.ConfigNode_devcpp_smartbridgedxo_login_timeout).FirstOrDefault();

                            if (xel_GetConfiguration != null)
                            {
                                int logintimeout = Convert.ToInt32(xel_GetConfiguration.Value);
                                _login_timeout = (logintimeout > 0 ? logintimeout : Constants.DefaultLoginTimeout);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Tries the office-specific session timeout first, using _so_officeid from
        /// BeginGetSessionDetail, and returns as soon as a SessionTimeOut element is read. Only
        /// when that reply is rejected or lacks the element does it fall back to the
        /// session-timeout node of the configuration read used for the login timeout.
        /// </summary>
        private async Task BeginGetSBDXOSessionTimeout()
        {
            try
            {
                if (_requestHelper != null)
                {
                    string requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_GetSessionTimeOut), _so_officeid);
                    string responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        var xel_SessionTimeout = XDocument.Parse(responsexml).Descendants("SessionTimeOut").FirstOrDefault();
                        if (xel_SessionTimeout != null)
                        {
                            int sessiontimeout = Convert.ToInt32(xel_SessionTimeout.Value);
                            // A positive value is used as is and 0 or less gives
                            // DefaultSessionTimeout; non-numeric text throws into the catch and
                            // leaves the earlier value.
                            _sess_timeout = (sessiontimeout > 0 ? sessiontimeout : Constants.DefaultSessionTimeout);
                            return;
                        }
                    }

                    requestxml = string.Format(RequestHelper.GetRequestXml(Constants.REQUESTID_GetConfiguration), Constants.ConfigNode_devcpp_smartbridgedxo);
                    responsexml = _requestHelper.SendRequest(requestxml);

                    if (RequestHelper.CheckResponse(responsexml))
                    {
                        XElement xel_GetConfiguration = XDocument.Parse(responsexml).Descendants("GetConfiguration").FirstOrDefault();

                        if (xel_GetConfiguration != null)
                        {
                            // If the configuration lacks the session-timeout node, FirstOrDefault
                            // returns null and reading Value throws; the catch logs it, and
                            // _sess_timeout keeps its value.
                            int session_timeout = Convert.ToInt32(XDocument.Parse(string.Format("<root>{0}</root>", xel_GetConfiguration.Value)).Descendants(Constants.ConfigNode_devcpp_smartbridgedxo_session_timeout).FirstOrDefault().Value);
                            _sess_timeout = (session_timeout > 0 ? session_timeout : Constants.DefaultSessionTimeout);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        #endregion
    }
}
