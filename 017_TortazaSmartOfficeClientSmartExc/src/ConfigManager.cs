/*
 * A singleton built by the static field initialiser parses two resource strings into lookup
 * tables. SmartReportDefault is walked with a forward-only XmlTextReader, and each SS element
 * becomes an SSInfo keyed by its Id. Each child of the SIResponseTemplates root becomes a
 * ResponseTemplate keyed by its requestid. Callers then fetch entries by id, getting null for an
 * unknown one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// The add-in's configuration read once from its resources: the list layouts (SS elements of
    /// SmartReportDefault) and the response templates (SIResponseTemplates).
    /// </summary>
    internal sealed class ConfigManager
    {
        private static readonly ConfigManager instance = new ConfigManager();
        private readonly Dictionary<string, SSInfo> _formInfo = new Dictionary<string, SSInfo>();
        private readonly Dictionary<string, ResponseTemplate> _responses = new Dictionary<string, ResponseTemplate>();

        private ConfigManager()
        {
            AppName = ResourceHelper.APPNAME;
            // Each reader catches its own exceptions, so a broken SmartReportDefault still lets
            // the response templates load.
            ReadDefaultXml();
            ReadResponseTemplate();
        }

        internal static ConfigManager Instance
        {
            get { return instance; }
        }

        internal string AppName { get; set; }

        internal SSInfo GetFormInfo(string SSId)
        {
            SSInfo info;
            // An unknown id gives null, but a null id throws ArgumentNullException from the
            // Dictionary.
            return _formInfo.TryGetValue(SSId, out info) ? info : null;
        }

        internal ResponseTemplate GetResponseTemplate(string templateId)
        {
            ResponseTemplate template;
            return _responses.TryGetValue(templateId, out template) ? template : null;
        }

        private void ReadDefaultXml()
        {
            try
            {
                XmlTextReader xmlR = new XmlTextReader(new StringReader(SmartReportResource.SmartReportDefault));
                while (xmlR.Read())
                {
                    // An SS element with no attributes is skipped. The reader is handed over on
                    // the element so SSInfo can read it.
                    if (xmlR.NodeType == XmlNodeType.Element && xmlR.Name == "SS" && xmlR.AttributeCount > 0)
                    {
                        SSInfo si = new SSInfo();
                        si.ReadFormXml(xmlR);
                        // The indexer is used instead of Add, so a repeated Id replaces the
                        // earlier layout instead of throwing.
                        _formInfo[si.Id] = si;
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error stops the walk, but the layouts stored before it stay available.
                SmartUtil.LogException(ex);
            }
        }

        private void ReadResponseTemplate()
        {
            try
            {
                foreach (XElement status in XDocument.Parse(SmartReportResource.SIResponseTemplates).Root.Elements())
                {
                    ResponseTemplate resTemplate = new ResponseTemplate(status);
                    // A later template with the same requestid overwrites the earlier one.
                    _responses[resTemplate.requestid] = resTemplate;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
