using System;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.SORC;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    /// <summary>
    /// Fetches the message texts, first from SorcHelper (language file, group APP_ID) and then
    /// from the built-in resources.
    /// </summary>
    class ResourceHelper
    {
        private static SorcHelper _instance;

        static internal string GetString(string resourceid)
        {
            string str = string.Empty;
            try
            {
                if (_instance == null)
                    _instance = new SorcHelper(Constants.APP_ID);

                str = _instance.GetStrByResourceId(resourceid);
                if (string.IsNullOrEmpty(str))
                    str = Resources.ResourceManager.GetString(resourceid);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                try { str = Resources.ResourceManager.GetString(resourceid); }
                catch (Exception) { }
            }
            return str;
        }

        static internal string APP_NAME { get { return GetString("APP_NAME"); } }
        static internal string MSG_ROT_ISSUE { get { return GetString("MSG_ROT_ISSUE"); } }
        static internal string MSG_NOSESSION_FOUND { get { return GetString("MSG_NOSESSION_FOUND"); } }
        static internal string MSG_WRONG_CREDENTIAL { get { return GetString("MSG_WRONG_CREDENTIAL"); } }
        static internal string MSG_WRONG_CREDENTIAL_SSO { get { return GetString("MSG_WRONG_CREDENTIAL_SSO"); } }
        static internal string MSG_SOPRO_EXPIRED { get { return GetString("MSG_SOPRO_EXPIRED"); } }
    }
}
