/*
 * Manages ten add-in options (five display switches, four day counts and a date-range search
 * switch) by pairing each option key with a default read from the embedded Defaultoptions XML
 * resource. ReadDefault parses that XML into static defval fields. SetDefaultSettings then writes
 * every default through Util.SetPostingOption, while RepairSettings writes a default only where
 * Util.GetPostingOption returns null or empty. Boolean options are stored as "1" or "0" and day
 * counts as the text read from the XML. Every method catches and logs exceptions instead of
 * throwing them.
 */
using System;
using System.Xml;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class Setting
    {
        #region "Properties"
        /// <summary>
        /// Each key is used twice: as the element name looked up in the default XML and as the
        /// option name passed to Util, so renaming one requires the resource element to match.
        /// These are mutable static fields, not constants.
        /// </summary>
        public static string key_ShowRegioninEmailPreview = "ShowRegioninEmailPreview";
        public static string key_ShowFloatingPane = "ShowFloatingPane";
        public static string key_ShowRegioninContactPreview = "ShowRegioninContactPreview";
        public static string key_ShowRegioninCalendarPreview = "ShowRegioninCalendarPreview";
        public static string key_ShowRegioninEmailDetailView = "ShowRegioninEmailDetailView";
        public static string key_ActivityPrevDays = "ActivityPrevDays";
        public static string key_ActivityNextDays = "ActivityNextDays";
        public static string key_SmartpadPrevDays = "SmartpadPrevDays";
        public static string key_LettersDocumentsPrevDays = "LettersDocumentsPrevDays";
        public static string key_SearchByDateRange = "SearchByDateRange";
        #endregion  "Properties"

        
        #region "Variables"
        /// <summary>
        /// Static defaults shared by both public methods; they hold false or empty until
        /// ReadDefault succeeds, and they keep the last loaded values if a later read fails.
        /// </summary>
        private static bool defval_ShowRegioninEmailPreview;
        private static bool defval_ShowFloatingPane;
        private static bool defval_ShowRegioninContactPreview;
        private static bool defval_ShowRegioninCalendarPreview;
        private static bool defval_ShowRegioninEmailDetailView;
        private static string defval_ActivityPrevDays = string.Empty;
        private static string defval_ActivityNextDays = string.Empty;
        private static string defval_SmartpadPrevDays = string.Empty;
        private static string defval_LettersDocumentsPrevDays = string.Empty;
        private static bool defval_SearchByDateRange;
        #endregion

        #region "Functions"
        public static void SetDefaultSettings()
        {
            try
            {
                // Must run before the writes below; otherwise the defaults written would be the
                // initial false and empty values.
                ReadDefault();
                // Example: a default of true for ShowRegioninEmailPreview becomes the stored text
                // "1", and false becomes "0".
                Util.SetPostingOption(key_ShowRegioninEmailPreview, (defval_ShowRegioninEmailPreview == true) ? "1" : "0");
                Util.SetPostingOption(key_ShowFloatingPane, (defval_ShowFloatingPane == true) ? "1" : "0");
                Util.SetPostingOption(key_ShowRegioninEmailDetailView, (defval_ShowRegioninEmailDetailView == true) ? "1" : "0");
                Util.SetPostingOption(key_ShowRegioninContactPreview, (defval_ShowRegioninContactPreview == true) ? "1" : "0");
                Util.SetPostingOption(key_ShowRegioninCalendarPreview, (defval_ShowRegioninCalendarPreview == true) ? "1" : "0");
                // Day counts are written exactly as read from the XML, with no numeric check, and
                // an element missing from the resource writes an empty string.
                Util.SetPostingOption(key_ActivityNextDays, defval_ActivityNextDays);
                Util.SetPostingOption(key_ActivityPrevDays, defval_ActivityPrevDays);
                Util.SetPostingOption(key_SmartpadPrevDays, defval_SmartpadPrevDays);
                Util.SetPostingOption(key_LettersDocumentsPrevDays, defval_LettersDocumentsPrevDays);
                Util.SetPostingOption(key_SearchByDateRange, (defval_SearchByDateRange == true) ? "1" : "0");

            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
        }
        private static void ReadDefault()
        {
            try
            {
                // If the resource could not be read this is empty, LoadXml throws, and the catch
                // below leaves every defval field unchanged.
                string strPostingXml = GetDefaultPostingXmlString();
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(strPostingXml);
                // A missing element reaches Converter.ToBool as an empty string, since
                // GetElementValue returns empty rather than null.
                defval_ShowRegioninEmailPreview = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_ShowRegioninEmailPreview));
                defval_ShowFloatingPane = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_ShowFloatingPane));
                defval_ShowRegioninEmailDetailView = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_ShowRegioninEmailDetailView));
                defval_ShowRegioninCalendarPreview = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_ShowRegioninCalendarPreview));
                defval_ShowRegioninContactPreview = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_ShowRegioninContactPreview));
                defval_ActivityNextDays = Convert.ToString(GetElementValue(ref xDoc, key_ActivityNextDays));
                defval_ActivityPrevDays = Convert.ToString(GetElementValue(ref xDoc, key_ActivityPrevDays));
                defval_SmartpadPrevDays = Convert.ToString(GetElementValue(ref xDoc, key_SmartpadPrevDays));
                defval_LettersDocumentsPrevDays = Convert.ToString(GetElementValue(ref xDoc, key_LettersDocumentsPrevDays));
                defval_SearchByDateRange = SmartOfficeClientLib.Converter.ToBool(GetElementValue(ref xDoc, key_SearchByDateRange));

            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
        }
        private static string GetDefaultPostingXmlString()
        {
            string strPostingXml = string.Empty;
            try
            {
                // Resource access is wrapped so that a failure is logged and an empty string is
                // returned instead.
                strPostingXml = SmartClientResources.Defaultoptions;
            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
            return strPostingXml;
        }
        private static string GetElementValue(ref XmlDocument xmldoc, string elementTagName)
        {
            string retData = string.Empty;
            try
            {
                XmlNodeList xmlsearchlist;
                // Matches elements with this name anywhere in the document; only the first in
                // document order is used, and InnerText joins the text of all its descendants.
                xmlsearchlist = xmldoc.GetElementsByTagName(elementTagName);
                if (xmlsearchlist.Count > 0)
                {
                    retData = xmlsearchlist.Item(0).InnerText;
                }
            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
            return retData;
        }
        public static void RepairSettings()
        {
            try
            {
                // Reloads defaults first; if the resource fails to load, any missing option is
                // filled with the initial false or empty values or with the last loaded ones.
                ReadDefault();
                // Example: if ShowRegioninEmailPreview has no stored value and its default is
                // true, "1" is written; a stored "0" is left as it is.
                CheckSettingAvailable(Setting.key_ShowRegioninEmailPreview, (defval_ShowRegioninEmailPreview == true) ? "1" : "0");
                CheckSettingAvailable(Setting.key_ShowFloatingPane, (defval_ShowFloatingPane == true) ? "1" : "0");
                CheckSettingAvailable(Setting.key_ShowRegioninEmailDetailView, (defval_ShowRegioninEmailDetailView == true) ? "1" : "0");
                CheckSettingAvailable(Setting.key_ShowRegioninContactPreview, (defval_ShowRegioninContactPreview == true) ? "1" : "0");
                CheckSettingAvailable(Setting.key_ShowRegioninCalendarPreview, (defval_ShowRegioninCalendarPreview == true) ? "1" : "0");
                CheckSettingAvailable(Setting.key_ActivityNextDays, defval_ActivityNextDays);
                CheckSettingAvailable(Setting.key_ActivityPrevDays, defval_ActivityPrevDays);
                CheckSettingAvailable(Setting.key_SmartpadPrevDays, defval_SmartpadPrevDays);
                CheckSettingAvailable(Setting.key_LettersDocumentsPrevDays, defval_LettersDocumentsPrevDays);
                CheckSettingAvailable(Setting.key_SearchByDateRange, (defval_SearchByDateRange == true) ? "1" : "0");
            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
        }
        private static void CheckSettingAvailable(string Key, string DefaultValue)
        {
            try
            {
                // Null and empty both count as missing; whitespace or any other text is kept, even
                // if it is not a valid number or flag.
                if (String.IsNullOrEmpty(Util.GetPostingOption(Key)))
                {
                    Util.SetPostingOption(Key, DefaultValue);
                }
            }
            catch (Exception e)
            {
                SIManager.Instance.LogException(e);
            }
        }
        #endregion
    }
}
