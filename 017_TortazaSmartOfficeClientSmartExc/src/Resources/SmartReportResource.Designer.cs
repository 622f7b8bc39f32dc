//------------------------------------------------------------------------------
// Strongly typed access to SmartReportResource.resx (the add-in's texts, templates and images).
//------------------------------------------------------------------------------
namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class SmartReportResource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal SmartReportResource()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources.SmartReportResource", typeof(SmartReportResource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string RibbonUI
        {
            get { return ResourceManager.GetString("RibbonUI", resourceCulture); }
        }

        internal static string SIRequests
        {
            get { return ResourceManager.GetString("SIRequests", resourceCulture); }
        }

        internal static string SIResponseTemplates
        {
            get { return ResourceManager.GetString("SIResponseTemplates", resourceCulture); }
        }

        internal static string ColumnMap
        {
            get { return ResourceManager.GetString("ColumnMap", resourceCulture); }
        }

        internal static string SmartReportDefault
        {
            get { return ResourceManager.GetString("SmartReportDefault", resourceCulture); }
        }

        internal static string MSG_SEARCH_REPORTS
        {
            get { return ResourceManager.GetString("MSG_SEARCH_REPORTS", resourceCulture); }
        }

        internal static string MSG_UPDATE_CACHE
        {
            get { return ResourceManager.GetString("MSG_UPDATE_CACHE", resourceCulture); }
        }

        internal static string LBL_PROCESSING
        {
            get { return ResourceManager.GetString("LBL_PROCESSING", resourceCulture); }
        }

        internal static Bitmap search
        {
            get { return (Bitmap)ResourceManager.GetObject("search", resourceCulture); }
        }

        internal static Bitmap ExportBtn
        {
            get { return (Bitmap)ResourceManager.GetObject("ExportBtn", resourceCulture); }
        }

        internal static Bitmap logtrace
        {
            get { return (Bitmap)ResourceManager.GetObject("logtrace", resourceCulture); }
        }

        internal static Bitmap ViewlogBtn
        {
            get { return (Bitmap)ResourceManager.GetObject("ViewlogBtn", resourceCulture); }
        }

        internal static Bitmap email
        {
            get { return (Bitmap)ResourceManager.GetObject("email", resourceCulture); }
        }

        internal static Bitmap DNC
        {
            get { return (Bitmap)ResourceManager.GetObject("DNC", resourceCulture); }
        }

        internal static Bitmap ascending
        {
            get { return (Bitmap)ResourceManager.GetObject("ascending", resourceCulture); }
        }

        internal static Bitmap descending
        {
            get { return (Bitmap)ResourceManager.GetObject("descending", resourceCulture); }
        }

        internal static Bitmap blank
        {
            get { return (Bitmap)ResourceManager.GetObject("blank", resourceCulture); }
        }

        internal static Bitmap tagall
        {
            get { return (Bitmap)ResourceManager.GetObject("tagall", resourceCulture); }
        }

        internal static Bitmap untagall
        {
            get { return (Bitmap)ResourceManager.GetObject("untagall", resourceCulture); }
        }
    }
}
