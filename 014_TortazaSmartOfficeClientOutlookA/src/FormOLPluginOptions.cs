/*
 * Shows and persists the plug-in's options: which panes show the SmartOffice section, the
 * look-back and look-ahead day counts for searches, and whether searches use a date range or a
 * count. On load the labels get localized text, the search-mode list is filled, and LoadSettings
 * copies each stored option into its control; OK runs SaveSettings to write every control back as
 * a string. The email reading pane and floating pane check boxes share one handler and the
 * lastChecked field, so at most one of the two stays checked. Every handler logs and swallows its
 * exceptions.
 */
using System;
using System.Linq;
using System.Windows.Forms;



namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class FormOLPluginOptions : Form
    {
        /// <summary>
        /// The box last checked among those wired to checkBox_ShowFloatingPane_CheckedChanged, or
        /// null when none is checked; the handler uses it to uncheck the previous box when another
        /// one is checked.
        /// </summary>
        private CheckBox lastChecked;

        #region Constructor

        public FormOLPluginOptions()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        #region Button Events

        /// <summary>
        /// Save settings and close the form when the OK button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The designer also gives btnOK DialogResult.OK, so the form closes with OK when this
            // handler completes without error.
            try
            {
                // Save settings
                SaveSettings();

                // Close the form
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        #endregion

        #region Window Events

        /// <summary>
        /// Initialize the form when it's loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormAdvancedOptions_Load(object sender, EventArgs e)
        {
            try
            {
                // Replaces the designer's fixed texts with localized ones before the settings are
                // loaded.
                this.Text = ResourceHelper.TXT_OLPLUGIN + " " + ResourceHelper.TXT_OPTIONS;
                groupBox_PostingDlg.Text = ResourceHelper.Label_sosections;
                groupBox_search.Text = ResourceHelper.GroupBox_Search;
                checkBox_ShowRegioninEmailPreview.Text = ResourceHelper.checkBoxText_ShowRegioninEmailPreview;
                checkBox_ShowRegioninCalendarPreview.Text = ResourceHelper.checkBox_ShowRegioninCalendarPreview;
                checkBox_ShowRegioninContactPreview.Text = ResourceHelper.checkBox_ShowRegioninContactPreview;
                checkBox_ShowRegioninEmailDetail.Text = ResourceHelper.checkBox_ShowRegioninEmailDetail;
                label_ShowActFrom.Text = ResourceHelper.LABEL_SHOWACTFROM;
                label_ShowSmartPad.Text = ResourceHelper.LABEL_SHOWSMARTPAD;
                label_ShowDocsFrom.Text = ResourceHelper.LABEL_SHOWDOCSFROM;
                label_ActPrev.Text = ResourceHelper.TXT_PREV;
                label_ActNext.Text = ResourceHelper.TXT_NEXT;
                label_SmartPadPrevious.Text = ResourceHelper.TXT_PREV;
                label_DocFromPrevious.Text = ResourceHelper.TXT_PREV;
                label_ActPDays.Text = ResourceHelper.TXT_DAYS;
                label_ActNDays.Text = ResourceHelper.TXT_DAYS;
                label_Smartpaddays.Text = ResourceHelper.TXT_DAYS;
                label_DocsDays.Text = ResourceHelper.TXT_DAYS;
                btnOK.Text = ResourceHelper.BTN_OK;
                btnCancel.Text = ResourceHelper.BTN_CANCEL;

                // The list is rebuilt on each load, so its items must exist before LoadSettings
                // looks for the stored value among them.
                cmb_Searchby.Items.Clear();
                // Date range is stored as "1"; cmb_Searchby_SelectedIndexChanged keeps the
                // SmartPad and document spinners enabled for it.
                cmb_Searchby.Items.Add(new ComboboxItem
                (ResourceHelper.TXT_DATERANGE, "1")); // Date range
                // Count is stored as "0"; selecting it disables the SmartPad and document
                // spinners.
                cmb_Searchby.Items.Add(new ComboboxItem
                (ResourceHelper.TXT_COUNT, "0")); // Count

                // Setting the check boxes and the list selection here raises their change events,
                // so lastChecked and the spinners' Enabled states are already set when the form
                // appears.
                LoadSettings();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        #endregion

        #endregion

        #region Functions
        /// <summary>
        /// Save settings to user's settings file.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                // Flags are stored as "1" or "0"; LoadSettings reads them back through
                // Converter.ToBool.
                Util.SetPostingOption(Setting.key_ShowRegioninEmailPreview, checkBox_ShowRegioninEmailPreview.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_ShowFloatingPane, checkBox_ShowFloatingPane.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_ShowRegioninEmailDetailView, checkBox_ShowRegioninEmailDetail.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_ShowRegioninContactPreview, checkBox_ShowRegioninContactPreview.Checked ? "1" : "0");
                Util.SetPostingOption(Setting.key_ShowRegioninCalendarPreview, checkBox_ShowRegioninCalendarPreview.Checked ? "1" : "0");

                #region Search Defaults
                // The spinners hold whole numbers from 0 to 999, so a value of 30 is stored as
                // "30".
                Util.SetPostingOption(Setting.key_ActivityNextDays, Convert.ToString(numUpDown_ActNext.Value));
                Util.SetPostingOption(Setting.key_ActivityPrevDays, Convert.ToString(numUpDown_ActPrev.Value));
                Util.SetPostingOption(Setting.key_SmartpadPrevDays, Convert.ToString(numUpDown_SmartPadPrev.Value));
                Util.SetPostingOption(Setting.key_LettersDocumentsPrevDays, Convert.ToString(numUpDown_DocsPrev.Value));
                // With nothing selected, the stored search mode is left unchanged.
                if (cmb_Searchby.SelectedItem is ComboboxItem)
                {
                    Util.SetPostingOption(Setting.key_SearchByDateRange, Convert.ToString
                        ((cmb_Searchby.SelectedItem as ComboboxItem).Value));
                }
                #endregion
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Load settings from user's settings file and update the form.
        /// </summary>
        private void LoadSettings()
        {
            // Any exception raised below ends the load at that point, so the settings after it
            // keep their current control values.
            string strValue = string.Empty;

            try
            {
                // A missing or empty value unchecks the box; only a non-empty value is passed to
                // Converter.ToBool.
                strValue = Util.GetPostingOption(Setting.key_ShowRegioninEmailPreview);
                if (!String.IsNullOrEmpty(strValue))
                {
                    checkBox_ShowRegioninEmailPreview.Checked = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(strValue);
                }
                else
                {
                    // default setting
                    checkBox_ShowRegioninEmailPreview.Checked = false;
                }

                // This is loaded after the email reading pane. If both are stored as "1", checking
                // this box unchecks the email pane through the shared handler, so the floating
                // pane is the one left checked.
                strValue = Util.GetPostingOption(Setting.key_ShowFloatingPane);
                if (!String.IsNullOrEmpty(strValue))
                {
                    checkBox_ShowFloatingPane.Checked = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(strValue);
                }
                else
                {
                    // default setting
                    checkBox_ShowFloatingPane.Checked = false;
                }

                strValue = Util.GetPostingOption(Setting.key_ShowRegioninContactPreview);
                if (!String.IsNullOrEmpty(strValue))
                {
                    checkBox_ShowRegioninContactPreview.Checked = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(strValue);
                }
                else
                {
                    // default setting
                    checkBox_ShowRegioninContactPreview.Checked = false;
                }


                strValue = Util.GetPostingOption(Setting.key_ShowRegioninCalendarPreview);
                if (!String.IsNullOrEmpty(strValue))
                {
                    checkBox_ShowRegioninCalendarPreview.Checked = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(strValue);
                }
                else
                {
                    // default setting
                    checkBox_ShowRegioninCalendarPreview.Checked = false;
                }

                strValue = Util.GetPostingOption(Setting.key_ShowRegioninEmailDetailView);
                if (!String.IsNullOrEmpty(strValue))
                {
                    checkBox_ShowRegioninEmailDetail.Checked = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToBool(strValue);
                }
                else
                {
                    // default setting
                    checkBox_ShowRegioninEmailDetail.Checked = false;
                }


                #region Search Defaults

                // The stored number must fit the spinner's range of 0 to 999. Setting a value
                // outside it throws, and the catch below then skips every later setting.
                strValue = Util.GetPostingOption(Setting.key_ActivityNextDays);
                if (!String.IsNullOrEmpty(strValue))
                {
                    numUpDown_ActNext.Value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(strValue.ToString());
                }
                else
                {
                    // default setting
                    numUpDown_ActNext.Value = 0;
                }

                strValue = Util.GetPostingOption(Setting.key_ActivityPrevDays);
                if (!String.IsNullOrEmpty(strValue))
                {
                    numUpDown_ActPrev.Value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(strValue.ToString());
                }
                else
                {
                    // default setting
                    numUpDown_ActPrev.Value = 0;
                }

                strValue = Util.GetPostingOption(Setting.key_SmartpadPrevDays);
                if (!String.IsNullOrEmpty(strValue))
                {
                    numUpDown_SmartPadPrev.Value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(strValue.ToString());
                }
                else
                {
                    // default setting
                    numUpDown_SmartPadPrev.Value = 0;
                }

                strValue = Util.GetPostingOption(Setting.key_LettersDocumentsPrevDays);
                if (!String.IsNullOrEmpty(strValue))
                {
                    numUpDown_DocsPrev.Value = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToInt(strValue.ToString());
                }
                else
                {
                    // default setting
                    numUpDown_DocsPrev.Value = 0;
                }

                // If the stored value is empty or matches no item, nothing is selected and the
                // spinners keep their current Enabled state.
                strValue = Util.GetPostingOption(Setting.key_SearchByDateRange);
                if (!String.IsNullOrEmpty(strValue))
                {
                    foreach (ComboboxItem cmb in cmb_Searchby.Items)
                    {
                        // The value is compared as a string, so only an exact "1" or "0" selects
                        // an item.
                        if (Object.Equals(cmb.Value, strValue.ToString()))
                        {
                            cmb_Searchby.SelectedItem = cmb;
                            break;
                        }
                    }
                }
                #endregion Search Defaults
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        #endregion

        private void cmb_Searchby_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only Count ("0") turns off the SmartPad and document spinners; the activity
                // spinners stay enabled in both modes.
                if (String.Equals((cmb_Searchby.SelectedItem as ComboboxItem).Value.ToString(), "0"))
                {
                    numUpDown_SmartPadPrev.Enabled = false;
                    numUpDown_DocsPrev.Enabled = false;
                }
                else
                {
                    numUpDown_SmartPadPrev.Enabled = true;
                    numUpDown_DocsPrev.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Wired to both the email reading pane and the floating pane check boxes, this makes them
        /// act like radio buttons that can also both be off.
        /// </summary>
        private void checkBox_ShowFloatingPane_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = sender as CheckBox;

            // Unchecking the previous box raises this handler again for that box. Because that box
            // is lastChecked, the inner call skips this branch and only sets lastChecked to null;
            // the outer call then records the new box.
            if (c != lastChecked
                && lastChecked != null)
            {
                lastChecked.Checked = false;
            }

            // When the sender was just unchecked, nothing in the pair is checked, so the field is
            // cleared. For example, unchecking the email pane leaves lastChecked null, and a later
            // check of the floating pane then unchecks nothing.
            lastChecked = (c.Checked) ? c : null;
        }
    }
}
