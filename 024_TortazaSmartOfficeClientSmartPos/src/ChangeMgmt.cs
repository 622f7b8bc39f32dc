/*
 * Loads five lookup tables from SIManager once, at construction, and answers text lookups by key
 * from them. Bug status, resolution, service request status and service request severity load only
 * when the user has the change management right. Products load only when the contact product
 * property is present. A table that is skipped or fails to load stays as the empty Hashtable the
 * constructor made. Each Get method returns the stored value as a string, or an empty string when
 * the table is null, the key is absent or the lookup throws, because every lookup runs inside a
 * try block that logs and swallows the exception.
 */
using System;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    internal class ChangeMgmt
    {
        private System.Collections.Hashtable m_BugStatusMap;
        private System.Collections.Hashtable m_ResolutionMap;
        private System.Collections.Hashtable m_ProductsMap;
        private System.Collections.Hashtable m_ServiceReqStatusMap;
        private System.Collections.Hashtable m_ServiceReqSeverityMap;
        /// <summary>
        /// Initialized with the field declaration, which runs before the constructor body, so the
        /// rights checks and the Populate methods can use it.
        /// </summary>
        private SIManager _SIManager = SIManager.Instance;

        public ChangeMgmt()
        {
            // The empty tables are made first, so a skipped or failed load leaves an empty table
            // instead of null.
            m_BugStatusMap = new System.Collections.Hashtable();
            m_ResolutionMap = new System.Collections.Hashtable();
            m_ProductsMap = new System.Collections.Hashtable();
            m_ServiceReqStatusMap = new System.Collections.Hashtable();
            m_ServiceReqSeverityMap = new System.Collections.Hashtable();

            if (_SIManager.HasChangeMgmtRight)
            {
                PopulateBugStatusList();
                PopulateResolutionsList();
                PopulateServiceReqStatusList();
                PopulateServiceReqSeverityList();
            }
            if (_SIManager.HasContactProductProp)
                PopulateProductList();
        }
        private void PopulateBugStatusList()
        {
            try
            {
                // Replaces the empty table with the loaded one. If GetLookupValues throws, the
                // exception is logged and the empty table stays.
                m_BugStatusMap = _SIManager.GetLookupValues(eLookupId.CHANGEMGMT_BUGSTATUS, true);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void PopulateResolutionsList()
        {
            try
            {
                m_ResolutionMap = _SIManager.GetLookupValues(eLookupId.CHANGEMGMT_RESOLUTION, true);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void PopulateProductList()
        {
            try
            {
                m_ProductsMap = _SIManager.GetLookupValues(eLookupId.CONTACT_PRODUCT, true);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        private void PopulateServiceReqStatusList()
        {
            try
            {
                m_ServiceReqStatusMap = _SIManager.GetLookupValues(eLookupId.SERVICEREQUEST_STATUS, true);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void PopulateServiceReqSeverityList()
        {
            try
            {
                m_ServiceReqSeverityMap = _SIManager.GetLookupValues(eLookupId.SERVICEREQUEST_SEVERITY, true);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }


        public string GetBugStatus(string key)
        {
            string text = string.Empty;
            try
            {
                // The null check covers a null table returned by GetLookupValues. A null key makes
                // ContainsKey throw ArgumentNullException, which the catch logs before returning
                // an empty string.
                if (m_BugStatusMap != null)
                {
                    if (m_BugStatusMap.ContainsKey(key))
                        text = m_BugStatusMap[key].ToString();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return text;
        }
        public string GetResolution(string key)
        {
            string text = string.Empty;
            try
            {
                if (m_ResolutionMap != null)
                {
                    if (m_ResolutionMap.ContainsKey(key))
                        text = m_ResolutionMap[key].ToString();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return text;
        }
        /// <summary>
        /// Works like GetBugStatus. The product table is filled only when HasContactProductProp was
        /// true at construction, independent of the change management right.
        /// </summary>
        public string GetProduct(string key)
        {
            string text = string.Empty;
            try
            {
                if (m_ProductsMap != null)
                {
                    if (m_ProductsMap.ContainsKey(key))
                        text = m_ProductsMap[key].ToString();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return text;
        }
        public string GetServiceReqStatus(string key)
        {
            string text = string.Empty;
            try
            {
                if (m_ServiceReqStatusMap != null)
                {
                    if (m_ServiceReqStatusMap.ContainsKey(key))
                        text = m_ServiceReqStatusMap[key].ToString();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return text;
        }

        public string GetServiceReqSeverity(string key)
        {
            string text = string.Empty;
            try
            {
                if (m_ServiceReqSeverityMap != null)
                {
                    if (m_ServiceReqSeverityMap.ContainsKey(key))
                        text = m_ServiceReqSeverityMap[key].ToString();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return text;
        }
    }
}
