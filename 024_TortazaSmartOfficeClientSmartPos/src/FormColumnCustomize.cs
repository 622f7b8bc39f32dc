/*
 * Lets the user choose which columns of an SSInfo are visible. Each non-null column becomes a
 * checkbox item in a list view, and the item's Tag holds the Column object. Mandatory columns are
 * grayed and kept checked. Save copies each checkbox state back into Column.Visible and sets
 * DialogResult to OK. The FormClosing handler then stores the visible column ids through
 * UIManager, while Cancel closes without writing anything.
 */
#region Using


using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#region[Tortaza Smart Office Directives]
using Tortaza.SmartOffice.Client.SmartPost.Util;
#endregion[Tortaza Smart Office Directives]

#endregion


namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// Dialog for user to select which columns are to show in the UI.
    /// </summary>
    internal class FormColumnCustomize : System.Windows.Forms.Form
    {
        #region Private Fields

        /// <summary>
        /// Columns are read from it on Load, and it is passed by ref to UIManager when the dialog
        /// closes with OK.
        /// </summary>
        private SSInfo m_SSInfo;

        #endregion

        #region Constructors

        public FormColumnCustomize(SSInfo oSSInfo)
        {
            InitializeComponent();
            m_SSInfo = oSSInfo;
        }
        #endregion
        #region Event Handlers

        private void ColumnCustomize_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = SmartPostResource.ezlogo;
                this.Text = ResourceHelper.Title_FormColumnCustomize;
                groupBox_ChooseColumn.Text = ResourceHelper.GroupBox_ChooseColumn;
                btnCancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                btnSave.Text = ResourceHelper.BTN_SAVE_TEXT;

                lvColumns.CheckBoxes = true;

                int nLastCol = m_SSInfo.LastColumnIndex;
                // Indices run from 0 to LastColumnIndex inclusive. Indices where the indexer
                // yields null are skipped, so a list position need not equal a column index.
                for (int i = 0; i <= nLastCol; i++)
                {
                    Column column = m_SSInfo[i];

                    if (column == null)
                        continue;

                    System.Windows.Forms.ListViewItem lvi = lvColumns.Items.Add(column.Caption);
                    lvi.Tag = column;
                    lvi.Checked = column.Visible; // setting to initial visible value
                    // This assignment overrides the previous one, so a mandatory column appears
                    // checked even when it is hidden. For example, Mandatory true and Visible
                    // false give a checked item, and Save will then make that column visible.
                    lvi.Checked = column.Mandatory || column.Visible;
                    if (column.Mandatory == true)
                        lvi.ForeColor = Color.Gray;
                }
                // Subscribed only after the items are filled, so setting Checked above does not
                // run the handler.
                lvColumns.ItemChecked += new ItemCheckedEventHandler(lvColumns_ItemChecked);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void lvColumns_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                Column column = (Column)e.Item.Tag;

                if (column == null)
                    return;

                // Re-checking an item the user just unchecked undoes that change, so a mandatory
                // column cannot be hidden.
                if (column.Mandatory == true) //force check
                {
                    lvColumns.Items[e.Item.Index].Checked = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // update SSInfo visible column data              
                for (int i = 0, Count = lvColumns.Items.Count; i < Count; i++)
                {
                    System.Windows.Forms.ListViewItem lsItem = lvColumns.Items[i];
                    Column column = (Column)lsItem.Tag;
                    // Tags are not null here because Load adds items only for non-null columns. If
                    // an exception is thrown mid-loop, earlier columns keep their new Visible
                    // value but DialogResult is not set.
                    column.Visible = lsItem.Checked;
                }

                // When the form is shown with ShowDialog, setting DialogResult closes it, which
                // raises FormClosing and the save.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Both the list view and m_SSInfo are passed by ref, so UIManager may replace either
        /// reference.
        /// </summary>
        private void FormColumnCustomize_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs only when the dialog closes through Save.
            if (DialogResult == DialogResult.OK)
                UIManager.SaveVisibleColumnIds(ref lvColumns, ref m_SSInfo);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private System.Windows.Forms.GroupBox groupBox_ChooseColumn;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ListView lvColumns;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Besides the layout, this wires Save's Click, Load and FormClosing. Cancel needs no
        /// handler because its DialogResult closes the dialog as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormColumnCustomize));
            this.groupBox_ChooseColumn = new System.Windows.Forms.GroupBox();
            this.lvColumns = new System.Windows.Forms.ListView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.groupBox_ChooseColumn.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ChooseColumn
            // 
            this.groupBox_ChooseColumn.Controls.Add(this.lvColumns);
            this.groupBox_ChooseColumn.Controls.Add(this.btnCancel);
            this.groupBox_ChooseColumn.Controls.Add(this.btnSave);
            this.groupBox_ChooseColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.groupBox_ChooseColumn, "groupBox_ChooseColumn");
            this.groupBox_ChooseColumn.Name = "groupBox_ChooseColumn";
            this.groupBox_ChooseColumn.TabStop = false;
            // 
            // lvColumns
            // 
            resources.ApplyResources(this.lvColumns, "lvColumns");
            this.lvColumns.MultiSelect = false;
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.List;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // FormColumnCustomize
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_ChooseColumn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormColumnCustomize";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.ColumnCustomize_Load);
            this.FormClosing += new FormClosingEventHandler(FormColumnCustomize_FormClosing);
            this.groupBox_ChooseColumn.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
