/*
 * Posts an XML request over HTTP and hands the response text back through a ref string. The login
 * data decides which of two paths is used. SendRequest moves itself onto the default task
 * scheduler when called from another one, and it clears the synchronization context while it
 * works. It then calls SendDXORequest or SendSIRequest. The SI path puts the office, user and
 * password into the request's header element and posts it to the engine URL. The DXO path wraps
 * the request in a template from the embedded resources and carries a session cookie across: it
 * reads it from an XML comment on the way out and writes it back as a comment on the way in. Apart
 * from the constructor, each method catches and logs its exceptions and returns a default value
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Xml.Linq;
using System.Xml;
using System.Linq;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Holds no per-request state, so each call builds its own HttpWebRequest.
    /// </summary>
    internal class HttpClient
    {
        /// <summary>
        /// Marks the XML comment that carries the session cookie. A comment
        /// "SOJSESSIONID#JSESSIONID=abc" yields "JSESSIONID=abc", and SendDXORequest writes the
        /// same form back into the response.
        /// </summary>
        private const string SOJSESSIONID_PREFIX = "SOJSESSIONID#";
        
        
        

        public HttpClient()
        {
            // ServicePointManager is process-wide, so creating any instance changes the allowed
            // protocols (TLS 1.0, 1.1 and 1.2) for every later HTTP request in the process, not
            // just this class's.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Parses SI Request and extracts the SOJSessionID, if exists.
        /// </summary>
        /// <param name="xDoc">This is an output parameter</param>
        private string GetSOJSessionIDFromRequest(ref XDocument xDoc)
        {
            // Stays empty when no comment carries the prefix or when parsing fails, which tells
            // the caller to add no cookie.
            string sojSessionIDValue = string.Empty;
            try
            {

                // The matching comment is only remembered inside the loop and removed after it, so
                // the lazily evaluated DescendantNodes sequence is not changed while it is being
                // walked.
                var comments = xDoc.DescendantNodes().OfType<XComment>();

                XComment toRemove = null;
                foreach (var comment in comments)
                {
                    if (comment.Value.Contains(SOJSESSIONID_PREFIX))
                    {
                        // Substring assumes the prefix opens the comment text. When several
                        // comments match, the last one sets the value and is the only one removed.
                        sojSessionIDValue = comment.Value.Substring(SOJSESSIONID_PREFIX.Length);
                        toRemove = comment;
                    }
                }
                if (toRemove != null)
                {
                    toRemove.Remove();
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return sojSessionIDValue;
        }

        private string GetSOJSessionIDFromResponse(WebHeaderCollection oCollection)
        {
            // Returns the empty string when the header is absent, names no JSESSIONID, or reading
            // it throws.
            string sesisson = string.Empty;
            try
            {
                string sessionCookie = oCollection["Set-Cookie"];
                if (!string.IsNullOrEmpty(sessionCookie) && sessionCookie.Contains("JSESSIONID"))
                {
                    // For "JSESSIONID=abc; Path=/" the split gives "JSESSIONID=abc" and " Path=/",
                    // and the first segment is returned. Segments keep their leading space, so
                    // "lang=en; JSESSIONID=x" yields " JSESSIONID=x".
                    var sessionCookies = sessionCookie.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (sessionCookies.Length > 0)
                    {
                        foreach (var volatileCookie in sessionCookies)
                        {
                            if (volatileCookie.Contains("JSESSIONID"))
                            {
                                sesisson = volatileCookie;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return sesisson;
        }

        /// <summary>
        /// This method builds the request based on dxo enabled or not.
        /// For each request the HttpPost object gets created individually 
        /// and used on thread specific basis
        /// </summary>
        /// <param name="LInfo">Login data</param>
        /// <param name="AppName">App name for log file</param>
        /// <param name="SIRequestXml">Request</param>
        /// <param name="ResponseXml">ref string parameter to hold response data</param>
        public bool SendRequest(LoginInfo LInfo, string AppName, string SIRequestXml,
            ref string ResponseXml)
        {
            bool bResult = false;
            // Mono's synchronous HttpWebRequest waits on tasks whose continuations would be posted
            // to the WinForms context or the UI task scheduler of the thread that is waiting, so the
            // post runs without either.
            if (System.Threading.Tasks.TaskScheduler.Current != System.Threading.Tasks.TaskScheduler.Default)
            {
                // A lambda cannot capture a ref parameter, so the response goes through a local
                // copy. The recursive call then runs on the default scheduler, takes the path
                // below, and .Result blocks the caller until it finishes.
                string response = ResponseXml;
                bResult = System.Threading.Tasks.Task.Factory.StartNew(() => SendRequest(LInfo, AppName, SIRequestXml, ref response),
                    System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.Default).Result;
                ResponseXml = response;
                return bResult;
            }
            // The caller's context is saved so the finally block can restore it, even when the
            // send throws.
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // DXO credentials route the request through the DXO proxy; otherwise it goes
                // straight to the engine URL with the user's own login.
                if (LInfo.HasDXOCredential)
                {
                    bResult = SendDXORequest(LInfo, AppName, SIRequestXml,
                            ref ResponseXml);
                }
                else
                {
                    bResult = SendSIRequest(LInfo, AppName, SIRequestXml,
                            ref ResponseXml);
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
            // False when the chosen path reports failure or throws.
            return bResult;
        }

        /// <summary>
        /// This function is used to send the SI request via DXO
        /// </summary>
        private bool SendDXORequest(LoginInfo LInfo, string AppName, string SIRequestXml,
            ref string ResponseXml)
        {
            bool bResult = false;
            try
            {
                // A request that is not well-formed XML throws here, is logged below, and returns
                // false.
                XDocument xDoc = XDocument.Parse(SIRequestXml);
                if (xDoc.Descendants("header").Count() == 0)
                {
                    // The new header becomes the root's first child, so the fields added next
                    // always have a parent.
                    xDoc.Root.AddFirst(new XElement("header"));
                    ILogWriter oLogger2 = LogWriterFactory.GetLogWriter(string.Empty);
                    oLogger2.LogMessage("Added missing header node in request.");
                }
                XElement xHeader = xDoc.Descendants("header").FirstOrDefault();
                // The office, user and password fields stay empty on this path. The DXO
                // credentials travel instead in the adpName, user and password HTTP headers added
                // below.
                xHeader.Add(new XElement("office", string.Empty));
                xHeader.Add(new XElement("user", string.Empty));
                xHeader.Add(new XElement("password", string.Empty));

                SIRequestXml = xDoc.ToString();

                // If the template id is not found, GetRequestByID returns an empty string, Parse
                // throws, and the method returns false.
                string siRequestDXO = this.GetRequestByID(SIRequestResponse.RequestID_DXO_TEMPLATE);
                xDoc = XDocument.Parse(siRequestDXO);
                // The whole amended request, including its header, becomes a child of the
                // template's first siData element.
                xDoc.Descendants("siData").FirstOrDefault().Add(XElement.Parse(SIRequestXml));

                xDoc.Descendants("siteName").FirstOrDefault().Value = LInfo.sitename;
                xDoc.Descendants("DXOUserName").FirstOrDefault().Value = LInfo.dxousername;
                // The search runs over the wrapped document, inner request included, so a session
                // comment anywhere is taken out before the body is sent.
                string sessionIDValue = GetSOJSessionIDFromRequest(ref xDoc);

                SIRequestXml = xDoc.ToString();
                // Unlike the SI path, any query already in dxourl is kept, and AppName is appended
                // after it.
                string url = String.Concat(LInfo.dxourl, "?AppName=", AppName);
                HttpWebRequest myHttpWebRequest =
                    (HttpWebRequest)WebRequest.Create(url);
                myHttpWebRequest.Credentials = new NetworkCredential();
                myHttpWebRequest.Headers.Add("adpName", LInfo.adpname);
                myHttpWebRequest.Headers.Add("user", LInfo.adpuser);
                myHttpWebRequest.Headers.Add("password", LInfo.adppwd);


                //add JSESSIONID to the request in cookies so that we log the transaction
                //with same JSESSIONID
                if (!string.IsNullOrEmpty(sessionIDValue))
                {
                    ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                    oLogger.LogMessage("Adding JSession in request header.");
                    // For "JSESSIONID=abc" the cookie name is "JSESSIONID" and its value is "abc".
                    // A value without "=" throws on tokens[1] and ends in the outer catch, which
                    // returns false.
                    string[] tokens = sessionIDValue.Split(new string[] { "=" }, StringSplitOptions.None);
                    myHttpWebRequest.CookieContainer = new CookieContainer();
                    String TokenKey = tokens[0].ToString();
                    String TokenValue = tokens[1].ToString();
                    Cookie c = new Cookie(TokenKey, TokenValue);
                    myHttpWebRequest.CookieContainer.Add(new Uri(url), c);
                    myHttpWebRequest.Headers.Add("Set-Cookie", sessionIDValue);
                }

                Uri uri = new Uri(url);
                // The system proxy, with the logged-on user's credentials, replaces the default
                // one only when the default proxy does not bypass this URL.
                if (!myHttpWebRequest.Proxy.IsBypassed(uri))
                {
                    myHttpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                    if (myHttpWebRequest.Proxy != null)
                        myHttpWebRequest.Proxy.Credentials =
                            CredentialCache.DefaultCredentials;
                }
                // Setting this to true makes the request send the logged-on user's default
                // credentials in place of the empty NetworkCredential assigned earlier.
                myHttpWebRequest.UseDefaultCredentials = true;
                myHttpWebRequest.Method = "POST";
                myHttpWebRequest.ContentType = "text/xml";
                // 300000 ms is five minutes for the whole exchange.
                myHttpWebRequest.Timeout = 300000;

                // ContentLength must count encoded bytes, not characters; "é" counts as two bytes
                // in UTF-8.
                byte[] lbPostBuffer = Encoding.UTF8.GetBytes(SIRequestXml);
                myHttpWebRequest.ContentLength = lbPostBuffer.Length;


                Stream postStream = null;
                HttpWebResponse response = null;
                try
                {
                    postStream = myHttpWebRequest.GetRequestStream();
                    postStream.Write(lbPostBuffer, 0, lbPostBuffer.Length);
                    postStream.Close();
                    // GetResponse throws a WebException for an error status, so a non-success
                    // reply reaches the outer catch and returns false.
                    response = (HttpWebResponse)myHttpWebRequest.GetResponse();
                }
                catch (Exception exp)
                {
                    throw exp;
                }
                if (response != null)
                {
                    // Get response stream
                    postStream = response.GetResponseStream();
                    StreamReader responseReader = new StreamReader(postStream);
                    string streamResponse = responseReader.ReadToEnd();

                    // The cookie returned by the server replaces the one sent, so the next request
                    // can forward it.
                    sessionIDValue = GetSOJSessionIDFromResponse(response.Headers);

                    // An empty body leaves ResponseXml as it was, yet the method still returns
                    // true.
                    if (!string.IsNullOrEmpty(streamResponse))
                    {
                        XDocument oXDocument = XDocument.Parse(streamResponse);

                        //check the xml comment to find the dxo response 
                        //which would have information about which node the request was directed to
                        string pakmsResponseXmlComment = string.Empty;
                        foreach (XComment comment in oXDocument.DescendantNodes().OfType<XComment>())
                        {
                            // Only comments directly under a dxoproxy-response element count. If
                            // there are several, the last one wins.
                            if (comment.Parent.Name == "dxoproxy-response")
                            {
                                pakmsResponseXmlComment = "DxoProxy " + comment.Value;
                            }
                        }

                        // Only the first response element is returned, not the DXO wrapper. If
                        // none exists, ResponseXml is left unchanged.
                        XElement oElement =
                            oXDocument.Descendants("response").FirstOrDefault();

                        if (oElement != null)
                        {
                            if (!string.IsNullOrEmpty(pakmsResponseXmlComment))
                            {
                                oElement.Add(new XComment(pakmsResponseXmlComment));
                            }
                            // The session comment is always appended, holding just the prefix when
                            // no cookie came back.
                            oElement.Add(new XComment(string.Format("{0}{1}", SOJSESSIONID_PREFIX, sessionIDValue)));

                            ResponseXml = oElement.ToString();

                        }

                    }
                    responseReader.Close();
                    postStream.Close();
                    response.Close();
                    myHttpWebRequest = null;
                    bResult = true;
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return bResult;
        }

        private bool SendSIRequest(LoginInfo LInfo, string AppName, string SIRequestXml,
            ref string ResponseXml)
        {
            bool bResult = false;
            try
            {
                XDocument xDoc = XDocument.Parse(SIRequestXml);
                if (xDoc.Descendants("header").Count() == 0)
                {
                    xDoc.Root.AddFirst(new XElement("header"));
                    ILogWriter oLogger2 = LogWriterFactory.GetLogWriter(string.Empty);
                    oLogger2.LogMessage("Added missing header node in request.");
                }
                XElement xHeader = xDoc.Descendants("header").FirstOrDefault();
                // On this path the header carries the user's own office, user and password.
                xHeader.Add(new XElement("office", LInfo.officename));
                xHeader.Add(new XElement("user", LInfo.username));
                xHeader.Add(new XElement("password", LInfo.password));
                SIRequestXml = xDoc.ToString();
                string url = LInfo.xmlengineurl;
                // Any existing AppName query is cut off with everything after it before the
                // current one is appended, so "/engine?AppName=Old&k=1" becomes
                // "/engine?AppName=New".
                if (url.Contains("?AppName="))
                {
                    url = url.Substring(0, url.IndexOf("?AppName="));
                }
                url = url + "?AppName=" + AppName;
                HttpWebRequest myHttpWebRequest =
                    (HttpWebRequest)WebRequest.Create(url);
                myHttpWebRequest.Credentials = new NetworkCredential();
                Uri uri = new Uri(url);
                if (!myHttpWebRequest.Proxy.IsBypassed(uri))
                {
                    myHttpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                    if (myHttpWebRequest.Proxy != null)
                        myHttpWebRequest.Proxy.Credentials =
                            CredentialCache.DefaultCredentials;
                }
                myHttpWebRequest.UseDefaultCredentials = true;
                myHttpWebRequest.Method = "POST";
                myHttpWebRequest.ContentType = "text/xml";
                myHttpWebRequest.Timeout = 300000;

                byte[] lbPostBuffer = Encoding.UTF8.GetBytes(SIRequestXml);
                myHttpWebRequest.ContentLength = lbPostBuffer.Length;

                HttpWebResponse response = null;
                try
                {
                    Stream postStream = myHttpWebRequest.GetRequestStream();
                    postStream.Write(lbPostBuffer, 0, lbPostBuffer.Length);
                    postStream.Close();
                    // Get response
                    response = (HttpWebResponse)myHttpWebRequest.GetResponse();
                }
                catch (Exception exp)
                {
                    throw exp;
                }

                if (response != null)
                {
                    // Get response stream
                    Stream streamResponse = response.GetResponseStream();
                    StreamReader responseReader = new StreamReader(streamResponse);
                    string strsiresponse = responseReader.ReadToEnd();
                    // The trimmed body is returned as a whole, without being parsed as XML.
                    ResponseXml = strsiresponse.Trim();
                    responseReader.Close();
                    streamResponse.Close();
                    response.Close();
                    myHttpWebRequest = null;
                }
                // True once the post and response complete without an exception.
                bResult = true;
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return bResult;
        }

        /// <summary>
        /// Parses the embedded Resources.Request document on each call and returns the inner XML of
        /// the first SIRequest element whose id attribute equals pRequestId exactly. The result is
        /// the empty string when nothing matches or parsing throws.
        /// </summary>
        private string GetRequestByID(string pRequestId)
        {
            string request = string.Empty;
            try
            {
                //load request.xml from properies and iterate till given request ID is matched
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Resources.Request);
                foreach (XmlNode sinode in doc.GetElementsByTagName("SIRequest"))
                {
                    if (sinode != null && sinode.Attributes.GetNamedItem("id").InnerText.Equals(pRequestId))
                    {
                        //found the xml insiede the embded file.
                        //retrieve the contents using InnerXml property
                        request = sinode.InnerXml;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return request;
        }
    }
}
