/*
 * Makes up the rich-text note editor of the activity outcome form: a WebBrowser control named
 * webBrowser_Notes, driven by toolbar buttons, font combo boxes and color pickers, plus the
 * advice/record-tag and send-note controls beside it. Toolbar clicks go through small wrappers
 * that pass a command name to the hosted HTML document's ExecCommand, so formatting happens inside
 * the browser rather than in .NET code. The font combos and the editor's font state are kept in
 * step both ways. The _bUpdFontName and _bUpdFontSize flags stop a programmatic change to a combo
 * from being written back to the editor as if the user had made it. Almost every method catches
 * its own exceptions and logs them, so a failing command leaves the note unchanged instead of
 * closing the form.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using mshtml;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Form_RecordTags = Tortaza.SmartOffice.Client.SmartPost.Form_RecordTags;
using System.Drawing;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    public partial class Form_ActivityOutcome : Form
    {
        /// <summary>
        /// Each toolbar click handler has the same form: it calls one editor wrapper and logs any
        /// exception, so a click never throws into the WinForms message loop.
        /// </summary>
        private void button_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                this.Delete();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_OrderList_Click(object sender, EventArgs e)
        {
            try
            {
                this.OrderedList();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_UnorderedList_Click(object sender, EventArgs e)
        {
            try
            {
                this.UnorderedList();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_JustifyLeft_Click(object sender, EventArgs e)
        {
            try
            {
                this.JustifyLeft();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_JustifyCenter_Click(object sender, EventArgs e)
        {
            try
            {
                this.JustifyCenter();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_JustifyRight_Click(object sender, EventArgs e)
        {
            try
            {
                this.JustifyRight();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_JustifyFull_Click(object sender, EventArgs e)
        {
            try
            {
                this.JustifyFull();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Opens the color picker seeded with the current highlight color; the editor changes only
        /// if the user confirms the dialog.
        /// </summary>
        private void button_FontBkColor_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectBackColor();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Same flow as the background picker, but for the text color of the selection.
        /// </summary>
        private void button_FontColor_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectForeColor();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Inserts a horizontal rule at the caret through the browser's InsertHorizontalRule
        /// command.
        /// </summary>
        private void button_InsertLine_Click(object sender, EventArgs e)
        {
            try
            {
                this.InsertLine();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_SelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectAll();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void button_InsertParagraph_Click(object sender, EventArgs e)
        {
            try
            {
                this.InsertParagraph();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Applies the typed or chosen font name to the editor, unless UpdateFontFamily is only
        /// mirroring the editor's font into the combo.
        /// </summary>
        private void comboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_bUpdFontName)
                return;

            System.Drawing.FontFamily fontFamily;

            // The FontFamily constructor throws for a name that is not an installed family, so
            // free text typed into the combo is checked here before it reaches the editor.
            try
            {
                fontFamily = new System.Drawing.FontFamily(comboBox_Font.Text);
            }
            catch (Exception)
            {
                // The guard is raised before the text is restored so that the SelectedIndexChanged
                // raised by this assignment returns early instead of running this check again.
                _bUpdFontName = true;
                // GetName(0) gives the family name in the neutral language, so the combo falls
                // back to the font the editor already uses.
                comboBox_Font.Text = this.FontName.GetName(0);
                _bUpdFontName = false;
                return;
            }

            // Only a name that parsed into a real family gets this far, so FontName never receives
            // an invalid family from this handler.
            this.FontName = fontFamily;
        }
        /// <summary>
        /// Turns the combo text "1" to "7" into the matching FontSize value; the items come from
        /// PopulateFontSize, so they always parse, and Trim allows for spaces in text the user
        /// types.
        /// </summary>
        private void comboBox_FontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_bUpdFontSize)
                    return;

                switch (comboBox_FontSize.Text.Trim())
                {
                    case "1":
                        this.FontSize = FontSize.One;
                        break;
                    case "2":
                        this.FontSize = FontSize.Two;
                        break;
                    case "3":
                        this.FontSize = FontSize.Three;
                        break;
                    case "4":
                        this.FontSize = FontSize.Four;
                        break;
                    case "5":
                        this.FontSize = FontSize.Five;
                        break;
                    case "6":
                        this.FontSize = FontSize.Six;
                        break;
                    case "7":
                        this.FontSize = FontSize.Seven;
                        break;
                    // Any other text, such as "0" or "12", is treated as the largest size, Seven.
                    default:
                        this.FontSize = FontSize.Seven;
                        break;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Fills both font combos and then routes the CheckedChanged event of each toggle button to
        /// the matching form-level event, so listeners learn about toolbar state changes without
        /// subscribing to the buttons themselves.
        /// </summary>
        private void InitWebBrowserCtrl()
        {
            try
            {
                SetupEvents();
                PopulateFontFamily();
                PopulateFontSize();
                this.button_Bold.CheckedChanged += delegate
                {
                    // Each event is checked for null because it may have no subscribers; raising a
                    // null delegate would throw.
                    if (this.BoldChanged != null)
                        this.BoldChanged();
                };
                this.button_Italic.CheckedChanged += delegate
                {
                    if (this.ItalicChanged != null)
                        this.ItalicChanged();
                };
                this.button_Underln.CheckedChanged += delegate
                {
                    if (this.UnderlineChanged != null)
                        this.UnderlineChanged();
                };
                this.button_OrderedList.CheckedChanged += delegate
                {
                    if (this.OrderedListChanged != null)
                        this.OrderedListChanged();
                };
                this.button_UnorderedList.CheckedChanged += delegate
                {
                    if (this.UnorderedListChanged != null)
                        this.UnorderedListChanged();
                };
                this.button_LtJustify.CheckedChanged += delegate
                {
                    if (this.JustifyLeftChanged != null)
                        this.JustifyLeftChanged();
                };
                this.button_CntrJustify.CheckedChanged += delegate
                {
                    if (this.JustifyCenterChanged != null)
                        this.JustifyCenterChanged();
                };
                this.button_RtJustify.CheckedChanged += delegate
                {
                    if (this.JustifyRightChanged != null)
                        this.JustifyRightChanged();
                };
                this.button_FullJustify.CheckedChanged += delegate
                {
                    if (this.JustifyFullChanged != null)
                        this.JustifyFullChanged();
                };
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void SetupEvents()
        {
        }
        /// <summary>
        /// Parses a color string in one of two forms: "#RRGGBB" in hexadecimal, or a decimal
        /// integer whose low byte is red, as colors come back from the HTML document object model.
        /// For example "#FF8000" gives red 255, green 128, blue 0, and "32768" (0x008000) gives
        /// green 128. Parsing errors are not caught here and reach the caller.
        /// </summary>
        private System.Drawing.Color ConvertStringToColor(string clrs)
        {
            int red = 0;
            int green = 0;
            int blue = 0;

            if (clrs.StartsWith("#"))
            {
                // RGB
                int rgb = Convert.ToInt32(clrs.Substring(1), 16);

                red = (int)((rgb >> 16) & 0xFF);
                green = (int)((rgb >> 8) & 0xFF);
                blue = (int)(rgb & 0xFF);
            }
            else
            {
                // The decimal form stores blue in the high byte and red in the low byte, so the
                // shifts run the other way from the hex branch.
                int bgr = Convert.ToInt32(clrs);

                red = (int)(bgr & 0xFF);
                green = (int)((bgr >> 8) & 0xFF);
                blue = (int)((bgr >> 16) & 0xFF);
            }

            return System.Drawing.Color.FromArgb(red, green, blue);
        }
        /// <summary>
        /// Formats a color as "#RRGGBB" in uppercase hex, e.g. Color.FromArgb(255, 128, 0) becomes
        /// "#FF8000"; alpha is dropped. If formatting throws, the exception is logged and an empty
        /// string is returned.
        /// </summary>
        private string ConvertColorToString(System.Drawing.Color color)
        {
            string colorName = string.Empty;

            try
            {
                colorName = string.Format("#{0:X2}{1:X2}{2:X2}",
                   (int)color.R,
                   (int)color.G,
                   (int)color.B);;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }

            return colorName;
        }
        /// <summary>
        /// Shows a modal color dialog limited to its basic palette, starting from the color passed
        /// in. On OK it writes the chosen color back through the ref parameter and returns true. On
        /// Cancel the parameter is left as it was and it returns false. An exception during setup
        /// or display is logged and the method returns false.
        /// </summary>
        private bool ShowColorDialog(ref System.Drawing.Color color)
        {
            bool isColorSelected = false;

            try
            {
                using (System.Windows.Forms.ColorDialog colorDlg = new System.Windows.Forms.ColorDialog())
                {
                    // These settings keep the dialog to solid basic colors with no custom-color
                    // panel, so every color it returns can be written as a plain #RRGGBB value.
                    colorDlg.SolidColorOnly = true;
                    colorDlg.AllowFullOpen = false;
                    colorDlg.AnyColor = false;
                    colorDlg.FullOpen = false;
                    colorDlg.CustomColors = null;
                    colorDlg.Color = color;

                    if (colorDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        isColorSelected = true;
                        color = colorDlg.Color;
                    }
                    else
                    {
                        isColorSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }

            return isColorSelected;
        }
        /// <summary>
        /// Adds to the font combo only installed families whose names also appear in
        /// DesignInfo.FontFamilyList, so the user can pick only fonts that are both on this machine
        /// and on that list.
        /// </summary>
        private void PopulateFontFamily()
        {
            try
            {
                AutoCompleteStringCollection foldersSource = new AutoCompleteStringCollection();
                System.Drawing.FontFamily[] fontFamilies = System.Drawing.FontFamily.Families;
                DesignInfo design = new DesignInfo();

                //populate the default fonts in the dropdown list
                foreach (System.Drawing.FontFamily fontFamily in fontFamilies)
                {
                    if (design.FontFamilyList.Contains(fontFamily.Name))
                    {
                        comboBox_Font.Items.Add(fontFamily.Name);
                        foldersSource.Add(fontFamily.Name);
                    }
                }

                // Autocomplete is turned off, so typed font names are only checked when the
                // selection handler tries to build a FontFamily from them.
                comboBox_Font.AutoCompleteMode = AutoCompleteMode.None;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }


        }
        /// <summary>
        /// Adds the seven HTML font sizes as the strings "1" to "7", the same strings the two size
        /// switches in this form compare against.
        /// </summary>
        private void PopulateFontSize()
        {
            try
            {
                for (int i = 1; i <= 7; i++)
                {
                    comboBox_FontSize.Items.Add(i.ToString());
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void SetupKeyListener()
        {
        }

        /// <summary>
        /// Copies the editor's current font name into the font combo, for example after the caret
        /// moves into text with another font.
        /// </summary>
        private void UpdateFontFamily()
        {
            try
            {
                // Skipped while the combo has focus so the editor does not overwrite what the user
                // is typing.
                if (!comboBox_Font.Focused)
                {
                    System.Drawing.FontFamily fontFamily = this.FontName;

                    if (fontFamily != null)
                    {
                        string fontName = fontFamily.Name;

                        if (fontName != comboBox_Font.Text)
                        {
                            // The guard stays raised while the text changes and HtmlFontChanged
                            // runs, so the combo's SelectedIndexChanged does not push the same
                            // font back into the editor.
                            _bUpdFontName = true;
                            comboBox_Font.Text = fontName;

                            if (this.HtmlFontChanged != null)
                                this.HtmlFontChanged();

                            _bUpdFontName = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Mirrors the editor's FontSize value into the size combo as "1" to "7", using the same
        /// guard-and-notify pattern as UpdateFontFamily.
        /// </summary>
        private void UpdateFontSize()
        {
            try
            {
                if (!comboBox_FontSize.Focused)
                {
                    int fontSize;
                    switch (this.FontSize)
                    {
                        case FontSize.One:
                            fontSize = 1;
                            break;
                        case FontSize.Two:
                            fontSize = 2;
                            break;
                        case FontSize.Three:
                            fontSize = 3;
                            break;
                        case FontSize.Four:
                            fontSize = 4;
                            break;
                        case FontSize.Five:
                            fontSize = 5;
                            break;
                        case FontSize.Six:
                            fontSize = 6;
                            break;
                        case FontSize.Seven:
                            fontSize = 7;
                            break;
                        // NA maps to "0", which is not one of the combo's items, so the combo then
                        // shows text that matches no entry.
                        case FontSize.NA:
                            fontSize = 0;
                            break;
                        default:
                            fontSize = 7;
                            break;
                    }

                    string size = Convert.ToString(fontSize);
                    // The combo and listeners are only touched when the displayed text really
                    // differs, so repeated calls with no size change raise no HtmlFontSizeChanged.
                    if (size != this.comboBox_FontSize.Text)
                    {
                        _bUpdFontSize = true;
                        comboBox_FontSize.Text = size;

                        if (this.HtmlFontSizeChanged != null)
                            this.HtmlFontSizeChanged();

                        _bUpdFontSize = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Background color of the note body, read from and written to the body's inline style.
        /// </summary>
        private System.Drawing.Color BodyBackgroundColor
        {
            get
            {
                // A missing body, style or background value all lead to White, so callers never
                // get a null color.
                var style = _Document.body != null && _Document.body.style != null
                    ? _Document.body.style.backgroundColor
                    : null;

                return style != null
                    ? ConvertToColor(style.ToString())
                    : System.Drawing.Color.White;
            }
            set
            {
                // Writing is only done once the document has finished loading and has a body;
                // before that, assignments are ignored without an error.
                if (this.ReadyState == ReadyState.Complete &&
                    _Document.body != null &&
                    _Document.body.style != null)
                {
                    // Formatted as "#RRGGBB", e.g. Color.FromArgb(255, 255, 224) becomes
                    // "#FFFFE0", which the getter's hex branch reads back to the same color.
                    string hex = string.Format("#{0:X2}{1:X2}{2:X2}",
                    (int)value.R,
                    (int)value.G,
                    (int)value.B);
                    _Document.body.style.backgroundColor = hex;
                }
            }
        }

        /// <summary>
        /// The command wrappers below all call HtmlDocument.ExecCommand(command, showUI, value) on
        /// the current selection. If the browser has no document yet, the resulting exception is
        /// logged and nothing happens.
        /// </summary>
        private void Cut()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Cut", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Paste()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Paste", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Copy()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Copy", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void OrderedList()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("InsertOrderedList", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void UnorderedList()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("InsertUnorderedList", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void InsertParagraph()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("InsertParagraph", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void InsertLine()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("InsertHorizontalRule", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// CreateLink is run with no browser UI, so the given url is used as the link target
        /// directly.
        /// </summary>
        private void InsertLink(string url)
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("CreateLink", false, url);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void JustifyLeft()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("JustifyLeft", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void JustifyRight()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("JustifyRight", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void JustifyCenter()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("JustifyCenter", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void JustifyFull()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("JustifyFull", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Bold()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Bold", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Italic()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Italic", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Underline()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Underline", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Internal, not private, so other classes in the assembly can delete the current
        /// selection.
        /// </summary>
        internal void Delete()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Delete", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// This is the only wrapper that passes showUI as true, so the browser shows its own image
        /// dialog instead of taking a path from this code.
        /// </summary>
        private void InsertImage()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("InsertImage", true, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Indent()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Indent", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void Outdent()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("Outdent", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        private void SelectAll()
        {
            try
            {
                webBrowser_Notes.Document.ExecCommand("SelectAll", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Starts the dialog from the current text color so that cancelling leaves the selection as
        /// it was.
        /// </summary>
        private void SelectForeColor()
        {
            try
            {
                System.Drawing.Color fontcolor = this.EditorForeColor;

                if (this.ShowColorDialog(ref fontcolor))
                    this.EditorForeColor = fontcolor;

            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Same flow as SelectForeColor, but for EditorBackColor; the extra pair of braces has no
        /// effect.
        /// </summary>
        private void SelectBackColor()
        {
            {
                try
                {
                    System.Drawing.Color bkfontcolor = this.EditorBackColor;

                    if (this.ShowColorDialog(ref bkfontcolor))
                        this.EditorBackColor = bkfontcolor;
                }
                catch (Exception ex)
                {
                    SIManager.Instance.LogException(ex);
                }
            }
        }
        /// <summary>
        /// Same parsing as ConvertStringToColor, but any error is caught and logged. Red, green and
        /// blue are only assigned after parsing succeeds, so a null string or a value such as a
        /// color name gives black.
        /// </summary>
        private static System.Drawing.Color ConvertToColor(string clrs)
        {
            int red = 0;
            int green = 0;
            int blue = 0;

            try
            {

                if (clrs.StartsWith("#"))
                {
                    // RGB
                    int rgb = Convert.ToInt32(clrs.Substring(1), 16);

                    red = (int)((rgb >> 16) & 0xFF);
                    green = (int)((rgb >> 8) & 0xFF);
                    blue = (int)(rgb & 0xFF);
                }
                else
                {
                    int bgr = Convert.ToInt32(clrs);

                    red = (int)(bgr & 0xFF);
                    green = (int)((bgr >> 8) & 0xFF);
                    blue = (int)((bgr >> 16) & 0xFF);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }

            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Opens the record-tag dialog with the current advice selection and note, and takes its
        /// values back only when the dialog returns OK.
        /// </summary>
        private void linkLabel_Advice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Form_RecordTags frm = new Form_RecordTags();
                frm.SelectedAdviceIds = _SelectedAdviceIds;
                frm.SelectedAdvices = _SelectedAdvices;
                frm.RecordTagNote = _RecordTagNote;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _SelectedAdviceIds = frm.SelectedAdviceIds;
                    _SelectedAdvices = frm.SelectedAdvices;
                    _RecordTagNote = frm.RecordTagNote;
                }

                // The label is refreshed on OK and on Cancel alike: the chosen advice names joined
                // by ", ", or TXT_NONE when no advice ids are selected.
                if (_SelectedAdviceIds.Count > 0)
                    label_Advices.Text = string.Join(", ", _SelectedAdvices.ToArray());
                else
                    label_Advices.Text = ResourceHelper.TXT_NONE;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Does anything only when a DOL license is present. Checking the box enables the
        /// record-tag link. Unchecking it disables the link, clears the selected advice ids and
        /// resets the label.
        /// </summary>
        private void checkBox_Advice_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (SIManager.Instance.HasDolLicense)
                {
                    if (checkBox_Advice.Checked)
                    {
                        checkBox_Advice.Enabled = true;
                        linkLabel_Advice.Enabled = true;
                    }
                    else
                    {
                        linkLabel_Advice.Enabled = false;
                        _SelectedAdviceIds.Clear();
                        label_Advices.Text = ResourceHelper.TXT_NONE;
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Lays out the advice/record-tag controls and then enables or disables the note area
        /// according to chk_TrackOutcome.
        /// </summary>
        private void DisplayRecorTagRegion(bool display)
        {
            try
            {
                // When the region is not shown, all three controls are unchecked, disabled and
                // hidden, and nothing below runs, including the note-area toggle.
                if (!display)
                {
                    checkBox_Advice.Enabled = false;
                    checkBox_Advice.Checked = false;
                    linkLabel_Advice.Enabled = false;
                    checkBox_Advice.Visible = false;
                    linkLabel_Advice.Visible = false;
                    label_Advices.Visible = false;
                    return;
                }
                checkBox_Advice.Text = ResourceHelper.LBL_ADVICE;
                linkLabel_Advice.Text = ResourceHelper.LBL_RECORDTAGS;
                // The region is shown only when the SmartPadIsDolAdvice column of SmartPad is
                // exposed and a DOL license exists; otherwise it is hidden as in the display ==
                // false case.
                if (SIManager.Instance.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice") && SIManager.Instance.HasDolLicense)
                {
                    System.Drawing.Point point = linkLabel_Advice.Location;
                    checkBox_Advice.Visible = !SIManager.Instance.HideAdvicechkbox;
                    if (!checkBox_Advice.Visible)
                    {
                        // With the checkbox hidden, the link label moves into the checkbox's
                        // place, 5 pixels further left, so no gap is left.
                        linkLabel_Advice.Location = new System.Drawing.Point(checkBox_Advice.Location.X - 5, checkBox_Advice.Location.Y);
                    }

                    // Without a visible checkbox nothing else can enable the link, so it is
                    // enabled here; with the checkbox visible it waits for
                    // checkBox_Advice_CheckedChanged.
                    if (!checkBox_Advice.Visible)
                        linkLabel_Advice.Enabled = true;
                    else
                        linkLabel_Advice.Enabled = false;

                    if (!checkBox_Advice.Visible)
                    {
                        // The advice label takes the space the hidden checkbox used: it widens by
                        // the checkbox width and moves to where the link label was before the move
                        // above.
                        label_Advices.Width = label_Advices.Width + checkBox_Advice.Width;
                        label_Advices.Location = point;
                    }

                    linkLabel_Advice.Visible = true;
                    label_Advices.Visible = true;
                }
                else
                {
                    checkBox_Advice.Enabled = false;
                    checkBox_Advice.Checked = false;
                    linkLabel_Advice.Enabled = false;
                    checkBox_Advice.Visible = false;
                    linkLabel_Advice.Visible = false;
                    label_Advices.Visible = false;
                }

                // Tracking an outcome switches the HTML document into design mode so the note can
                // be edited. When tracking is off, the minutes and advice selection are cleared
                // and the editor becomes read-only and disabled.
                if (chk_TrackOutcome.Checked)
                {
                    txt_Minutesspent.Enabled = true;
                    checkBox_Advice.Enabled = true;
                    if (!checkBox_Advice.Visible)
                    {
                        linkLabel_Advice.Enabled = true;
                    }
                    _Document.designMode = "On";
                    panel_notes.Enabled = true;

                }
                else
                {
                    txt_Minutesspent.Enabled = false;
                    txt_Minutesspent.Text = string.Empty;
                    checkBox_Advice.Enabled = false;
                    linkLabel_Advice.Enabled = false;
                    _SelectedAdviceIds.Clear();
                    label_Advices.Text = ResourceHelper.TXT_NONE;
                    _Document.designMode = "Off";
                    panel_notes.Enabled = false;
                }

                // A link text longer than 12 characters needs more room, so the advice label
                // shrinks by 25 pixels and moves 25 pixels right; e.g. width 200 at x 100 becomes
                // width 175 at x 125.
                if (linkLabel_Advice.Text.Length > 12)
                {
                    int width = label_Advices.Width - 25;
                    label_Advices.Size = new System.Drawing.Size(width, label_Advices.Height);
                    label_Advices.Location = new System.Drawing.Point(label_Advices.Location.X + 25, label_Advices.Location.Y);
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }
        private void chk_SendNote_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Sets the default font and size once the form is first shown. Setting SelectedIndex
        /// raises SelectedIndexChanged, which applies them to the editor. If "Times New Roman" is
        /// not in the filtered list, IndexOf returns -1 and the combo is left with no selection.
        /// </summary>
        private void Form_ActivityOutcome_Shown(object sender, EventArgs e)
        {
            comboBox_Font.SelectedIndex = comboBox_Font.Items.IndexOf("Times New Roman");
            comboBox_FontSize.SelectedIndex = comboBox_FontSize.Items.IndexOf("3");
        }
        /// <summary>
        /// Checking the box opens the user picker and shows the chosen contact names; unchecking
        /// clears the names and the alert request.
        /// </summary>
        private void chk_SendNote_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (((CheckBox)sender).Checked)
                {
                    FormUsers frmUsers = new FormUsers();
                    frmUsers.FromOutcomeWindow = true;
                    frmUsers.ShowDialog();
                    StringBuilder selectedUserNames = new StringBuilder();
                    // Each selected row contributes its "Contact Name" cell followed by ", ", e.g.
                    // rows X and Y build "X, Y, ".
                    foreach (System.Windows.Forms.DataGridViewRow drv in frmUsers.SelectedUsers.Values)
                    {
                        selectedUserNames.Append(Convert.ToString(drv.Cells["Contact Name"].Value));
                        selectedUserNames.Append(", ");
                    }
                    // The last two characters, the trailing ", ", are cut off, turning "X, Y, "
                    // into "X, Y". With no users the builder is empty and the label keeps its old
                    // text.
                    if (selectedUserNames.Length > 1)
                        label_users.Text = selectedUserNames.ToString(0, selectedUserNames.Length - 2);

                    // The alert request is copied from the picker whatever result the dialog
                    // closed with.
                    _AlertRequest = frmUsers.AlertRequest;
                }
                else
                {
                    label_users.Text = string.Empty;
                    _AlertRequest = string.Empty;
                    _siManager.LogMessage("Clear Btn Invoked");
                }
            }
            catch (Exception ex)
            {
                _siManager.LogException(ex);
            }
        }

        #region Dispose

        /// <summary>
        /// Disposes the components container, if any, only when disposing is true, and leaves the
        /// rest of the cleanup to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion
    }
}
