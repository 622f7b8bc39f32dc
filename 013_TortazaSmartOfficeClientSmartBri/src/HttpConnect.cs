/*
 * Posts an XML body to one HTTP endpoint and returns the trimmed response text. The constructor
 * fixes the target URL once. Each send then builds a fresh POST request, optionally adding adapter
 * name, user and password headers, and Post writes the body, reads the reply and drops the
 * request. Failures are logged and become an empty result rather than an exception.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace Tortaza.SmartOffice.Client.SmartBridgeDXO {
    using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

    class HttpConnect {
        private HttpWebRequest _HttpWebRequest;
        private string _url = string.Empty;

        public HttpConnect(string URL) {
            try {
                // This sets the allowed TLS versions for the whole process, not just this object,
                // and affects every later connection made through ServicePointManager.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                Uri Uri = new Uri(URL);
                // Uri.Query includes the leading question mark, so for a URL ending in "/svc/"
                // with no query, the trailing slash is trimmed and "?AppName=SmartBridgeDXO" is
                // appended; an unparsable URL is logged and leaves _url empty.
                if (!Uri.Query.Contains("?AppName=")) {
                    _url = URL.TrimEnd('/') + "?AppName=" + Constants.REQUEST_APP_NAME;
                } else {
                    _url = URL;
                }
            } catch (Exception ex) {
                Util.LogException(ex);
            }
        }

        private void InitWebRequest(bool IsProxyRequest, bool IsDXORequest = true, string AdapterName = "", string AdapterUser = "", string AdapterPwd = "") {
            try {
                _HttpWebRequest = (HttpWebRequest)WebRequest.Create(_url);
                _HttpWebRequest.Credentials = new NetworkCredential();

                if (IsDXORequest) {
                    string Adapter = string.Empty;
                    string User = string.Empty;
                    string Pwd = string.Empty;

                    // The caller's adapter triple is used only when all three parts are non-empty;
                    // if any part is missing, all three fall back to the shared DXOHelper values,
                    // taken from the proxy or the adapter set as IsProxyRequest picks.
                    if (!string.IsNullOrEmpty(AdapterName) && !string.IsNullOrEmpty(AdapterUser) && !string.IsNullOrEmpty(AdapterPwd)) {
                        Adapter = AdapterName;
                        User = AdapterUser;
                        Pwd = AdapterPwd;
                    } else {
                        Adapter = IsProxyRequest ? DXOHelper.Instance.Proxy_AdpName : DXOHelper.Instance.Adapter_AdpName;
                        User = IsProxyRequest ? DXOHelper.Instance.Proxy_AdpUser : DXOHelper.Instance.Adapter_AdpUser;
                        Pwd = IsProxyRequest ? DXOHelper.Instance.Proxy_AdpPassword : DXOHelper.Instance.Adapter_AdpPassword;
                    }

                    _HttpWebRequest.Headers.Add("adpName", Adapter);
                    _HttpWebRequest.Headers.Add("user", User);
                    _HttpWebRequest.Headers.Add("password", Pwd);
                }

                Uri uri = new Uri(_url);

                // The default proxy is replaced with the system proxy, carrying the current user's
                // credentials, only when the target is not bypassed.
                if (!_HttpWebRequest.Proxy.IsBypassed(uri)) {
                    _HttpWebRequest.Proxy = WebRequest.GetSystemWebProxy();
                    if (_HttpWebRequest.Proxy != null) {
                        _HttpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;

                    }
                }

                _HttpWebRequest.UseDefaultCredentials = true;

                _HttpWebRequest.Method = "POST";
                // DXO proxy calls and plain SendRequest calls post text/xml; only direct DXO
                // adapter calls post dxo/request.
                _HttpWebRequest.ContentType = IsDXORequest ? (IsProxyRequest ? "text/xml" : "dxo/request") : "text/xml";
                _HttpWebRequest.Timeout = (1000 * 5 * 60); // set timeout interval to 5 min instead of default
            } catch (Exception ex) {
                Util.LogException(ex);
            }
        }

        public string SendRequestDXO(string RequestXml, bool IsProxyRequest = false, string AdpName = "", string AdpUser = "", string AdpPwd = "") {
            InitWebRequest(IsProxyRequest, true, AdpName, AdpUser, AdpPwd);
            return Post(RequestXml);
        }

        public string SendRequest(string RequestXml) {
            InitWebRequest(false, false, "", "", "");
            return Post(RequestXml);
        }

        private string Post(string RequestXml) {
            string Result = string.Empty;
            try {
                byte[] postData = Encoding.UTF8.GetBytes(RequestXml);
                // ContentLength must come from the encoded byte count, not the string length, and
                // must be set before the request stream is opened.
                _HttpWebRequest.ContentLength = postData.Length;

                HttpWebResponse httpWebReponse = null;
                try {
                    Stream stream = _HttpWebRequest.GetRequestStream();
                    stream.Write(postData, 0, postData.Length);
                    stream.Close();

                    httpWebReponse = (HttpWebResponse)_HttpWebRequest.GetResponse();
                } catch (Exception ex) {
                    throw ex;
                }
                if (httpWebReponse != null) {
                    Stream Answer = httpWebReponse.GetResponseStream();
                    StreamReader sr = new StreamReader(Answer);
                    Result = sr.ReadToEnd();

                    sr.Close();
                    Answer.Close();
                    httpWebReponse.Close();

                    // Clearing the request means one setup serves a single Post; both public send
                    // methods rebuild it through InitWebRequest first.
                    _HttpWebRequest = null;
                }

                Result = Result.Trim();
            } catch (Exception ex) {
                Util.LogException(ex);
            }

            return Result;
        }
    }
}
