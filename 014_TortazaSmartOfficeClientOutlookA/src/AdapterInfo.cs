/*
 * Describes one adapter as the add-in holds it: an ID, name, type, the label and tooltip text for
 * its button, a web site URL and whether it is global. Pure storage with no behaviour.
 */
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    class AdapterInfo
    {
        /// <summary>
        /// All six strings start empty, so a new AdapterInfo yields empty text rather than null for
        /// the button label and tooltip.
        /// </summary>
        private string _AdapterID = string.Empty;
        private string _AdapterName = string.Empty;
        private string _ButtonName = string.Empty;
        private string _ButtonToolTipName = string.Empty;
        private string _AdapterType = string.Empty;
        private string _WebSiteURL = string.Empty;
        internal string AdapterID
        {
            get { return _AdapterID; }
            set { _AdapterID = value; }
        }
        internal string AdapterName
        {
            get { return _AdapterName; }
            set { _AdapterName = value; }
        }
        internal string ButtonName
        {
            get { return _ButtonName; }
            set { _ButtonName = value; }
        }
        internal string ButtonToolTipName
        {
            get { return _ButtonToolTipName; }
            set { _ButtonToolTipName = value; }
        }
        internal string AdapterType
        {
            get { return _AdapterType; }
            set { _AdapterType = value; }
        }
        internal string WebSiteURL
        {
            get { return _WebSiteURL; }
            set { _WebSiteURL = value; }
        }
        /// <summary>
        /// False until set.
        /// </summary>
        private bool _IsGlobalAdapter;
        internal bool IsGlobalAdapter
        {
            get { return _IsGlobalAdapter; }
            set { _IsGlobalAdapter = value; }
        }
    }
}
