/*
 * Dialog that records a key relationship between two contacts. The caller passes a map of
 * relation-type ids to display text and a map of type ids to the relation elements allowed for
 * each type, and sets the four contact properties before showing it. Load fills the type list and
 * selects the entry keyed "2", which raises the selection handler that fills the relation list. OK
 * formats the InsertKeyRelation request from both contact ids and both selections, sends it, and
 * closes with OK only when the response status is OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_AddKeyRelation : Form
    {
        SIManager _siManager = SIManager.Instance;
        private Dictionary<string, string> _RelationTypeMap = new Dictionary<string, string>();
        /// <summary>
        /// Looked up by the Value of the selected type item; each element supplies an item's text
        /// and its "id" attribute.
        /// </summary>
        private Dictionary<string, IEnumerable<XElement>> _RelationsMap = new Dictionary<string, IEnumerable<XElement>>();

        /// <summary>
        /// Set these before showing the form: the names fill the labels on Load and the ids go into
        /// the request on OK.
        /// </summary>
        internal string RelatedtoContactid { get; set; }
        internal string RelatedtoContactName { get; set; }

        internal string Contactid { get; set; }
        internal string ContactName { get; set; }


        public Form_AddKeyRelation(Dictionary<string, string> RelationTypeMap, Dictionary<string, IEnumerable<XElement>> RelationsMap)
        {
            InitializeComponent();
            _RelationTypeMap = RelationTypeMap;
            _RelationsMap = RelationsMap;
        }

        private void Form_AddKeyRelation_Load(object sender, EventArgs e)
        {
            try
            {
                Text = ResourceHelper.TXT_ADDRELATION;

                Icon = SmartClientResources.ezlogo;

                button_Cancel.Text = ResourceHelper.BTN_CANCEL;
                button_OK.Text = ResourceHelper.BTN_OK;

                Cmb_RelationType.Items.Clear();

                ComboboxItem child = null;
                // The combo box is Sorted, so the position of the "2" entry is not known in
                // advance; it is kept by reference and selected below.
                foreach (string relationID in _RelationTypeMap.Keys)
                {
                    ComboboxItem item = new ComboboxItem(_RelationTypeMap[relationID], relationID);
                    Cmb_RelationType.Items.Add(item);
                    if (string.Equals(relationID, "2"))
                    {
                        child = item;
                    }
                }

                // Subscribed before the selection below so that selecting raises the event and
                // fills Cmb_Relation. If no key equals "2", child stays null, nothing is selected
                // and Cmb_Relation stays empty.
                Cmb_RelationType.SelectedIndexChanged += Cmb_RelationType_SelectedIndexChanged;

                Cmb_RelationType.SelectedItem = child;

                grp_Relationdetail.Text = ResourceHelper.GRP_RELATIONDETAIL;
                lbl_RelationType.Text = ResourceHelper.LBL_RELATIONTYPE;
                lbl_definerelation.Text = ResourceHelper.LBL_DEFINERELATION;

                lbl_heading.Text = string.Format(ResourceHelper.LBL_RELATIONHEADING, RelatedtoContactName, ContactName);
                lbl_RelationLHS.Text = string.Format(ResourceHelper.LBL_RELATIONLHS, RelatedtoContactName);
                lbl_RelationRHS.Text = string.Format(ResourceHelper.LBL_RELATIONRHS, ContactName);
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        private void Cmb_RelationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty type value returns early and leaves the previous relations in the list.
                if (string.IsNullOrEmpty((Cmb_RelationType.SelectedItem as ComboboxItem).Value.ToString()))
                {
                    return;
                }
                Cmb_Relation.Items.Clear();
                foreach (XElement relation in _RelationsMap[(Cmb_RelationType.SelectedItem as ComboboxItem).Value.ToString()])
                {
                    Cmb_Relation.Items.Add(new ComboboxItem(relation.Value, relation.Attribute("id").Value));
                }
                // Cmb_Relation is Sorted, so index 0 is the alphabetically first relation; an
                // empty list makes this throw, and the catch logs it.
                Cmb_Relation.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                string strRequestInnerXML = _siManager.GetRequestxml(Constants.InsertKeyRelation).InnerXml;

                // The request template's placeholders {0} to {3} take, in order, this contact's
                // id, the related contact's id, the relation type and the relation. With no
                // selection in either combo box the cast gives null, the call throws and is
                // logged, and the form stays open.
                string strInputrequest = string.Format(strRequestInnerXML,
                    Contactid,
                    RelatedtoContactid,
                    (Cmb_RelationType.SelectedItem as ComboboxItem).Value.ToString(),
                    (Cmb_Relation.SelectedItem as ComboboxItem).Value.ToString());
                _siManager.SendFile(strInputrequest);
                // On a failed status DialogResult stays unset, so the dialog remains open.
                if (_siManager.IsResponseStatusOK)
                {
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception exception)
            {
                _siManager.LogException(exception);
            }
        }
    }
}
