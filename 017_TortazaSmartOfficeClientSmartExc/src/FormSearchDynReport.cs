/*
 * Lets the user look up reports in a local report cache, filtered by name, keyword, family and
 * category, and hands the checked ones back to the caller. The dialog closes with DialogResult.OK,
 * and the caller reads SelectedReport and FormattedReport. Load fills the lookup combo boxes and
 * reads how many rows the cache table holds. A search goes through SearchRecord. If the cache is
 * empty or a refresh was requested, SearchRecord first fetches from the service through
 * ExcelHelper. Otherwise it reads the cache table with a filter built by GetDBConditionExpr and
 * passes the rows to PopulateListView. Each list item carries its SmartObject in Tag, and
 * ItemChecked keeps the object's IsSelected flag, the Run Report button and the Tag All button in
 * step with the check boxes. The fields _recordCount and _bRefreshCache are shared by the handlers
 * and decide whether data comes from the service or the cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Text;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Constants;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;
using ListViewSorter = Tortaza.SmartOffice.Client.SmartPost.ListViewSorter;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Resources;
using ProgressBar = Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util.ProgressBar;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
   /// <summary>
   /// Class: FormSearchDynReport
   /// </summary>
   internal class FormSearchDynReport : Form
   {
      #region Field Members
      /// <summary>
      /// Filled from the list view by UIManager.GetSelectedRecords. UpdateCheckAllBtn refreshes it
      /// after every check change, and button_RunReport_Click sets it one last time before the
      /// dialog closes.
      /// </summary>
      private SmartObjectArray _SelectedReport;
      private SIManager _SIManager = SIManager.Instance;
      private DBHelper _oDBHelper = DBHelper.DBInstance;
      /// <summary>
      /// Family display name to family ID string. Its keys are the family combo entries after
      /// "All", and comboBox_Family_SelectedIndexChanged turns the value into an int to load that
      /// family's categories.
      /// </summary>
      private Dictionary<string, string> _ReportFamilyMap;
      /// <summary>
      /// Category names shown in the category combo after "All". It is replaced each time the
      /// family changes.
      /// </summary>
      private Dictionary<string, string> _CategoryMap;
      /// <summary>
      /// Header images for sort direction: index 0 blank, 1 ascending, 2 descending.
      /// listView_Report_ColumnClick refers to them by these indexes.
      /// </summary>
      private ImageList _imagelist;
      /// <summary>
      /// Stays false until Load has filled every combo box. Setting the family combo's
      /// SelectedIndex during Load then does not trigger a second category reload.
      /// </summary>
      private bool _isFormLoaded;
      /// <summary>
      /// True only while toolStripButton_RefreshCache_Click runs SearchRecord. It forces a service
      /// fetch with no filter and skips the cache read.
      /// </summary>
      private bool _bRefreshCache;
      /// <summary>
      /// Cache row count, read on Load and replaced by the size of each non-empty service result.
      /// Zero means the cache is empty, so the next search fetches from the service first.
      /// </summary>
      private int _recordCount;
      private bool _formattedReport;
      private ListViewItem lvPrevCheckedItem;
      #endregion

      #region Properties
      internal SmartObjectArray SelectedReport
      {
         get { return _SelectedReport; }
      }

      /// <summary>
      /// Mirrors checkBox_FormattedReport through its CheckedChanged handler, so the caller can
      /// still read it after the form has closed.
      /// </summary>
      internal bool FormattedReport
      {
         get { return _formattedReport; }
      }
      #endregion

      #region CTORs
      internal FormSearchDynReport()
      {
         // Called before InitializeComponent so the controls created there pick up visual styles.
         Application.EnableVisualStyles();
         InitializeComponent();
         _ReportFamilyMap = new Dictionary<string, string>();
         _CategoryMap = new Dictionary<string, string>();
         _imagelist = new ImageList();
         _isFormLoaded = false;
         _bRefreshCache = false;
         _recordCount = 0;
         _formattedReport = false;
      }
      #endregion

      #region Event Handlers
      /// <summary>
      /// Handler: button_Search_Click
      /// </summary>
      private void button_Search_Click(object sender, EventArgs e)
      {
         try
         {
            ProgressBar.Start(SmartReportResource.MSG_SEARCH_REPORTS);
            // The "HIDE" tag marks the button as showing the favourites list. Resetting it means
            // the next favourites click loads favourites instead of clearing the list.
            if (Convert.ToString(toolStripButton_ShowFavourite.Tag) == "HIDE")
            {
               toolStripButton_ShowFavourite.Tag = "";
               toolStripButton_ShowFavourite.Text = ResourceHelper.BTN_SHOW_FAVOURITE;
            }
            SmartObjectArray soReportsFromDB = SearchRecord();
            // Null or empty means nothing to show, or the search only filled the cache. The list
            // is cleared and the early return still runs the finally block, which ends the
            // progress bar.
            if (SmartObjectArray.IsNullOrEmpty(soReportsFromDB))
            {
               listView_Report.Items.Clear();
               toolStripLabel_RecordCount.Text = String.Empty;
               return;
            }
            PopulateListView(soReportsFromDB);
            listView_Report.Enabled = true;
            toolStripLabel_RecordCount.Text = string.Format(ResourceHelper.MSG_RECORDCOUNT, soReportsFromDB.Count);
            ProgressBar.End();
            this.BringToFront();
            Activate();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
            // Setting DialogResult on a form shown modally closes it, so a failed search ends the
            // dialog as cancelled.
            DialogResult = DialogResult.Cancel;
         }
         finally
         {
            ProgressBar.End();
         }
      }//button_Search_Click

      private void button_Close_Click(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         Close();
      }

      private void button_RunReport_Click(object sender, EventArgs e)
      {
         try
         {
            // If nothing is checked, the user is warned and the dialog stays open.
            _SelectedReport = UIManager.GetSelectedRecords(listView_Report, true);
            if(_SelectedReport.Count == 0)
            {
               DialogResult result = MessageBox.Show(ResourceHelper.MSG_SELECT_RECORD, ResourceHelper.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               if (result == DialogResult.OK)
                  return;
            }
            // Favourites are written to the database before the dialog closes with OK. An
            // exception here is only logged and leaves the dialog open.
            DBHelper.DBInstance.UpdateFavouriteInDB();
            DialogResult = DialogResult.OK;
            Close();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      private void comboBox_Family_SelectedIndexChanged(object sender, EventArgs e)
      {
         try
         {
            // Family changes raised while Load is still filling the combos are ignored. Load
            // itself then calls PopulateCategoryInList(-1).
            if (_isFormLoaded)
            {
               //populate the category based on the family
               if (_ReportFamilyMap.ContainsKey(comboBox_Family.Text))
               {
                  // "All" is never a key of the map, so choosing it takes the else branch and
                  // lists every category (-1).
                  int nFamilyID = Convert.ToInt32(_ReportFamilyMap[comboBox_Family.Text].ToString());
                  PopulateCategoryInList(nFamilyID);
               }
               else
                  PopulateCategoryInList(-1);
            }
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      //Get the condition expr for getting the records from the smart service
      private string GetConditionExpr()
      {
         // Builds the service filter as XML expr elements joined by <and/>. For example, name
         // "Sales" and keyword "Q1" give <expr prop='Name'
         // op='contains'><v>Sales</v></expr><and/><expr prop='Keyword' op='eq'><v>Q1</v></expr>.
         // Family is not part of this expression.
         string szConditionExpr = String.Empty;
         try
         {
            if ((_bRefreshCache == true) || (_recordCount == 0))//dont create filter in case of refresh as we need to get all the live reports
               return szConditionExpr;
            
            bool bFilterEnd = false;
            // Values are XML-escaped before insertion, so "A&B" goes in as "A&amp;B" and quotes or
            // angle brackets can't end the element early.
            string szConditionExprFormat = "<expr prop='{0}' op='{1}'><v>{2}</v></expr>";
            StringBuilder szBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(textBox_ReportName.Text))
            {

               // The emptiness check is on the untrimmed text, so a name made only of spaces still
               // adds a clause with an empty value.
               szBuilder.Append(string.Format(szConditionExprFormat, "Name","contains",System.Security.SecurityElement.Escape(textBox_ReportName.Text.Trim())));
               bFilterEnd = true;
            }

            if (!string.IsNullOrEmpty(comboBox_Keyword.Text))
            {
               // bFilterEnd records that a clause has already been written. The <and/> separator
               // goes only between clauses, never before the first one.
               if (bFilterEnd)
               {
                  szBuilder.Append("<and/>");
               }
               szBuilder.Append(string.Format(szConditionExprFormat, "Keyword","eq",System.Security.SecurityElement.Escape(comboBox_Keyword.Text.Trim())));
               bFilterEnd = true;
            }

            if (!string.IsNullOrEmpty(comboBox_Category.Text))
            {
               // The position of "All" is looked up rather than assumed. When "All" is selected,
               // no category clause is added.
               int nIndex = comboBox_Category.Items.IndexOf("All");
               if (comboBox_Category.SelectedIndex != nIndex)
               {
                  if (bFilterEnd)
                  {
                     szBuilder.Append("<and/>");
                  }
                  szBuilder.Append(string.Format(szConditionExprFormat, "Category","eq",System.Security.SecurityElement.Escape(comboBox_Category.Text)));
               }
            }
            szConditionExpr = szBuilder.ToString();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
         return szConditionExpr;
      }

      //Quote a value for use inside a filter literal
      private static string EscapeFilterValue(string szValue)
      {
         // Doubles single quotes so a value stays inside its quoted literal: O'Brien becomes
         // O''Brien. A null value comes back as null.
         return szValue == null ? szValue : szValue.Replace("'", "''");
      }

      //Get the condition expr for getting records from the db
      private string GetDBConditionExpr()
      {
         // Builds the cache-table filter, for example Name LIKE '%Sales%' AND Keyword LIKE '%Q1%'
         // AND <category column>='Tax'. Unlike the service expression, keyword here is a contains
         // match. The clauses are joined by " AND " only between clauses.
         string szConditionExpr = String.Empty;
         try
         {
            bool bFilterEnd = false;
            string szConditionExprFormat1 = "{0} LIKE '%{1}%'";
            string szConditionExprFormat2 = "{0}='{1}'";
            StringBuilder szBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(textBox_ReportName.Text))
            {
               szBuilder.Append(string.Format(szConditionExprFormat1, "Name", EscapeFilterValue(textBox_ReportName.Text.Trim())));
               bFilterEnd = true;
            }

            if (!string.IsNullOrEmpty(comboBox_Keyword.Text))
            {
               if (bFilterEnd)
               {
                  szBuilder.Append(" AND ");
               }
               szBuilder.Append(string.Format(szConditionExprFormat1, "Keyword", EscapeFilterValue(comboBox_Keyword.Text.Trim())));
               bFilterEnd = true;
            }

            // Index 0 is "All" in both the family and the category combo, because both populate
            // methods insert "All" first and Load turns sorting off.
            int nIndex = 0;
            if (comboBox_Family.SelectedIndex != nIndex)
            {
               // A family with category "All" filters on the family name column. A specific
               // category filters on the category column alone, since that list was already
               // limited to the chosen family.
               if (comboBox_Category.SelectedIndex == nIndex)
               {
                  if (bFilterEnd)
                  {
                     szBuilder.Append(" AND ");
                  }
                  szBuilder.Append(string.Format(szConditionExprFormat2, Database.COL_REALFAMILYNAME, EscapeFilterValue(comboBox_Family.Text)));
               }
               else
               {
                  if (bFilterEnd)
                  {
                     szBuilder.Append(" AND ");
                  }
                  szBuilder.Append(string.Format(szConditionExprFormat2, Database.COL_CATEGORY_NAME, EscapeFilterValue(comboBox_Category.Text)));
               }
            }
            else if (comboBox_Category.SelectedIndex != nIndex)
            {
               if (bFilterEnd)
               {
                  szBuilder.Append(" AND ");
               }
               szBuilder.Append(string.Format(szConditionExprFormat2, Database.COL_CATEGORY_NAME, EscapeFilterValue(comboBox_Category.Text)));
            }
            szConditionExpr = szBuilder.ToString();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
         return szConditionExpr;
      }

      //Get the records from the database or ss based on the filter and return the report records to be shown in the listview.
      private SmartObjectArray SearchRecord()
      {
         // Returns the rows to display, or null when nothing should be shown. A refresh always
         // returns null, because the second branch needs _bRefreshCache to be false, so the list
         // stays empty until the next search.
         SmartObjectArray soReporstToShow = null;
         try
         {
            SmartObjectArray soSearchedResult = null;

            // An empty cache (_recordCount of 0) makes even a plain search fetch from the service
            // first. In that case GetConditionExpr sends no filter, so the whole cache is filled.
            if ((_bRefreshCache) || (_recordCount == 0))//refresh cache button clicked
            {
               ProgressBar.Start(SmartReportResource.MSG_UPDATE_CACHE);
               ExcelHelper excelHelper = new ExcelHelper();
               // The fetched records are only used to update _recordCount here. What the list
               // shows always comes from the cache read below.
               soSearchedResult = excelHelper.MakeSearchRequest(GetConditionExpr());//obtain records from webservice and update the cache
               // An empty service result leaves _recordCount at 0. The cache read is then skipped
               // and null is returned without the "no reports" message.
               if (!SmartObjectArray.IsNullOrEmpty(soSearchedResult))
                  _recordCount = soSearchedResult.Count;
            }

            //to update the list view based on the filters
            if ((_bRefreshCache == false) && (_recordCount > 0))
            {
               ProgressBar.Start(SmartReportResource.LBL_PROCESSING);
               soSearchedResult = _oDBHelper.ReadReportCacheTable(GetDBConditionExpr());
               if (SmartObjectArray.IsNullOrEmpty(soSearchedResult))
               {
                  ProgressBar.End();
                  // The filter matched no cached rows. After the message the form is brought back
                  // to the front, and the null return makes the search handler clear the list.
                  MessageBox.Show(ResourceHelper.MSG_NO_REPORTS_FOUND, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                  this.BringToFront();
                  Activate();
               }
               else
                  soReporstToShow = soSearchedResult;
            }
            ProgressBar.End();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
            ProgressBar.End();
         }
         return soReporstToShow;
      }

      /// <summary>
      /// Order matters. Keyword, family and category are filled before _isFormLoaded becomes true,
      /// and the cache count is read last so the first search knows whether to fetch from the
      /// service.
      /// </summary>
      private void FormSearchDynReport_Load(object sender, EventArgs e)
      {
         try
         {
            ProgressBar.Start(ResourceHelper.LBL_PROCESSING);
            // The caption shows the office and user names from SIManager. The designer texts below
            // are replaced by resource strings.
            this.Text = ResourceHelper.APPNAME + " (" + _SIManager.SOOfficeName + " - " + _SIManager.SOUserName + ")";
            
            button_RefreshCache.Text = ResourceHelper.BTN_REFRESH_CACHE;
            label_ReportName.Text = ResourceHelper.LBL_REPORT_SEARCH_REPORTNAME;
            label_Keyword.Text = ResourceHelper.LBL_REPORT_SEARCH_KEYWORD;
            label_ReportFamily.Text = ResourceHelper.LBL_REPORT_SEARCH_FAMILY;
            label_ReportCategory.Text = ResourceHelper.LBL_REPORT_SEARCH_CATEGORY;

            toolStripButton_ShowFavourite.Text = ResourceHelper.BTN_SHOW_FAVOURITE;
            toolStripButton_TagAll.Text = ResourceHelper.BTN_TEXT_TAGALL;
            button_RunReport.Text = ResourceHelper.BTN_RUN_REPORT;
            button_Close.Text = ResourceHelper.BTN_CLOSE_TEXT;
            checkBox_FormattedReport.Text = ResourceHelper.CHKBOX_FORMATTEDREPORT;
            // Run Report, the list and the formatted-report box start disabled.
            // listView_Report_ItemChecked enables Run Report and the check box once any item is
            // checked.
            button_RunReport.Enabled = false;
            listView_Report.Enabled = false;
            checkBox_FormattedReport.Enabled = false;

            // Sorting is turned off because the code sorts the keys itself. This keeps "All" at
            // index 0, where GetDBConditionExpr expects it.
            comboBox_Family.Sorted = false;
            comboBox_Category.Sorted = false;

            PopulateKeywordInList();
            PopulateFamilyInList();
            PopulateCategoryInList(-1);

            // DropDownList allows only listed values for family and category, so the family text
            // is always "All" or a map key. The keyword combo stays editable, so free text is
            // allowed.
            comboBox_Family.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Category.DropDownStyle = ComboBoxStyle.DropDownList;

            ToolTip ttSearch = new ToolTip();
            ttSearch.AutoPopDelay = 5000;
            ttSearch.InitialDelay = 500;
            ttSearch.ReshowDelay = 500;
            ttSearch.ShowAlways = true;
            ttSearch.SetToolTip(button_Search, ResourceHelper.BTN_SEARCH_TOOLTIP);

            // The images are added only once, even if Load runs again.
            if (_imagelist.Images.Count == 0)
            {
               _imagelist.Images.Add(SmartReportResource.blank);
               _imagelist.Images.Add(SmartReportResource.ascending);
               _imagelist.Images.Add(SmartReportResource.descending);
            }
            listView_Report.SmallImageList = _imagelist;
            listView_Report.LargeImageList = _imagelist;

            _isFormLoaded = true;
            // Tag All stays hidden until PopulateListView shows more than one item.
            toolStripButton_TagAll.Visible = false;
            // read the number of records
            _recordCount = _oDBHelper.RecordCount(Database.TABLE_REPORTCACHE);
            ProgressBar.End();
            this.BringToFront();
            Activate();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
         finally
         {
            ProgressBar.End();
         }
      }

      /// <summary>
      /// The list has one sorter with a single Order, so each header click flips that order and
      /// sorts on the clicked column. Clicking a new column therefore continues from the previous
      /// direction.
      /// </summary>
      private void listView_Report_ColumnClick(object sender, ColumnClickEventArgs e)
      {
         try
         {
            ListViewSorter naturalSorter = (ListViewSorter)listView_Report.ListViewItemSorter;
            naturalSorter.SortColumn = e.Column;
            if (naturalSorter.Order == SortOrder.Ascending)
            {
               naturalSorter.Order = SortOrder.Descending;
               listView_Report.Columns[e.Column].ImageIndex = 1;
               listView_Report.Columns[e.Column].TextAlign = HorizontalAlignment.Left;
            }
            else
            {
               naturalSorter.Order = SortOrder.Ascending;
               listView_Report.Columns[e.Column].ImageIndex = 2;
               listView_Report.Columns[e.Column].TextAlign = HorizontalAlignment.Left;
            }
            listView_Report.Sort();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      /// <summary>
      /// An nIndex of -1 loads every category. Any other value is taken as a family ID and loads
      /// only the categories related to it. "All" is always item 0 and is selected again at the
      /// end.
      /// </summary>
      private void PopulateCategoryInList(int nIndex)
      {
         try
         {
            _CategoryMap.Clear();
            comboBox_Category.Items.Clear();
            comboBox_Category.Items.Add("All");

            if (nIndex == -1)
            {
               _CategoryMap = _SIManager.GetLookupValues(eLookupId.CATEGORY, false);
            }
            else
            {
               _CategoryMap = _SIManager.GetLookupRelationValues(eLookupId.CATEGORY, nIndex, false);
            }

            if (_CategoryMap != null)
            {
               // Keys are ordered and copied into a new dictionary so they are added to the combo
               // alphabetically after "All".
               _CategoryMap = _CategoryMap.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
               foreach (string szReportName in _CategoryMap.Keys)
               {
                  comboBox_Category.Items.Add(szReportName);
               }
            }

            comboBox_Category.SelectedIndex = comboBox_Category.Items.IndexOf("All");
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      private void PopulateFamilyInList()
      {
         try
         {
            // The family list is sorted the same way as categories, and "All" is selected only
            // when the lookup returned a map.
            Dictionary<string, string> ReportFamilyMap = _SIManager.GetLookupValues(eLookupId.FAMILY, false);

            #region Populate the Family ComboBox
            comboBox_Family.Items.Clear();
            comboBox_Family.Items.Add("All");

            if (ReportFamilyMap != null)
            {
               ReportFamilyMap = ReportFamilyMap.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
               foreach (string szReportName in ReportFamilyMap.Keys)
               {
                  comboBox_Family.Items.Add(szReportName);
               }

               int index = comboBox_Family.Items.IndexOf("All");
               comboBox_Family.SelectedIndex = index;
            }
            #endregion

            // The sorted map, or null when the lookup returned nothing, becomes the name-to-ID
            // table used on family changes.
            _ReportFamilyMap = ReportFamilyMap;
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      private void PopulateKeywordInList()
      {
         try
         {
            Dictionary<string, string> KeywordMap = _SIManager.GetLookupValues(eLookupId.KEYWORDS, false);

            #region Populate the Keyword
            comboBox_Keyword.Items.Clear();
            // An empty first entry stands for no keyword, so GetDBConditionExpr adds no keyword
            // clause when it is chosen. Keywords keep lookup order and are not sorted.
            comboBox_Keyword.Items.Add(String.Empty);

            if (KeywordMap != null)
            {
               foreach (string szKeyword in KeywordMap.Keys)
               {
                  comboBox_Keyword.Items.Add(szKeyword);
               }
               comboBox_Keyword.SelectedIndex = 0;
            }
            #endregion
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }
      
      /// <summary>
      /// The list is rebuilt from scratch each time: the layout is set up from the SearchAllReports
      /// SSInfo, items are cleared, and one row is added per record.
      /// </summary>
      private void PopulateListView(SmartObjectArray ObjectArray)
      {
         try
         {
            SSInfo ssinfo = ConfigManager.Instance.GetFormInfo(SSInfoIds.SearchAllReports);
            UIManager.InitListView(listView_Report, ref ssinfo);
            listView_Report.Items.Clear();
            int nRecordCount = ObjectArray.Count;
            for (int nRec = 0; nRec < nRecordCount; nRec++)
            {
               //populate the report in the listview
               SmartObject objRecord = ObjectArray.GetAt(nRec);
               ListViewItem item;
               item = UIManager.AddToList(objRecord, listView_Report, ssinfo, true, null);
               if(item != null)
               {
                  // Tag must be set before Checked below, because ItemChecked reads it and
                  // unchecks items whose Tag is null.
                  item.Tag = objRecord;//save the report
                  if (listView_Report.SelectedItems.Count == 0)
                  {
                     item.Selected = true;
                  }
                  //Default check if only one record in listView
                  if (nRecordCount == 1)
                  {
                     item.Checked = true;
                  }
               }
            }
            // Tag All is offered only for more than one row. UpdateCheckAllBtn(false) sets its
            // label from how many rows are already checked.
            if(listView_Report.Items.Count > 1)
            {
               toolStripButton_TagAll.Visible = true;
               UpdateCheckAllBtn(false);
            }
            else
               toolStripButton_TagAll.Visible = false;
         }
         catch(Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }//PopulateListView

      /// <summary>
      /// Wired to both refresh buttons. With _bRefreshCache set, SearchRecord refills the cache
      /// from the service and shows nothing, so the list is cleared first and the user searches
      /// again afterwards.
      /// </summary>
      private void toolStripButton_RefreshCache_Click(object sender, EventArgs e)
      {
         try
         {
            //onclicking refresh button remove show favorites buttom to normal
            if (Convert.ToString(toolStripButton_ShowFavourite.Tag) == "HIDE")
            {
               toolStripButton_ShowFavourite.Tag = "";
               toolStripButton_ShowFavourite.Text = ResourceHelper.BTN_SHOW_FAVOURITE;
            }
            _bRefreshCache = true;
            listView_Report.Items.Clear();
            toolStripButton_TagAll.Visible = false;
            toolStripLabel_RecordCount.Text = string.Empty;
            SearchRecord();
            _bRefreshCache = false;
            // The success message is shown only when SIManager reports no last error.
            if(String.IsNullOrEmpty(_SIManager.GetLastErrorMessage()))
               MessageBox.Show(ResourceHelper.MSG_REFRESH_REPORT_CACHE, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);            
            this.BringToFront();
            Activate();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
            // The flag is reset here too, so later searches go back to reading the cache.
            _bRefreshCache = false;
         }
      }

      private void toolStripButton_TagAll_Click(object sender, EventArgs e)
      {
         try
         {
            // The button label decides the direction: "Tag All" checks every item, any other label
            // unchecks them. UpdateCheckAllBtn then switches the label.
            bool bCheck = (toolStripButton_TagAll.Text == ResourceHelper.BTN_TEXT_TAGALL) ? true : false;
            UIManager.CheckAll(listView_Report, bCheck);
            UpdateCheckAllBtn(bCheck);
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      ///In first click it will load favourite reports.
      ///Next click will get blank screen
      private void toolStripButton_ShowFavourite_Click(object sender, EventArgs e)
      {
         try
         {
            // A second click while favourites are shown clears the view. ListView.Clear removes
            // the columns as well as the items, and PopulateListView sets up the layout again on
            // the next load.
            if (Convert.ToString(toolStripButton_ShowFavourite.Tag) == "HIDE")
            {
               toolStripButton_ShowFavourite.Tag = "";
               listView_Report.Clear();
               toolStripLabel_RecordCount.Text = string.Empty;
               toolStripButton_TagAll.Visible = false;
               toolStripButton_ShowFavourite.Text = ResourceHelper.BTN_SHOW_FAVOURITE;
               return;
            }
            ProgressBar.Start(SmartReportResource.LBL_PROCESSING);
            SmartObjectArray soReportsFromDB = null;
            soReportsFromDB = _oDBHelper.GetFavouriteRecords();
            if (SmartObjectArray.IsNullOrEmpty(soReportsFromDB))
            {
               ProgressBar.End();
               MessageBox.Show(ResourceHelper.MSG_NO_FAVREPORTS_FOUND, ConfigManager.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
               this.BringToFront();
               Activate();
               return;
            }
            PopulateListView(soReportsFromDB);
            listView_Report.Enabled = true;
            toolStripLabel_RecordCount.Text = string.Format(ResourceHelper.MSG_RECORDCOUNT, soReportsFromDB.Count);
            // Favourites are sorted descending on column index 7 of the layout that
            // PopulateListView set up.
            ListViewSorter naturalSorter = (ListViewSorter)listView_Report.ListViewItemSorter;
            naturalSorter.SortColumn = 7;
            naturalSorter.Order = SortOrder.Descending;
            listView_Report.Sort();
            ProgressBar.End();
            this.BringToFront();
            Activate();
            //after fetching favourite reports enable show favouites to change it to 'Hide favouites'
            if (soReportsFromDB.Count > 0)
            {
               toolStripButton_ShowFavourite.Tag = "HIDE";
               toolStripButton_ShowFavourite.Text = ResourceHelper.BTN_HIDE_FAVOURITE;
            }
         }
         catch (Exception ex)
         {
            ProgressBar.End();
            SmartUtil.LogException(ex);
         }
      }

      /// <summary>
      /// bCheck is forced true when every row is checked. For example, 5 of 5 checked shows "Untag
      /// All", while 4 of 5 with bCheck false shows "Tag All". As a side effect the method
      /// refreshes _SelectedReport, and it disables the button when the list is empty.
      /// </summary>
      private void UpdateCheckAllBtn(bool bCheck)
      {
         try
         {
            int nItemCount = listView_Report.Items.Count;
            _SelectedReport = UIManager.GetSelectedRecords(listView_Report, false);
            if (nItemCount > 0 &&  //Dont compare if row count = 0
               nItemCount == _SelectedReport.Count)
            {
               bCheck = true;
            }
            toolStripButton_TagAll.Enabled = nItemCount > 0 ? true : false;
            toolStripButton_TagAll.Text = bCheck ? ResourceHelper.BTN_TEXT_UNTAGALL : ResourceHelper.BTN_TEXT_TAGALL;
            toolStripButton_TagAll.ToolTipText = bCheck ? ResourceHelper.BTN_TOOLTIP_UNTAGALL : ResourceHelper.BTN_TOOLTIP_TAGALL;
            // A new Image is created on each call and the previous one is disposed.
            Image img = new Bitmap(bCheck ? SmartReportResource.untagall : SmartReportResource.tagall);
            Image oldImg = toolStripButton_TagAll.Image;
            toolStripButton_TagAll.Image = img;
            if (oldImg != null)
               oldImg.Dispose();
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      private void checkBox_FormattedReport_CheckedChanged(object sender, EventArgs e)
      {
         _formattedReport = checkBox_FormattedReport.Checked;
      }
      private void listView_Report_ItemChecked(object sender, ItemCheckedEventArgs e)
      {
         try
         {
            // Run Report and the formatted-report box stay enabled only while at least one item is
            // checked.
            bool bChecked = listView_Report.CheckedItems.Count > 0;
            button_RunReport.Enabled = bChecked;
            checkBox_FormattedReport.Enabled = bChecked;

            SmartObject obj = (SmartObject)e.Item.Tag;
            bool bIsSelected = (obj != null);
            // Items without a SmartObject in Tag are unchecked again. That raises ItemChecked once
            // more, and the second pass sees the item unchecked.
            if (!bIsSelected)
            {
               e.Item.Checked = bIsSelected;
            }
            // IsSelected on the stored object follows the check box, so the selected records match
            // what the user ticked.
            if (obj != null)
               obj.IsSelected = e.Item.Checked;
            UpdateCheckAllBtn(false);
         }

         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      private void listView_Report_MouseClick(object sender, MouseEventArgs e)
      {
      }
      #endregion
      /// <summary>
      /// Shared DropDown handler for all three combo boxes. The sender is passed by ref to
      /// Display.AdjustcomboBoxWidth.
      /// </summary>
      private void comboBox_DropDown(object sender, EventArgs e)
      {
         try
         {
            ComboBox cb = ((ComboBox)sender);
            Display.AdjustcomboBoxWidth(ref cb);
         }
         catch (Exception ex)
         {
            SmartUtil.LogException(ex);
         }
      }

      #region Windows Form Designer generated code
      private System.ComponentModel.IContainer components = null;
      private GroupBox groupBox1;
      private ComboBox comboBox_Category;
      private ComboBox comboBox_Keyword;
      private TextBox textBox_ReportName;
      private Label label_ReportCategory;
      private Label label_Keyword;
      private Label label_ReportFamily;
      private Label label_ReportName;
      private Button button_Close;
      private ComboBox comboBox_Family;
      private Button button_RunReport;
      private Button button_Search;
      private ToolStripButton toolStripButton_RefreshCache;
      private ToolStrip toolStrip_Main;
      private GroupBox groupBox2;
      private ListView listView_Report;
      private ToolStrip toolStrip_Second;
      private ToolStripButton toolStripButton_TagAll;
      private ToolStripButton toolStripButton_ShowFavourite;
      private ToolStripLabel toolStripLabel_RecordCount;
      private GroupBox groupBox3;
      private CheckBox checkBox_FormattedReport;
      /// <summary>
      /// This visible button and the hidden tool-strip refresh button share
      /// toolStripButton_RefreshCache_Click.
      /// </summary>
      private Button button_RefreshCache;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Enter runs the search through AcceptButton and Escape cancels through CancelButton. Most
      /// captions set here are overwritten with resource strings in FormSearchDynReport_Load.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSearchDynReport));
         this.groupBox1 = new GroupBox();
         this.button_Search = new Button();
         this.comboBox_Family = new ComboBox();
         this.comboBox_Category = new ComboBox();
         this.comboBox_Keyword = new ComboBox();
         this.textBox_ReportName = new TextBox();
         this.label_ReportCategory = new Label();
         this.label_Keyword = new Label();
         this.label_ReportFamily = new Label();
         this.label_ReportName = new Label();
         this.button_Close = new Button();
         this.button_RunReport = new Button();
         this.toolStrip_Main = new ToolStrip();
         this.toolStripButton_RefreshCache = new ToolStripButton();
         this.groupBox2 = new GroupBox();
         this.listView_Report = new ListView();
         this.toolStrip_Second = new ToolStrip();
         this.toolStripButton_TagAll = new ToolStripButton();
         this.toolStripButton_ShowFavourite = new ToolStripButton();
         this.toolStripLabel_RecordCount = new ToolStripLabel();
         this.groupBox3 = new GroupBox();
         this.checkBox_FormattedReport = new CheckBox();
         this.button_RefreshCache = new Button();
         this.groupBox1.SuspendLayout();
         this.toolStrip_Main.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.toolStrip_Second.SuspendLayout();
         this.groupBox3.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.button_Search);
         this.groupBox1.Controls.Add(this.comboBox_Family);
         this.groupBox1.Controls.Add(this.comboBox_Category);
         this.groupBox1.Controls.Add(this.comboBox_Keyword);
         this.groupBox1.Controls.Add(this.textBox_ReportName);
         this.groupBox1.Controls.Add(this.label_ReportCategory);
         this.groupBox1.Controls.Add(this.label_Keyword);
         this.groupBox1.Controls.Add(this.label_ReportFamily);
         this.groupBox1.Controls.Add(this.label_ReportName);
         this.groupBox1.Location = new Point(14, 6);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new Size(953, 98);
         this.groupBox1.TabIndex = 0;
         this.groupBox1.TabStop = false;
         // 
         // button_Search
         // 
         this.button_Search.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         this.button_Search.BackColor = SystemColors.Control;
         this.button_Search.BackgroundImage = ((Image)(resources.GetObject("button_Search.BackgroundImage")));
         this.button_Search.BackgroundImageLayout = ImageLayout.Stretch;
         this.button_Search.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.button_Search.Location = new Point(866, 22);
         this.button_Search.Name = "button_Search";
         this.button_Search.Size = new Size(60, 60);
         this.button_Search.TabIndex = 4;
         this.button_Search.UseVisualStyleBackColor = false;
         this.button_Search.Click += new EventHandler(this.button_Search_Click);
         // 
         // comboBox_Family
         // 
         this.comboBox_Family.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
         this.comboBox_Family.FormattingEnabled = true;
         this.comboBox_Family.Location = new Point(122, 60);
         this.comboBox_Family.Name = "comboBox_Family";
         this.comboBox_Family.Size = new Size(223, 21);
         this.comboBox_Family.TabIndex = 2;
         this.comboBox_Family.DropDown += new EventHandler(this.comboBox_DropDown);
         this.comboBox_Family.SelectedIndexChanged += new EventHandler(this.comboBox_Family_SelectedIndexChanged);
         // 
         // comboBox_Category
         // 
         this.comboBox_Category.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         this.comboBox_Category.FormattingEnabled = true;
         this.comboBox_Category.Location = new Point(599, 60);
         this.comboBox_Category.Name = "comboBox_Category";
         this.comboBox_Category.Size = new Size(230, 21);
         this.comboBox_Category.TabIndex = 3;
         this.comboBox_Category.DropDown += new EventHandler(this.comboBox_DropDown);
         // 
         // comboBox_Keyword
         // 
         this.comboBox_Keyword.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         this.comboBox_Keyword.FormattingEnabled = true;
         this.comboBox_Keyword.Location = new Point(599, 24);
         this.comboBox_Keyword.Name = "comboBox_Keyword";
         this.comboBox_Keyword.Size = new Size(231, 21);
         this.comboBox_Keyword.TabIndex = 1;
         this.comboBox_Keyword.DropDown += new EventHandler(this.comboBox_DropDown);
         // 
         // textBox_ReportName
         // 
         this.textBox_ReportName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
         this.textBox_ReportName.Location = new Point(121, 25);
         this.textBox_ReportName.Name = "textBox_ReportName";
         this.textBox_ReportName.Size = new Size(224, 20);
         this.textBox_ReportName.TabIndex = 0;
         // 
         // label_ReportCategory
         // 
         this.label_ReportCategory.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         this.label_ReportCategory.AutoSize = true;
         this.label_ReportCategory.Location = new Point(498, 65);
         this.label_ReportCategory.Name = "label_ReportCategory";
         this.label_ReportCategory.Size = new Size(84, 13);
         this.label_ReportCategory.TabIndex = 3;
         this.label_ReportCategory.Text = "Report Category";
         this.label_ReportCategory.TextAlign = ContentAlignment.MiddleRight;
         // 
         // label_Keyword
         // 
         this.label_Keyword.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
         this.label_Keyword.AutoSize = true;
         this.label_Keyword.Location = new Point(534, 27);
         this.label_Keyword.Name = "label_Keyword";
         this.label_Keyword.Size = new Size(48, 13);
         this.label_Keyword.TabIndex = 2;
         this.label_Keyword.Text = "Keyword";
         this.label_Keyword.TextAlign = ContentAlignment.MiddleRight;
         // 
         // label_ReportFamily
         // 
         this.label_ReportFamily.AutoSize = true;
         this.label_ReportFamily.Location = new Point(35, 64);
         this.label_ReportFamily.Name = "label_ReportFamily";
         this.label_ReportFamily.Size = new Size(71, 13);
         this.label_ReportFamily.TabIndex = 1;
         this.label_ReportFamily.Text = "Report Family";
         this.label_ReportFamily.TextAlign = ContentAlignment.MiddleRight;
         // 
         // label_ReportName
         // 
         this.label_ReportName.AutoSize = true;
         this.label_ReportName.Location = new Point(34, 26);
         this.label_ReportName.Name = "label_ReportName";
         this.label_ReportName.Size = new Size(70, 13);
         this.label_ReportName.TabIndex = 0;
         this.label_ReportName.Text = "Report Name";
         this.label_ReportName.TextAlign = ContentAlignment.MiddleRight;
         // 
         // button_Close
         // 
         this.button_Close.DialogResult = DialogResult.Cancel;
         this.button_Close.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.button_Close.Location = new Point(568, 458);
         this.button_Close.Name = "button_Close";
         this.button_Close.Size = new Size(145, 29);
         this.button_Close.TabIndex = 4;
         this.button_Close.Text = "&Close";
         this.button_Close.UseVisualStyleBackColor = true;
         this.button_Close.Click += new EventHandler(this.button_Close_Click);
         // 
         // button_RunReport
         // 
         this.button_RunReport.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.button_RunReport.Location = new Point(417, 458);
         this.button_RunReport.Name = "button_RunReport";
         this.button_RunReport.Size = new Size(145, 29);
         this.button_RunReport.TabIndex = 3;
         this.button_RunReport.Text = "&Run Report";
         this.button_RunReport.UseVisualStyleBackColor = true;
         this.button_RunReport.Click += new EventHandler(this.button_RunReport_Click);
         // 
         // toolStrip_Main
         // 
         this.toolStrip_Main.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton_RefreshCache});
         this.toolStrip_Main.Location = new Point(0, 0);
         this.toolStrip_Main.Name = "toolStrip_Main";
         this.toolStrip_Main.Size = new Size(979, 25);
         this.toolStrip_Main.TabIndex = 0;
         this.toolStrip_Main.Text = "toolStrip1";
         this.toolStrip_Main.Visible = false;
         // 
         // toolStripButton_RefreshCache
         // 
         this.toolStripButton_RefreshCache.BackgroundImageLayout = ImageLayout.None;
         this.toolStripButton_RefreshCache.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.toolStripButton_RefreshCache.Image = ((Image)(resources.GetObject("toolStripButton_RefreshCache.Image")));
         this.toolStripButton_RefreshCache.ImageTransparentColor = Color.Magenta;
         this.toolStripButton_RefreshCache.Name = "toolStripButton_RefreshCache";
         this.toolStripButton_RefreshCache.Size = new Size(161, 22);
         this.toolStripButton_RefreshCache.Text = "Refresh Report Cache";
         this.toolStripButton_RefreshCache.Click += new EventHandler(this.toolStripButton_RefreshCache_Click);
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.listView_Report);
         this.groupBox2.Controls.Add(this.toolStrip_Second);
         this.groupBox2.Location = new Point(14, 110);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new Size(960, 297);
         this.groupBox2.TabIndex = 1;
         this.groupBox2.TabStop = false;
         // 
         // listView_Report
         // 
         this.listView_Report.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
         this.listView_Report.FullRowSelect = true;
         this.listView_Report.GridLines = true;
         this.listView_Report.Location = new Point(4, 44);
         this.listView_Report.MultiSelect = false;
         this.listView_Report.Name = "listView_Report";
         this.listView_Report.ShowItemToolTips = true;
         this.listView_Report.Size = new Size(953, 248);
         this.listView_Report.TabIndex = 1;
         this.listView_Report.UseCompatibleStateImageBehavior = false;
         this.listView_Report.View = View.Details;
         this.listView_Report.ColumnClick += new ColumnClickEventHandler(this.listView_Report_ColumnClick);
         this.listView_Report.ItemChecked += new ItemCheckedEventHandler(this.listView_Report_ItemChecked);
         this.listView_Report.MouseClick += new MouseEventHandler(this.listView_Report_MouseClick);
         // 
         // toolStrip_Second
         // 
         this.toolStrip_Second.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton_TagAll,
            this.toolStripButton_ShowFavourite,
            this.toolStripLabel_RecordCount});
         this.toolStrip_Second.Location = new Point(3, 16);
         this.toolStrip_Second.Name = "toolStrip_Second";
         this.toolStrip_Second.Size = new Size(954, 25);
         this.toolStrip_Second.TabIndex = 0;
         // 
         // toolStripButton_TagAll
         // 
         this.toolStripButton_TagAll.Alignment = ToolStripItemAlignment.Right;
         this.toolStripButton_TagAll.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.toolStripButton_TagAll.Image = ((Image)(resources.GetObject("toolStripButton_TagAll.Image")));
         this.toolStripButton_TagAll.ImageTransparentColor = Color.Magenta;
         this.toolStripButton_TagAll.Name = "toolStripButton_TagAll";
         this.toolStripButton_TagAll.Size = new Size(68, 22);
         this.toolStripButton_TagAll.Text = "Tag &All";
         this.toolStripButton_TagAll.Click += new EventHandler(this.toolStripButton_TagAll_Click);
         // 
         // toolStripButton_ShowFavourite
         // 
         this.toolStripButton_ShowFavourite.Alignment = ToolStripItemAlignment.Right;
         this.toolStripButton_ShowFavourite.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.toolStripButton_ShowFavourite.Image = ((Image)(resources.GetObject("toolStripButton_ShowFavourite.Image")));
         this.toolStripButton_ShowFavourite.ImageTransparentColor = Color.White;
         this.toolStripButton_ShowFavourite.Name = "toolStripButton_ShowFavourite";
         this.toolStripButton_ShowFavourite.Size = new Size(110, 22);
         this.toolStripButton_ShowFavourite.Text = "Show &History";
         this.toolStripButton_ShowFavourite.Click += new EventHandler(this.toolStripButton_ShowFavourite_Click);
         // 
         // toolStripLabel_RecordCount
         // 
         this.toolStripLabel_RecordCount.DisplayStyle = ToolStripItemDisplayStyle.Text;
         this.toolStripLabel_RecordCount.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.toolStripLabel_RecordCount.Name = "toolStripLabel_RecordCount";
         this.toolStripLabel_RecordCount.Size = new Size(0, 22);
         // 
         // groupBox3
         // 
         this.groupBox3.Controls.Add(this.checkBox_FormattedReport);
         this.groupBox3.Location = new Point(14, 408);
         this.groupBox3.Name = "groupBox3";
         this.groupBox3.Size = new Size(953, 39);
         this.groupBox3.TabIndex = 2;
         this.groupBox3.TabStop = false;
         // 
         // checkBox_FormattedReport
         // 
         this.checkBox_FormattedReport.AutoSize = true;
         this.checkBox_FormattedReport.Location = new Point(9, 14);
         this.checkBox_FormattedReport.Name = "checkBox_FormattedReport";
         this.checkBox_FormattedReport.RightToLeft = RightToLeft.No;
         this.checkBox_FormattedReport.Size = new Size(108, 17);
         this.checkBox_FormattedReport.TabIndex = 0;
         this.checkBox_FormattedReport.Text = "Formatted Report";
         this.checkBox_FormattedReport.UseVisualStyleBackColor = true;
         this.checkBox_FormattedReport.CheckedChanged += new EventHandler(this.checkBox_FormattedReport_CheckedChanged);
         // 
         // button_RefreshCache
         // 
         this.button_RefreshCache.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.button_RefreshCache.ImageAlign = ContentAlignment.MiddleLeft;
         this.button_RefreshCache.Location = new Point(266, 458);
         this.button_RefreshCache.Name = "button_RefreshCache";
         this.button_RefreshCache.Size = new Size(145, 29);
         this.button_RefreshCache.TabIndex = 5;
         this.button_RefreshCache.Text = "R&efresh Report Cache";
         this.button_RefreshCache.UseVisualStyleBackColor = true;
         this.button_RefreshCache.Click += new EventHandler(this.toolStripButton_RefreshCache_Click);
         // 
         // FormSearchDynReport
         // 
         this.AcceptButton = this.button_Search;
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.button_Close;
         this.ClientSize = new Size(979, 494);
         this.Controls.Add(this.button_RefreshCache);
         this.Controls.Add(this.groupBox3);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.groupBox2);
         this.Controls.Add(this.button_RunReport);
         this.Controls.Add(this.button_Close);
         this.Controls.Add(this.toolStrip_Main);
         this.FormBorderStyle = FormBorderStyle.FixedSingle;
         this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "FormSearchDynReport";
         this.StartPosition = FormStartPosition.CenterScreen;
         this.Text = "Search Dynamic Reports";
         this.Load += new EventHandler(this.FormSearchDynReport_Load);
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         this.toolStrip_Main.ResumeLayout(false);
         this.toolStrip_Main.PerformLayout();
         this.groupBox2.ResumeLayout(false);
         this.groupBox2.PerformLayout();
         this.toolStrip_Second.ResumeLayout(false);
         this.toolStrip_Second.PerformLayout();
         this.groupBox3.ResumeLayout(false);
         this.groupBox3.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }//End of Class
}//End of NameSpace
