namespace Tortaza.SmartOffice.Client.SmartLinkForQuikForms {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Settings dialog: the Quik! Forms program and the folder the data files are copied to.
    /// OK writes both to the registry values that Program reads; Cancel leaves them unchanged.
    /// </summary>
    internal class FormSelection : Form {
        private TextBox textBoxQuikPath;
        private TextBox textBoxDataPath;

        public FormSelection() {
            Text = "SmartLink for Quik! Forms";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // With Manual placement the dialog opens at Location, which is the screen origin
            // unless the caller sets it before showing.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(460, 150);

            Controls.Add(new Label { Text = "Quik! Forms program:", Location = new Point(12, 12), AutoSize = true });
            textBoxQuikPath = new TextBox { Name = "textBoxQuikPath", Location = new Point(12, 32), Width = 350 };
            Button buttonQuikPath = new Button { Name = "buttonQuikPath", Text = "Browse...", Location = new Point(370, 30), Width = 78 };
            buttonQuikPath.Click += new EventHandler(buttonQuikPath_Click);

            Controls.Add(new Label { Text = "Data folder:", Location = new Point(12, 62), AutoSize = true });
            textBoxDataPath = new TextBox { Name = "textBoxDataPath", Location = new Point(12, 82), Width = 350 };
            Button buttonDataPath = new Button { Name = "buttonDataPath", Text = "Browse...", Location = new Point(370, 80), Width = 78 };
            buttonDataPath.Click += new EventHandler(buttonDataPath_Click);

            // OK has no DialogResult, so the dialog stays open when the check in buttonOK_Click
            // fails. That handler sets OK only after both values are saved.
            Button buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new Point(292, 116), Width = 75 };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", Location = new Point(373, 116), Width = 75, DialogResult = DialogResult.Cancel };

            Controls.AddRange(new Control[] { textBoxQuikPath, buttonQuikPath, textBoxDataPath, buttonDataPath, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            // Both fields start with the stored values, so an unchanged OK rewrites the same
            // settings.
            textBoxQuikPath.Text = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_QUIKPATH);
            textBoxDataPath.Text = Util.GetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH);
        }

        private void buttonQuikPath_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "Quik! Forms (*.exe)|*.exe";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    textBoxQuikPath.Text = dialog.FileName;
                }
            }
        }

        private void buttonDataPath_Click(object sender, EventArgs e) {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog()) {
                // The browser opens at the folder currently typed, if there is one.
                dialog.SelectedPath = textBoxDataPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    textBoxDataPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            string quikPath = textBoxQuikPath.Text.Trim();
            // Trailing separators are dropped: "C:\Data\" is stored as "C:\Data". A path made only
            // of separators becomes empty and is refused.
            string dataPath = textBoxDataPath.Text.Trim().TrimEnd('\\', '/');
            // The program must be an existing file. The data folder only has to be non-empty; its
            // existence is not checked.
            if (!File.Exists(quikPath) || dataPath.Length == 0) {
                MessageBox.Show(this, SmartLinkForQuikForms.IDS_NoOpen, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Program splits the program path at its last backslash, so it is stored in that form.
            Util.SetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_QUIKPATH, quikPath.Replace('/', '\\'));
            Util.SetRegValue(SmartLinkForQuikForms.IDS_REGKEY_PATH, SmartLinkForQuikForms.IDS_REGVAL_PATH, dataPath);
            DialogResult = DialogResult.OK;
        }
    }
}
