/*
 * Reads an XML parameter that carries comma-separated To, Cc and Bcc contact ids, a subject and a
 * Base64 body, looks up each contact's preferred web address in one batched request, and passes an
 * HTML mail with those addresses to SmartMailer. Open drives the sequence: ParseInputParam fills
 * the instance fields, AddAllRecipients rewrites the ids, GetPrefferedMailAddress fills
 * _WebAddresses, and AddRecipients adds the addresses found there. Every step shares state through
 * fields, so they only work in that order. Each method catches and logs its own exceptions rather
 * than passing them up.
 */
namespace Tortaza.SmartOffice.Client.SmartBinder
{
    using Tortaza.SmartOffice.Client.SmartBinder.Util;
    using System;
    using System.Collections;
    using System.Text;
    using System.Xml;

    internal class MailClientOpener
    {
        public void Open(string param)
        {
            try
            {
                SmartMailer mailer;
                // When parsing fails nothing is sent; the cause has already been logged inside
                // ParseInputParam.
                if (!this.ParseInputParam(ref param))
                {
                    return;
                }
                mailer = new SmartMailer();
                // This needs the recipient arrays that ParseInputParam filled.
                this.AddAllRecipients(ref mailer);
                mailer.Subject = this._Subject;
                mailer.Body = this._Body;
                // The body is always flagged as HTML, whatever its content.
                mailer.BodyFormat = SmartMailer.eBodyFormat.FormatHTML;
                mailer.SendMail(true);
            }
            catch (Exception exception)
            {
                this._oSIHelper.LogException(exception);
            }
        }

        private void AddAllRecipients(ref SmartMailer mailer)
        {
            try
            {
                // Rewrites the arrays in place, so "12_3" becomes "Contact.12.3"; calling this
                // twice would add the prefix twice.
                for (int i = 0; i < this._To.GetLength(0); i++)
                {
                    this._To[i] = "Contact." + this._To[i].Replace("_", ".");
                }
                for (int j = 0; j < this._Cc.GetLength(0); j++)
                {
                    this._Cc[j] = "Contact." + this._Cc[j].Replace("_", ".");
                }
                for (int k = 0; k < this._Bcc.GetLength(0); k++)
                {
                    this._Bcc[k] = "Contact." + this._Bcc[k].Replace("_", ".");
                }
                // This must run after the rewriting, because the lookup sends the rewritten ids
                // and AddRecipients then matches those same strings against the returned Ids.
                this.GetPrefferedMailAddress();
                this.AddRecipients(ref mailer, ref this._To, SmartMailer.eRecipientType.TO);
                this.AddRecipients(ref mailer, ref this._Cc, SmartMailer.eRecipientType.CC);
                this.AddRecipients(ref mailer, ref this._Bcc, SmartMailer.eRecipientType.BCC);
            }
            catch (Exception exception)
            {
                this._oSIHelper.LogException(exception);
            }
        }

        private void AddRecipients(ref SmartMailer mailer, ref string[] addresses, SmartMailer.eRecipientType type)
        {
            try
            {
                // Ids with no entry in _WebAddresses are skipped without notice, and an id listed
                // twice passes its address twice.
                foreach (string str in addresses)
                {
                    if (this._WebAddresses.ContainsKey(str))
                    {
                        mailer.AddRecipient((string) this._WebAddresses[str], type);
                    }
                }
            }
            catch (Exception exception)
            {
                this._oSIHelper.LogException(exception);
            }
        }

