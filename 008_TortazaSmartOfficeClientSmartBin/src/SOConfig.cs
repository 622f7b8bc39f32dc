/*
 * Gives settings lookup by tag name from a single shared instance. The first lookup fetches
 * configuration XML through SIHelper, walks it, and stores every element that has no child
 * elements in a table under its local name. It then adds a Hipaa entry from a second SIHelper
 * query. If the main XML fails to load, the next lookup clears the table and tries again. Errors
 * are logged through SIHelper rather than thrown.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    class SOConfig
    {
        static readonly SOConfig instance = new SOConfig();
        /// <summary>
        /// Maps tag names to text values. It is filled only inside GetConfigTagValue, after a
        /// Clear, so repeated loads do not collide on keys.
        /// </summary>
        private Hashtable m_ConfigSettings = null;
        /// <summary>
        /// Static, so settings load once per process, on the first GetConfigTagValue call. It is
        /// set again when the main settings fail to load, so the load is retried on the next call.
        /// </summary>
        static bool m_GetConfigXml = true;
        /// <summary>
        /// constructor
        /// </summary>
        SOConfig()
        {
            m_ConfigSettings = new Hashtable();
        }
        /// <summary>
        /// retrieve the singleton instance
        /// </summary>
        public static SOConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// parse the xml into the variables
        /// </summary>
        private bool ParseConfigXml()
        {
            // Returns false when SIHelper returns null or empty text, when the text does not
            // parse, or on any other exception. GetConfigTagValue uses that result to decide
            // whether to load again.
            bool bResult = false;
            var h = SIHelper.Instance;
            try
            {
                var configXml = h.GetSOConfigInfo(SOConfigTags.SMARTBINDER);
                if (!String.IsNullOrEmpty(configXml))
                {
                    XDocument xConfDoc = XDocument.Parse(configXml);
                    // XDocument.Elements() yields only the root element, so the root is never
                    // stored itself. Only its descendants are walked.
                    var allNodes = xConfDoc.Elements();
                    foreach (var node in allNodes)
                    {
                        ParseChildNodes(node);
                    }
                    bResult = true;
                }
            }
            catch (Exception expTop)
            {
                Tortaza.SmartOffice.Client.SmartBinder.SIHelper.Instance.LogException(expTop);
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// Keys each childless node by its parent's name and stores the parent's InnerText. A
        /// parent with several childless children would try to add the same key twice.
        /// </summary>
        private bool ParseChildNodes(XmlNode oRoot)
        {
            bool bResult = false;
            var h = SIHelper.Instance;
            try
            {
                XmlNodeList apptnodes = oRoot.ChildNodes;

                if (apptnodes.Count > 0)
                {
                    IEnumerator ienum = apptnodes.GetEnumerator();
                    while (ienum.MoveNext())
                    {
                        XmlNode node = (XmlNode)ienum.Current;
                        if (node != null)
                        {
                            if (node.HasChildNodes)
                                ParseChildNodes(node);
                            else
                            {
                                // if this node has no child i.e its a value node
                                // get the parent node and add it to the hashtable
                                XmlNode nodeKey = node.ParentNode;
                                if (nodeKey != null)
                                    m_ConfigSettings.Add(nodeKey.Name, nodeKey.InnerText);
                            }
                        }
                    }
                }
                bResult = true;
            }
            catch (Exception expTop)
            {
                Tortaza.SmartOffice.Client.SmartBinder.SIHelper.Instance.LogException(expTop);
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// Descends through nested elements and stores each element without child elements. For
        /// example
        /// "&lt;cfg&gt;&lt;grp&gt;&lt;Timeout&gt;30&lt;/Timeout&gt;&lt;/grp&gt;&lt;/cfg&gt;" yields
        /// the key "Timeout" with the value "30".
        /// </summary>
        private bool ParseChildNodes(XElement oRoot)
        {
            bool bResult = false;
            var h = SIHelper.Instance;
            try
            {
                var apptnodes = oRoot.Elements();
                if (apptnodes.Count() > 0)
                {
                    IEnumerator ienum = apptnodes.GetEnumerator();
                    while (ienum.MoveNext())
                    {
                        XElement node = (XElement)ienum.Current;
                        if (node != null)
                        {
                            if (node.HasElements)
                                ParseChildNodes(node);
                            else
                            {
                                // if this node has no child elements i.e its a value node
                                // add it to the hashtable
                                var nodeKey = node;
                                if (nodeKey != null)
                                    m_ConfigSettings.Add(nodeKey.Name.LocalName, nodeKey.Value);
                            }
                        }
                    }
                }
                bResult = true;
            }
            catch (Exception expTop)
            {
                Tortaza.SmartOffice.Client.SmartBinder.SIHelper.Instance.LogException(expTop);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// retrieve the settings value based on the config key
        /// </summary>
        /// <param name="tagname">key name/tag name</param>
        public string GetConfigTagValue(string tagname)
        {
            string tagvalue = string.Empty;
            var h = SIHelper.Instance;
            try
            {
                // This static flag is true at start-up and stays true after a failed load, so each
                // lookup retries until the main XML parses.
                if (m_GetConfigXml)
                {
                    m_ConfigSettings.Clear();
                    m_GetConfigXml = !ParseConfigXml();
                    // Runs after every load attempt, including failed ones. An exception here
                    // skips the lookup and returns an empty string, but the flag has already been
                    // updated.
                    GetHipaaConfigValue();
                }
                // A tag that is not in the table gives null rather than an empty string, because
                // the Hashtable indexer returns null for missing keys.
                tagvalue = (string)m_ConfigSettings[tagname];
            }
            catch (Exception expTop)
            {
                Tortaza.SmartOffice.Client.SmartBinder.SIHelper.Instance.LogException(expTop);
                tagvalue = string.Empty;
            }
            return tagvalue;
        }

        /// <summary>
        /// Stores the Hipaa setting from a separate query. It stores the text of the RETURN node
        /// when present, and "false" when the query returns null or empty text.
        /// </summary>
        private void GetHipaaConfigValue()
        {
            string strXmlResult = Tortaza.SmartOffice.Client.SmartBinder.SIHelper.Instance.GetSOConfigInfo(SOConfigTags.SOCONFIG_HIPAA);
            if (!string.IsNullOrEmpty(strXmlResult))
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(strXmlResult);
                XmlNode oNode = oDoc.SelectSingleNode(SOConfigTags.RETURN);
                // When the XML parses but has no RETURN node, no Hipaa entry is added and lookups
                // for it return null.
                if (oNode != null)
                {
                    string sVal = oNode.InnerText;
                    m_ConfigSettings.Add(SOConfigTags.Hipaa, sVal);
                }
            }
            else
                m_ConfigSettings.Add(SOConfigTags.Hipaa, "false");
        }
    }//end SOConfig
} //end namespace
