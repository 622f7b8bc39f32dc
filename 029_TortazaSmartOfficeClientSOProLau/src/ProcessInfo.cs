/*
 * Reads an XML request naming a component to call: its ProgID, its method name and numbered, typed
 * parameters, all taken from the first "process" element. Parse fills the private fields that the
 * read-only properties expose, and ParseValue turns each param's text into a string, int or
 * double, decoding base64 first when asked. IsValid only becomes meaningful after Parse, since the
 * ProgID starts out empty. Failures are logged and reported as false rather than thrown.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    class ProcessInfo
    {
        private string _progid = string.Empty;
        private string _method = string.Empty;
        /// <summary>
        /// Param values keyed by their "id" attribute; a value is null when its type was not
        /// recognised or its conversion failed.
        /// </summary>
        private Dictionary<int, object> _params = new Dictionary<int, object>();

        /// <summary>
        /// Filled from the "createdon" attribute; stays MinValue until Parse gets past that step.
        /// </summary>
        private DateTime _createdon = DateTime.MinValue;

        public ProcessInfo()
        {

        }

        public string ProgID
        {
            get { return _progid; }
        }

        public string MethodName
        {
            get { return _method; }
        }

        public Dictionary<int, object> Params
        {
            get { return _params; }
        }

        /// <summary>
        /// With the initial empty ProgID this is false, so it can only become true once Parse has
        /// read a matching progid.
        /// </summary>
        public bool IsValid
        {
            // Only SmartOffice's own components (ProgIDs "SmartOffice.*" or "Tortaza.SmartOffice.*")
            // are started or called.
            get { return _progid.StartsWith("SmartOffice.", StringComparison.OrdinalIgnoreCase) || _progid.StartsWith("Tortaza.SmartOffice.", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Returns true only when a "process" element exists and no step throws. On an exception,
        /// fields set before the failure keep their new values. Params is never cleared, so a
        /// second Parse merges into the first set.
        /// </summary>
        public bool Parse(string xmlstr)
        {
            bool bRet = false;

            try
            {
                XElement xelement = XDocument.Parse(xmlstr).Descendants("process").FirstOrDefault();
                if (xelement != null)
                {
                    string createdon = xelement.GetAttributeValue("", "createdon");
                    // The value must match the 24-hour "yyyy-MM-dd HH:mm:ss" pattern exactly;
                    // otherwise this throws and Parse returns false before progid is read.
                    _createdon = DateTime.ParseExact(createdon, "yyyy-MM-dd HH:mm:ss", null, DateTimeStyles.None);
                    _progid = xelement.GetNodeValue("progid");
                    _method = xelement.GetNodeValue("method");

                    XElement xelemParams = xelement.Descendants("params").FirstOrDefault();
                    if (xelemParams != null)
                    {
                        List<XElement> xParams = xelemParams.Descendants("param").ToList();
                        for (int i = 0; i < xParams.Count; i++)
                        {
                            int key = xParams[i].GetAttributeValue(string.Empty, "id").ToInt();
                            string type = xParams[i].GetAttributeValue(string.Empty, "type");
                            bool base64 = xParams[i].GetAttributeValue(string.Empty, "base64").ToBool();
                            string value = xParams[i].Value;
                            object objValue = ParseValue(type, base64, value);
                            // When an id repeats, the first param keeps its slot and later ones
                            // are dropped.
                            if (!_params.ContainsKey(key))
                            {
                                _params.Add(key, objValue);
                            }
                        }
                    }

                    bRet = true;
                }
            }
            catch (Exception ex) 
            {
                Util.LogException(ex);
            }

            return bRet;
        }

        /// <summary>
        /// Type names are matched case-insensitively; any other type yields null, as does a
        /// conversion that throws, which is logged.
        /// </summary>
        private object ParseValue(string type, bool base64, string value)
        {
            object obj = null;

            try
            {
                switch (type.ToLower())
                {
                    case "string":
                        obj = base64 ? value.Base64ToString() : value;
                        break;

                    case "int":
                        obj = base64 ? value.Base64ToString().ToInt() : value.ToInt();
                        break;

                    case "double":
                        obj = base64 ? value.Base64ToString().ToDouble() : value.ToDouble();
                        break;
                }
            }
            catch (Exception ex) { Util.LogException(ex); }

            return obj;
        }
    }
}
