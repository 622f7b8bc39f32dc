/*
 * Looks up display strings by resource id. A SorcHelper for this app is tried first, and the
 * assembly's embedded Resources table is used when that yields nothing. Both helpers are created
 * on first use and kept in static fields. Each named property calls GetString with its own name as
 * the id.
 */
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;
using System;
using System.Resources;
namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
    class ResourceHelper
    {
        //This will hold the resourcemanager of default/current culture.
        private static ResourceManager m_DefResource;

        private static SorcHelper _instance;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                if (m_DefResource == null)
                {
                    m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartOfficeAnalyzer.Resources", typeof(Resources).Assembly);
                }
                return m_DefResource;
            }
        }

        /// <summary>
        /// Returns an empty string for a null or empty id or when a lookup throws. If neither
        /// source has the id, the result is what ResourceManager.GetString returns for a missing
        /// key, which is null.
        /// </summary>
        internal static string GetString(string resourceid)
        {
            string strreponse = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(resourceid))
                {
                    return strreponse;
                }
                // Built once with this app's AppName value and reused for later lookups.
                if (_instance == null)
                {
                    _instance = new SorcHelper((int)AppName.SMARTOFFICEANALYZER);
                }

                // An empty reply counts as not found and falls through to the local resx table.
                strreponse = _instance.GetStrByResourceId(resourceid);
                if (string.IsNullOrEmpty(strreponse))
                {
                    //If not found in localization then search in local resx file..
                    strreponse = DefaultResourceManager.GetString(resourceid);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return strreponse;
        }
        internal static string TXT_USERNAME
        {
            get
            {
                return GetString("TXT_USERNAME");
            }
        }

        internal static string TXT_GRPBOX_TEXT
        {
            get
            {
                return GetString("TXT_GRPBOX_TEXT");
            }
        }

        internal static string TXT_BTNCANCEL
        {
            get
            {
                return GetString("TXT_BTNCANCEL");
            }
        }

        internal static string TXT_BTNOK
        {
            get
            {
                return GetString("TXT_BTNOK");
            }
        }

        internal static string TXT_OFFICENAME
        {
            get
            {
                return GetString("TXT_OFFICENAME");
            }
        }

        internal static string FRMINPUT_TXT
        {
            get
            {
                return GetString("FRMINPUT_TXT");
            }
        }

        /// <summary>
        /// Shown by Program after the dialog settings file is deleted.
        /// </summary>
        internal static string MSG_RESETSETTINGS
        {
            get
            {
                return GetString("MSG_RESETSETTINGS");
            }
        }
    }
}
