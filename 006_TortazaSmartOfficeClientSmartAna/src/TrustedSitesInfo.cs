/*
 * Reads a per-corporation list of sites from XMLManager's TrustedSitesMap and compares it with the
 * current user's Internet Explorer settings under HKCU. AddSitesToTrustedList writes the zone-map
 * and pop-up-allow entries that are missing. PopulateTrustedSiteInfo only reads the registry: it
 * sorts the configured sites into found and missing comma-separated lists, held in the four string
 * fields, and copies those lists into a ColumnMap row. A missing site in either check marks the
 * row as not matching and switches on XMLManager's fix-button and IE-setting flags. Errors are
 * logged through Util.LogException and not passed to the caller.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Xml;
using Registry = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    class TrustedSitesInfo
    {
        /// <summary>
        /// Filled by GetTrustedSites: configured sites are split by whether their zone-map subkey
        /// exists, joined with commas, and the trailing comma is removed.
        /// </summary>
        private string _trustedSites = string.Empty;
        private string _notInTrustedSites = string.Empty;
        /// <summary>
        /// Filled the same way by GetPopupSitess, from the pop-up site elements and the
        /// new-window-allow values.
        /// </summary>
        private string _PopupSites = string.Empty;
        private string _notInPopupSites = string.Empty;

        /// <summary>
        /// Uses XMLManager's CorpID, turned into a string, as the key into TrustedSitesMap; the
        /// overload below takes the id directly.
        /// </summary>
        public void AddSitesToTrustedList()
        {
            try
            {
                string corpid = XMLManager.Instance.CorpID.ToString();
                XmlNode oNode = XMLManager.Instance.TrustedSitesMap[corpid];
                // Zone entries are written before pop-up entries. AddSites logs its own errors,
                // while an error in AddToAllowPopupBlocker, including one from a null node, ends
                // up in the catch below.
                AddSites(oNode);
                AddToAllowPopupBlocker(oNode);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        public void AddSitesToTrustedList(string corpId)
        {
            try
            {
                // A null or empty id falls back to the "1" entry of the map.
                if (string.IsNullOrEmpty(corpId))
                {
                    corpId = "1";
                }
                XmlNode oNode = XMLManager.Instance.TrustedSitesMap[corpId];
                AddSites(oNode);
                AddToAllowPopupBlocker(oNode);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// For each site element, creates the value "*" as DWORD 2 under that domain's key below
        /// the zone-map path, but only when the value reads back empty, so an entry the user
        /// already has is left unchanged. A node with no children writes nothing.
        /// </summary>
        private void AddSites(XmlNode oNode)
        {
            try
            {
                if (oNode.HasChildNodes)
                {
                    foreach (XmlNode item in oNode.SelectNodes(Constants.NodeName_site))
                    {
                        string domainname = item.InnerText;
                        // For example, a site element with the text example.com gives the key
                        // RegPath_IE_ZONEMAP_DOMAINS\example.com.
                        string regpath = Constants.RegPath_IE_ZONEMAP_DOMAINS + "\\" + domainname;
                        string regkey = "*";
                        string regVal = "2";
                        // The read result goes through Convert.ToString, so a missing value and an
                        // empty one both count as unset.
                        if (string.IsNullOrEmpty(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, regkey))))
                        {
                            Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, regkey, regVal, RegistryValueKind.DWord);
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
        /// Adds each pop-up site as a value named after the domain, holding an empty byte array of
        /// binary kind, under the new-window-allow key, and skips domains already present. It has
        /// no catch of its own, so errors go to the caller's catch.
        /// </summary>
        private void AddToAllowPopupBlocker(XmlNode oNode)
        {
            if (!oNode.HasChildNodes)
                return;
            foreach (XmlNode item in oNode.SelectNodes(Constants.NodeName_popup_site))
            {
                string regpath = Constants.RegPath_IE_NEWWINDOW_ALLOW;
                string domainname = item.InnerText;
                object regVal = new byte[0]; //binary type
                if (string.IsNullOrEmpty(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, domainname))))
                {
                    Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, domainname, regVal, RegistryValueKind.Binary);
                }
            }
        }

        /// <summary>
        /// Sorts the configured pop-up sites by whether a value of that name exists under the
        /// new-window-allow key. There is no HasChildNodes check here, so a null node throws and
        /// the exception is logged.
        /// </summary>
        private void GetPopupSitess()
        {
            try
            {
                string corpid = XMLManager.Instance.CorpID.ToString();
                XmlNode oNode = XMLManager.Instance.TrustedSitesMap[corpid];
                foreach (XmlNode item in oNode.SelectNodes(Constants.NodeName_popup_site))
                {
                    string regpath = Constants.RegPath_IE_NEWWINDOW_ALLOW;
                    string domainname = item.InnerText;
                    if (string.IsNullOrEmpty(Convert.ToString(Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, regpath, domainname))))
                    {
                        _notInPopupSites = _notInPopupSites + domainname + ",";
                    }
                    else
                    {
                        _PopupSites = _PopupSites + domainname + ",";
                    }
                }
                // Drops the trailing comma: for sites a, b and c where only b is present,
                // _PopupSites becomes "b" and _notInPopupSites becomes "a,c".
                if (!string.IsNullOrEmpty(_PopupSites))
                {
                    _PopupSites = _PopupSites.Remove(_PopupSites.LastIndexOf(","), 1);
                }
                if (!string.IsNullOrEmpty(_notInPopupSites))
                {
                    _notInPopupSites = _notInPopupSites.Remove(_notInPopupSites.LastIndexOf(","), 1);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// handlerName is matched exactly against "TrustedSites" and "PopupSites". Any other name
        /// fills no values, but a row is still added.
        /// </summary>
        public void PopulateTrustedSiteInfo(string handlerName, ColumnMap oColumnMap)
        {
            switch (handlerName)
            {
                case "TrustedSites":
                    PopulateTrustedList(oColumnMap);
                    break;
                case "PopupSites":
                    PopulatePopupList(oColumnMap);
                    break;
            }
            // The row is added after the values are set, so it carries the lists just filled.
            oColumnMap.AddRow(oColumnMap.MapName, oColumnMap.DefaultColumnMap);
        }

        private void PopulateTrustedList(ColumnMap oColumnMap)
        {
            try
            {
                // Fills the trusted lists first; the switch below only copies them into the map.
                GetTrustedSites();
                IEnumerator<string> enumerator = (IEnumerator<string>)oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string keyname = enumerator.Current.ToString();
                    PropertyMap propertyMap = oColumnMap.DefaultColumnMap[keyname];
                    switch (keyname)
                    {
                        // The found list is copied even when it is empty.
                        case "Trusted":
                            propertyMap.Value = _trustedSites;
                            break;
                        case "NotTrusted":
                            // Only a non-empty missing list changes the map: it sets the value,
                            // marks the property as not matching and turns on both XMLManager
                            // flags. An empty list leaves the property's defaults in place.
                            if (!string.IsNullOrEmpty(_notInTrustedSites))
                            {
                                propertyMap.Value = _notInTrustedSites;
                                propertyMap.Match = false;
                                XMLManager.Instance.ShowFixButton = true;
                                XMLManager.Instance.ShowIESettingInfo = true;
                            }
                            break;
                        default:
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
        /// Follows the same pattern as PopulateTrustedList, using the Popup and NotPopup keys
        /// filled by GetPopupSitess.
        /// </summary>
        private void PopulatePopupList(ColumnMap oColumnMap)
        {
            try
            {
                GetPopupSitess();
                IEnumerator<string> enumerator = (IEnumerator<string>)oColumnMap.DefaultColumnMap.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string keyname = enumerator.Current.ToString();
                    PropertyMap propertyMap = oColumnMap.DefaultColumnMap[keyname];
                    switch (keyname)
                    {
                        case "Popup":
                            propertyMap.Value = _PopupSites;
                            break;
                        case "NotPopup":
                            if (!string.IsNullOrEmpty(_notInPopupSites))
                            {
                                propertyMap.Value = _notInPopupSites;
                                propertyMap.Match = false;
                                XMLManager.Instance.ShowFixButton = true;
                                XMLManager.Instance.ShowIESettingInfo = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void GetTrustedSites()
        {
            try
            {
                string corpid = XMLManager.Instance.CorpID.ToString();
                XmlNode oNode = XMLManager.Instance.TrustedSitesMap[corpid];
                if (oNode.HasChildNodes)
                {
                    foreach (XmlNode item in oNode.SelectNodes(Constants.NodeName_site))
                    {
                        string domainname = item.InnerText;
                        string regpath = Constants.RegPath_IE_ZONEMAP_DOMAINS + "\\" + domainname;
                        // A site counts as trusted when its domain subkey can be opened at all,
                        // whatever the subkey holds; AddSites instead checks the "*" value.
                        if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regpath, false) == null)
                        {
                            _notInTrustedSites = _notInTrustedSites + domainname + ",";
                        }
                        else
                        {
                            _trustedSites = _trustedSites + domainname + ",";
                        }
                    }

                    if (!string.IsNullOrEmpty(_notInTrustedSites))
                    {
                        _notInTrustedSites = _notInTrustedSites.Remove(_notInTrustedSites.LastIndexOf(","), 1);
                    }
                    if (!string.IsNullOrEmpty(_trustedSites))
                    {
                        _trustedSites = _trustedSites.Remove(_trustedSites.LastIndexOf(","), 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
