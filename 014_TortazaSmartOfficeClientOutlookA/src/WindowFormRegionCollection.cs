/*
 * Wraps a list of Outlook form regions and gives typed access to three region classes. Each
 * accessor walks the collection in order and returns the first region whose runtime type is
 * exactly the requested class, or null when none is found, so callers must check for null.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    using System.Collections.Generic;
    using Microsoft.Office.Tools.Outlook;
    using Office = Microsoft.Office.Core;
    
    
    /// <summary>
    /// Windows form regions collection generated for each inspector instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal sealed class WindowFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        
        internal SOClientInfo_Email SOClientInfo_Email
        {
            get
            {
                foreach (Microsoft.Office.Tools.Outlook.IFormRegion formRegion in this)
                {
                    // Exact type equality rather than "is", so an instance of a class derived from
                    // SOClientInfo_Email would not match.
                    if ((formRegion.GetType() == typeof(SOClientInfo_Email)))
                    {
                        return ((SOClientInfo_Email)(formRegion));
                    }
                }
                // Null when the collection holds no such region, including when it is empty.
                return null;
            }
        }
        
        /// <summary>
        /// Same first-match scan as above, for SOClientInfo regions.
        /// </summary>
        internal SOClientInfo SOClientInfo
        {
            get
            {
                foreach (Microsoft.Office.Tools.Outlook.IFormRegion formRegion in this)
                {
                    if ((formRegion.GetType() == typeof(SOClientInfo)))
                    {
                        return ((SOClientInfo)(formRegion));
                    }
                }
                return null;
            }
        }
        
        internal SOClientTask SOClientTask
        {
            get
            {
                foreach (Microsoft.Office.Tools.Outlook.IFormRegion formRegion in this)
                {
                    if ((formRegion.GetType() == typeof(SOClientTask)))
                    {
                        return ((SOClientTask)(formRegion));
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Hands the list to the base collection, which the property loops then enumerate.
        /// </summary>
        public WindowFormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list)
        {
        }
    }
}