        private void GetPrefferedMailAddress()
        {
            try
            {
                // Builds one transaction that wraps a WebAddressSearch request for every
                // recipient, so a single ProcessRequest covers all To, Cc and Bcc ids.
                XmlNode requestXML = this._oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.Transaction);
                string oldValue = string.Empty;
                for (int i = 0; i < this._To.GetLength(0); i++)
                {
                    XmlNode node2 = this._oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.WebAddressSearch);
                    string nodeValue = this._To[i];
                    this._oSIHelper.SetNodeValue(node2, SmartBinderConstants.WebaddressSearch.xpathContactId, nodeValue);
                    // Each filled template is appended as raw outer XML, in order To, then Cc,
                    // then Bcc.
                    oldValue = oldValue + node2.OuterXml;
                }
                for (int j = 0; j < this._Cc.GetLength(0); j++)
                {
                    XmlNode node3 = this._oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.WebAddressSearch);
                    string str3 = this._Cc[j];
                    this._oSIHelper.SetNodeValue(node3, SmartBinderConstants.WebaddressSearch.xpathContactId, str3);
                    oldValue = oldValue + node3.OuterXml;
                }
                for (int k = 0; k < this._Bcc.GetLength(0); k++)
                {
                    XmlNode node4 = this._oSIHelper.GetRequestXML(SmartBinderConstants.SIRequestResponseIds.WebAddressSearch);
                    string str4 = this._Bcc[k];
                    this._oSIHelper.SetNodeValue(node4, SmartBinderConstants.WebaddressSearch.xpathContactId, str4);
                    oldValue = oldValue + node4.OuterXml;
                }
                // The concatenated searches replace whatever the transaction element held; if that
                // element is absent, the null dereference is caught and logged.
                requestXML.SelectSingleNode("transaction").InnerXml = oldValue;
                SmartObjectArray array = this._oSIHelper.ProcessRequest(requestXML, SmartBinderConstants.SIRequestResponseIds.WebAddressSearch);
                if (!SmartObjectArray.IsNullOrEmpty(array))
                {
                    for (int m = 0; m < array.Count; m++)
                    {
                        SmartObject obj2 = array.GetAt(m);
                        // Hashtable.Add throws on an existing key, so removing first lets the last
                        // returned value win for a repeated Id.
                        if (this._WebAddresses.ContainsKey(obj2.Id))
                        {
                            this._WebAddresses.Remove(obj2.Id);
                        }
                        this._WebAddresses.Add(obj2.Id, obj2.GetAttrValue(SmartBinderConstants.WebaddressSearch.COL_PREFFEREDWEBADDRES));
                    }
                }
            }
            catch (Exception exception)
            {
                this._oSIHelper.LogException(exception);
            }
        }

        private bool ParseInputParam(ref string param)
        {
            bool flag = false;
            try
            {
                XmlDocument document = new XmlDocument();
                // Malformed XML throws here, which leaves the flag false.
                document.LoadXml(param);
                string str = SmartUtil.GetNodeValue(ref document, SmartBinderConstants.Constants.tagTo);
                // A missing or empty tag leaves the array as it was, which at first is empty.
                if (!string.IsNullOrEmpty(str))
                {
                    // RemoveEmptyEntries drops blank items, so "a,,b," yields two ids; surrounding
                    // spaces are kept.
                    this._To = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                str = SmartUtil.GetNodeValue(ref document, SmartBinderConstants.Constants.tagCc);
                if (!string.IsNullOrEmpty(str))
                {
                    this._Cc = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                str = SmartUtil.GetNodeValue(ref document, SmartBinderConstants.Constants.tagBcc);
                if (!string.IsNullOrEmpty(str))
                {
                    this._Bcc = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                this._Subject = SmartUtil.GetNodeValue(ref document, SmartBinderConstants.Constants.tagSubject);
                this._Body = SmartUtil.GetNodeValue(ref document, SmartBinderConstants.Constants.tagBody);
                // The body must be Base64 of UTF-8 text. Invalid Base64 throws and makes the parse
                // report failure, even though the recipient fields and the subject are already
                // set.
                this._Body = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(this._Body));
                flag = true;
            }
            catch (Exception exception)
            {
                this._oSIHelper.LogException(exception);
            }
            return flag;
        }

        /// <summary>
        /// Shared singleton that supplies request templates and processes requests, also used for
        /// logging.
        /// </summary>
        private SIHelper _oSIHelper = SIHelper.Instance;
        private string[] _To = new string[0];
        private string[] _Cc = new string[0];
        private string[] _Bcc = new string[0];
        private string _Subject = string.Empty;
        private string _Body = string.Empty;
        /// <summary>
        /// Keyed by the Id of each returned object, which must equal a rewritten "Contact." id to
        /// be found; the values are the preferred web addresses.
        /// </summary>
        private Hashtable _WebAddresses = new Hashtable();
    }
}
