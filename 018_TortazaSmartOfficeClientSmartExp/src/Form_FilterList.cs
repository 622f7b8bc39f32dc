/*
 * Shows a report's filter criteria, passed in as XML, as clickable link text and lets the user
 * edit single filters before the report runs. On load the XML string is parsed into _xmlDoc, and
 * PopulateLinkLabel walks every "element" node. For each node, GetFilterText builds a FilterData
 * object, caches it in _filterMap by node position, and returns display text whose clickable parts
 * are wrapped in "<--" and "-->" markers; those markers are stripped and turned into link ranges.
 * Clicking a link decodes its index, opens an editor dialog, writes the result back into the XML
 * node through UpdateFilter and rebuilds the label. FilterData and ReportName must be set before
 * the form loads, and FilterData holds the edited XML after OK.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Text;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
	/// <summary>
	/// Used as a modal dialog: DialogResult.OK means FilterData now holds the edited XML, and
	/// Cancel leaves it as it was passed in.
	/// </summary>
	public class Form_FilterList : Form
	{
        /// <summary>
        /// Working copy of the filter XML. UpdateFilter edits its attributes in place and the OK
        /// button serializes it back.
        /// </summary>
        private XmlDocument _xmlDoc;
        /// <summary>
        /// Holds the incoming XML until Load parses it, and the serialized result after OK. If it
        /// is left empty nothing is parsed, and OK returns the OuterXml of the still-empty
        /// document.
        /// </summary>
        private string _filterData = string.Empty;
	    private string _reportName = string.Empty;
        /// <summary>
        /// Maps the zero-based position of each "element" node in document order to its FilterData.
        /// Hidden filters get an entry too, so keys match the XML positions that UpdateFilter
        /// indexes. It is cleared and refilled on every PopulateLinkLabel.
        /// </summary>
        private Hashtable _filterMap = new Hashtable();

		private System.ComponentModel.IContainer components;
		private Label label_Criteria;
		private GroupBox groupBox1;
		private Label label_Message;
		private Label label_ReportTitle;
		private TextBox textBox_ReportTitle;
		private Button button_OK;
		private Button button_Close;
		private LinkLabel linkLabel_Filter;
		private Panel panel_Filter;

		/// <summary>
		/// Only creates the empty document. The XML is loaded in the Load handler, so FilterData
		/// may be set any time after construction and before the form is shown.
		/// </summary>
		internal Form_FilterList(){
			InitializeComponent();
            _xmlDoc = new XmlDocument();
		}

        #region Properties
        internal string FilterData
        {
            get { return _filterData; }
            set { _filterData = value; }
        }

        /// <summary>
        /// Write-only; the value is copied into the disabled title box during Load, so setting it
        /// afterwards has no visible effect.
        /// </summary>
        internal string ReportName
        {
            set { _reportName = value; }
        }
        #endregion

        #region Event Methods
        private void button_Close_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Captures the XML including every edit applied by UpdateFilter. Setting DialogResult
            // on a modal form closes it, so no Close call is needed.
            _filterData = _xmlDoc.OuterXml;
            DialogResult = DialogResult.OK;
        }

		/// <summary>
		/// Localizes captions first, then parses the XML and builds the links, then brings the
		/// window forward. A failure at any step, such as malformed XML in LoadXml, is logged and
		/// skips the rest of the block, so the form still opens but with an empty filter area.
		/// </summary>
		private void Form_RuntimeFilter_Load(object sender, System.EventArgs e)
		{
			try
			{
				Icon = Resources.ezlogo;
                Text = ResourceHelper.APPNAME + ResourceHelper.APPNAME_DYNAMIC_REPORT;
                label_Criteria.Text = ResourceHelper.LBL_FILTER_CRITERIA;
                label_Message.Text = ResourceHelper.LBL_FILTER_MESSAGE;
                label_ReportTitle.Text = ResourceHelper.LBL_REPORT_TITLE;
                textBox_ReportTitle.Text = _reportName;
                button_OK.Text = ResourceHelper.BTN_OK_TEXT;
                button_Close.Text = ResourceHelper.BTN_CLOSE_TEXT;

				if (!string.IsNullOrEmpty(_filterData))
				{
					_xmlDoc.LoadXml(_filterData);
					//Format it to display text into the textbox.
					PopulateLinkLabel();
				}
                // Puts the form in the taskbar, makes it top-level and gives it keyboard focus
                // through the library helper. The Shown handler repeats this once the window is
                // actually visible.
                ShowInTaskbar = true;
                SetTopLevel(true);
                Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(Handle);
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

        private void Form_FilterList_Shown(object sender, EventArgs e)
        {
            ShowInTaskbar = true;
            SetTopLevel(true);
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(Handle);
        }

		/// <summary>
		/// The text comes entirely from oData.GetTemplateText. If that throws, the error is logged
		/// and an empty string is returned, so the filter shows no link.
		/// </summary>
		private string GetAdvanceFilterText(XmlNode oNode, ref FilterData oData)
		{
			string strFilter = string.Empty;
			try
			{
				strFilter = oData.GetTemplateText();
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return strFilter;
		}

		/// <summary>
		/// Reads the node's attributes into a new FilterData and reports visibility, the logical
		/// operator and whether a template is present back through the ref parameters. It caches
		/// the object under itemIndex and then picks the template or regular text builder. Missing
		/// attributes become empty strings, and logicop defaults to "and". On an exception the ref
		/// values keep what the caller passed, or whatever was assigned before the failure.
		/// </summary>
		private string GetFilterText(XmlNode oNode, int itemIndex, ref bool isVisible, ref string logicop, ref bool hasTemplate)
		{
			string strFilter = string.Empty;
			try
			{
				FilterData oData = new FilterData();
				string strVisible, strHaving, strIgnoreYear;
				strVisible = (oNode.Attributes["uivisible"] != null) ? oNode.Attributes["uivisible"].Value : string.Empty;
				// isHaving is read from the parent node, not from the element itself, so every
				// element under the same parent shares the flag.
				strHaving = (oNode.ParentNode.Attributes["isHaving"] != null) ? oNode.ParentNode.Attributes["isHaving"].Value : string.Empty;
				strIgnoreYear = (oNode.Attributes["ignyr"] != null) ? oNode.Attributes["ignyr"].Value : string.Empty;

				// The flag is inverted: uivisible="1" hides the filter, and any other value,
				// including a missing attribute, shows it. For example, uivisible="1" sets
				// isVisible to false, so PopulateLinkLabel adds no text for that node, but its map
				// entry is still stored.
				oData.IsUIVisible = (strVisible.CompareTo("1") == 0) ? false : true;
				isVisible = oData.IsUIVisible;
				oData.IsHaving = (strHaving.CompareTo("1") == 0) ? true: false;
				oData.IgnoreYear = (strIgnoreYear.CompareTo("1") == 0) ? true : false;

				logicop = (oNode.Attributes["logicop"] != null) ? oNode.Attributes["logicop"].Value : "and";
				oData.UIValue = (oNode.Attributes["uiValue"] != null) ? oNode.Attributes["uiValue"].Value : string.Empty;
				oData.Value = (oNode.Attributes["value"] != null) ? oNode.Attributes["value"].Value : string.Empty;
				oData.Value1 = (oNode.Attributes["value1"] != null) ? oNode.Attributes["value1"].Value : string.Empty;
				oData.Value2 = (oNode.Attributes["value2"] != null) ? oNode.Attributes["value2"].Value : string.Empty;
				oData.SQLOPDESC = (oNode.Attributes["sqldesc"] != null) ? oNode.Attributes["sqldesc"].Value : string.Empty;
				oData.Stat = (oNode.Attributes["stat"] != null) ? oNode.Attributes["stat"].Value : string.Empty;
                oData.SQLOP = (oNode.Attributes["sqlop"] != null) ? oNode.Attributes["sqlop"].Value : string.Empty;
				oData.LookupID = (oNode.Attributes["lookupId"] != null) ? oNode.Attributes["lookupId"].Value : string.Empty;
				string strTable = (oNode.Attributes["tableName"] != null) ? oNode.Attributes["tableName"].Value : string.Empty;
				oData.TableName = Util.IsAllUpper(strTable) ? string.Empty : strTable; //do not display table name.
				oData.ColName = (oNode.Attributes["colName"] != null) ? oNode.Attributes["colName"].Value : string.Empty;
				oData.ColumnType = (oNode.Attributes["type"] != null) ? oNode.Attributes["type"].Value : string.Empty;
				oData.TemplateID = (oNode.Attributes["tmpltid"] != null) ? oNode.Attributes["tmpltid"].Value : string.Empty;
				oData.Customizable = (oNode.Attributes["customizable"] != null) ? oNode.Attributes["customizable"].Value : string.Empty;
				// This flag decides both which text builder runs and whether PopulateLinkLabel
				// adds a child index to each link's data.
				hasTemplate = !string.IsNullOrEmpty(oData.TemplateID);

				// Converts between the library and plugin enums by cast, so the two enums must
				// share numeric values.
				oData.eSQLOP = (SmartExcelReportPlugin.eSQLOP)Util.GetSQLOP(oData.SQLOP);

				// PopulateLinkLabel clears the map before each pass, so each index is added
				// exactly once per rebuild.
				if (!_filterMap.ContainsKey(itemIndex))
				{
					_filterMap.Add(itemIndex, oData);
				}
				if (!string.IsNullOrEmpty(oData.TemplateID))
				{
					strFilter = GetAdvanceFilterText(oNode, ref oData);
				}
				else
				{
					strFilter = GetRegularFilterText(oNode, ref oData);
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return strFilter;
		}

		/// <summary>
		/// Builds the display text for a filter with no template and returns an empty string for
		/// hidden filters. For example, colName "Amount", stat "2", a RANGE operator, value1 "10"
		/// and value2 "20" give &lt;--(MAX(Amount): from "10" to "20")--&gt;.
		/// </summary>
		private string GetRegularFilterText(XmlNode oNode, ref FilterData oData)
		{
			string strFilter = string.Empty;
			try
			{
				// An unknown or empty type falls back to dtStr. The value is only recorded on
				// oData at the end.
				EnumInfo.eColumnType colType = EnumInfo.eColumnType.dtStr;
				// The three slots are a verb, the parent filter name and the marked text. It is
				// only formatted for HAVING filters.
				string strFormat = "{0} [{1} whose {2}]";

				switch (oData.ColumnType)
				{
					case "dtStr":
						colType = EnumInfo.eColumnType.dtStr;
						break;
					case "dtInt":
						colType = EnumInfo.eColumnType.dtInt;
						break;
					case "dtDouble":
						colType = EnumInfo.eColumnType.dtDouble;
						break;
					case "dtDate":
						colType = EnumInfo.eColumnType.dtDate;
						break;
					case "dtDateTime":
						colType = EnumInfo.eColumnType.dtDateTime;
						break;
					case "dtLookup":
						colType = EnumInfo.eColumnType.dtLookup;
						break;
				}

				string strColName = string.Empty;
				// Stat codes 1 to 3 wrap the column in an aggregate for display. Any other value,
				// including empty, shows the plain column name.
				switch (oData.Stat)
				{
					case "1":
						strColName = "Count(" + oData.ColName + ")";
						break;
					case "2":
						strColName = "MAX(" + oData.ColName + ")";
						break;
					case "3":
						strColName = "MIN(" + oData.ColName + ")";
						break;
					default: 
						strColName = oData.ColName;
						break;
				}

				StringBuilder sbText = new StringBuilder();
				EnumInfo.eSQLOP sqlOP = Util.GetSQLOP(oData.SQLOP);
				// PopulateLinkLabel finds these markers and removes them to place the link, so the
				// text between them must not contain "<--" or "-->" itself.
				sbText.Append("<--");
				if (oData.IsUIVisible)
				{
					// EQ, NOTEQ and every other operator except RANGE produce the same shape. The
					// raw Value is shown when Util.IsLetter accepts it, and UIValue otherwise.
					// RANGE shows both bounds in quotes.
					switch (sqlOP)
					{
						case EnumInfo.eSQLOP.EQ:
							sbText.Append("(");
							sbText.Append(strColName);
							sbText.Append(": ");
							sbText.Append(oData.SQLOPDESC);
							sbText.Append(" ");
							if (Util.IsLetter(oData.Value))
								sbText.Append(oData.Value);
							else sbText.Append(oData.UIValue);
							sbText.Append(")");
							break;

						case EnumInfo.eSQLOP.NOTEQ:
							sbText.Append("(");
							sbText.Append(strColName);
							sbText.Append(": ");
							sbText.Append(oData.SQLOPDESC);
							sbText.Append(" ");
							if (Util.IsLetter(oData.Value))
								sbText.Append(oData.Value);
							else sbText.Append(oData.UIValue);
							sbText.Append(")");
							break;

						case EnumInfo.eSQLOP.RANGE:
							sbText.Append("(");
							sbText.Append(strColName);
							sbText.Append(": from \"");
							sbText.Append(oData.Value1);
							sbText.Append("\" to \"");
							sbText.Append(oData.Value2);
							sbText.Append("\"");
							sbText.Append(")");
							break;

						default:
							sbText.Append("(");
							sbText.Append(strColName);
							sbText.Append(": ");
							sbText.Append(oData.SQLOPDESC);
							sbText.Append(" ");
							if (Util.IsLetter(oData.Value))
								sbText.Append(oData.Value);
							else sbText.Append(oData.UIValue);
							sbText.Append(")");
							break;
					}
					sbText.Append("-->");

					EnumInfo.eSQLOP parentSQLOP = EnumInfo.eSQLOP.NONE;
					string strParentFilter = string.Empty;
					// HAVING filters are wrapped using the grandparent's fltrnm and sqlop. For
					// example, a parent with sqlop EQ and fltrnm "Orders" gives: has [Orders whose
					// <--(...)-->]. NOTEQ gives "has no" instead.
					if (oData.IsHaving)
					{
						strParentFilter = (oNode.ParentNode.ParentNode.Attributes["fltrnm"] != null) ? oNode.ParentNode.ParentNode.Attributes["fltrnm"].Value : string.Empty;
						parentSQLOP = Util.GetSQLOP((oNode.ParentNode.ParentNode.Attributes["sqlop"] != null) ? oNode.ParentNode.ParentNode.Attributes["sqlop"].Value : string.Empty);
						switch(parentSQLOP)		//added to reflect SQLOP property of parent tag
						{
							case EnumInfo.eSQLOP.EQ:
								strFormat = string.Format(strFormat, "has", strParentFilter, sbText.ToString());
								break;
							case EnumInfo.eSQLOP.NOTEQ:
								strFormat = string.Format(strFormat, "has no", strParentFilter, sbText.ToString());
								break;
						}
						strFilter = strFormat;
					}
					// Filters that are not HAVING filters use the marked text alone.
					if (string.IsNullOrEmpty(strFilter)) strFilter = sbText.ToString();

					oData.eColumnType = (SmartExcelReportPlugin.eColumnType)colType;
					oData.eSQLOP = (SmartExcelReportPlugin.eSQLOP)sqlOP;
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
			return strFilter;
		}

        /// <summary>
        /// LinkData is either "n" for a regular filter or "n_c" for a template filter, where c is
        /// the link's position within that filter's text; a missing c counts as 0. The FilterData
        /// found under n, its template ID and c choose the dialog. For example, "4_1" on a filter
        /// whose tmpltid is "2" opens Form_FilterOperation. On OK the result is written to the XML
        /// and the label is rebuilt; Cancel changes nothing.
        /// </summary>
        private void linkLabel_Filter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string[] data = e.Link.LinkData.ToString().Split(new [] { "_" }, StringSplitOptions.None);
                string idx1 = data[0];
                string idx2 = (data.Length > 1) ? data[1] : "0"; //"idx2" is the index of the child node.

                int nItemIndex = Convert.ToInt32(idx1);
                int nItemIndex2 = Convert.ToInt32(idx2);

                if (nItemIndex >= 0)
                {
                    // The links and the map are built in the same PopulateLinkLabel pass, so every
                    // link index has a key here.
                    FilterData oData = (FilterData)_filterMap[nItemIndex];
                    if (!string.IsNullOrEmpty(oData.TemplateID))
                    {
                        string strTemplateID = oData.TemplateID;

                        // Template "1" opens operation for child 0 and specific date otherwise.
                        // Template "2" opens relative days, operation or specific date for
                        // children 0, 1 and 2, and nothing for other children. Template "3" opens
                        // events with FutureEvent false for child 0 and specific date otherwise.
                        // Template "4" sets FutureEvent to true only for child 0. Template "5"
                        // ignores the child index. Any other ID does nothing.
                        switch (strTemplateID)
                        {
                            case "1":
                                if (nItemIndex2 == 0)
                                {
                                    var form = new Form_FilterOperation {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        // Template results have GenerateFilterValue called on them
                                        // before being written back; the non-template path below
                                        // skips this step.
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                else
                                {
                                    var form = new Form_FilterSpecificDate {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                break;
                            case "2":
                                if (nItemIndex2 == 0)
                                {
                                    var form = new Form_FilterRelativeDays {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                else if (nItemIndex2 == 1)
                                {
                                    var form = new Form_FilterOperation {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                else if (nItemIndex2 == 2)
                                {
                                    var form = new Form_FilterSpecificDate {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                break;
                            case "3":
                                if (nItemIndex2 == 0)
                                {
                                    var form = new Form_FilterEvents {FilterData = oData, FutureEvent = false};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                else
                                {
                                    var form = new Form_FilterSpecificDate {FilterData = oData};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                break;
                            case "4":
                                if (nItemIndex2 == 0)
                                {
                                    var form = new Form_FilterEvents {FilterData = oData, FutureEvent = true};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                else
                                {
                                    var form = new Form_FilterEvents {FilterData = oData, FutureEvent = false};
                                    if (form.ShowDialog() == DialogResult.OK)
                                    {
                                        var returnFilter = form.FilterData;
                                        returnFilter.GenerateFilterValue();
                                        UpdateFilter(nItemIndex, returnFilter);
                                        PopulateLinkLabel();
                                    }
                                }
                                break;
                            case "5":
                                var form1 = new Form_FilterDateRange {FilterData = oData};
                                if (form1.ShowDialog() == DialogResult.OK)
                                {
                                    var returnFilter = form1.FilterData;
                                    returnFilter.GenerateFilterValue();
                                    UpdateFilter(nItemIndex, returnFilter);
                                    PopulateLinkLabel();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Filters without a template always use the details dialog, whatever the
                        // child index.
                        var form = new Form_FilterDetails {FilterData = oData};
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            var returnFilter = form.FilterData;
                            UpdateFilter(nItemIndex, returnFilter);
                            PopulateLinkLabel();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

		/// <summary>
		/// Rebuilds the map, the label text and the links from _xmlDoc. Any exception is logged and
		/// leaves the label as far as it got.
		/// </summary>
		private void PopulateLinkLabel()
		{
			try
			{
				if (_filterMap.Count > 0)
					_filterMap.Clear();

				// Text and links are reset together; otherwise the new text would be appended to
				// the old text and the stale link ranges would remain.
				if (linkLabel_Filter.Text.Length > 0)
				{
					linkLabel_Filter.Text = string.Empty;
					linkLabel_Filter.Links.Clear();
				}

				XmlNodeList filterList = _xmlDoc.GetElementsByTagName("element");
				//Construct the text to be displayed by link labels in the textbox of the UI.
				for (int nIndex = 0; nIndex < filterList.Count; nIndex++)
				{
					XmlNode filterNode = filterList[nIndex];
                    string strLogic = string.Empty;
                    bool hasTemplate = false;
                    bool isVisible = true;
                    string strText = GetFilterText(filterNode, nIndex, ref isVisible, ref strLogic, ref hasTemplate);
					// Hidden filters add no text but still use up their nIndex, so the link data
					// stays aligned with element positions in the XML.
					if (isVisible)
					{
                        int itemIndex = nIndex;
                        int childIndex = 0;
                        string strFilterTextHolder = string.Empty;
                        strFilterTextHolder = linkLabel_Filter.Text;
                        // The first visible filter is shown on its own. Each later one starts on a
                        // new line prefixed by its own logicop, for example "\r\nor (...)".
                        strFilterTextHolder = string.IsNullOrEmpty(strFilterTextHolder) ? strText : strFilterTextHolder + "\r\n" + strLogic + " " + strText;

                        // Each pass handles the first remaining marker pair. Earlier pairs are
                        // already removed, so positions index into the accumulated text and links
                        // from earlier filters stay valid.
                        while(true)
						{
							int pos1 = strFilterTextHolder.IndexOf("<--");
							if (pos1 < 0) break;
							int pos2 = strFilterTextHolder.IndexOf("-->");
							strText = strFilterTextHolder.Remove(pos1, 3);
							// Removing the 3-character opener shifts the closer left by 3. For
							// example, with <--(A: is x)--> pos1 is 0 and pos2 is 12, which
							// becomes 9; the text becomes (A: is x), and the link covers 9
							// characters starting at 0.
							pos2 = pos2 - 3;
							strFilterTextHolder = strText.Remove(pos2, 3);
							// The label is updated on every pass so its text matches the ranges of
							// the links being added.
							linkLabel_Filter.Text = strFilterTextHolder;

							LinkLabel.Link link = new LinkLabel.Link(pos1, pos2-pos1);
							string data = string.Empty;
							string strCount = childIndex.ToString();
							// Template filters number their links 0, 1, 2 and so on. Regular
							// filters use the bare index, which the click handler reads as child
							// 0.
							if (hasTemplate)
							{
								data = itemIndex.ToString() + "_" + strCount;
								childIndex++;
							}
							else data = itemIndex.ToString();
							link.LinkData = data;
							linkLabel_Filter.Links.Add(link);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Writes edited values back into the nIndex-th "element" node; nIndex must be the same
		/// position used by PopulateLinkLabel. Only attributes that already exist on the node are
		/// updated, and none are created. Errors are logged and the XML is left partly updated.
		/// </summary>
		private void UpdateFilter(int nIndex, FilterData oData)
		{
			try
			{
                var node = _xmlDoc.GetElementsByTagName("element")[nIndex];

				// The operator checked is the one on the edited data, so switching an operator
				// into or out of RANGE decides which attributes get written.
				if ((EnumInfo.eSQLOP)oData.eSQLOP == EnumInfo.eSQLOP.RANGE)
				{
                    if (node.Attributes["value1"] != null)
                        node.Attributes["value1"].Value = oData.Value1;
                    if (node.Attributes["value2"] != null)
                        node.Attributes["value2"].Value = oData.Value2;
				}
				else
				{
                    if (node.Attributes["value"] != null)
                        node.Attributes["value"].Value = oData.Value;
                    if (node.Attributes["uiValue"] != null)
                        node.Attributes["uiValue"].Value = oData.UIValue;
					// Only templates "1" and "2" write the operator and its description back.
					// Other results keep the node's existing sqlop and sqldesc.
					if (oData.TemplateID.CompareTo("1") == 0 || oData.TemplateID.CompareTo("2") == 0)
					{
                        if (node.Attributes["sqlop"] != null)
                            node.Attributes["sqlop"].Value = oData.SQLOP;
                        if (node.Attributes["sqldesc"] != null)
                            node.Attributes["sqldesc"].Value = oData.SQLOPDESC;
					}
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}
        #endregion

		#region Dispose
		/// <summary>
		/// Releases the designer's component container when disposing explicitly, then lets the
		/// base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}		
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.label_ReportTitle.Location = new System.Drawing.Point(12, 228);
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
            this.textBox_ReportTitle.Location = new System.Drawing.Point(88, 225);
            this.textBox_ReportTitle.Name = "textBox_ReportTitle";
            this.textBox_ReportTitle.Size = new System.Drawing.Size(329, 21);
            this.textBox_ReportTitle.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_OK.Location = new System.Drawing.Point(135, 260);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 25);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "&OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Close
            // 
            this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Close.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Close.Location = new System.Drawing.Point(216, 260);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 25);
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
            this.panel_Filter.Location = new System.Drawing.Point(8, 77);
            this.panel_Filter.Name = "panel_Filter";
            this.panel_Filter.Size = new System.Drawing.Size(409, 130);
            this.panel_Filter.TabIndex = 4;
            // 
            // Form_FilterList
            // 
            this.AcceptButton = this.button_OK;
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FilterList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form_RuntimeFilter";
            this.Load += new System.EventHandler(this.Form_RuntimeFilter_Load);
            this.Shown += new System.EventHandler(this.Form_FilterList_Shown);
            this.groupBox1.ResumeLayout(false);
            this.panel_Filter.ResumeLayout(false);
            this.panel_Filter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
