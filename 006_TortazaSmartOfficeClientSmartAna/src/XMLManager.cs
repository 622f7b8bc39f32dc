/*
 * Builds the analyser report as an XML document. The constructor loads embedded resources into
 * four structures: the column maps, a column template table, a localized report template, and the
 * trusted-site and corporate lookups. SaveXML then appends rows for each column map under the
 * matching setting in the template, marks mismatches with red styles and clears the compatibility
 * flag. Next it fills the report constants, saves the document in a temp folder and clears the
 * state. ClearMap drops the shared instance, so the next Instance access runs the constructor
 * again and every report starts from a fresh template. CorpID and the two Show flags must be set
 * before SaveXML for them to reach the constants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// This class is an singleton class and responsible for saving the general settings for analyzer
    /// </summary>
    internal sealed class XMLManager
    {
        /// <summary>
        /// The one shared manager. Instance reads it once into a local, and ClearMap sets it back
        /// to null so that a later access builds and loads a new manager.
        /// </summary>
        private static volatile XMLManager instance;

        #region Variables (in the requested order)

        /// <summary>
        /// Keyed by the column group id attribute, with a ColumnMap as each value. GenerateXML
        /// walks it to produce the report rows.
        /// </summary>
        private Hashtable _columnMap = new Hashtable();
        /// <summary>
        /// Keyed by the setting name attribute from the column template resource, with a
        /// SmartObjectArray as each value.
        /// </summary>
        private Hashtable _columnMapTemplate = new Hashtable();
        /// <summary>
        /// Written into the CorpID report constant. ClearMap resets it to 1.
        /// </summary>
        private int _corpid = 1;
        private bool _showFixButton;
        private bool _showIESettingInfo;
        /// <summary>
        /// The report document that GenerateXML, PopulateReportConstants and SetCategoryStyle edit
        /// in place and SaveXML writes to disk. It is null after ClearMap.
        /// </summary>
        private XmlDocument _xDocReportTemp;
        /// <summary>
        /// Maps a corp element's id attribute to that live corp node. The node already carries any
        /// locale sites added by AddLocalizedsites.
        /// </summary>
        private Dictionary<string, XmlNode> _trustedSitesMap = new Dictionary<string, XmlNode>();
        /// <summary>
        /// Maps a corp name attribute to its numeric id. The first name seen wins.
        /// </summary>
        private Dictionary<string, int> _CorporateMap = new Dictionary<string, int>();
        /// <summary>
        /// Starts true for each new instance. GenerateXML sets it false on any mismatch that is
        /// flagged red, and PopulateReportConstants turns it into the InCompatible and
        /// ShowHeaderMsg texts.
        /// </summary>
        private bool _IsCompatible = true;

        #endregion

        #region Constructor
        /// <summary>
        /// Each loader catches and logs its own exceptions. A broken resource therefore leaves that
        /// one structure empty or partly filled instead of stopping construction.
        /// </summary>
        private XMLManager()
        {
            // Fills _columnMap from the ColumnGroup resource.
            LoadColumnMap();
            LoadColumnMapTemplate();
            // Loads the report template only while _xDocReportTemp is null, then localizes its
            // headings.
            LoadReportTemplate();
            //this is to load xml for trusted sites
            LoadTrustedSiteMap();
        }
        

        #endregion Constructor

        #region Properties
        public Hashtable ColumnMap
        {
            get { return _columnMap; }
        }

        public Hashtable ColumnMapTemplate
        {
            get { return _columnMapTemplate; }
        }

        public Dictionary<string, XmlNode> TrustedSitesMap
        {
            get { return _trustedSitesMap; }
        }
        //trusted site corporate names
        public Dictionary<string, int> CorporateMap
        {
            get { return _CorporateMap; }
        }

        public int CorpID
        {
            get { return _corpid; }
            set { _corpid = value; }
        }

        public static XMLManager Instance
        {
            get
            {
                // If the field is null, a new manager is built, which loads every resource, and it
                // is stored as the shared instance.
                XMLManager temp = instance;
                if (temp == null)
                    temp = new XMLManager();

                instance = temp;
                return instance;
            }
        }

        public bool ShowFixButton
        {
            get { return _showFixButton; }
            set { _showFixButton = value; }
        }

        public bool ShowIESettingInfo
        {
            get { return _showIESettingInfo; }
            set { _showIESettingInfo = value; }
        }

        #endregion Properties

        #region Private Method


        /// <summary>
        ///  clears all variables in current instance
        /// </summary>
        private void ClearMap()
        {
            // Empties the column maps, resets the corp id and discards the report document. The
            // trusted-site map, the corporate map and the Show flags are not touched here. Nulling
            // the instance makes the next Instance access construct and reload everything.
            try
            {
                _columnMap.Clear();
                _columnMapTemplate.Clear();
                _corpid = 1;
                if (_xDocReportTemp != null)
                {
                    _xDocReportTemp.RemoveAll();
                    _xDocReportTemp = null;
                }
                if (instance != null)
                    instance = null;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        
        /// <summary>
        /// Populates the constants like corpid in the xml 
        /// </summary>
        public void PopulateReportConstants()
        {
            try
            {
                // Each child of settings/ReportConstants is filled according to its element name,
                // and children with other names keep their template text. If the node is missing
                // or the document is null (after ClearMap), the exception is logged and no
                // constants are written.
                foreach (XmlNode node in _xDocReportTemp.SelectSingleNode("settings/ReportConstants").ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "CorpID":
                            node.InnerText = this.CorpID.ToString();
                            break;
                        case "ShowIEFixButton":
                            // The "showbutton" marker is written only when the fix button is
                            // requested; otherwise the text is empty.
                            node.InnerText = _showFixButton ? "showbutton" : string.Empty;
                            break;
                        case "IESettingErrMsg":
                            node.InnerText = _showIESettingInfo ? ResourceHelper.MSG_IESETTINGS_ERROR : string.Empty;
                            break;

                        case "InCompatible":
                            // The text is "true" only after GenerateXML has found a mismatch
                            // flagged red; a compatible report leaves it empty.
                            node.InnerText = _IsCompatible ? String.Empty : "true";
                            break;
                        case "ShowHeaderMsg":
                            node.InnerText = _IsCompatible ? ResourceHelper.MSG_COMPATIBLE : ResourceHelper.MSG_INCOMPATIBLE;
                            break;
                        case "InstallationText":
                        // For these button and label elements, the localized text is looked up
                        // with the element's own name as the resource key.
                        case "ButtonText":
                        case "btnClearCache":
                        case "btnmailsmartbinder":
                        case "btnToggle":
                        case "btnOpenLog":
                        case "btnRepairPlugins":
                            node.InnerText = ResourceHelper.GetString(node.Name);
                            break;

                        case "IEVersion":
                            node.InnerText = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetIEVersion());
                            break;

                        case "RegDetails":
                            // Stores the text returned by Util.ExportTortazaRegistry for the
                            // registry path in REG_PATH_EBIXINC.
                            node.InnerText = Util.ExportTortazaRegistry(Constants.REG_PATH_EBIXINC);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// This method actually populates the XML.
        /// </summary>
        private void GenerateXML()
        {
            try
            {
                // For each column map, the template setting whose name attribute equals MapName is
                // located, and new row elements are appended under its rows child. Data order
                // follows the Hashtable's key enumeration, not the resource order.
                IEnumerator enumerator = _columnMap.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string key = enumerator.Current.ToString();
                    ColumnMap colMap = (ColumnMap)_columnMap[key];
                    string mapName = colMap.MapName;
                    string xpath = "settings/category/setting[@name=\"{0}\"]";
                    xpath = string.Format(xpath, mapName);

                    // If no setting matches MapName, node is null and the next line throws. The
                    // outer catch then logs it and ends generation for every remaining map,
                    // because this part is outside the per-row try.
                    XmlNode node = _xDocReportTemp.SelectSingleNode(xpath);
                    XmlNode nodeRows = node.SelectSingleNode("rows");
                    XmlAttribute attr = node.Attributes["style"];
                    bool isMultiColumn = colMap.IsMultipleColumn;

                    // DefaultRowMap maps a row key to a sequence of dictionaries. Each dictionary
                    // holds one row's PropertyMap values, keyed by child name.
                    IEnumerator iEnu = colMap.DefaultRowMap.Keys.GetEnumerator();
                    while (iEnu.MoveNext())
                    {
                        string rowKey = (string)iEnu.Current;
                        IEnumerator innerEnum = colMap.DefaultRowMap[rowKey].GetEnumerator();
                        while (innerEnum.MoveNext())
                        {
                            // This per-row try means a failing row, such as one whose text is not
                            // valid XML, is logged and skipped while the remaining rows are still
                            // written.
                            try
                            {
                                Dictionary<string, PropertyMap> rowMap = (Dictionary<string, PropertyMap>)innerEnum.Current;
                                

                                // Three layouts are possible. Multi-column maps other than
                                // IESettings get one row with one v per property. IESettings gets
                                // one row per property with display, value and recommended cells.
                                // Single-column maps get one row per property with display and
                                // value cells.
                                if (isMultiColumn && (!mapName.Equals("IESettings", StringComparison.OrdinalIgnoreCase)))
                                {
                                    XmlNode rowNode = _xDocReportTemp.CreateElement("row");
                                    nodeRows.AppendChild(rowNode);

                                    // This is the row element just appended above, so the value
                                    // cells go into it.
                                    XmlNode newChild = nodeRows.LastChild;
                                    IEnumerator enu = rowMap.Keys.GetEnumerator();
                                    while (enu.MoveNext())
                                    {
                                        string childKey = (string)enu.Current;
                                        string valueData = rowMap[childKey].Value;


                                        XmlNode valueNode = _xDocReportTemp.CreateElement("v");
                                        // Values are passed through Util.CleanInvalidXmlChars
                                        // before being set as InnerXml, so they must still parse
                                        // as an XML fragment.
                                        valueNode.InnerXml = Util.CleanInvalidXmlChars(valueData);
                                        newChild.AppendChild(valueNode);

                                        // If match fails for one of the value in the row then make the whole row red
                                        if (!rowMap[childKey].Match)
                                        {
                                            _IsCompatible = false;
                                            attr.Value = "settingNameRed";
                                            SetCategoryStyle(mapName);
                                        }
                                    }

                                   
                                   
                                }
                                else if (isMultiColumn && (mapName.Equals("IESettings", StringComparison.OrdinalIgnoreCase)))
                                {
                                    IEnumerator enu = rowMap.Keys.GetEnumerator();
                                    while (enu.MoveNext())
                                    {
                                        string childKey = (string)enu.Current;

                                        // Display from Settings.xml
                                        string display = rowMap[childKey].Display;

                                        // Get the Recommended value from Settings.xml
                                        string recommended = rowMap[childKey].Recommended;

                                        // Get the value which is read from the machine
                                        string value = (rowMap[childKey].Value);

                                        //If Link for the article exists, adding it to the html
                                        string linkURL = rowMap[childKey].LinkURL;

                                        //if getting user IE settings fails, set it to not available
                                        value = Util.CleanInvalidXmlChars(value);
                                        // An empty cleaned value, and likewise an empty
                                        // recommendation, is shown as the not-available message,
                                        // so every cell has text.
                                        if (string.IsNullOrEmpty(value))
                                        {
                                            value = ResourceHelper.MSG_NOTAVAILABLE;
                                        }
                                        if (string.IsNullOrEmpty(recommended))
                                        {
                                            recommended = ResourceHelper.MSG_NOTAVAILABLE;
                                        }
                                        // If match fails for one of the value in the row then make the whole row red
                                        if (!rowMap[childKey].Match)
                                        {
                                            attr.Value = "settingNameRed";
                                            _IsCompatible = false;

                                            string attribValue = "true";
                                            if (String.IsNullOrEmpty(linkURL))
                                            {
                                                // make cell values red
                                                XmlNode rowNode = _xDocReportTemp.CreateElement("row");

                                                // display node under row
                                                XmlNode displayNode = _xDocReportTemp.CreateElement("v");
                                                // Display and recommended text are set as InnerXml
                                                // without cleaning, so they must be well-formed
                                                // fragments; otherwise the row is dropped by the
                                                // per-row catch.
                                                displayNode.InnerXml = display;

                                                // value node under row
                                                XmlNode valueNode = _xDocReportTemp.CreateElement("v");
                                                XmlAttribute diffAttrib = _xDocReportTemp.CreateAttribute("diff");
                                                diffAttrib.Value = attribValue;
                                                valueNode.Attributes.Append(diffAttrib);
                                                valueNode.InnerXml = value;

                                                // Recommended node under row
                                                XmlNode recommendedNode = _xDocReportTemp.CreateElement("v");
                                                recommendedNode.InnerXml = recommended;
                                                rowNode.AppendChild(displayNode);

                                                rowNode.AppendChild(valueNode);
                                                rowNode.AppendChild(recommendedNode);

                                                nodeRows.AppendChild(rowNode);
                                            }
                                            else
                                            {
                                                // make cell values red
                                                XmlNode rowNode = _xDocReportTemp.CreateElement("row");

                                                // display node under row
                                                XmlNode displayNode = _xDocReportTemp.CreateElement("v");
                                                displayNode.InnerXml = display;

                                                // value node under row
                                                XmlNode valueNode = _xDocReportTemp.CreateElement("v");
                                                XmlAttribute diffAttrib = _xDocReportTemp.CreateAttribute("diff");
                                                diffAttrib.Value = attribValue;
                                                valueNode.Attributes.Append(diffAttrib);
                                                valueNode.InnerXml = value;

                                                // Recommended node under row
                                                XmlNode recommendedNode = _xDocReportTemp.CreateElement("v");
                                                XmlAttribute typeAttrib = _xDocReportTemp.CreateAttribute("type");
                                                typeAttrib.Value = "link";
                                                XmlAttribute hreffAttrib = _xDocReportTemp.CreateAttribute("href");
                                                hreffAttrib.Value = linkURL;
                                                recommendedNode.Attributes.Append(typeAttrib);
                                                recommendedNode.Attributes.Append(hreffAttrib);
                                                recommendedNode.InnerXml = recommended;

                                                rowNode.AppendChild(displayNode);

                                                rowNode.AppendChild(valueNode);
                                                rowNode.AppendChild(recommendedNode);

                                                nodeRows.AppendChild(rowNode);
                                            }
                                            SetCategoryStyle(mapName);

                                        }
                                        else
                                        {
                                            // A matching property gets the same three cells with
                                            // no diff or link attributes.
                                            XmlNode rowNode = _xDocReportTemp.CreateElement("row");

                                            XmlNode displayNode = _xDocReportTemp.CreateElement("v");
                                            displayNode.InnerXml = display;

                                            XmlNode valueNode = _xDocReportTemp.CreateElement("v");
                                            valueNode.InnerXml = value;

                                            XmlNode recommendedNode = _xDocReportTemp.CreateElement("v");
                                            recommendedNode.InnerXml = recommended;

                                            rowNode.AppendChild(displayNode);
                                            rowNode.AppendChild(valueNode);
                                            rowNode.AppendChild(recommendedNode);

                                            nodeRows.AppendChild(rowNode);

                                        }
                                    }

                                    

                                }
                                else
                                {
                                    IEnumerator enu = rowMap.Keys.GetEnumerator();
                                    while (enu.MoveNext())
                                    {
                                        string childKey = (string)enu.Current;
                                        string valueData = rowMap[childKey].Value;
                                        string display = rowMap[childKey].Display;


                                        // Only the value is cleaned. The display text is used as
                                        // InnerXml unchanged.
                                        valueData = Util.CleanInvalidXmlChars(valueData);

                                        
                                        XmlNode rowNode = _xDocReportTemp.CreateElement("row");
                                        XmlNode displayNode = _xDocReportTemp.CreateElement("v");
                                        displayNode.InnerXml = display;
                                        XmlNode valueNode = _xDocReportTemp.CreateElement("v");
                                        valueNode.InnerXml = valueData;

                                        rowNode.AppendChild(displayNode);
                                        rowNode.AppendChild(valueNode);

                                        nodeRows.AppendChild(rowNode);

                                        

                                        // For the keys "Adobe" and "Shared Addin Extensibility", a
                                        // mismatch sets the setting style to the normal
                                        // "settingName" and writes diff="false", so compatibility
                                        // is unaffected. Every other key flags the setting and
                                        // category red and marks the report incompatible.
                                        if (!rowMap[childKey].Match)
                                        {
                                            string attribValue = string.Empty;

                                            if ((childKey == "Adobe") || (childKey == "Shared Addin Extensibility"))
                                            {
                                                attr.Value = "settingName";
                                                attribValue = "false";
                                            }
                                            else
                                            {
                                                attr.Value = "settingNameRed";
                                                _IsCompatible = false;
                                                attribValue = "true";
                                                SetCategoryStyle(mapName);
                                            }
                                            string linkURL = rowMap[childKey].LinkURL;
                                            //If Link for the article exists, adding it to the html
                                            XmlNode lastNode = nodeRows.LastChild;
                                            if ((lastNode != null) && (lastNode.LastChild != null))
                                            {
                                                lastNode = lastNode.LastChild;
                                            }

                                            // Without a link URL the value cell gets the diff
                                            // attribute. With one, it gets type="link" and the
                                            // href instead, and no diff.
                                            if (String.IsNullOrEmpty(linkURL))
                                            {
                                                XmlAttribute diffAttrib = _xDocReportTemp.CreateAttribute("diff");
                                                diffAttrib.Value = attribValue;
                                                lastNode.Attributes.Append(diffAttrib);
                                            }
                                            else
                                            {
                                                XmlAttribute typeAttrib = _xDocReportTemp.CreateAttribute("type");
                                                XmlAttribute hreffAttrib = _xDocReportTemp.CreateAttribute("href");
                                                typeAttrib.Value = "link";
                                                hreffAttrib.Value = linkURL;
                                                lastNode.Attributes.Append(typeAttrib);
                                                lastNode.Attributes.Append(hreffAttrib);
                                            }

                                            


                                        }


                                    }

                                    
                                }
                            }
                            catch (Exception ex)
                            {
                                Util.LogException(ex);
                            }
                        }// Inner loop Ends
                    }
                }//First While loop Ends
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// load data into ColumnMap from xml
        /// </summary>
        private void LoadColumnMap()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(Resources.Resource.ColumnGroup);
                // Each selected group element needs id, name and multipleColumn attributes. A
                // missing one throws, and the outer catch stops loading the remaining groups.
                XmlNodeList nodeList = xDoc.SelectNodes(Constants.XPATH_COLUMNGROUP);
                
                // Outer For
                foreach (XmlNode element in nodeList)
                {
                    string id = element.Attributes["id"].Value;
                    string name = element.Attributes["name"].Value;
                    string mutipleColumn = element.Attributes["multipleColumn"].Value;

                    bool isMultipleColumn = Util.ToBool(mutipleColumn);
                    ColumnMap map = new ColumnMap();
                    map.ReadChild(element.ChildNodes, isMultipleColumn);
                    // MapName is what GenerateXML matches against the template's setting name
                    // attribute.
                    map.MapName = name;// for generating XML easily late

                    string key = id;
                    // Groups with an empty id are skipped, and for a duplicate id the first group
                    // loaded wins.
                    if ((!string.IsNullOrEmpty(key)) && (!_columnMap.Contains(key)))
                    {
                        _columnMap.Add(key, map);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// loads data for column template in memory
        /// </summary>
        private void LoadColumnMapTemplate()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(Resources.Resource.ColumnMapTemplate);
                // Every setting element anywhere in the resource is read. The grandchildren of
                // each setting become SmartObjects collected into one array for that setting.
                XmlNodeList settings = xDoc.GetElementsByTagName("setting");

                foreach (XmlNode settingNode in settings)
                {
                    string name = settingNode.Attributes["name"] != null ?
                       settingNode.Attributes["name"].Value : string.Empty;

                    XmlNodeList oNodeList = settingNode.ChildNodes;
                    SmartObjectArray soArray = new SmartObjectArray();
                    foreach (var obj in oNodeList)
                    {
                        foreach (XmlNode node in ((XmlNode)obj).ChildNodes)
                        {
                            // ReadChild returns null when it fails, and that null is still added
                            // to the array.
                            SmartObject soClass = ReadChild(node);
                            soArray.Add(soClass);
                        }
                        // The array reference is stored on the first child pass, and later
                        // children keep adding to the same object. A setting without a name uses
                        // an empty key, and for repeated names only the first setting's array is
                        // kept.
                        if (!_columnMapTemplate.Contains(name))
                        {
                            _columnMapTemplate.Add(name, soArray);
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
        /// Load the report XML from settings.cs
        /// </summary>
        private void LoadReportTemplate()
        {
            try
            {
                if (_xDocReportTemp == null)
                {
                    _xDocReportTemp = new XmlDocument();
                    // Loads the embedded template and localizes its headings before any report
                    // data is written into it.
                    _xDocReportTemp.LoadXml(Resources.Resource.ReportTemplate);
                    LocalizeReport();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// reads column child nodes
        /// </summary>
        /// <param name="column">column root node</param>
        /// <returns>hashtable containing attributes of that particular column</returns>
        private SmartObject ReadChild(XmlNode column)
        {
            SmartObject soClass = null;
            try
            {
                // Builds a SmartObject named after the element, calling SetAttrValue once per
                // child element with its name and inner text. For example,
                // <col><width>10</width></col> gives Name "col" and SetAttrValue("width", "10").
                SmartObject newObject = new SmartObject();

                newObject.Name = column.Name.ToString();

                foreach (XmlNode temp in column.ChildNodes)
                {
                    string attrName = temp.Name;
                    string attrValue = temp.InnerText;
                    newObject.SetAttrValue(attrName, attrValue);
                }
                soClass = newObject;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return soClass;
        }


        /// <summary>
        /// Loads the trusted Sites config into Trusted sites hastable.
        /// </summary>
        /// <returns></returns>
        private void LoadTrustedSiteMap()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(Resources.Resource.TrustedSites);
                // Each corp element must have id and name attributes. The first node for each id
                // is kept. Corps "1" and "7" get locale-based site entries appended to the live
                // node before it is stored.
                foreach (XmlNode oNode in xDoc.GetElementsByTagName(Constants.NodeName_corp))
                {
                    if (!_trustedSitesMap.ContainsKey(oNode.Attributes["id"].Value))
                    {
                        if ((oNode.Attributes["id"].Value == "1") ||
                            (oNode.Attributes["id"].Value == "7"))
                        {
                            AddLocalizedsites(ref xDoc, oNode);
                        }
                        _trustedSitesMap.Add(oNode.Attributes["id"].Value, oNode);
                    }
                    //also add the corporate name and id in dictionary
                    if (!_CorporateMap.ContainsKey(oNode.Attributes["name"].Value))
                    {
                        // A non-numeric id makes Convert.ToInt32 throw, and the outer catch then
                        // stops loading the remaining corps.
                        _CorporateMap.Add(oNode.Attributes["name"].Value, 
                            Convert.ToInt32(oNode.Attributes["id"].Value));
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void AddLocalizedsites(ref XmlDocument xmlDoc, XmlNode oNode)
        {
            try
            {
                string sCurLocale = Util.GetLocale();
                //if current locale is us, then there is no need to add locale based node
                if (string.Equals(sCurLocale, "en-us")) return;

                XmlElement localsite = xmlDoc.CreateElement("site");
                XmlElement localpopupsite = xmlDoc.CreateElement("popup-site");

                // Only en-au sets text. For any other non-en-us locale, the site and popup-site
                // elements are still appended but with empty text.
                if (sCurLocale == "en-au")
                {
                    localsite.InnerText = "portal-au.example";
                    localpopupsite.InnerText = "*.portal-au.example";
                }

                oNode.AppendChild(localsite);
                oNode.AppendChild(localpopupsite);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Saves the report XML to temp folder and return the full path to ProgressControl
        /// </summary>
        /// <returns>returns the full path of xml which is saved in temp folder</returns>
        public string SaveXML()
        {
            string filename = string.Empty;

            try
            {
                // GenerateXML must run before PopulateReportConstants, because the InCompatible
                // and ShowHeaderMsg constants read _IsCompatible, which GenerateXML sets.
                GenerateXML();
                PopulateReportConstants();
                // The subfolder named by DIR_TEMP under the user's temp path is created when
                // missing, and the file name is fixed, so each save overwrites the previous
                // report.
                string tempPath = Path.Combine(Path.GetTempPath(), Constants.DIR_TEMP);

                //Check directory if exist; otherwise create directories
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                string fileToSave = Path.Combine(tempPath, Constants.XML_FILE_NAME);
                _xDocReportTemp.Save(fileToSave);

                filename = fileToSave;

                // After this call the report document is gone. A second SaveXML on the same object
                // fails at Save, logs the error and returns an empty string, so callers should
                // fetch Instance again.
                ClearMap();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            // This is the full saved path on success, or an empty string if any step threw.
            return filename;
        }

        /// <summary>
        /// Sets the style attribute value of the categories which has corresponding errors
        /// </summary>
        private void SetCategoryStyle(string ErrSettingName)
        {
            try
            {
                // Finds the setting by its name attribute and sets its parent category's style
                // attribute to red. A missing setting or missing style attribute is logged, and
                // nothing changes.
                string xpath = "settings/category/setting[@name=\"{0}\"]";
                xpath = string.Format(xpath, ErrSettingName);
                XmlNode node1 = _xDocReportTemp.SelectSingleNode(xpath);
                node1.ParentNode.Attributes["style"].Value = "CategoryHeadingsRed";
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Localize the Category headerNames and Column Headings in the Advanced view
        /// </summary>
        private void LocalizeReport()
        {
            // Each category, setting and table_header/column desc attribute is replaced by the
            // resource string looked up with its current value. Settings and columns are skipped
            // when that value is empty. A category without the attribute throws and stops
            // localization for the rest.
            try
            {
                //added to localize the categorynames
                foreach (XmlNode node in _xDocReportTemp.GetElementsByTagName("category"))
                {
                    //for category names
                    node.Attributes[Constants.ATTR_DESC].Value =
                        ResourceHelper.GetString(node.Attributes[Constants.ATTR_DESC].Value);

                    foreach (XmlNode innernode in node.SelectNodes("setting"))
                    {
                        //for Setting header Names
                        if (!string.IsNullOrEmpty(innernode.Attributes[Constants.ATTR_DESC].Value))
                        {
                            innernode.Attributes[Constants.ATTR_DESC].Value =
                                ResourceHelper.GetString(innernode.Attributes[Constants.ATTR_DESC].Value);
                        }

                        //column names for multiple column settings
                        foreach (XmlNode columnNode in innernode.SelectNodes("table_header/column"))
                        {
                            if (!string.IsNullOrEmpty(columnNode.Attributes[Constants.ATTR_DESC].Value))
                            {
                                columnNode.Attributes[Constants.ATTR_DESC].Value =
                                    ResourceHelper.GetString(columnNode.Attributes[Constants.ATTR_DESC].Value);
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
        #endregion Private Method

    }
}
