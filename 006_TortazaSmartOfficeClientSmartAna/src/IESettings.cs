/*
 * Reads Internet Explorer registry settings listed in an embedded XML resource and compares each
 * with its recommended value. It reports the results into a column map and can write recommended
 * values back to the current user hive. The constructor reads the IE major version and loads the
 * display-type lookup tables. The version decides which XML settings apply, and the lookup tables
 * turn raw values into readable text. PopulateIESettings rebuilds _IESettingMap through
 * LoadIESettings, which reads each value, decides whether it needs updating and caches its display
 * text. FixIESettings parses the XML again and rewrites any setting that falls outside its
 * condition, with no dependence on the cached map.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartAnalyser8.Resources;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// Creating an instance reads the registry and both XML resources. Read failures are only
    /// logged, so later calls still run against default state.
    /// </summary>
    class IESettings
    {
        /// <summary>
        /// Each member's number equals the IE major version, so casting to int gives the text that
        /// HasRequiredIEVersion looks for in a setting's version list; for example IE10 becomes
        /// "10".
        /// </summary>
        private enum eIEVersion
        {
            NONE=0,
            IE6=6,
            IE7 =7,
            IE8=8,
            IE9=9,
            IE10=10,
            IE11=11,
        }

        /// <summary>
        /// Raw version text from svcVersion or, failing that, Version. It is shown inside the
        /// "Build" part of the IEVersion row and stays empty when neither value is found.
        /// </summary>
        string _IEFullVersion = string.Empty;

        /// <summary>
        /// Left at its default NONE (0) when the version key can't be read or its major number
        /// isn't 6 to 11. Then only settings whose version list contains "0" apply.
        /// </summary>
        eIEVersion _IEVersion ;

        /// <summary>
        /// Setting name mapped to its loaded stIESettings. It is cleared and refilled on every
        /// LoadIESettings call and read by PopulateIESettings.
        /// </summary>
        Hashtable _IESettingMap = new Hashtable();

        /// <summary>
        /// Display-type id mapped to an inner Hashtable of value id to localized text. It is filled
        /// once by the constructor.
        /// </summary>
        Hashtable _DisplayTypes = new Hashtable();

        /// <summary>
        /// Set by FixSetting when it writes Isolation on IE9 or later, or key "2500" on IE10 or
        /// later. Nothing in this class sets it back to false.
        /// </summary>
        bool _PromptRestart ;
       
        #region constructor and properties
        
        public IESettings()
        {
            GetIEVersion();
            LoadDisplayTypes();
        }

        public bool PromptRestart
        {
            get { return _PromptRestart ; }
        }
        #endregion

        /// <summary>
        /// Sets RequiresUpdate to the inverse of whether the current value meets the condition. For
        /// example, "lt" with current 100 and recommended 250 matches, so RequiresUpdate becomes
        /// false. If a parse or other step throws, the exception is logged and RequiresUpdate keeps
        /// whatever value it had.
        /// </summary>
        private void CheckForUpdateRequired(ref stIESettings setting)
        {
            Int64 iCurrentVal = 0;
            Int64 iRecommendedVal = 0;

            try
            {
                // An empty current value means neither hive held the value, which counts as
                // needing an update without any parsing.
                if (string.IsNullOrEmpty(setting.CurrentValue))
                {
                    setting.RequiresUpdate = true;
                    return;
                }


                // Isolation holds text, so both numbers stay 0 for it and only the string
                // comparison further down decides the result.
                if (setting.RegistryKey != "Isolation")
                {
                    // Convert.ToInt32 throws on non-numeric text or values outside Int32 range,
                    // even though the locals are Int64. The catch below then leaves RequiresUpdate
                    // untouched.
                    iCurrentVal = Convert.ToInt32(setting.CurrentValue);
                    iRecommendedVal = Convert.ToInt32(setting.RecommendedValue);
                }

                Boolean bMatchSetting = false;
                string sCondition = setting.Condition;

                if (sCondition.Equals("lt", StringComparison.OrdinalIgnoreCase))
                {
                    bMatchSetting = (iCurrentVal < iRecommendedVal);
                }
                else if (sCondition.Equals("gt", StringComparison.OrdinalIgnoreCase))
                {
                    bMatchSetting = (iCurrentVal > iRecommendedVal);
                }
                else if (sCondition.Equals("le", StringComparison.OrdinalIgnoreCase))
                {
                    bMatchSetting = (iCurrentVal <= iRecommendedVal);
                }
                else if (sCondition.Equals("ge", StringComparison.OrdinalIgnoreCase))
                {
                    bMatchSetting = (iCurrentVal >= iRecommendedVal);
                }
                else
                {
                    // Every condition other than the four above, including "eq" and an empty
                    // string, falls back to equality.
                    bMatchSetting = (iCurrentVal == iRecommendedVal);

                    if (setting.RegistryKey == "Isolation")
                    {
                        bMatchSetting = string.Equals(setting.CurrentValue, setting.RecommendedValue, StringComparison.OrdinalIgnoreCase);
                    }
                    else if (setting.RegistryKey == "TabProcGrowth")
                    {
                        // The recommended TabProcGrowth value is replaced at run time: 0 when
                        // 64-bit Office is present, 1 otherwise. Writing it back into the setting
                        // makes later display text use it; for example, without 64-bit Office a
                        // current value of 1 matches.
                        if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64())
                        {
                            iRecommendedVal = 0;
                            setting.RecommendedValue = iRecommendedVal.ToString();
                        }
                        else
                        {
                            iRecommendedVal = 1;
                            setting.RecommendedValue = iRecommendedVal.ToString();
                        }
                        bMatchSetting = (iCurrentVal == iRecommendedVal);
                    }
                }

               

                setting.RequiresUpdate = !bMatchSetting;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Each call parses the XML resource again and hands every setting node to FixSetting. That
        /// method catches its own errors, so one bad node doesn't stop the rest. If the resource
        /// fails to load, the error is logged and nothing is written.
        /// </summary>
        public void FixIESettings()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Tortaza.SmartOffice.Client.SmartAnalyser8.Resources.Resource.IESettings);

                foreach (XmlNode oNode in doc.GetElementsByTagName(Constants.NodeName_setting))
                {
                    FixSetting(oNode);
                }
            }
            catch(Exception e)
            {
                Util.LogException(e);
            }
        }
        /// <summary>
        /// Writes one setting's recommended value to the current user hive when the current value
        /// breaks the node's condition or is missing from both hives. Nodes for other IE versions
        /// are skipped. Any exception is logged and no further writes happen for that node.
        /// </summary>
        private void FixSetting(XmlNode oNode)
        {
            try
            {
                #region membervariables
                string regPath = GetNodeValue(oNode, Constants.NodeName_reg_path);
                string regKey = GetNodeValue(oNode, Constants.NodeName_reg_key);
                string sValue = GetNodeValue(oNode, Constants.NodeName_recommended_value);
                string sIEVersions = GetNodeValue(oNode, Constants.NodeName_ie_version);
                string sCondition = GetNodeValue(oNode, Constants.NodeName_condition);
                string sKind = GetNodeValue(oNode, Constants.NodeName_reg_val_kind);

                string sAdditionalRegPath =  string.Empty;
                string sAdditionalRegKey = string.Empty;
                string sAdditionalRegVal = string.Empty;

                #endregion

                // TabProcGrowth is reported by PopulateIESettings but never written here, whatever
                // its value.
                if (string.Equals(regKey, "TabProcGrowth"))
                {
                    Util.LogMessage("Key is TabProcGrowth.. hence skipping without changing any value");
                    return;
                }

                #region IE10 change
                // On IE10 only, a CacheLimit node's extra path, key and value are read. They are
                // written next to the main value further down, and stay empty in every other case
                // so no extra write happens.
                if (_IEVersion == eIEVersion.IE10&& regKey == "CacheLimit")
                {
                    sAdditionalRegPath = GetNodeValue(oNode, Constants.NodeName_additionalreg_path);
                    sAdditionalRegKey = GetNodeValue(oNode, Constants.NodeName_additionalreg_key);
                    sAdditionalRegVal = GetNodeValue(oNode, Constants.NodeName_additionalreg_val);
                    
                }
                #endregion

                // A node with no version list, or one that doesn't list the detected version, is
                // left alone.
                if (string.IsNullOrEmpty(sIEVersions)) { return; }

                if (!HasRequiredIEVersion(sIEVersions)) { return; }
                


                int iValueRequired = 0;
                int iCurrentValue = 0;
                Boolean bMatchesRequirement;
                Boolean bValueMissing = false;

                #region GetValues
                // Integer values are read from the current user hive first and from the local
                // machine hive only when that is empty. A value missing from both hives is always
                // rewritten.
                if (regKey != "Isolation")
                {
                    // Non-numeric registry text makes Convert.ToInt32 throw, which ends processing
                    // of this node in the catch.
                    string sCurrValue = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, regKey));
                    if (!string.IsNullOrEmpty(sCurrValue)) { iCurrentValue = Convert.ToInt32(sCurrValue); }
                    else
                    {
                        sCurrValue = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, regPath, regKey));
                        if (!string.IsNullOrEmpty(sCurrValue))
                        {
                            iCurrentValue = Convert.ToInt32(sCurrValue);
                        }
                        // A value counts as missing only when both the current user and local
                        // machine reads came back empty.
                        bValueMissing = string.IsNullOrEmpty(sCurrValue);
                    }
                    // The recommended value must be numeric for every key except Isolation.
                    iValueRequired = Convert.ToInt32(sValue);


                }
                #endregion GetValues
                // A true flag here means the value will be written, so each test is the opposite
                // of the check in CheckForUpdateRequired. For example, "lt" with recommended 250
                // and current 300 gives 300 >= 250, which is true, so 250 is written. A current
                // value of 100 is left alone.
                bMatchesRequirement = false;

                #region Check if Registry Key is Correct
                // GetNodeValue returns an empty string rather than null, so ToLower is safe. A
                // condition outside these five leaves the flag false, so the value is written only
                // if it is missing.
                if (sCondition.ToLower() == "lt")
                {
                    bMatchesRequirement = (iCurrentValue >= iValueRequired);
                }
                else if (sCondition.ToLower() == "gt")
                {
                    bMatchesRequirement = (iCurrentValue <= iValueRequired);
                }
                else if (sCondition.ToLower() == "le")
                {
                    bMatchesRequirement = (iCurrentValue > iValueRequired);
                }
                else if (sCondition.ToLower() == "ge")
                {
                    bMatchesRequirement = (iCurrentValue < iValueRequired);
                }
                else if (sCondition.ToLower() == "eq")
                {
                    // With "eq", Isolation is compared as text and only its current user value is
                    // read. An absent value differs from the recommended text, so it is written.
                    if (regKey != "Isolation")
                    {
                        bMatchesRequirement = (iCurrentValue != iValueRequired);
                    }
                    else
                    {
                        
                            string currVal = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, regKey));
                            bMatchesRequirement = (currVal != sValue);
                        
                    }
                }
                // A missing value is written whatever the condition says. For Isolation this never
                // applies, because bValueMissing is only set on the integer path.
                if (bValueMissing) { bMatchesRequirement = true; }
                #endregion Check if Registry Key is Correct

                #region if registry key matches.. reset at right location
                if (bMatchesRequirement)
                {
                    #region IE10 change
                    // From IE9 on, Isolation is written as a string and a restart is requested.
                    // Any other key, or Isolation before IE9, goes through the DWord path.
                    if (regKey == "Isolation" && (int)_IEVersion >= (int)eIEVersion.IE9)
                    {
                        //isolation setting is moved in IE10 .. as under different keys for upgraded user
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, regKey, sValue, RegistryValueKind.String);
                        _PromptRestart = true;
                    }
                    else
                    {
                        #region previous code for other versions except isolation in IE10

                        // The write always goes to the current user hive, even when the value that
                        // was checked came from the local machine hive.
                        Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, regPath, regKey, iValueRequired, RegistryValueKind.DWord);

                        // The extra path is non-empty only in the IE10 CacheLimit case set up
                        // above.
                        if (!string.IsNullOrEmpty(sAdditionalRegPath))
                        {
                            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, sAdditionalRegPath, sAdditionalRegKey, sAdditionalRegVal, RegistryValueKind.DWord);
                        }

                        // On IE10 and later, writing key "2500" also asks the user for a restart
                        // and logs the change.
                        if (regKey == "2500" && ((int)_IEVersion >= (int)eIEVersion.IE10))
                        {
                            _PromptRestart = true;
                            Util.LogMessage("changed Enhanced Protected mode to disable in Internetsettings\\Zones\\2\\" + regKey);

                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion  if registry key matches.. reset at right location

            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }
        /// <summary>
        /// Turns a raw value into display text using the display type's rules. If the type id isn't
        /// among the loaded display types, the raw value comes back unchanged. The same happens
        /// when conversion throws on non-numeric input, after the exception is logged.
        /// </summary>
        private string GetDisplayText(string pValue, string pDisplayType,bool ShowCurrentVal=false)
        {
            string returnVal = pValue;

            try
            {
                if (_DisplayTypes.ContainsKey(pDisplayType))
                {
                    if (pDisplayType == "5")
                    {
                        // Integer division by Constants.KB drops any remainder before " MB" is
                        // added.
                        returnVal = string.Format("{0} MB", Convert.ToInt32(pValue) / Constants.KB);
                    }
                    else if (pDisplayType == "9")//Enabled/ Disabled
                    {
                        if (ShowCurrentVal)
                        {
                            returnVal = pValue;
                            return returnVal;
                        }
                        // With ShowCurrentVal off, a positive value without 64-bit Office shows
                        // the TabProc recommendation text. Every other case keeps the raw value.
                        if (Convert.ToInt32(pValue) > 0 && (!Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64()))
                        {
                            returnVal = ResourceHelper.DISPLAY_TYPE_TABPROCRECOMMENDED;
                        }
                        else if (Convert.ToInt32(pValue) < 1 && (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64()))
                        {
                            returnVal = pValue;
                        }
                       
                    }
                    else
                    {
                        // For any other display type, the value id is looked up in that type's
                        // table; an unknown id keeps the raw value.
                        Hashtable dispType = (Hashtable)_DisplayTypes[pDisplayType];
                        if (dispType.ContainsKey(pValue))
                        {
                            returnVal = (string)dispType[pValue];
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
            return returnVal;
        }
        /// <summary>
        /// Returns the inner text of the first matching child, found with a relative XPath. When
        /// the child is missing the result is an empty string, never null.
        /// </summary>
        private string GetNodeValue(XmlNode oNode, string nodeName)
        {
            string returnVal = string.Empty;

            try
            {
                XmlNode node = oNode.SelectSingleNode(nodeName);
                if (node != null) { returnVal = node.InnerText; }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
            return returnVal;
        }
        /// <summary>
        /// Reads the IE version from the local machine hive, preferring svcVersion over Version.
        /// For example, "11.0.9600.1" has major 11 and so maps to IE11. A missing key makes
        /// GetValue throw on null, and text Version can't parse, such as a single number, also
        /// throws. Both are logged and leave _IEVersion at NONE. In the parse case _IEFullVersion
        /// has already been set.
        /// </summary>
        private void GetIEVersion()
        {
            RegistryKey rkIEVersion = null;
            
            try
            {
                rkIEVersion = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Constants.REG_PATH_IE_VERSION, false);

                string s = string.Empty;
                
                s = (string)rkIEVersion.GetValue("svcVersion", string.Empty);
                if (string.IsNullOrEmpty(s))
                { s = (string)rkIEVersion.GetValue("Version", string.Empty); }

                _IEFullVersion = s;

                if (!string.IsNullOrEmpty(s))
                {
                    Version objVersion = new Version(s);
                    switch (objVersion.Major)
                    {
                        case 6:
                            _IEVersion = eIEVersion.IE6;
                            break;
                        case 7:
                            _IEVersion = eIEVersion.IE7;
                            break;
                        case 8:
                            _IEVersion = eIEVersion.IE8;
                            break;
                        case 9:
                            _IEVersion = eIEVersion.IE9;
                            break;
                        case 10:
                            _IEVersion = eIEVersion.IE10;
                            break;
                        case 11:
                            _IEVersion = eIEVersion.IE11;
                            break;
                        default:
                            _IEVersion = eIEVersion.NONE;
                            break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                // The key was opened read-only and is closed whether or not parsing succeeded.
                if(rkIEVersion!=null)
                    rkIEVersion.Close();
            }
        }
        /// <summary>
        /// Checks whether the comma-separated list contains the detected version as an exact
        /// string. For example, "9,10,11" on IE10 contains "10", so the result is true. Entries
        /// aren't trimmed, so "9, 10" yields " 10" and doesn't match.
        /// </summary>
        private Boolean HasRequiredIEVersion(string pRequiredVer)
        {
            Boolean returnVal = false;
            try
            {
                string[] strArray = pRequiredVer.Split(new string[] {","},StringSplitOptions.RemoveEmptyEntries);

                ArrayList objAl = new ArrayList(strArray);
                if (objAl.Contains(Convert.ToString((int)_IEVersion)))
                {
                    returnVal = true;
                }
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }

            return returnVal;
        }
        /// <summary>
        /// Rebuilds _IESettingMap from the XML for settings that apply to the detected version. A
        /// missing child element makes InnerText throw, and so does a repeated setting name in
        /// Hashtable.Add. Either way the exception leaves the loop, so later nodes are not loaded
        /// and the map stays partial.
        /// </summary>
        private void LoadIESettings()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Tortaza.SmartOffice.Client.SmartAnalyser8.Resources.Resource.IESettings);

                _IESettingMap.Clear();
                XmlNodeList nl = doc.GetElementsByTagName(Constants.NodeName_setting);

                if (nl != null)
                {
                    foreach (XmlNode oNode in nl)
                    {
                        string sCurrentIEVersions = oNode.SelectSingleNode(Constants.NodeName_ie_version).InnerText;

                        if (HasRequiredIEVersion(sCurrentIEVersions))
                        {
                            stIESettings objSetting = new stIESettings();
                            string sSettingname = oNode.SelectSingleNode(Constants.NodeName_name).InnerText;
                            objSetting.RegistryPath = oNode.SelectSingleNode(Constants.NodeName_reg_path).InnerText;
                            objSetting.RegistryKey = oNode.SelectSingleNode(Constants.NodeName_reg_key).InnerText;
                            objSetting.RecommendedValue = oNode.SelectSingleNode(Constants.NodeName_recommended_value).InnerText;
                            objSetting.IEVersions = oNode.SelectSingleNode(Constants.NodeName_ie_version).InnerText;
                            objSetting.Condition = oNode.SelectSingleNode(Constants.NodeName_condition).InnerText;
                            objSetting.DisplayType = oNode.SelectSingleNode(Constants.NodeName_display_type).InnerText;
                            objSetting.RegistryValueKind = oNode.SelectSingleNode(Constants.NodeName_reg_val_kind).InnerText;

                            // The order matters: the current value has to be read before the
                            // comparison and before the display text, which is built from that
                            // current value.
                            ReadCurrentValue(ref objSetting);
                            CheckForUpdateRequired(ref objSetting);

                            objSetting.DisplayText = GetDisplayText(objSetting.CurrentValue, objSetting.DisplayType,true);
                            _IESettingMap.Add(sSettingname, objSetting);
                        }
                        
                    }//end foreach
                }//end if nl!=null
            }//end try
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Reads &lt;type id&gt; elements and their &lt;value id&gt; children. Each child's text is
        /// resolved through ResourceHelper.GetString. A duplicate id or a missing id attribute
        /// throws, which stops loading but keeps the types already added.
        /// </summary>
        private void LoadDisplayTypes()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Resource.DisplayTypes);

                XmlNodeList nl = doc.GetElementsByTagName("type");

                if (nl != null)
                {
                    foreach (XmlNode node in nl)
                    {
                        string key = node.Attributes.GetNamedItem("id").InnerText;
                        Hashtable innerList = new Hashtable();

                        XmlNodeList inner = node.SelectNodes("value");

                        if (inner != null)
                        {
                            foreach (XmlNode oValNode in inner)
                            {
                                string id = oValNode.Attributes.GetNamedItem("id").InnerText;
                                string val = ResourceHelper.GetString (oValNode.InnerText);
                                innerList.Add(id, val);
                            }
                        }

                        _DisplayTypes.Add(key, innerList);
                    }// end outer loop
                }// end if nl!=null
            }
            catch(Exception ex)
            {
                Util.LogException(ex);
            }
        }
        /// <summary>
        /// Fills CurrentValue according to the value kind. "0" reads a DWord and "1" reads a Binary
        /// value, each from the current user hive first and then the local machine hive. Kind "2"
        /// depends on the IE version. Any other kind, or kind "2" below IE9, leaves CurrentValue
        /// unchanged.
        /// </summary>
        private void ReadCurrentValue(ref stIESettings setting)
        {
            RegistryKey rKey = null;

            try
            {
                string sKind = setting.RegistryValueKind;
                if (sKind == "0")
                {
                    #region Int
                    //HKEY_CURRENT_USER
                   string sValue = Util.GetRegValue(Microsoft.Win32.Registry.CurrentUser, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.DWord);
                 
                    if (string.IsNullOrEmpty(sValue))
                    {
                      //HKEY_LOCAL_MACHINE
                        sValue = Util.GetRegValue(Microsoft.Win32.Registry.LocalMachine, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.DWord);
                    }

                    setting.CurrentValue = sValue;
                    #endregion
                }
                else if (sKind == "1")
                {
                    #region String
                    //HKEY_CURRENT_USER
                    string sValue = Util.GetRegValue(Microsoft.Win32.Registry.CurrentUser, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.Binary);
                  
                    if (string.IsNullOrEmpty(sValue))
                    {
                        //HKEY_LOCAL_MACHINE

                        sValue = Util.GetRegValue(Microsoft.Win32.Registry.LocalMachine, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.Binary);
                    }

                    setting.CurrentValue = sValue;

                    #endregion
                    
                }
                else if (sKind == "2")
                {
                    #region ExpandString
                    // From IE10 on, only the current user hive is read.
                    if ((int)_IEVersion >= (int)eIEVersion.IE10)
                    {
                        #region IE10
                        string sValue = Util.GetRegValue(Microsoft.Win32.Registry.CurrentUser, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.String);
                        if (string.IsNullOrEmpty(sValue))
                        {
                            // An empty current user value is replaced with this fixed literal, so
                            // CheckForUpdateRequired compares text instead of treating the value
                            // as missing.
                            setting.CurrentValue = ("PMIL");
                        }
                        else {
                            if (!string.IsNullOrEmpty(sValue))
                                setting.CurrentValue = (sValue);
                    }
                        #endregion
                    }
                    #endregion
                    
                    else if(_IEVersion == eIEVersion.IE9)
                    {
                        // On IE9 the local machine hive is the fallback when the current user
                        // value is empty.
                        string sValue = Util.GetRegValue(Microsoft.Win32.Registry.CurrentUser, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.String);
                        if (string.IsNullOrEmpty(sValue))
                        {
                            sValue = Util.GetRegValue(Microsoft.Win32.Registry.LocalMachine, setting.RegistryPath, setting.RegistryKey, RegistryValueKind.String);
                        }

                        setting.CurrentValue = (sValue);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                if (rKey != null)
                    rKey.Close();

            }
        }
                
        /// <summary>
        /// Reloads the settings and then walks every key in DefaultColumnMap. It fills Value,
        /// Recommended, Match and LinkURL for the IE version, the email client and each loaded
        /// setting, and finally adds one row. It only ever turns the XMLManager flags on, never
        /// off. Any exception is logged and skips AddRow.
        /// </summary>
        public  void PopulateIESettings(string handlerName, ColumnMap oColumnMap)
        {
            #region variables
            stIESettings oSetting;
            #endregion

            try
            {
                #region Load Registry Settings
                LoadIESettings();

                #endregion
                IEnumerator<string> oEnumerator = oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                System.OperatingSystem myOS = System.Environment.OSVersion;

                while (oEnumerator.MoveNext())
                {
                    string key = oEnumerator.Current.ToString();
                    PropertyMap oMap = oColumnMap.DefaultColumnMap[key];
                    switch (key)
                    {
                        case "IEVersion":
                            {
                                #region IEVersion

                                // The enum name is joined with the raw build text, for example
                                // "IE11 (Build 11.0.9600.1)".
                                oMap.Value = _IEVersion + " (Build " + _IEFullVersion + ")";
                                string reqdVersion = eIEVersion.IE11.ToString().ToUpperInvariant();
                                // An OS with major version 5 is measured against IE8, and older IE
                                // gets the install text and download link. Otherwise, Vista or
                                // later is measured against IE11. Any other case leaves
                                // Recommended unset.
                                if (myOS.Version.Major == 5)
                                {
                                    reqdVersion = eIEVersion.IE8.ToString().ToUpperInvariant();
                                    if ((int)_IEVersion < (int)eIEVersion.IE8)
                                    {
                                        reqdVersion = ResourceHelper.InstallationText + " " + reqdVersion;
 
                            oMap.LinkURL = Constants.IE8_DOWNLOAD_URL;
                                        oMap.Match = false;

                                        XMLManager.Instance.ShowIESettingInfo = true;
                                    }
                                        oMap.Recommended = reqdVersion;
                                    }
                                else
                                {
                                    if (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.IsVistaOrAbove() )
                                    {
                                        if ((int)_IEVersion < (int)eIEVersion.IE11)
                                        {
                                            reqdVersion = ResourceHelper.InstallationText + " " + reqdVersion;
                                            oMap.LinkURL = Constants.IE_LATEST_URL;
                                            oMap.Match = false;

                                            XMLManager.Instance.ShowIESettingInfo = true;
                                        }

                                        oMap.Recommended = reqdVersion;
                                    }
                                }
                                #endregion
                            }
                            break;
                        case "EMailClient":
                            {
                                #region Email Settings

                                // Reads the default value of the default-mail key, from the
                                // current user hive first and then the local machine hive.
                                // Convert.ToString turns a null result into an empty string, so
                                // the Equals calls below are safe.
                                string sValue = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, Constants.REG_PATH_IE_DEFAULTMAIL, string.Empty));
                                if (string.IsNullOrEmpty(sValue))
                                {
                                    sValue = Convert.ToString(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.LocalMachine, Constants.REG_PATH_IE_DEFAULTMAIL, string.Empty));
                                }

                                oMap.Value = sValue;
                                oMap.Recommended = "Microsoft Outlook or Lotus Notes";
                                // Any client other than these two names, compared without regard
                                // to case, has its value replaced by the "no" text and is marked
                                // as a mismatch.
                                if ((!sValue.Equals("Microsoft Outlook", StringComparison.OrdinalIgnoreCase)) && (!sValue.Equals("Lotus Notes", StringComparison.OrdinalIgnoreCase)))
                                {
                                    oMap.Value = ResourceHelper.MSG_NO;
                                    oMap.Match = false;

                                    XMLManager.Instance.ShowIESettingInfo = true;
                                }
                                #endregion
                            }
                            break;

                    }//end switch

                    #region IE Settings

                    // A key found in the settings map overrides the Value set in the switch above,
                    // even for IEVersion or EMailClient.
                    oSetting = new stIESettings();

                    if (_IESettingMap.Contains(key))
                    {
                        oSetting = (stIESettings)_IESettingMap[key];

                        oMap.Value = oSetting.DisplayText;
                        // With 64-bit Office, the TabProcGrowth recommendation is shown as "0"
                        // directly.
                        if (string.Equals(key, "TabProcGrowth") && (Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.HasOffice64()))
                        {
                            oMap.Recommended = "0";
                        }
                        else if (string.Equals(key, "EnhancedProtectedMode") && (!oSetting.RequiresUpdate))
                        {
                            oSetting = (stIESettings)_IESettingMap["EnhancedProtectedModeEx"];
                            oMap.Value = oSetting.DisplayText;
                            oMap.Recommended = GetDisplayText(oSetting.RecommendedValue, oSetting.DisplayType);
                        }
                        else
                        {
                            oMap.Recommended = GetDisplayText(oSetting.RecommendedValue, oSetting.DisplayType);
                        }

                        // Any setting that needs an update marks a mismatch and turns on both the
                        // fix button and the info flag.
                        if (oSetting.RequiresUpdate)
                        {
                            oMap.Match = false;

                            XMLManager.Instance.ShowFixButton = true;
                            XMLManager.Instance.ShowIESettingInfo = true;
                        }
                    }//end if
                    #endregion
                }
                // Only one row is added, holding the fully filled map, after all keys have been
                // processed.
                oColumnMap.AddRow(oColumnMap.MapName, oColumnMap.DefaultColumnMap);
             
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }        
    }
}
