/*
 * Loads one application's localized strings from an XML file named after the current thread
 * culture's language, then serves them by resource id. The constructor reads the file once into
 * the hashtable, and GetStrByResourceId answers from it. An unknown id gets an empty string, so a
 * missing file or a failed load leaves every lookup empty rather than throwing.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC
{
    public class SorcHelper
    {
        private Hashtable _resourceXMLMap = new Hashtable();

        public SorcHelper(int AppID)
        {
            InitEx(AppID, string.Empty);
        }
        public SorcHelper(int AppID, string SoVersion)
        {
            InitEx(AppID, SoVersion);
        }
        private void InitEx(int applicationID, string SoVersion)
        {
            try
            {
                if (string.IsNullOrEmpty(SoVersion))
                {
                    SoVersion = SmartOfficeClientLib.Util.GetSOVersion();
                }

                // The 64-bit or the 32-bit Common Program Files folder is picked according to
                // whether 64-bit Office is present.
                string path = Util.HasOffice64() ? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) : Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);

                CultureInfo culture = new CultureInfo(Thread.CurrentThread.CurrentCulture.LCID);
                // For an English culture the three-letter name is "eng", which gives ezres_eng.xml
                // in the vendor folder.
                path = Path.Combine(path, "Tortaza Inc", string.Format(@"ezres_{0}.xml", culture.ThreeLetterISOLanguageName));
                
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogMessage("Default language file : " + path);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (File.Exists(path))
                {                   
                    doc.Load(path);
                }
                else
                {
                    SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogMessage("File not exist : " + path);
                }
                string appID = applicationID.ToString();
                XPathNavigator docNav = doc.CreateNavigator();
                // Selects the items of the group whose id equals the application ID, for example
                // /EzStr/group[@id = '7']/item for ID 7; an empty document selects nothing.
                XPathExpression query = docNav.Compile("/EzStr/group[@id = '" + appID + "']/item");
                XPathNodeIterator nodeItr = docNav.Select(query);
                try
                {
                    while (nodeItr.MoveNext())
                    {
                        XPathNavigator nav = nodeItr.Current.Clone();
                        string key = nav.GetAttribute("id", "");
                        // The key is the item's id attribute and the value is its text content;
                        // for a repeated id, the first item is kept.
                        string value = nav.Value;
                        if (!_resourceXMLMap.ContainsKey(key))
                        {
                            _resourceXMLMap.Add(key, value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
                }
            }
            catch(Exception ex)
            {
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
            }
        }

       
        /// <summary>
        /// A null id makes Hashtable.Contains throw; the exception is logged and an empty string is
        /// returned.
        /// </summary>
        public string GetStrByResourceId(string resourceID)
        {
            string res = string.Empty;
            try
            {
                if (_resourceXMLMap.Contains(resourceID))
                {
                    res = (string)_resourceXMLMap[resourceID];
                }
                else
                {
                    res = string.Empty;
                }
            }
            catch(Exception ex)
            {
                SmartOfficeClientLib.LogWriterFactory.GetLogWriter("").LogException(ex);
            }
            return res;
         
        }
    }
}
