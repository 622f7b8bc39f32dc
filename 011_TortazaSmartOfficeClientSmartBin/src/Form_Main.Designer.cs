namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    partial class Form_Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_print = new System.Windows.Forms.Button();
            this.button_preview = new System.Windows.Forms.Button();
            this.button_previewall = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label_recipients_text = new System.Windows.Forms.Label();
            this.comboBox_printer = new System.Windows.Forms.ComboBox();
            this.label_printer_text = new System.Windows.Forms.Label();
            this.label_recipients = new System.Windows.Forms.Label();
            this.listBox_contacts = new System.Windows.Forms.ListBox();
            this.panel_main = new System.Windows.Forms.Panel();
            this.groupBox_2 = new System.Windows.Forms.GroupBox();
            this.groupBox_1 = new System.Windows.Forms.GroupBox();
            this.chkbox_printbothsides = new System.Windows.Forms.CheckBox();
            this.label_printbothsides = new System.Windows.Forms.Label();
            this.button_refreshcache = new System.Windows.Forms.Button();
            this.comboBox_otherPages_Tray = new System.Windows.Forms.ComboBox();
            this.label_otherPages_tray = new System.Windows.Forms.Label();
            this.label_firstPage_tray = new System.Windows.Forms.Label();
            this.comboBox_firstPage_tray = new System.Windows.Forms.ComboBox();
            this.richTextBox_settings_values = new System.Windows.Forms.RichTextBox();
            this.richTextBox_settings_keys = new System.Windows.Forms.RichTextBox();
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.label_status = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.__smartform_panel_titlebar.SuspendLayout();
            this.__smartform_panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).BeginInit();
            this.panel_main.SuspendLayout();
            this.groupBox_2.SuspendLayout();
            this.groupBox_1.SuspendLayout();
            this.panel_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // __smartform_panel_titlebar
            // 
            this.__smartform_panel_titlebar.Location = new System.Drawing.Point(1, 1);
            this.__smartform_panel_titlebar.Size = new System.Drawing.Size(696, 32);
            // 
            // __smartform_panel_main
            // 
            this.__smartform_panel_main.Controls.Add(this.label_status);
            this.__smartform_panel_main.Controls.Add(this.panel_buttons);
            this.__smartform_panel_main.Controls.Add(this.panel_main);
            this.__smartform_panel_main.Size = new System.Drawing.Size(696, 493);
            // 
            // __smartform_picturebox_close
            // 
            this.__smartform_picturebox_close.Location = new System.Drawing.Point(664, 0);
            // 
            // __smartform_label_title
            // 
            this.__smartform_label_title.Size = new System.Drawing.Size(696, 32);
            this.__smartform_label_title.TabIndex = 0;
            // 
            // button_print
            // 
            this.button_print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_print.BackColor = System.Drawing.SystemColors.GrayText;
            this.button_print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_print.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_print.Location = new System.Drawing.Point(347, 3);
            this.button_print.Name = "button_print";
            this.button_print.Size = new System.Drawing.Size(115, 30);
            this.button_print.TabIndex = 2;
            this.button_print.Text = "Print";
            this.button_print.UseVisualStyleBackColor = false;
            this.button_print.Click += new System.EventHandler(this.button_print_Click);
            // 
            // button_preview
            // 
            this.button_preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_preview.BackColor = System.Drawing.SystemColors.GrayText;
            this.button_preview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_preview.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_preview.Location = new System.Drawing.Point(105, 3);
            this.button_preview.Name = "button_preview";
            this.button_preview.Size = new System.Drawing.Size(115, 30);
            this.button_preview.TabIndex = 0;
            this.button_preview.Text = "Preview/Edit";
            this.button_preview.UseVisualStyleBackColor = false;
            this.button_preview.Click += new System.EventHandler(this.button_preview_Click);
            // 
            // button_previewall
            // 
            this.button_previewall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_previewall.BackColor = System.Drawing.SystemColors.GrayText;
            this.button_previewall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_previewall.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_previewall.Location = new System.Drawing.Point(226, 3);
            this.button_previewall.Name = "button_previewall";
            this.button_previewall.Size = new System.Drawing.Size(115, 30);
            this.button_previewall.TabIndex = 1;
            this.button_previewall.Text = "Preview All";
            this.button_previewall.UseVisualStyleBackColor = false;
            this.button_previewall.Click += new System.EventHandler(this.button_previewall_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_cancel.BackColor = System.Drawing.SystemColors.GrayText;
            this.button_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cancel.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_cancel.Location = new System.Drawing.Point(468, 3);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(115, 30);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = false;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // label_recipients_text
            // 
            this.label_recipients_text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_recipients_text.AutoSize = true;
            this.label_recipients_text.Location = new System.Drawing.Point(6, 349);
            this.label_recipients_text.Name = "label_recipients_text";
            this.label_recipients_text.Size = new System.Drawing.Size(84, 13);
            this.label_recipients_text.TabIndex = 1;
            this.label_recipients_text.Text = "Total Recipients";
            // 
            // comboBox_printer
            // 
            this.comboBox_printer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_printer.FormattingEnabled = true;
            this.comboBox_printer.Location = new System.Drawing.Point(121, 266);
            this.comboBox_printer.Name = "comboBox_printer";
            this.comboBox_printer.Size = new System.Drawing.Size(293, 21);
            this.comboBox_printer.TabIndex = 3;
            this.comboBox_printer.SelectedIndexChanged += new System.EventHandler(this.comboBox_printer_SelectedIndexChanged);
            // 
            // label_printer_text
            // 
            this.label_printer_text.AutoSize = true;
            this.label_printer_text.Location = new System.Drawing.Point(6, 269);
            this.label_printer_text.Name = "label_printer_text";
            this.label_printer_text.Size = new System.Drawing.Size(70, 13);
            this.label_printer_text.TabIndex = 2;
            this.label_printer_text.Text = "Select Printer";
            // 
            // label_recipients
            // 
            this.label_recipients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_recipients.AutoSize = true;
            this.label_recipients.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_recipients.Location = new System.Drawing.Point(96, 349);
            this.label_recipients.Name = "label_recipients";
            this.label_recipients.Size = new System.Drawing.Size(14, 13);
            this.label_recipients.TabIndex = 2;
            this.label_recipients.Text = "0";
            // 
            // listBox_contacts
            // 
            this.listBox_contacts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_contacts.FormattingEnabled = true;
            this.listBox_contacts.Location = new System.Drawing.Point(6, 19);
            this.listBox_contacts.Name = "listBox_contacts";
            this.listBox_contacts.Size = new System.Drawing.Size(230, 316);
            this.listBox_contacts.Sorted = true;
            this.listBox_contacts.TabIndex = 0;
            this.listBox_contacts.SelectedIndexChanged += new System.EventHandler(this.listBox_contacts_SelectedIndexChanged);
            // 
            // panel_main
            // 
            this.panel_main.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_main.Controls.Add(this.groupBox_2);
            this.panel_main.Controls.Add(this.groupBox_1);
            this.panel_main.Location = new System.Drawing.Point(3, 38);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(689, 379);
            this.panel_main.TabIndex = 0;
            // 
            // groupBox_2
            // 
            this.groupBox_2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_2.Controls.Add(this.listBox_contacts);
            this.groupBox_2.Controls.Add(this.label_recipients_text);
            this.groupBox_2.Controls.Add(this.label_recipients);
            this.groupBox_2.Location = new System.Drawing.Point(436, 10);
            this.groupBox_2.Name = "groupBox_2";
            this.groupBox_2.Size = new System.Drawing.Size(242, 365);
            this.groupBox_2.TabIndex = 1;
            this.groupBox_2.TabStop = false;
            this.groupBox_2.Text = "Confirmed Recipients";
            // 
            // groupBox_1
            // 
            this.groupBox_1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox_1.Controls.Add(this.chkbox_printbothsides);
            this.groupBox_1.Controls.Add(this.label_printbothsides);
            this.groupBox_1.Controls.Add(this.button_refreshcache);
            this.groupBox_1.Controls.Add(this.comboBox_otherPages_Tray);
            this.groupBox_1.Controls.Add(this.label_otherPages_tray);
            this.groupBox_1.Controls.Add(this.label_firstPage_tray);
            this.groupBox_1.Controls.Add(this.comboBox_firstPage_tray);
            this.groupBox_1.Controls.Add(this.richTextBox_settings_values);
            this.groupBox_1.Controls.Add(this.richTextBox_settings_keys);
            this.groupBox_1.Controls.Add(this.label_printer_text);
            this.groupBox_1.Controls.Add(this.comboBox_printer);
            this.groupBox_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_1.Location = new System.Drawing.Point(10, 10);
            this.groupBox_1.Name = "groupBox_1";
            this.groupBox_1.Size = new System.Drawing.Size(420, 366);
            this.groupBox_1.TabIndex = 0;
            this.groupBox_1.TabStop = false;
            this.groupBox_1.Text = "Confirmed Settings";
            // 
            // chkbox_printbothsides
            // 
            this.chkbox_printbothsides.AutoSize = true;
            this.chkbox_printbothsides.Location = new System.Drawing.Point(121, 346);
            this.chkbox_printbothsides.Name = "chkbox_printbothsides";
            this.chkbox_printbothsides.Size = new System.Drawing.Size(15, 14);
            this.chkbox_printbothsides.TabIndex = 27;
            this.chkbox_printbothsides.UseVisualStyleBackColor = true;
            // 
            // label_printbothsides
            // 
            this.label_printbothsides.AutoSize = true;
            this.label_printbothsides.Location = new System.Drawing.Point(6, 349);
            this.label_printbothsides.Name = "label_printbothsides";
            this.label_printbothsides.Size = new System.Drawing.Size(82, 13);
            this.label_printbothsides.TabIndex = 26;
            this.label_printbothsides.Text = "Print Both Sides";
            // 
            // button_refreshcache
            // 
            this.button_refreshcache.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.button_refreshcache.AutoSize = true;
            this.button_refreshcache.FlatAppearance.BorderSize = 0;
            this.button_refreshcache.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_refreshcache.Location = new System.Drawing.Point(95, 266);
            this.button_refreshcache.Margin = new System.Windows.Forms.Padding(0);
            this.button_refreshcache.Name = "button_refreshcache";
            this.button_refreshcache.Size = new System.Drawing.Size(21, 21);
            this.button_refreshcache.TabIndex = 25;
            this.toolTip1.SetToolTip(this.button_refreshcache, "Refresh printer cache.");
            this.button_refreshcache.UseVisualStyleBackColor = true;
            this.button_refreshcache.Visible = false;
            this.button_refreshcache.Click += new System.EventHandler(this.button_refreshcache_Click);
            // 
            // comboBox_otherPages_Tray
            // 
            this.comboBox_otherPages_Tray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_otherPages_Tray.FormattingEnabled = true;
            this.comboBox_otherPages_Tray.Location = new System.Drawing.Point(121, 320);
            this.comboBox_otherPages_Tray.Name = "comboBox_otherPages_Tray";
            this.comboBox_otherPages_Tray.Size = new System.Drawing.Size(293, 21);
            this.comboBox_otherPages_Tray.TabIndex = 8;
            // 
            // label_otherPages_tray
            // 
            this.label_otherPages_tray.AutoSize = true;
            this.label_otherPages_tray.Location = new System.Drawing.Point(6, 323);
            this.label_otherPages_tray.Name = "label_otherPages_tray";
            this.label_otherPages_tray.Size = new System.Drawing.Size(90, 13);
            this.label_otherPages_tray.TabIndex = 7;
            this.label_otherPages_tray.Text = "Other Pages Tray";
            // 
            // label_firstPage_tray
            // 
            this.label_firstPage_tray.AutoSize = true;
            this.label_firstPage_tray.Location = new System.Drawing.Point(6, 296);
            this.label_firstPage_tray.Name = "label_firstPage_tray";
            this.label_firstPage_tray.Size = new System.Drawing.Size(78, 13);
            this.label_firstPage_tray.TabIndex = 6;
            this.label_firstPage_tray.Text = "First Page Tray";
            // 
            // comboBox_firstPage_tray
            // 
            this.comboBox_firstPage_tray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_firstPage_tray.FormattingEnabled = true;
            this.comboBox_firstPage_tray.Location = new System.Drawing.Point(121, 293);
            this.comboBox_firstPage_tray.Name = "comboBox_firstPage_tray";
            this.comboBox_firstPage_tray.Size = new System.Drawing.Size(293, 21);
            this.comboBox_firstPage_tray.TabIndex = 5;
            // 
            // richTextBox_settings_values
            // 
            this.richTextBox_settings_values.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_settings_values.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox_settings_values.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox_settings_values.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBox_settings_values.Location = new System.Drawing.Point(121, 21);
            this.richTextBox_settings_values.Name = "richTextBox_settings_values";
            this.richTextBox_settings_values.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox_settings_values.Size = new System.Drawing.Size(293, 236);
            this.richTextBox_settings_values.TabIndex = 1;
            this.richTextBox_settings_values.TabStop = false;
            this.richTextBox_settings_values.Text = "";
            this.richTextBox_settings_values.Enter += new System.EventHandler(this.richTextBox_settings_values_Enter);
            // 
            // richTextBox_settings_keys
            // 
            this.richTextBox_settings_keys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_settings_keys.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox_settings_keys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox_settings_keys.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBox_settings_keys.Location = new System.Drawing.Point(6, 21);
            this.richTextBox_settings_keys.Name = "richTextBox_settings_keys";
            this.richTextBox_settings_keys.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox_settings_keys.Size = new System.Drawing.Size(109, 236);
            this.richTextBox_settings_keys.TabIndex = 0;
            this.richTextBox_settings_keys.TabStop = false;
            this.richTextBox_settings_keys.Text = "";
            this.richTextBox_settings_keys.Enter += new System.EventHandler(this.richTextBox_settings_keys_Enter);
            // 
            // panel_buttons
            // 
            this.panel_buttons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_buttons.Controls.Add(this.button_preview);
            this.panel_buttons.Controls.Add(this.button_previewall);
            this.panel_buttons.Controls.Add(this.button_cancel);
            this.panel_buttons.Controls.Add(this.button_print);
            this.panel_buttons.Location = new System.Drawing.Point(3, 439);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(689, 36);
            this.panel_buttons.TabIndex = 1;
            // 
            // label_status
            // 
            this.label_status.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label_status.Location = new System.Drawing.Point(0, 478);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(696, 15);
            this.label_status.TabIndex = 2;
            this.label_status.Text = "Status Message";
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 495);
            this.MaximizeBox = false;
            this.Name = "Form_Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.Shown += new System.EventHandler(this.Form_Main_Shown);
            this.__smartform_panel_titlebar.ResumeLayout(false);
            this.__smartform_panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.__smartform_picturebox_close)).EndInit();
            this.panel_main.ResumeLayout(false);
            this.groupBox_2.ResumeLayout(false);
            this.groupBox_2.PerformLayout();
            this.groupBox_1.ResumeLayout(false);
            this.groupBox_1.PerformLayout();
            this.panel_buttons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_print;
        private System.Windows.Forms.Button button_preview;
        private System.Windows.Forms.Button button_previewall;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Label label_recipients_text;
        private System.Windows.Forms.ComboBox comboBox_printer;
        private System.Windows.Forms.Label label_printer_text;
        private System.Windows.Forms.Label label_recipients;
        private System.Windows.Forms.ListBox listBox_contacts;
        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Panel panel_buttons;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.GroupBox groupBox_2;
        private System.Windows.Forms.GroupBox groupBox_1;
        private System.Windows.Forms.RichTextBox richTextBox_settings_keys;
        private System.Windows.Forms.RichTextBox richTextBox_settings_values;
        private System.Windows.Forms.ComboBox comboBox_firstPage_tray;
        private System.Windows.Forms.ComboBox comboBox_otherPages_Tray;
        private System.Windows.Forms.Label label_otherPages_tray;
        private System.Windows.Forms.Label label_firstPage_tray;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button_refreshcache;
        private System.Windows.Forms.CheckBox chkbox_printbothsides;
        private System.Windows.Forms.Label label_printbothsides;
    }
}
