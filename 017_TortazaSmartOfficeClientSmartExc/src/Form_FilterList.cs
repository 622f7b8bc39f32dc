/*
 * Shows a report's filter criteria as one block of clickable text and lets the user edit each
 * criterion at run time. The caller sets FilterData (an XML string) and ReportName before the form
 * loads. On load the XML is parsed into _xmlDoc, and PopulateLinkLabel turns every "element" node
 * into a sentence whose editable parts are wrapped in "<--" and "-->" markers; those spans become
 * LinkLabel links. A click decodes the link's data back to the element's position, opens the
 * matching editor dialog for the FilterData stored in _filterMap, writes the result into the XML
 * node through UpdateFilter and rebuilds the text. OK copies the edited XML back into FilterData;
 * Close leaves it unchanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Filter Element list screen
    /// </summary>
    public class Form_FilterList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Working copy of the filter XML. Every edit is written here, and it is serialized back
        /// into _filterData only when OK is clicked.
        /// </summary>
        private XmlDocument _xmlDoc;
        private SIManager _SIManager = SIManager.Instance;
        /// <summary>
        /// Filter XML passed in by the caller and handed back after OK. An empty value leaves the
        /// form with no criteria to show.
        /// </summary>
        private string _filterData = string.Empty;
        private string _reportName = string.Empty;
        /// <summary>
        /// Maps an element's position in the document's list of "element" nodes, hidden ones
        /// included, to the FilterData parsed from it. The same position is used as link data and
        /// as the index UpdateFilter looks up, so the three must stay in step. It is cleared and
        /// refilled on every PopulateLinkLabel pass.
        /// </summary>
        private Hashtable _filterMap = new Hashtable();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Criteria;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_Message;
        private System.Windows.Forms.Label label_ReportTitle;
        private System.Windows.Forms.TextBox textBox_ReportTitle;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.LinkLabel linkLabel_Filter;
        private System.Windows.Forms.Panel panel_Filter;


        #region Properties
        /// <summary>
        /// Filter xml doc
        /// </summary>
        internal string FilterData
        {
            // Returns the XML passed in until OK replaces it with the edited document's OuterXml.
            get
            {
                return (_filterData);
            }
            set
            {
                _filterData = value;
            }
        }

        /// <summary>
        /// Report name
        /// </summary>
        internal string ReportName
        {
            // Write-only. It is shown in the disabled title box when the form loads, so it must be
            // set before the form is shown.
            set
            {
                _reportName = value;
            }
        }

        #endregion Properties

        #region Constructor / Init
        /// <summary>
        /// Define 
        /// </summary>
        internal Form_FilterList()
        {
            //
            // Required for Windows Form Designer Support
            //
            InitializeComponent();
            // Starts empty; Form_RuntimeFilter_Load loads it from _filterData, so edits never
            // touch the caller's string until OK.
            _xmlDoc = new XmlDocument();
        }
        #endregion Constructor / Init

        #region GUI-Click

        /// <summary>
        /// On filters close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Close_Click(object sender, System.EventArgs e)
        {
            // Returns Cancel and leaves _filterData as it was passed in, discarding any edits made
            // to _xmlDoc.
            DialogResult= DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Accept filters click on filters accept
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            // Serializes the edited document so the caller can read it through FilterData. If no
            // XML was loaded, OuterXml is empty. Setting DialogResult on a modally shown form
            // closes it.
            _filterData = _xmlDoc.OuterXml;
            DialogResult= DialogResult.OK;
        }
        #endregion GUI-Click

        #region Form / Link
        /// <summary>
        /// Form_RuntimeFilter_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_RuntimeFilter_Load(object sender, System.EventArgs e)
        {
            try
            {
                //------------------------------
                // Setting up the app constants
                //------------------------------
                this.Text = ResourceHelper.APPNAME;
                label_Criteria.Text = ResourceHelper.LBL_FILTER_CRITERIA;
                label_Message.Text = ResourceHelper.LBL_FILTER_MESSAGE;
                label_ReportTitle.Text = ResourceHelper.LBL_REPORT_TITLE;
                // The report title is display-only; the designer disables this text box.
                textBox_ReportTitle.Text = _reportName;
                button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                button_Close.Text = ResourceHelper.BTN_CLOSE_TEXT;

                // With no filter XML, _xmlDoc stays empty and the label shows nothing to click.
                if (!string.IsNullOrEmpty(_filterData))
                {
                    // If the XML cannot be parsed, the exception skips the rest of the block,
                    // including BringToFront and Activate, and is only logged.
                    _xmlDoc.LoadXml(_filterData);
                    PopulateLinkLabel();
                }

                this.BringToFront();
                this.Activate();
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }
        }

        /// <summary>
        /// Get tempalate text
        /// </summary>
        /// <param name="oNode">Xml node having criteria</param>
        /// <returns>template text</returns>
        private string GetAdvanceFilterText(XmlNode oNode, ref FilterData oData)
        {
            // The node is not read here. The template text comes entirely from the FilterData that
            // GetFilterText has already filled from it. Any exception is logged and an empty
            // string is returned, for which PopulateLinkLabel adds neither text nor link.
            string _filtertext = string.Empty;

            try
            {
                _filtertext = oData.GetTemplateText();
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }

            return (_filtertext);
        }

        /// <summary>
        /// Get filter text based on the element has
        /// </summary>
        /// <param name="oNode">XML node</param>
        /// <returns>text</returns>
        private string GetFilterText(XmlNode oNode, int itemIndex, ref bool isVisible
            , ref string logicop, ref bool hasTemplate)
        {
            // Copies the element's attributes into a new FilterData and stores it in _filterMap
            // under itemIndex. It then returns the sentence from GetAdvanceFilterText when the
            // element has a template id, or from GetRegularFilterText otherwise. The ref outputs
            // tell PopulateLinkLabel whether to show the item, which connective joins it to the
            // previous line and whether its links need sub-indexes. Missing attributes read as
            // empty strings.
            string _filtertext = string.Empty;

            try
            {
                FilterData oData = new FilterData();
                string uiVisible = (oNode.Attributes["uivisible"] != null ?
                    oNode.Attributes["uivisible"].Value : "");
                // A uivisible value of "1" hides the criterion (IsUIVisible false); any other
                // value, or no attribute, shows it.
                oData.IsUIVisible = (uiVisible.CompareTo("1") == 0 ? false : true);
                isVisible = oData.IsUIVisible;
                // isHaving is read from the parent node, not the element, so all elements under
                // one parent share it.
                string isHaving = (oNode.ParentNode.Attributes["isHaving"] != null ?
                    oNode.ParentNode.Attributes["isHaving"].Value : "");
                oData.IsHaving = (isHaving.CompareTo("1") == 0 ? true : false);
                string ignyr = (oNode.Attributes["ignyr"] != null ?
                    oNode.Attributes["ignyr"].Value : "");
                oData.IgnoreYear = (ignyr.CompareTo("1") == 0 ? true : false);
                // Connective placed before this item when it is not the first line shown; it
                // defaults to "and" when the attribute is missing.
                logicop = ((oNode.Attributes["logicop"] != null) ?
                    oNode.Attributes["logicop"].Value : "and");
                oData.UIValue = (oNode.Attributes["uiValue"] != null) ?
                    oNode.Attributes["uiValue"].Value : "";
                oData.Value = (oNode.Attributes["value"] != null) ?
                    oNode.Attributes["value"].Value : "";
                oData.Value1 = (oNode.Attributes["value1"] != null) ?
                    oNode.Attributes["value1"].Value : "";
                oData.Value2 = (oNode.Attributes["value2"] != null) ?
                    oNode.Attributes["value2"].Value : "";
                oData.SQLOPDESC = (oNode.Attributes["sqldesc"] != null) ?
                    oNode.Attributes["sqldesc"].Value : "";
                oData.Stat = (oNode.Attributes["stat"] != null) ?
                    oNode.Attributes["stat"].Value : "";
                oData.SQLOP = (oNode.Attributes["sqlop"] != null) ?
                    oNode.Attributes["sqlop"].Value : "";
                oData.LookupID = (oNode.Attributes["lookupId"] != null) ?
                    oNode.Attributes["lookupId"].Value : "";
                string sTableNmae = (oNode.Attributes["tableName"] != null) ?
                    oNode.Attributes["tableName"].Value : "";
                // When SmartUtil.IsAllUpper returns true for the table name, TableName is left
                // empty instead.
                oData.TableName = (SmartUtil.IsAllUpper(sTableNmae) ? string.Empty : sTableNmae);
                oData.ColName = (oNode.Attributes["colName"] != null) ?
                    oNode.Attributes["colName"].Value : "";
                oData.ColumnType = (oNode.Attributes["type"] != null) ?
                    oNode.Attributes["type"].Value : "";
                oData.TemplateID = (oNode.Attributes["tmpltid"] != null) ?
                    oNode.Attributes["tmpltid"].Value : "";
                oData.Customizable = (oNode.Attributes["customizable"] != null) ?
                    oNode.Attributes["customizable"].Value : "";
                // Any non-empty tmpltid, whatever its value, sends the element down the template
                // path and gives its links numbered sub-indexes.
                hasTemplate= !string.IsNullOrEmpty(oData.TemplateID);
                oData.eSQLOP = SmartUtil.GetSQLOP(oData.SQLOP);

                // PopulateLinkLabel clears the map before each pass, so this check only matters if
                // the same index is parsed twice in one pass; the first FilterData stored is kept.
                if (!_filterMap.ContainsKey(itemIndex))
                {
                    _filterMap.Add(itemIndex, oData);
                }

                if (!string.IsNullOrEmpty(oData.TemplateID))
                {
                    _filtertext = GetAdvanceFilterText(oNode, ref oData);
                }
                else
                {
                    _filtertext = this.GetRegularFilterText(oNode, ref oData);
                }
            }
            catch (System.Exception e1)
            {
                // An exception here is logged and yields empty text. isVisible and the other ref
                // values keep whatever was set before the failure.
                SmartUtil.LogException(e1);
            }

            return (_filtertext);
        }

        /// <summary>
        /// Get non template text
        /// </summary>
        /// <param name="oNode">XML node</param>
        /// <param name="oData">filter data</param>
        /// <returns></returns>
        private string GetRegularFilterText(XmlNode oNode, ref FilterData oData)
        {
            // Builds the readable sentence for a criterion without a template. The clickable part
            // is wrapped in "<--" and "-->" so PopulateLinkLabel can turn it into a link; a hidden
            // criterion returns an empty string.
            string _filtertext = string.Empty;

            try
            {
                // An unknown or empty type string keeps the dtStr default.
                eColumnType eType = eColumnType.dtStr;
                // Format for a having criterion: connective, the parent filter name, then the
                // marked sentence.
                string _sentence1 = "{0} [{1} whose {2}]";

                switch (oData.ColumnType)
                {
                    case "dtStr":
                        eType = eColumnType.dtStr;
                        break;
                    case "dtInt":
                        eType = eColumnType.dtInt;
                        break;
                    case "dtDouble":
                        eType = eColumnType.dtDouble;
                        break;
                    case "dtDate":
                        eType = eColumnType.dtDate;
                        break;
                    case "dtDateTime":
                        eType = eColumnType.dtDateTime;
                        break;
                    case "dtLookup":
                        eType = eColumnType.dtLookup;
                        break;
                }

                string colName1 = string.Empty;

                // Stat "1", "2" and "3" wrap the column name in Count, MAX and MIN; any other
                // value shows the bare column name. For example, ColName "Amount" with Stat "2"
                // gives "MAX(Amount)".
                switch (oData.Stat)
                {
                    case "1":
                        colName1 = "Count(" + oData.ColName + ")";
                        break;
                    case "2":
                        colName1 = "MAX(" + oData.ColName + ")";
                        break;
                    case "3":
                        colName1 = "MIN(" + oData.ColName + ")";
                        break;
                    default:
                        colName1 = oData.ColName;
                        break;
                }

                System.Text.StringBuilder _sbSentence = new System.Text.StringBuilder();
                eSQLOP eOperation = SmartUtil.GetSQLOP(oData.SQLOP);
                _sbSentence.Append("<--");

                // Everything below only runs for visible criteria, so a hidden one returns empty
                // text even though "<--" was already appended.
                if (oData.IsUIVisible)
                {

                    // EQ, NOTEQ and any other operator produce the same shape: column, operator
                    // description and value. Only RANGE differs, showing both bounds.
                    switch (eOperation)
                    {
                        case eSQLOP.EQ:
                            _sbSentence.Append("(");
                            _sbSentence.Append(colName1);
                            _sbSentence.Append(": ");
                            _sbSentence.Append(oData.SQLOPDESC);
                            _sbSentence.Append(" ");
                            // The raw value is shown when SmartUtil.IsLetter accepts it; otherwise
                            // the separate display value from uiValue is used.
                            if (SmartUtil.IsLetter(oData.Value))
                                _sbSentence.Append(oData.Value);
                            else
                                _sbSentence.Append(oData.UIValue);
                            _sbSentence.Append(")");
                            break;
                        case eSQLOP.NOTEQ:
                            _sbSentence.Append("(");
                            _sbSentence.Append(colName1);
                            _sbSentence.Append(": ");
                            _sbSentence.Append(oData.SQLOPDESC);
                            _sbSentence.Append(" ");
                            if (SmartUtil.IsLetter(oData.Value))
                                _sbSentence.Append(oData.Value);
                            else
                                _sbSentence.Append(oData.UIValue);
                            _sbSentence.Append(")");
                            break;
                        case eSQLOP.RANGE:
                            _sbSentence.Append("(");
                            _sbSentence.Append(colName1);
                            _sbSentence.Append(": ");
                            // Example: ColName "Qty", Value1 "1" and Value2 "9" give (Qty: from
                            // "1" to "9").
                            _sbSentence.Append("from \"");
                            _sbSentence.Append(oData.Value1);
                            _sbSentence.Append("\" to \"");
                            _sbSentence.Append(oData.Value2);
                            _sbSentence.Append("\"");
                            _sbSentence.Append(")");
                            break;
                        default:
                            _sbSentence.Append("(");
                            _sbSentence.Append(colName1);
                            _sbSentence.Append(": ");
                            _sbSentence.Append(oData.SQLOPDESC);
                            _sbSentence.Append(" ");
                            if (SmartUtil.IsLetter(oData.Value))
                                _sbSentence.Append(oData.Value);
                            else
                                _sbSentence.Append(oData.UIValue);
                            _sbSentence.Append(")");
                            break;
                    }
                    // Example: empty Stat, ColName "City", sqldesc "is" and a value "Rome" that
                    // IsLetter accepts give "<--(City: is Rome)-->".
                    _sbSentence.Append("-->");
                    eSQLOP eHavingSQLOP = eSQLOP.NONE;
                    string having_colname = string.Empty;

                    // For a having criterion, the grandparent node supplies the filter name
                    // (fltrnm) and its own sqlop. EQ reads "has" and NOTEQ "has no", so fltrnm
                    // "Orders" with EQ gives "has [Orders whose <--(...)-->]".
                    if (oData.IsHaving)
                    {
                        having_colname = (oNode.ParentNode.ParentNode.Attributes["fltrnm"] != null ?
                            oNode.ParentNode.ParentNode.Attributes["fltrnm"].Value : "");
                        eHavingSQLOP = SmartUtil.GetSQLOP((oNode.ParentNode.ParentNode.Attributes["sqlop"] != null ?
                            oNode.ParentNode.ParentNode.Attributes["sqlop"].Value : ""));

                        switch (eHavingSQLOP)
                        {
                            case eSQLOP.EQ:
                                _sentence1 = string.Format(_sentence1, "has", having_colname, _sbSentence.ToString());
                                break;
                            case eSQLOP.NOTEQ:
                                _sentence1 = string.Format(_sentence1, "has no", having_colname, _sbSentence.ToString());
                                break;
                        }

                        _filtertext = _sentence1;
                    }

                    // Reached with empty text when the criterion is not a having one, so the plain
                    // marked sentence is returned.
                    if (string.IsNullOrEmpty(_filtertext))
                    {
                        _filtertext = _sbSentence.ToString();
                    }

                    // The parsed type and operator are stored on oData, which is passed by ref,
                    // only after the text is built.
                    oData.eColumnType = eType;
                    oData.eSQLOP = eOperation;
                }
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }

            return (_filtertext);
        }

        /// <summary>
        /// Link clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabel_Filter_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // LinkData is "index" for regular criteria or "index_sub" for template ones, as set by
            // PopulateLinkLabel. The sub-index says which of the template's links was clicked and
            // defaults to 0 when absent. For example, "3_1" means the second link of element 3.
            try
            {
                string[] parts = e.Link.LinkData.ToString().Split('_');
                string index1 = parts[0];
                string index2 = (parts.Length > 1) ? parts[1] : "0";
                int nIndex = Convert.ToInt32(index1);
                int nIndex2 = Convert.ToInt32(index2);

                // The index is the element's position in the XML, the same key _filterMap was
                // filled with.
                if (nIndex >= 0)
                {
                    FilterData oData = (FilterData)_filterMap[nIndex];

                    // Template criteria are edited in a dialog chosen by template id and
                    // sub-index, and each accepted edit calls GenerateFilterValue on the returned
                    // data before it is written back. Non-template criteria use Form_FilterDetails
                    // and skip GenerateFilterValue.
                    if (!string.IsNullOrEmpty(oData.TemplateID))
                    {
                        // A template id outside "1" to "5" matches no case, so the click does
                        // nothing.
                        string tempid = oData.TemplateID;
                        //------------------
                        // TEMPLATE FILTER
                        //------------------

                        switch (tempid)
                        {
                            // Template 1: the first link edits the operator, and any other link
                            // edits a specific date.
                            case "1":
                                {
                                    if (nIndex2.Equals(0))
                                    {
                                        Form_FilterOperation form1 = new Form_FilterOperation();
                                        form1.FilterData = oData;

                                        // After OK, the values go into the XML node first and the
                                        // text is then rebuilt from the XML, which also rebuilds
                                        // _filterMap. A cancelled dialog changes nothing.
                                        if (form1.ShowDialog() == DialogResult.OK)
                                        {
                                            FilterData oTemlateData = form1.FilterData;
                                            oTemlateData.GenerateFilterValue();
                                            UpdateFilter(nIndex, oTemlateData);
                                            this.PopulateLinkLabel();
                                        }
                                    }
                                    else
                                    {
                                        Form_FilterSpecificDate form1 = new Form_FilterSpecificDate();
                                        form1.FilterData = oData;

                                        if (form1.ShowDialog() == DialogResult.OK)
                                        {
                                            FilterData oTemlateData = form1.FilterData;
                                            oTemlateData.GenerateFilterValue();
                                            UpdateFilter(nIndex, oTemlateData);
                                            this.PopulateLinkLabel();
                                        }
                                    }
                                    break;
                                }
                            // Template 2 matches the sub-index as a string: "0" opens relative
                            // days, "1" the operator and "2" a specific date. Any other sub-index
                            // does nothing.
                            case "2":
                                switch (index2)
                                {
                                    case "0":
                                        {
                                            Form_FilterRelativeDays form1 = new Form_FilterRelativeDays();
                                            form1.FilterData = oData;

                                            if (form1.ShowDialog() == DialogResult.OK)
                                            {
                                                FilterData oTemlateData = form1.FilterData;
                                                oTemlateData.GenerateFilterValue();
                                                UpdateFilter(nIndex, oTemlateData);
                                                this.PopulateLinkLabel();
                                            }
                                            break;
                                        }
                                    case "1":
                                        {
                                            Form_FilterOperation form1 = new Form_FilterOperation();
                                            form1.FilterData = oData;

                                            if (form1.ShowDialog() == DialogResult.OK)
                                            {
                                                FilterData oTemlateData = form1.FilterData;
                                                oTemlateData.GenerateFilterValue();
                                                UpdateFilter(nIndex, oTemlateData);
                                                this.PopulateLinkLabel();
                                            }
                                            break;
                                        }
                                    case "2":
                                        {
                                            Form_FilterSpecificDate form1 = new Form_FilterSpecificDate();
                                            form1.FilterData = oData;

                                            if (form1.ShowDialog() == DialogResult.OK)
                                            {
                                                FilterData oTemlateData = form1.FilterData;
                                                oTemlateData.GenerateFilterValue();
                                                UpdateFilter(nIndex, oTemlateData);
                                                this.PopulateLinkLabel();
                                            }
                                            break;
                                        }
                                }
                                break;
                            // Template 3: the first link opens the events dialog for past events
                            // (FutureEvent false), and any other link opens a specific date.
                            case "3":
                                {
                                    if (nIndex2.Equals(0))
                                    {
                                        Form_FilterEvents form1 = new Form_FilterEvents();
                                        form1.FilterData = oData;
                                        form1.FutureEvent = false;

                                        if (form1.ShowDialog() == DialogResult.OK)
                                        {
                                            FilterData oTemlateData = form1.FilterData;
                                            oTemlateData.GenerateFilterValue();
                                            UpdateFilter(nIndex, oTemlateData);
                                            this.PopulateLinkLabel();
                                        }
                                    }
                                    else
                                    {
                                        Form_FilterSpecificDate form1 = new Form_FilterSpecificDate();
                                        form1.FilterData = oData;

                                        if (form1.ShowDialog() == DialogResult.OK)
                                        {
                                            FilterData oTemlateData = form1.FilterData;
                                            oTemlateData.GenerateFilterValue();
                                            UpdateFilter(nIndex, oTemlateData);
                                            this.PopulateLinkLabel();
                                        }
                                    }
                                    break;
                                }
                            // Template 4 always opens the events dialog; the first link sets
                            // FutureEvent true and any other link sets it false.
                            case "4":
                                {
                                    Form_FilterEvents form1 = new Form_FilterEvents();
                                    form1.FilterData = oData;
                                    form1.FutureEvent = nIndex2.Equals(0);

                                    if (form1.ShowDialog() == DialogResult.OK)
                                    {
                                        FilterData oTemlateData = form1.FilterData;
                                        oTemlateData.GenerateFilterValue();
                                        UpdateFilter(nIndex, oTemlateData);
                                        this.PopulateLinkLabel();
                                    }
                                    break;
                                }
                            // Template 5 opens the date range dialog whichever of its links was
                            // clicked.
                            case "5":
                                {
                                    Form_FilterDateRange form1 = new Form_FilterDateRange();
                                    form1.FilterData = oData;

                                    if (form1.ShowDialog() == DialogResult.OK)
                                    {
                                        FilterData oTemlateData = form1.FilterData;
                                        oTemlateData.GenerateFilterValue();
                                        UpdateFilter(nIndex, oTemlateData);
                                        this.PopulateLinkLabel();
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        Form_FilterDetails form1 = new Form_FilterDetails();
                        form1.FilterData = oData;

                        if (form1.ShowDialog() == DialogResult.OK)
                        {
                            FilterData oChildData = form1.FilterData;
                            // Only the attributes UpdateFilter writes back survive, because
                            // PopulateLinkLabel re-reads every criterion from the XML.
                            this.UpdateFilter(nIndex, oChildData);
                            this.PopulateLinkLabel();
                        }
                    }
                }
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }
        }
        #endregion Form / Link

        #region Utility

        /// <summary>
        /// Populate link
        /// </summary>
        private void PopulateLinkLabel()
        {
            // Rebuilds the label text, its links and _filterMap from _xmlDoc. Each visible element
            // becomes a line joined to the previous one by its logicop, and every "<--...-->" span
            // in it becomes a link whose data records the element's position.
            try
            {
                if (_filterMap.Count > 0)
                {
                    _filterMap.Clear();
                }

                // Links are cleared together with the text so that no old link ranges point into
                // the new text.
                if (linkLabel_Filter.Text.Length > 0)
                {
                    linkLabel_Filter.Text = string.Empty;
                    linkLabel_Filter.Links.Clear();
                }

                // Hidden elements are parsed too, so itemIndex1 stays equal to the element's
                // position in this list, which UpdateFilter indexes again.
                XmlNodeList oNodeList = this._xmlDoc.GetElementsByTagName("element");
                string _filtertext = string.Empty;
                string logicop = string.Empty;

                for (int itemIndex1 = 0; itemIndex1 < oNodeList.Count; itemIndex1++)
                {
                    XmlNode oNode = oNodeList[itemIndex1];
                    logicop = string.Empty;
                    bool hasTemplate = false;
                    bool isVisible = true;

                    _filtertext = GetFilterText(oNode, itemIndex1, ref isVisible, ref logicop, ref hasTemplate);

                    if (isVisible)
                    {
                        int index1 = itemIndex1;
                        int linkIndex1 = 0;
                        string _outFilter = string.Empty;
                        _outFilter = linkLabel_Filter.Text;
                        // The first line shown gets no connective, so the logicop of the first
                        // visible element is not displayed.
                        _outFilter = (string.IsNullOrEmpty(_outFilter) ? _filtertext :
                            _outFilter + "\r\n" + logicop + " " + _filtertext);

                        // Markers from earlier elements were already stripped from the label text,
                        // so only this element's markers are found here. The label text is
                        // assigned only inside this loop, so an element whose text has no marker
                        // adds no line.
                        while (_outFilter.IndexOf("<--") > -1)
                        {
                            int startPos1 = _outFilter.IndexOf("<--");
                            int endPos1 = _outFilter.IndexOf("-->");
                            _filtertext = _outFilter.Remove(startPos1, 3);
                            // Removing the three-character "<--" shifts the "-->" position left by
                            // three. Example: "and <--(A: eq 1)-->" has startPos1 4 and endPos1
                            // 16. After removal endPos1 is 13, the result is "and (A: eq 1)", and
                            // the link covers 9 characters from position 4.
                            endPos1 -= 3;
                            _outFilter = _filtertext.Remove(endPos1, 3);
                            this.linkLabel_Filter.Text = _outFilter;

                            System.Windows.Forms.LinkLabel.Link link1 = new System.Windows.Forms.LinkLabel.Link(startPos1, endPos1 - startPos1);
                            string linkData1 = string.Empty;
                            string linkSuffix = linkIndex1.ToString();

                            // Template elements number their links 0, 1, and so on in text order,
                            // giving data such as "2_0" and "2_1"; regular elements use the bare
                            // position.
                            if (hasTemplate)
                            {
                                linkData1 = index1 + "_" + linkSuffix;
                                linkIndex1++;
                            }
                            else
                            {
                                linkData1 = index1.ToString();
                            }

                            link1.LinkData = linkData1;
                            linkLabel_Filter.Links.Add(link1);
                        }
                    }
                }
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }
        }

        /// <summary>
        /// Update filter in xml
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="oData"></param>
        private void UpdateFilter(int nIndex, FilterData oData)
        {
            // Writes the edited values back into the element at position nIndex. Only attributes
            // that already exist are updated. A missing attribute is not created, so that value is
            // lost when PopulateLinkLabel re-reads the node.
            try
            {
                XmlNodeList oNodeList = this._xmlDoc.GetElementsByTagName("element");
                XmlNode oNode = oNodeList[nIndex];

                // A range operator writes only value1 and value2; every other operator writes
                // value and uiValue instead.
                if (oData.eSQLOP == eSQLOP.RANGE)
                {
                    if (oNode.Attributes["value1"] != null)
                        oNode.Attributes["value1"].Value = oData.Value1;

                    if (oNode.Attributes["value2"] != null)
                        oNode.Attributes["value2"].Value = oData.Value2;
                }
                else
                {
                    if (oNode.Attributes["value"] != null)
                        oNode.Attributes["value"].Value = oData.Value;

                    if (oNode.Attributes["uiValue"] != null)
                        oNode.Attributes["uiValue"].Value = oData.UIValue;

                    // Only templates 1 and 2 let the user change the operator, so only then are
                    // sqlop and sqldesc written back.
                    if (oData.TemplateID.CompareTo("1") == 0 || oData.TemplateID.CompareTo("2") == 0)
                    {
                        if (oNode.Attributes["sqlop"] != null)
                            oNode.Attributes["sqlop"].Value = oData.SQLOP;

                        if (oNode.Attributes["sqldesc"] != null)
                            oNode.Attributes["sqldesc"].Value = oData.SQLOPDESC;
                    }
                }
            }
            catch (System.Exception e1)
            {
                SmartUtil.LogException(e1);
            }
        }
        #endregion Utility

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit Dispose call, not
            // from finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call releases the form itself along with its child controls.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_FilterList));
            this.label_Criteria = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label_Message = new System.Windows.Forms.Label();
            this.label_ReportTitle = new System.Windows.Forms.Label();
            this.textBox_ReportTitle = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.linkLabel_Filter = new System.Windows.Forms.LinkLabel();
            this.panel_Filter = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.panel_Filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Criteria
            // 
            this.label_Criteria.AutoSize = true;
            this.label_Criteria.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Criteria.Location = new System.Drawing.Point(12, 8);
            this.label_Criteria.Name = "label_Criteria";
            this.label_Criteria.Size = new System.Drawing.Size(306, 16);
            this.label_Criteria.TabIndex = 0;
            this.label_Criteria.Text = "Report Filter Criteria: make run-time changes ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label_Message);
            this.groupBox1.Location = new System.Drawing.Point(8, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(411, 44);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // label_Message
            // 
            this.label_Message.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Message.Location = new System.Drawing.Point(4, 9);
            this.label_Message.Name = "label_Message";
            this.label_Message.Size = new System.Drawing.Size(405, 32);
            this.label_Message.TabIndex = 0;
            this.label_Message.Text = "Make run-time (non-permanent) filter changes by clicking on the blue text below. " +
                "";
            // 
            // label_ReportTitle
            // 
            this.label_ReportTitle.AutoSize = true;
            this.label_ReportTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ReportTitle.Location = new System.Drawing.Point(5, 228);
            this.label_ReportTitle.Name = "label_ReportTitle";
            this.label_ReportTitle.Size = new System.Drawing.Size(70, 15);
            this.label_ReportTitle.TabIndex = 3;
            this.label_ReportTitle.Text = "Report Title";
            this.label_ReportTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_ReportTitle
            // 
            this.textBox_ReportTitle.Enabled = false;
            this.textBox_ReportTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_ReportTitle.Location = new System.Drawing.Point(81, 225);
            this.textBox_ReportTitle.Name = "textBox_ReportTitle";
            this.textBox_ReportTitle.Size = new System.Drawing.Size(338, 21);
            this.textBox_ReportTitle.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_OK.Location = new System.Drawing.Point(135, 261);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "&OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Close
            // 
            this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Close.Location = new System.Drawing.Point(216, 261);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 2;
            this.button_Close.Text = "&Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // linkLabel_Filter
            // 
            this.linkLabel_Filter.AutoSize = true;
            this.linkLabel_Filter.BackColor = System.Drawing.Color.White;
            this.linkLabel_Filter.Location = new System.Drawing.Point(0, 0);
            this.linkLabel_Filter.Name = "linkLabel_Filter";
            this.linkLabel_Filter.Size = new System.Drawing.Size(0, 13);
            this.linkLabel_Filter.TabIndex = 0;
            this.linkLabel_Filter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Filter_LinkClicked);
            // 
            // panel_Filter
            // 
            this.panel_Filter.AutoScroll = true;
            this.panel_Filter.BackColor = System.Drawing.Color.White;
            this.panel_Filter.Controls.Add(this.linkLabel_Filter);
            this.panel_Filter.Location = new System.Drawing.Point(8, 82);
            this.panel_Filter.Name = "panel_Filter";
            this.panel_Filter.Size = new System.Drawing.Size(411, 130);
            this.panel_Filter.TabIndex = 5;
            // 
            // Form_FilterList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 295);
            this.Controls.Add(this.panel_Filter);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_ReportTitle);
            this.Controls.Add(this.label_ReportTitle);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label_Criteria);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_RuntimeFilter";
            this.Load += new System.EventHandler(this.Form_RuntimeFilter_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel_Filter.ResumeLayout(false);
            this.panel_Filter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
