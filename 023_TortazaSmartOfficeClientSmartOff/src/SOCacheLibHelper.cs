using System;
using System.Reflection;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Reads the local SmartBridgeDXO cache through SOCacheLib's Instance
    /// (ProgID SmartOffice.SOCacheLib.Instance). SOCacheLib is built on this library, so it is
    /// loaded by its assembly name at run time rather than referenced. When it cannot be loaded,
    /// the answers are those of an empty cache: "" and 0.
    /// </summary>
    internal class SOCacheLibHelper
    {
        private const string SOCACHELIB_ASSEMBLY = "SOCacheLib";
        private const string SOCACHELIB_TYPE = "Tortaza.SmartOffice.Client.SOCacheLib.Instance";

        private object _Instance;

        public SOCacheLibHelper()
        {
            try
            {
                Assembly assembly = Assembly.Load(SOCACHELIB_ASSEMBLY);
                _Instance = Activator.CreateInstance(assembly.GetType(SOCACHELIB_TYPE, true));
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
        }

        /// <summary>
        /// 1 has the role, 0 not, -1 unknown (no cache).
        /// </summary>
        public int HasUserRole(string RoleId)
        {
            object result = Invoke("HasUserRole", RoleId);
            return result == null ? 0 : (int)result;
        }

        /// <summary>
        /// 1 has the licence, else 0: an unknown answer (-1, no cache) grants no licence.
        /// </summary>
        public int HasUserLicense(string LicenseId)
        {
            object result = Invoke("HasUserLicense", LicenseId);
            return (result != null && (int)result == 1) ? 1 : 0;
        }

        public string GetSOConfig(string Node)
        {
            return (string)Invoke("GetSOConfig", Node) ?? string.Empty;
        }

        public string GetLookupRelation(string LookupId, string ParentLookupIndex)
        {
            return (string)Invoke("GetLookupRelation", LookupId, ParentLookupIndex) ?? string.Empty;
        }

        private object Invoke(string method, params object[] args)
        {
            object result = null;
            try
            {
                if (_Instance != null)
                {
                    result = _Instance.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, _Instance, args);
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return result;
        }
    }
}
