/*
 * Holds process-wide SmartPost settings and two lookup tables that are built once from embedded
 * resources: form definitions keyed by id, and response templates keyed by request id. The single
 * instance is created by a static initializer. Its constructor sets the defaults and then parses
 * both resources, so lookups work as soon as Instance is first used. Parse errors are logged and
 * swallowed, which can leave either table partly or fully empty.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartPost.Properties;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal sealed class ConfigManager
    {
        #region Fields

        private string m_AppName;
        private bool m_MailPosting;
        /// <summary>
        /// Eager static initialization, so the private constructor runs exactly once, before the
        /// first access to Instance.
        /// </summary>
        private static readonly ConfigManager instance = new ConfigManager();
        private Hashtable HTableFormInfo;
        private Hashtable m_HTableResponses;
        private bool m_bIsUIMode;
        #endregion Fields

        #region Constructor

        private ConfigManager()
        {
            HTableFormInfo = new Hashtable();
            m_HTableResponses = new Hashtable();
            m_AppName = ResourceHelper.APP_NAME;
            m_MailPosting = true;
            m_bIsUIMode = true;
            // Both tables must be allocated above before these calls, because the readers add
            // entries to them.
            ReadDefaultXml();
            ReadResponseTemplate();
        }

        #endregion Constructor

        #region Properties

        public static ConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        public string AppName
        {
            get
            {
                return m_AppName;
            }
            set
            {
                m_AppName = value;
            }
        }

        public bool MailPosting
        {
            get
            {
                return m_MailPosting;
            }
            set
            {
                m_MailPosting = value;
            }
        }

        public bool IsUIMode
        {
            get
            {
                return m_bIsUIMode;
            }
            set
            {
                m_bIsUIMode = value;
            }
        }

        /// <summary>
        /// Returns null for an unknown id; Hashtable.ContainsKey throws ArgumentNullException when
        /// SSId is null.
        /// </summary>
        public SSInfo GetFormInfo(string SSId)
        {
            if (!HTableFormInfo.ContainsKey(SSId)) return null;
            return (SSInfo)HTableFormInfo[SSId];
        }      

        #endregion Properties

        public void ReadDefaultXml()
        {   
            try
            {
                StringReader SR = new StringReader(SmartPostResource.SmartPostDefault);
                XmlTextReader xmlR = new XmlTextReader(SR);                

                // While the reader sits on a node named SS, the body runs again without calling
                // Read, so the reader is not moved past an SS element it is already on.
                while (xmlR.Name.CompareTo("SS") == 0 || xmlR.Read())
                {
                    if (xmlR.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    // Elements without attributes are skipped, even when they are named SS.
                    if (xmlR.AttributeCount == 0)
                    {
                        continue;
                    }

                    if (xmlR.Name.CompareTo("SS") == 0)
                    {
                        SSInfo si = new SSInfo();
                        si.ReadFormXml(xmlR);
                        // Hashtable.Add throws on a duplicate id. The catch below then logs it and
                        // stops reading, and only the forms already added are kept.
                        HTableFormInfo.Add(si.Id, si);
                    }
                }
                
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            
        }
        public void ReadResponseTemplate()
        {
            try
            {
                XDocument mainDoc = XDocument.Parse(SmartPostResource.SIResponseTemplates, LoadOptions.PreserveWhitespace);
                // Every direct child of the root becomes a template, whatever its element name.
                IEnumerable<XElement> statuses =  (IEnumerable<XElement>)from element in mainDoc.Root.Elements() select element;

                foreach(XElement status in statuses)
                {
                   ResponseTemplate resTemplate = new ResponseTemplate(status);
                   // A repeated requestid throws here, which ends the loop with the earlier
                   // templates kept.
                   m_HTableResponses.Add(resTemplate.requestid, resTemplate);
                }
            }
            catch(Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Missing ids yield null, so callers must check the result before using it.
        /// </summary>
        public ResponseTemplate GetResponseTemplate(string templateId)
        {
            if (m_HTableResponses.ContainsKey(templateId))
                return (ResponseTemplate)m_HTableResponses[templateId];

            return null;
        }
       
    } // end class

}
