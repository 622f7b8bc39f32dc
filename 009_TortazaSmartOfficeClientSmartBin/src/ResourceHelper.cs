/*
 * Looks up localized UI strings by resource id, asking a SorcHelper created with the application's
 * id first and falling back to the assembly's embedded resource table. Both lookup sources are
 * created lazily and then kept in static fields for all later calls. The named properties each
 * perform a fresh lookup through GetString on every read.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;


namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
    internal class ResourceHelper
    {
        static ResourceManager m_DefResource;

        internal static ResourceManager DefaultResourceManager
        {
            get
            {
                // Created on first use against the embedded resources of the assembly that
                // contains the Resources type.
                if (m_DefResource == null)
                    m_DefResource = new ResourceManager("Tortaza.SmartOffice.Client.SmartBinderNotesLib.Resources", typeof(Resources).Assembly);

                return m_DefResource;
            }
        }
        private static SorcHelper _instance;

        internal static string GetString(string resourceid)
        {
            string resourceString = string.Empty;
            try
            {
                // A null or empty id returns an empty string without touching either source.
                if (string.IsNullOrEmpty(resourceid))
                    return resourceString;

                if (_instance == null)
                    _instance = new SorcHelper(Constants.SORC_APPID);
               
                resourceString = _instance.GetStrByResourceId(resourceid);
                // An empty answer from the SorcHelper counts as a miss and falls through to the
                // embedded resources.
                if(string.IsNullOrEmpty(resourceString))
                    resourceString = DefaultResourceManager.GetString(resourceid);
               
            }
            catch (Exception)
            {
                // If the SorcHelper throws, the embedded table is tried again; if that also fails,
                // the empty string is returned.
                try { resourceString = DefaultResourceManager.GetString(resourceid); }
                catch (Exception) { }
            }

            return resourceString;
        }


        internal static string MSG_PASSWORD_DLG_CAPTION
        {
            get
            {
                return GetString("MSG_PASSWORD_DLG_CAPTION");
            }
        }

        internal static string LBL_TXT_PASSWORD_MSG
        {
            get
            {
                return GetString("LBL_TXT_PASSWORD_MSG");
            }
        }

        internal static string BTN_OK
        {
            get
            {
                return GetString("BTN_OK");
            }
        }

        internal static string BTN_CANCEL
        {
            get
            {
                return GetString("BTN_CANCEL");
            }
        }

        internal static string MSG_CANCEL_CONFIRMATION
        {
            get
            {
                return GetString("MSG_CANCEL_CONFIRMATION");
            }
        }
    }
}
