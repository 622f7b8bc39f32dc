/*
 * Shows the letter title, page count and, when printing, the selected printer, then records which
 * of three buttons closed the dialog. The caller must set the write-only properties before showing
 * the form, because Load copies them into the labels and arranges the buttons from them.
 * Afterwards SelectedOption reads 0 for Preview Next, 1 for Send or Save/Print, and 2 for Cancel.
 * Once shown, the window is focused and flashed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tortaza.SmartOffice.Client.SmartBinder;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    /// <summary>
    /// Description     : This form display the buttons for user action
    /// </summary>
    public partial class FormSelectOption : Form
    {
        private readonly int MARGIN_OFFSET = 3;

        private bool _sendEmail = true;
        /// <summary>
        /// Starts at 0, so closing through the window's close box reports the same value as Preview
        /// Next.
        /// </summary>
        private int _selectedOption = 0;
        /// <summary>
        /// When true, Load hides Preview Next and moves the remaining two buttons left.
        /// </summary>
        private bool _finished = true;

        private string _printerSelected = string.Empty;
        private string _noOfPages = string.Empty;
        private string _letterTitle = string.Empty;
        private eLetterType _letterType = eLetterType.LETTER;

        public bool SendEmail
        {
            set
            {
                _sendEmail = value;
            }
        }


        public bool Finished
        {
            set
            {
                _finished = value;
            }
        }

        public int SelectedOption
        {
            get
            {
                return _selectedOption;
            }
        }

        public string PrinterSelected
        {
            set
            {
                _printerSelected = value;
            }
        }

        public string PageCount
        {
            set
            {
                _noOfPages = value;
            }
        }

        public string LetterTitle
        {
            set
            {
                _letterTitle = value;
            }
        }

        public eLetterType LetterType
        {
            set
            {
                _letterType = value;
            }
        }

        public FormSelectOption()
        {
            InitializeComponent();

        }
        #region Event Handlers...
        private void FormSelectOption_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = ResourceHelper.APP_NAME;
                
                this.Icon = Resources.ezlogo;
                this.button_Cancel.Text = ResourceHelper.FRM_BTN_TXT_CANCEL;

                this.button_PreviewNext.Text = ResourceHelper.FRM_BTN_TXT_PREVNEXT;

                label_LetterTitle_Disp.Text = ResourceHelper.FRM_LBL_LETTER_TITLE;
                label_NoOfPages_Disp.Text = ResourceHelper.FRM_OPTION_LBL_PAGECOUNT;
                label_Printer_Disp.Text = ResourceHelper.FRM_OPTION_LBL_SELPRINTER;

                label_Printer_Text.Text = _printerSelected;
                label_NoOfPages_Text.Text = _noOfPages;
                label_LetterTitle_Text.Text = _letterTitle;
                if (_sendEmail)
                {
                    label_Printer_Text.Visible = false;
                    label_Printer_Disp.Visible = false;
                    // With the printer row hidden, the form shrinks by twice the label height: 13
                    // × 2 = 26 pixels.
                    this.Height -= label_Printer_Disp.Height * 2;

                    this.button_Send.Text = ResourceHelper.FRM_BTN_TXT_SEND;
                }
                else
                {
                    this.button_Send.Text = ResourceHelper.FRM_BTN_TXT_SAVE_PRINT;
                }

                if (_finished)
                {
                    this.button_PreviewNext.Visible = false;
                    // With the designer positions, x1 = 19 + 94/2 + 9 = 75 and x2 = 144 + 94/2 +
                    // 18 = 209. Send moves to 75 and Cancel to 209, filling the gap left by the
                    // hidden button.
                    int x1 = button_PreviewNext.Location.X + (button_PreviewNext.Size.Width / 2) + (MARGIN_OFFSET * 3);
                    int x2 = button_Send.Location.X + (button_Send.Size.Width / 2) + (MARGIN_OFFSET * 6);
                    this.button_Send.Location = new Point(x1, this.button_Send.Location.Y);
                    this.button_Cancel.Location = new Point(x2, this.button_Cancel.Location.Y);
                }

            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }

        }

        private void button_PreviewNext_Click(object sender, EventArgs e)
        {
            _selectedOption = 0;
            this.Close();
        }

        private void button_Send_Click(object sender, EventArgs e)
        {
            _selectedOption = 1;
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                 _selectedOption = 2;

                this.Close();
            }
            catch (Exception ex)
            {
                SIHelper.Instance.LogException(ex);
            }
        }

        private void FormSelectOption_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load so that focusing and flashing act on a window that is
            // already on screen.
            SetFocus();
        }
        #endregion

        #region Help functions

        void SetFocus()
        {
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.SetFocus(this.Handle);
            Tortaza.SmartOffice.Client.SmartOfficeClientLib.Windows.Display.FlashWindow(this.Handle, 2);
        }
        #endregion
    }
}
