// Copy of the ComboBoxEx of SmartExcelReportPlugin (part 017), adapted to this part's FilterData, EnumInfo, Util and SIHelper;
// the two parts keep their own FilterData types, so each builds its own filter editors.
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    /// <summary>
    /// A data-bound combobox whose items belong to groups: GroupMember names the data-source column
    /// that holds each item's group. The items are owner-drawn, so the form's DrawItem handler
    /// draws them.
    /// </summary>
    internal class ComboBoxEx : ComboBox
    {
        private string _groupMember = string.Empty;

        public ComboBoxEx()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>Column of the data source that holds the group of each item.</summary>
        public string GroupMember
        {
            get { return _groupMember; }
            set { _groupMember = value ?? string.Empty; }
        }
    }
}
