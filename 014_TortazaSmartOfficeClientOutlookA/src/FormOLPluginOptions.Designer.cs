namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    partial class FormOLPluginOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOLPluginOptions));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox_PostingDlg = new System.Windows.Forms.GroupBox();
            this.checkBox_ShowFloatingPane = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowRegioninEmailDetail = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowRegioninCalendarPreview = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowRegioninContactPreview = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowRegioninEmailPreview = new System.Windows.Forms.CheckBox();
            this.groupBox_search = new System.Windows.Forms.GroupBox();
            this.label_DocFromPrevious = new System.Windows.Forms.Label();
            this.numUpDown_ActNext = new System.Windows.Forms.NumericUpDown();
            this.label_ActNext = new System.Windows.Forms.Label();
            this.label_ActNDays = new System.Windows.Forms.Label();
            this.label_ShowDocsFrom = new System.Windows.Forms.Label();
            this.numUpDown_DocsPrev = new System.Windows.Forms.NumericUpDown();
            this.label_DocsDays = new System.Windows.Forms.Label();
            this.label_ShowSmartPad = new System.Windows.Forms.Label();
            this.numUpDown_SmartPadPrev = new System.Windows.Forms.NumericUpDown();
            this.label_SmartPadPrevious = new System.Windows.Forms.Label();
            this.label_Smartpaddays = new System.Windows.Forms.Label();
            this.label_ShowActFrom = new System.Windows.Forms.Label();
            this.label_ActPrev = new System.Windows.Forms.Label();
            this.label_ActPDays = new System.Windows.Forms.Label();
            this.numUpDown_ActPrev = new System.Windows.Forms.NumericUpDown();
            this.cmb_Searchby = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_PostingDlg.SuspendLayout();
            this.groupBox_search.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_ActNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_DocsPrev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_SmartPadPrev)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_ActPrev)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(242, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(323, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox_PostingDlg
            // 
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ShowFloatingPane);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ShowRegioninEmailDetail);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ShowRegioninCalendarPreview);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ShowRegioninContactPreview);
            this.groupBox_PostingDlg.Controls.Add(this.checkBox_ShowRegioninEmailPreview);
            this.groupBox_PostingDlg.Location = new System.Drawing.Point(12, 10);
            this.groupBox_PostingDlg.Name = "groupBox_PostingDlg";
            this.groupBox_PostingDlg.Size = new System.Drawing.Size(386, 128);
            this.groupBox_PostingDlg.TabIndex = 0;
            this.groupBox_PostingDlg.TabStop = false;
            this.groupBox_PostingDlg.Text = "Show SmartOffice Section in the";
            // 
            // checkBox_ShowFloatingPane
            // 
            this.checkBox_ShowFloatingPane.AutoSize = true;
            this.checkBox_ShowFloatingPane.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowFloatingPane.Enabled = false;
            this.checkBox_ShowFloatingPane.Location = new System.Drawing.Point(19, 41);
            this.checkBox_ShowFloatingPane.Name = "checkBox_ShowFloatingPane";
            this.checkBox_ShowFloatingPane.Size = new System.Drawing.Size(122, 17);
            this.checkBox_ShowFloatingPane.TabIndex = 4;
            this.checkBox_ShowFloatingPane.Text = "Email Floating Pane.";
            this.checkBox_ShowFloatingPane.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowFloatingPane.UseVisualStyleBackColor = true;
            this.checkBox_ShowFloatingPane.CheckedChanged += new System.EventHandler(this.checkBox_ShowFloatingPane_CheckedChanged);
            // 
            // checkBox_ShowRegioninEmailDetail
            // 
            this.checkBox_ShowRegioninEmailDetail.AutoSize = true;
            this.checkBox_ShowRegioninEmailDetail.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninEmailDetail.Location = new System.Drawing.Point(19, 61);
            this.checkBox_ShowRegioninEmailDetail.Name = "checkBox_ShowRegioninEmailDetail";
            this.checkBox_ShowRegioninEmailDetail.Size = new System.Drawing.Size(112, 17);
            this.checkBox_ShowRegioninEmailDetail.TabIndex = 1;
            this.checkBox_ShowRegioninEmailDetail.Text = "Email Detail Pane.";
            this.checkBox_ShowRegioninEmailDetail.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninEmailDetail.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowRegioninCalendarPreview
            // 
            this.checkBox_ShowRegioninCalendarPreview.AutoSize = true;
            this.checkBox_ShowRegioninCalendarPreview.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninCalendarPreview.Location = new System.Drawing.Point(19, 101);
            this.checkBox_ShowRegioninCalendarPreview.Name = "checkBox_ShowRegioninCalendarPreview";
            this.checkBox_ShowRegioninCalendarPreview.Size = new System.Drawing.Size(142, 17);
            this.checkBox_ShowRegioninCalendarPreview.TabIndex = 3;
            this.checkBox_ShowRegioninCalendarPreview.Text = "Calendar Reading Pane.";
            this.checkBox_ShowRegioninCalendarPreview.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninCalendarPreview.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowRegioninContactPreview
            // 
            this.checkBox_ShowRegioninContactPreview.AutoSize = true;
            this.checkBox_ShowRegioninContactPreview.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninContactPreview.Location = new System.Drawing.Point(19, 81);
            this.checkBox_ShowRegioninContactPreview.Name = "checkBox_ShowRegioninContactPreview";
            this.checkBox_ShowRegioninContactPreview.Size = new System.Drawing.Size(137, 17);
            this.checkBox_ShowRegioninContactPreview.TabIndex = 2;
            this.checkBox_ShowRegioninContactPreview.Text = "Contact Reading Pane.";
            this.checkBox_ShowRegioninContactPreview.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninContactPreview.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowRegioninEmailPreview
            // 
            this.checkBox_ShowRegioninEmailPreview.AutoSize = true;
            this.checkBox_ShowRegioninEmailPreview.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninEmailPreview.Location = new System.Drawing.Point(19, 20);
            this.checkBox_ShowRegioninEmailPreview.Name = "checkBox_ShowRegioninEmailPreview";
            this.checkBox_ShowRegioninEmailPreview.Size = new System.Drawing.Size(125, 17);
            this.checkBox_ShowRegioninEmailPreview.TabIndex = 0;
            this.checkBox_ShowRegioninEmailPreview.Text = "Email Reading Pane.";
            this.checkBox_ShowRegioninEmailPreview.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_ShowRegioninEmailPreview.UseVisualStyleBackColor = true;
            this.checkBox_ShowRegioninEmailPreview.CheckedChanged += new System.EventHandler(this.checkBox_ShowFloatingPane_CheckedChanged);
            // 
            // groupBox_search
            // 
            this.groupBox_search.Controls.Add(this.label_DocFromPrevious);
            this.groupBox_search.Controls.Add(this.numUpDown_ActNext);
            this.groupBox_search.Controls.Add(this.label_ActNext);
            this.groupBox_search.Controls.Add(this.label_ActNDays);
            this.groupBox_search.Controls.Add(this.label_ShowDocsFrom);
            this.groupBox_search.Controls.Add(this.numUpDown_DocsPrev);
            this.groupBox_search.Controls.Add(this.label_DocsDays);
            this.groupBox_search.Controls.Add(this.label_ShowSmartPad);
            this.groupBox_search.Controls.Add(this.numUpDown_SmartPadPrev);
            this.groupBox_search.Controls.Add(this.label_SmartPadPrevious);
            this.groupBox_search.Controls.Add(this.label_Smartpaddays);
            this.groupBox_search.Controls.Add(this.label_ShowActFrom);
            this.groupBox_search.Controls.Add(this.label_ActPrev);
            this.groupBox_search.Controls.Add(this.label_ActPDays);
            this.groupBox_search.Controls.Add(this.numUpDown_ActPrev);
            this.groupBox_search.Location = new System.Drawing.Point(12, 144);
            this.groupBox_search.Name = "groupBox_search";
            this.groupBox_search.Size = new System.Drawing.Size(386, 166);
            this.groupBox_search.TabIndex = 1;
            this.groupBox_search.TabStop = false;
            this.groupBox_search.Text = "Search defaults";
            // 
            // label_DocFromPrevious
            // 
            this.label_DocFromPrevious.AutoSize = true;
            this.label_DocFromPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_DocFromPrevious.Location = new System.Drawing.Point(18, 139);
            this.label_DocFromPrevious.Name = "label_DocFromPrevious";
            this.label_DocFromPrevious.Size = new System.Drawing.Size(48, 13);
            this.label_DocFromPrevious.TabIndex = 44;
            this.label_DocFromPrevious.Text = "Previous";
            // 
            // numUpDown_ActNext
            // 
            this.numUpDown_ActNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDown_ActNext.Location = new System.Drawing.Point(212, 39);
            this.numUpDown_ActNext.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUpDown_ActNext.Name = "numUpDown_ActNext";
            this.numUpDown_ActNext.Size = new System.Drawing.Size(49, 20);
            this.numUpDown_ActNext.TabIndex = 33;
            // 
            // label_ActNext
            // 
            this.label_ActNext.AutoSize = true;
            this.label_ActNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ActNext.Location = new System.Drawing.Point(175, 40);
            this.label_ActNext.Name = "label_ActNext";
            this.label_ActNext.Size = new System.Drawing.Size(29, 13);
            this.label_ActNext.TabIndex = 38;
            this.label_ActNext.Text = "Next";
            // 
            // label_ActNDays
            // 
            this.label_ActNDays.AutoSize = true;
            this.label_ActNDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ActNDays.Location = new System.Drawing.Point(267, 40);
            this.label_ActNDays.Name = "label_ActNDays";
            this.label_ActNDays.Size = new System.Drawing.Size(35, 13);
            this.label_ActNDays.TabIndex = 39;
            this.label_ActNDays.Text = "day(s)";
            // 
            // label_ShowDocsFrom
            // 
            this.label_ShowDocsFrom.AutoSize = true;
            this.label_ShowDocsFrom.Location = new System.Drawing.Point(5, 116);
            this.label_ShowDocsFrom.Name = "label_ShowDocsFrom";
            this.label_ShowDocsFrom.Size = new System.Drawing.Size(152, 13);
            this.label_ShowDocsFrom.TabIndex = 35;
            this.label_ShowDocsFrom.Text = "Search Documents/Letters by:";
            // 
            // numUpDown_DocsPrev
            // 
            this.numUpDown_DocsPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDown_DocsPrev.Location = new System.Drawing.Point(78, 135);
            this.numUpDown_DocsPrev.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUpDown_DocsPrev.Name = "numUpDown_DocsPrev";
            this.numUpDown_DocsPrev.Size = new System.Drawing.Size(49, 20);
            this.numUpDown_DocsPrev.TabIndex = 37;
            // 
            // label_DocsDays
            // 
            this.label_DocsDays.AutoSize = true;
            this.label_DocsDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_DocsDays.Location = new System.Drawing.Point(130, 138);
            this.label_DocsDays.Name = "label_DocsDays";
            this.label_DocsDays.Size = new System.Drawing.Size(35, 13);
            this.label_DocsDays.TabIndex = 41;
            this.label_DocsDays.Text = "day(s)";
            // 
            // label_ShowSmartPad
            // 
            this.label_ShowSmartPad.AutoSize = true;
            this.label_ShowSmartPad.Location = new System.Drawing.Point(5, 68);
            this.label_ShowSmartPad.Name = "label_ShowSmartPad";
            this.label_ShowSmartPad.Size = new System.Drawing.Size(120, 13);
            this.label_ShowSmartPad.TabIndex = 32;
            this.label_ShowSmartPad.Text = "Show SmartPad entries:";
            // 
            // numUpDown_SmartPadPrev
            // 
            this.numUpDown_SmartPadPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDown_SmartPadPrev.Location = new System.Drawing.Point(78, 86);
            this.numUpDown_SmartPadPrev.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUpDown_SmartPadPrev.Name = "numUpDown_SmartPadPrev";
            this.numUpDown_SmartPadPrev.Size = new System.Drawing.Size(49, 20);
            this.numUpDown_SmartPadPrev.TabIndex = 34;
            // 
            // label_SmartPadPrevious
            // 
            this.label_SmartPadPrevious.AutoSize = true;
            this.label_SmartPadPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SmartPadPrevious.Location = new System.Drawing.Point(18, 90);
            this.label_SmartPadPrevious.Name = "label_SmartPadPrevious";
            this.label_SmartPadPrevious.Size = new System.Drawing.Size(48, 13);
            this.label_SmartPadPrevious.TabIndex = 42;
            this.label_SmartPadPrevious.Text = "Previous";
            // 
            // label_Smartpaddays
            // 
            this.label_Smartpaddays.AutoSize = true;
            this.label_Smartpaddays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Smartpaddays.Location = new System.Drawing.Point(130, 90);
            this.label_Smartpaddays.Name = "label_Smartpaddays";
            this.label_Smartpaddays.Size = new System.Drawing.Size(35, 13);
            this.label_Smartpaddays.TabIndex = 40;
            this.label_Smartpaddays.Text = "day(s)";
            // 
            // label_ShowActFrom
            // 
            this.label_ShowActFrom.AutoSize = true;
            this.label_ShowActFrom.Location = new System.Drawing.Point(5, 20);
            this.label_ShowActFrom.Name = "label_ShowActFrom";
            this.label_ShowActFrom.Size = new System.Drawing.Size(116, 13);
            this.label_ShowActFrom.TabIndex = 30;
            this.label_ShowActFrom.Text = "Show Activities/Tasks:";
            // 
            // label_ActPrev
            // 
            this.label_ActPrev.AutoSize = true;
            this.label_ActPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ActPrev.Location = new System.Drawing.Point(18, 41);
            this.label_ActPrev.Name = "label_ActPrev";
            this.label_ActPrev.Size = new System.Drawing.Size(48, 13);
            this.label_ActPrev.TabIndex = 43;
            this.label_ActPrev.Text = "Previous";
            // 
            // label_ActPDays
            // 
            this.label_ActPDays.AutoSize = true;
            this.label_ActPDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ActPDays.Location = new System.Drawing.Point(130, 40);
            this.label_ActPDays.Name = "label_ActPDays";
            this.label_ActPDays.Size = new System.Drawing.Size(35, 13);
            this.label_ActPDays.TabIndex = 36;
            this.label_ActPDays.Text = "day(s)";
            // 
            // numUpDown_ActPrev
            // 
            this.numUpDown_ActPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numUpDown_ActPrev.Location = new System.Drawing.Point(78, 39);
            this.numUpDown_ActPrev.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numUpDown_ActPrev.Name = "numUpDown_ActPrev";
            this.numUpDown_ActPrev.Size = new System.Drawing.Size(49, 20);
            this.numUpDown_ActPrev.TabIndex = 31;
            // 
            // cmb_Searchby
            // 
            this.cmb_Searchby.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Searchby.FormattingEnabled = true;
            this.cmb_Searchby.Location = new System.Drawing.Point(87, 317);
            this.cmb_Searchby.Margin = new System.Windows.Forms.Padding(0);
            this.cmb_Searchby.Name = "cmb_Searchby";
            this.cmb_Searchby.Size = new System.Drawing.Size(90, 21);
            this.cmb_Searchby.TabIndex = 13;
            this.cmb_Searchby.SelectedIndexChanged += new System.EventHandler(this.cmb_Searchby_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 320);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Search using:";
            // 
            // FormOLPluginOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(410, 372);
            this.Controls.Add(this.groupBox_search);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox_PostingDlg);
            this.Controls.Add(this.cmb_Searchby);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(353, 186);
            this.Name = "FormOLPluginOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SmartClient Outlook Plugin";
            this.Load += new System.EventHandler(this.FormAdvancedOptions_Load);
            this.groupBox_PostingDlg.ResumeLayout(false);
            this.groupBox_PostingDlg.PerformLayout();
            this.groupBox_search.ResumeLayout(false);
            this.groupBox_search.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_ActNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_DocsPrev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_SmartPadPrev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown_ActPrev)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox_PostingDlg;
        private System.Windows.Forms.CheckBox checkBox_ShowRegioninEmailDetail;
        private System.Windows.Forms.CheckBox checkBox_ShowRegioninCalendarPreview;
        private System.Windows.Forms.CheckBox checkBox_ShowRegioninContactPreview;
        private System.Windows.Forms.CheckBox checkBox_ShowRegioninEmailPreview;
        private System.Windows.Forms.GroupBox groupBox_search;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_Searchby;
        private System.Windows.Forms.Label label_DocFromPrevious;
        private System.Windows.Forms.NumericUpDown numUpDown_ActNext;
        private System.Windows.Forms.Label label_ActNext;
        private System.Windows.Forms.Label label_ActNDays;
        private System.Windows.Forms.Label label_ShowDocsFrom;
        private System.Windows.Forms.Label label_DocsDays;
        private System.Windows.Forms.Label label_ShowSmartPad;
        private System.Windows.Forms.NumericUpDown numUpDown_SmartPadPrev;
        private System.Windows.Forms.Label label_SmartPadPrevious;
        private System.Windows.Forms.Label label_Smartpaddays;
        private System.Windows.Forms.Label label_ShowActFrom;
        private System.Windows.Forms.Label label_ActPrev;
        private System.Windows.Forms.Label label_ActPDays;
        private System.Windows.Forms.NumericUpDown numUpDown_ActPrev;
        private System.Windows.Forms.NumericUpDown numUpDown_DocsPrev;
        private System.Windows.Forms.CheckBox checkBox_ShowFloatingPane;
    }
}
