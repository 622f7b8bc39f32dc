/*
 * A modal dialog that lets the user pick a label layout and, for barcode layouts, the barcode
 * type, size, alignment, text position and data, then exposes those picks through read-only
 * properties once it closes. On load each combo box is filled from an enum, and the indexes saved
 * in application settings are restored; on close with OK the current indexes are saved back. The
 * layout combo box sets a flag that decides whether the barcode group is enabled. Changes to
 * layout, barcode type or data re-run validation, which checks the data with the DYMO
 * BarcodeObject and enables or disables the Print button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DYMO.Label.Framework;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    public class Form_DymoBarcode : Form
    {
        /// <summary>
        /// Set only by comboBox_labeltype_SelectedIndexChanged and read by ValidateData; it is
        /// false until a layout is chosen.
        /// </summary>
        private bool _isBarcodeLayout;

        private IContainer components;
        private Button btn_Cancel;
        private Button btn_OK;
        private Label label1;
        private ComboBox comboBox_barcodetype;
        private Label label2;
        private TextBox textBox_barcodedata;
        private ComboBox comboBox_alignment;
        private Label label3;
        private ComboBox comboBox_size;
        private Label label4;
        private ComboBox comboBox_showtext;
        private Label label5;
        private GroupBox groupBox_barcode;
        private Label label_dataerror;
        private Label label6;
        private ComboBox comboBox_labeltype;
        private Label label_labeltype;
        
        /// <summary>
        /// The printer label layout to print
        /// </summary>
        public EnumInfo.eLabelLayout LabelType
        {
            get
            {
                // Read only after Load has filled the combo box: with no selection the as-cast
                // yields null and reading Value throws.
                return (EnumInfo.eLabelLayout)(comboBox_labeltype.SelectedItem as ComboboxItem).Value;
            }
        }

        /// <summary>
        /// The Barcode Type to print
        /// </summary>
        public EnumInfo.eDymoBarcodeType BarcodeType
        {
            get { return (EnumInfo.eDymoBarcodeType)(comboBox_barcodetype.SelectedItem as ComboboxItem).Value; }
        }

        /// <summary>
        /// The alignment of the barcode on the label
        /// </summary>
        public EnumInfo.eDymoHorizontalAlignment HorizontalAlignment
        {
            get { return (EnumInfo.eDymoHorizontalAlignment)(comboBox_alignment.SelectedItem as ComboboxItem).Value; }
        }

        /// <summary>
        /// The size of the barcode
        /// </summary>
        public EnumInfo.eDymoBarcodeSize BarcodeSize
        {
            get { return (EnumInfo.eDymoBarcodeSize)(comboBox_size.SelectedItem as ComboboxItem).Value; }
        }

        /// <summary>
        /// The position of the barcode text
        /// </summary>
        public EnumInfo.eDymoBarcodeTextPosition BarcodeTextPosition
        {
            get { return (EnumInfo.eDymoBarcodeTextPosition)(comboBox_showtext.SelectedItem as ComboboxItem).Value; }
        }

        /// <summary>
        /// The Barcode Data
        /// </summary>
        public string BarcodeData
        {
            get { return textBox_barcodedata.Text; }
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public Form_DymoBarcode()
        {
            InitializeComponent();
        }

        private void Form_DymoBarcode_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = Resources.ezlogo;
                this.Text = ResourceHelper.APPNAME;
                btn_OK.Text = ResourceHelper.BTN_PRINT_TEXT;
                btn_Cancel.Text = ResourceHelper.BTN_CANCEL_TEXT;
                label_dataerror.Text = string.Empty;

                foreach (string s in Enum.GetNames(typeof(EnumInfo.eLabelLayout)))
                {
                    // Each item keeps the enum name as display text and its integer value, which
                    // the properties above cast back. Saved settings store positions in this
                    // Enum.GetNames order, so reordering or adding enum members changes what a
                    // saved index selects.
                    comboBox_labeltype.Items.Add(new ComboboxItem(s, (int)Enum.Parse(typeof(EnumInfo.eLabelLayout), s)));
                }
                // Setting SelectedIndex raises comboBox_labeltype_SelectedIndexChanged, wired in
                // InitializeComponent, so _isBarcodeLayout is already set from the first layout at
                // this point.
                comboBox_labeltype.SelectedIndex = 0;

                foreach (string s in Enum.GetNames(typeof(EnumInfo.eDymoBarcodeType)))
                {
                    comboBox_barcodetype.Items.Add(new ComboboxItem(s, (int)Enum.Parse(typeof(EnumInfo.eDymoBarcodeType), s)));
                }
                comboBox_barcodetype.SelectedIndex = 0;

                foreach (string s in Enum.GetNames(typeof(EnumInfo.eDymoBarcodeSize)))
                {
                    comboBox_size.Items.Add(new ComboboxItem(s, (int)Enum.Parse(typeof(EnumInfo.eDymoBarcodeSize), s)));
                }
                comboBox_size.SelectedIndex = 0;

                foreach (string s in Enum.GetNames(typeof(EnumInfo.eDymoHorizontalAlignment)))
                {
                    comboBox_alignment.Items.Add(new ComboboxItem(s, (int)Enum.Parse(typeof(EnumInfo.eDymoHorizontalAlignment), s)));
                }
                comboBox_alignment.SelectedIndex = 0;

                foreach (string s in Enum.GetNames(typeof(EnumInfo.eDymoBarcodeTextPosition)))
                {
                    comboBox_showtext.Items.Add(new ComboboxItem(s, (int)Enum.Parse(typeof(EnumInfo.eDymoBarcodeTextPosition), s)));
                }
                comboBox_showtext.SelectedIndex = 0;

                // Replaces the index-0 defaults with the saved indexes; an out-of-range saved
                // index throws inside DefaultSetting, which logs it and leaves that and later
                // combo boxes at index 0.
                DefaultSetting(true);

                // Attached only after filling and restoring, so the selection changes above do not
                // run validation for these controls; the call below brings the error label and
                // Print button in line with the restored state.
                this.comboBox_barcodetype.SelectedIndexChanged += new EventHandler(comboBox_barcodetype_SelectedIndexChanged);
                this.textBox_barcodedata.Leave += new EventHandler(textBox_barcodedata_Leave);
                this.textBox_barcodedata.TextChanged += new EventHandler(textBox_barcodedata_TextChanged);
                
                ValidateData();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void Form_DymoBarcode_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed runs after DialogResult is set, so DefaultSetting can save only when the
            // dialog ended with OK; Cancel or the window close button leaves stored settings
            // unchanged.
            DefaultSetting(false);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // The designer gives btn_OK no DialogResult, unlike btn_Cancel, so it is set here for
            // the caller of ShowDialog to read.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void comboBox_barcodetype_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateData();
        }

        private void textBox_barcodedata_Leave(object sender, EventArgs e)
        {
            ValidateData();
        }

        private void textBox_barcodedata_TextChanged(object sender, EventArgs e)
        {
            ValidateData();
        }

        private void ValidateData()
        {
            try
            {
                // Disabling the group box also disables every control inside it, so layouts
                // without a barcode cannot edit barcode fields.
                this.groupBox_barcode.Enabled = _isBarcodeLayout;

                if (_isBarcodeLayout)
                {
                    BarcodeObject barcodeObject = new BarcodeObject();
                    // Relies on the integer values of EnumInfo.eDymoBarcodeType matching the DYMO
                    // BarcodeType values.
                    barcodeObject.BarcodeType = (BarcodeType)(this.comboBox_barcodetype.SelectedItem as ComboboxItem).Value;
                    barcodeObject.BarcodeText = this.textBox_barcodedata.Text;
                    BarcodeError dataError = barcodeObject.Validate();
                    // The enum's zero value counts as no error; any other value disables Print and
                    // shows its enum name after "Data Error: ".
                    if (dataError != default(BarcodeError))
                    {
                        this.label_dataerror.Text = "Data Error: " + Enum.GetName(typeof(BarcodeError), dataError);
                        this.btn_OK.Enabled = false;
                        return;
                    }
                    else
                    {
                        this.label_dataerror.Text = string.Empty;
                        this.btn_OK.Enabled = true;
                        return;
                    }
                }
                else
                {
                    // With no barcode there is no data to check, so Print is always allowed.
                    this.btn_OK.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// With Load true, selections are restored from settings; with false, they are saved only
        /// if the dialog result is OK. Settings hold combo box indexes, not enum values.
        /// </summary>
        private void DefaultSetting(Boolean Load)
        {
            try
            {
                if (Load)
                {
                    comboBox_labeltype.SelectedIndex = Properties.Settings.Default.LabelTypeIndex;
                    comboBox_barcodetype.SelectedIndex = Properties.Settings.Default.BarcodeTypeIndex;
                    comboBox_alignment.SelectedIndex = Properties.Settings.Default.BarcodeAlignmentIndex;
                    comboBox_size.SelectedIndex = Properties.Settings.Default.BarcodeSizeIndex;
                    comboBox_showtext.SelectedIndex = Properties.Settings.Default.BarcodeTextPositionIndex;
                }
                else
                {
                    if (this.DialogResult == DialogResult.OK)
                    {
                        Properties.Settings.Default.LabelTypeIndex = comboBox_labeltype.SelectedIndex;
                        Properties.Settings.Default.BarcodeTypeIndex = comboBox_barcodetype.SelectedIndex;
                        Properties.Settings.Default.BarcodeAlignmentIndex = comboBox_alignment.SelectedIndex;
                        Properties.Settings.Default.BarcodeSizeIndex = comboBox_size.SelectedIndex;
                        Properties.Settings.Default.BarcodeTextPositionIndex = comboBox_showtext.SelectedIndex;
                        // Persists the user-scoped settings so the next dialog opens with these
                        // selections.
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        private void comboBox_labeltype_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The description text shown under the combo box comes from GetDescription on the
                // chosen layout.
                EnumInfo.eLabelLayout labelType = (EnumInfo.eLabelLayout)(comboBox_labeltype.SelectedItem as ComboboxItem).Value;
                label_labeltype.Text = labelType.GetDescription();
                // A layout not listed here leaves _isBarcodeLayout at its previous value.
                switch (labelType)
                {
                    case EnumInfo.eLabelLayout.Address:
                    case EnumInfo.eLabelLayout.Large_Address:
                        _isBarcodeLayout = false;
                        break;
                    case EnumInfo.eLabelLayout.Address_Barcode_Top:
                    case EnumInfo.eLabelLayout.Large_Address_Barcode_Top:
                        _isBarcodeLayout = true;
                        break;
                }
                // Re-validates so the group box and Print button follow the new layout.
                ValidateData();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components that need disposal; it can be null when
            // none were added.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_Cancel = new Button();
            this.btn_OK = new Button();
            this.label1 = new Label();
            this.comboBox_barcodetype = new ComboBox();
            this.label2 = new Label();
            this.textBox_barcodedata = new TextBox();
            this.comboBox_alignment = new ComboBox();
            this.label3 = new Label();
            this.comboBox_size = new ComboBox();
            this.label4 = new Label();
            this.comboBox_showtext = new ComboBox();
            this.label5 = new Label();
            this.groupBox_barcode = new GroupBox();
            this.label_dataerror = new Label();
            this.label6 = new Label();
            this.comboBox_labeltype = new ComboBox();
            this.label_labeltype = new Label();
            this.groupBox_barcode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = AnchorStyles.Bottom;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(176, 268);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = AnchorStyles.Bottom;
            this.btn_OK.Location = new Point(95, 268);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "&Print";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(74, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Barcode Type";
            // 
            // comboBox_barcodetype
            // 
            this.comboBox_barcodetype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_barcodetype.FormattingEnabled = true;
            this.comboBox_barcodetype.Location = new Point(6, 42);
            this.comboBox_barcodetype.Name = "comboBox_barcodetype";
            this.comboBox_barcodetype.Size = new Size(150, 21);
            this.comboBox_barcodetype.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 120);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Data";
            // 
            // textBox_barcodedata
            // 
            this.textBox_barcodedata.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_barcodedata.Location = new Point(6, 136);
            this.textBox_barcodedata.Name = "textBox_barcodedata";
            this.textBox_barcodedata.Size = new Size(310, 20);
            this.textBox_barcodedata.TabIndex = 4;
            // 
            // comboBox_alignment
            // 
            this.comboBox_alignment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBox_alignment.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_alignment.FormattingEnabled = true;
            this.comboBox_alignment.Location = new Point(166, 42);
            this.comboBox_alignment.Name = "comboBox_alignment";
            this.comboBox_alignment.Size = new Size(150, 21);
            this.comboBox_alignment.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(163, 26);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Alignment";
            // 
            // comboBox_size
            // 
            this.comboBox_size.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_size.FormattingEnabled = true;
            this.comboBox_size.Location = new Point(6, 86);
            this.comboBox_size.Name = "comboBox_size";
            this.comboBox_size.Size = new Size(150, 21);
            this.comboBox_size.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 70);
            this.label4.Name = "label4";
            this.label4.Size = new Size(70, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Barcode Size";
            // 
            // comboBox_showtext
            // 
            this.comboBox_showtext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBox_showtext.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_showtext.FormattingEnabled = true;
            this.comboBox_showtext.Location = new Point(166, 86);
            this.comboBox_showtext.Name = "comboBox_showtext";
            this.comboBox_showtext.Size = new Size(150, 21);
            this.comboBox_showtext.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(163, 70);
            this.label5.Name = "label5";
            this.label5.Size = new Size(101, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Show Barcode Text";
            // 
            // groupBox_barcode
            // 
            this.groupBox_barcode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox_barcode.Controls.Add(this.label_dataerror);
            this.groupBox_barcode.Controls.Add(this.textBox_barcodedata);
            this.groupBox_barcode.Controls.Add(this.comboBox_showtext);
            this.groupBox_barcode.Controls.Add(this.label1);
            this.groupBox_barcode.Controls.Add(this.label5);
            this.groupBox_barcode.Controls.Add(this.comboBox_barcodetype);
            this.groupBox_barcode.Controls.Add(this.comboBox_size);
            this.groupBox_barcode.Controls.Add(this.label2);
            this.groupBox_barcode.Controls.Add(this.label4);
            this.groupBox_barcode.Controls.Add(this.label3);
            this.groupBox_barcode.Controls.Add(this.comboBox_alignment);
            this.groupBox_barcode.Location = new Point(12, 79);
            this.groupBox_barcode.Name = "groupBox_barcode";
            this.groupBox_barcode.Size = new Size(322, 181);
            this.groupBox_barcode.TabIndex = 0;
            this.groupBox_barcode.TabStop = false;
            this.groupBox_barcode.Text = "Barcode Properties";
            // 
            // label_dataerror
            // 
            this.label_dataerror.AutoSize = true;
            this.label_dataerror.Location = new Point(6, 159);
            this.label_dataerror.Name = "label_dataerror";
            this.label_dataerror.Size = new Size(52, 13);
            this.label_dataerror.TabIndex = 19;
            this.label_dataerror.Text = "data error";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(9, 9);
            this.label6.Name = "label6";
            this.label6.Size = new Size(101, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Select Label Layout";
            // 
            // comboBox_labeltype
            // 
            this.comboBox_labeltype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_labeltype.FormattingEnabled = true;
            this.comboBox_labeltype.Location = new Point(12, 25);
            this.comboBox_labeltype.Name = "comboBox_labeltype";
            this.comboBox_labeltype.Size = new Size(322, 21);
            this.comboBox_labeltype.TabIndex = 7;
            this.comboBox_labeltype.SelectedIndexChanged += new EventHandler(this.comboBox_labeltype_SelectedIndexChanged);
            // 
            // label_labeltype
            // 
            this.label_labeltype.AutoSize = true;
            this.label_labeltype.Location = new Point(9, 49);
            this.label_labeltype.Name = "label_labeltype";
            this.label_labeltype.Size = new Size(89, 13);
            this.label_labeltype.TabIndex = 9;
            this.label_labeltype.Text = "layout description";
            // 
            // Form_DymoBarcode
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(346, 303);
            this.Controls.Add(this.label_labeltype);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBox_labeltype);
            this.Controls.Add(this.groupBox_barcode);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_DymoBarcode";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Form_DymoBarcode";
            this.FormClosed += new FormClosedEventHandler(this.Form_DymoBarcode_FormClosed);
            this.Load += new EventHandler(this.Form_DymoBarcode_Load);
            this.groupBox_barcode.ResumeLayout(false);
            this.groupBox_barcode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Pairs a display string with an integer value so a combo box can show enum names while the
    /// code reads back their numeric values.
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// The Combobox item
        /// </summary>
        public ComboboxItem(string text, int value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// ToString override to return the combobox text
        /// </summary>
        public override string ToString()
        {
            // With no DisplayMember set, the combo box shows each item's ToString, so the list
            // displays Text.
            return Text;
        }
    }
}
