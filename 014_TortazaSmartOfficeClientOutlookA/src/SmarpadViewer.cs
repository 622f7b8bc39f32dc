/*
 * Runs a modal note editor: a WebBrowser control in design mode edits the HTML body, and the
 * controls beside it hold the memo date and time, keyword, link target, privacy flag and advice
 * tags. The constructor builds the controls, loads a blank document and keeps its MSHTML view in
 * _Document, which every command-state query then reads. The caller sets properties before showing
 * the form, and the Load handler reads them to fill labels, lookups and edit rights before
 * starting a 200 ms timer. Each tick waits for the document to finish loading, then copies the
 * bold, list, alignment and font states at the caret into the toolbar, using the _bUpdFontName and
 * _bUpdFontSize flags so that syncing a combo does not write back into the document. Toolbar and
 * context-menu clicks go through ExecCommand wrappers, and OK sets DialogResult only after the
 * body is non-empty and the date parses, so the caller can then read Note, MemoDate and the rest.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using mshtml;
using Tortaza.SmartOffice.Client.SmartPost.Constants;
using Form_RecordTags = Tortaza.SmartOffice.Client.SmartPost.Form_RecordTags;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    /// <summary>
    /// Modal dialog. Callers fill its properties, call ShowDialog, and read the edited values back
    /// when the result is OK.
    /// </summary>
    internal class SmarpadViewer : Form
    {
        #region Fields (10)

        /// <summary>
        /// Set once in SetupBrowser from the browser's DomDocument. The query methods, ReadyState,
        /// SelectionType and the font and colour getters dereference it, so the timer must not tick
        /// before SetupBrowser has run.
        /// </summary>
        private IHTMLDocument2 _Document;
        /// <summary>
        /// Only seeds the date text box in the constructor; after that the date lives in
        /// textBox_MemoDate and dtMenoTime.
        /// </summary>
        private DateTime _memoDate = DateTime.Today;
        /// <summary>
        /// Read in Load and DocumentCompleted: a new note gets the "New" heading prefix and full
        /// edit rights even when the user lacks the modify permission.
        /// </summary>
        private bool _isNewNote;
        /// <summary>
        /// Same role as _isNewNote for activity notes; it only changes the heading when
        /// _isActivityNoteview is also set.
        /// </summary>
        private bool _isNewActivityNote;
        /// <summary>
        /// Read by PopulateLinkwith during Load, so it must be assigned before ShowDialog for the
        /// "linked with" label to reflect it.
        /// </summary>
        private string _ParentLinkID = string.Empty;
        /// <summary>
        /// Compared against fixed table id strings in PopulateLinkwith. A matching id overrides the
        /// text derived from _ParentLinkID.
        /// </summary>
        private string _ParentLinkTableID = string.Empty;
        /// <summary>
        /// Appended to the heading in Load and used in the subject of the send-note alert.
        /// </summary>
        private string _FullName = string.Empty;
        private string _contactId = string.Empty;
        /// <summary>
        /// Re-entrancy guard. It is true while UpdateFontFamily or the font-name fallback sets
        /// comboBox_Font.Text, so that the SelectedIndexChanged handler does not apply the font
        /// back to the document.
        /// </summary>
        private bool _bUpdFontName;
        /// <summary>
        /// Re-entrancy guard for the size combo, set by UpdateFontSize around its Text assignment.
        /// </summary>
        private bool _bUpdFontSize;
        /// <summary>
        /// Makes SetupKeyListener attach Body_KeyDown only once. It stays false if attaching fails,
        /// so the next tick retries.
        /// </summary>
        private bool _bSetup;
        /// <summary>
        /// Marks that the first timer tick has already hooked FormClosed, so the handler is added
        /// only once per form.
        /// </summary>
        private bool _bInitTimer;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Heading;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_MemoDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label_CreatedBy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label_Copyright;
        private System.Windows.Forms.DateTimePicker dtMenoTime;
        private System.Windows.Forms.CheckBox chk_MakePrivate;
        private System.Windows.Forms.Panel pnl_Details;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel_ToolStrip;
        private System.Windows.Forms.ContextMenuStrip ContextMenuSmartOffice;
        private System.Windows.Forms.ToolStripMenuItem button_Cut;
        private System.Windows.Forms.ToolStripMenuItem button_Copy;
        private System.Windows.Forms.ToolStripMenuItem button_Paste;
        private System.Windows.Forms.WebBrowser webBrowser_SmartViewer;
        private System.Windows.Forms.ComboBox comboBox_Keywords;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox comboBox_Font;
        private System.Windows.Forms.ToolStripComboBox comboBox_FontSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton button_Bold;
        private System.Windows.Forms.ToolStripButton button_Underln;
        private System.Windows.Forms.ToolStripButton button_Italic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton button_FontColor;
        private System.Windows.Forms.ToolStripButton button_BkColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton button_LtJustify;
        private System.Windows.Forms.ToolStripButton button_CntrJustify;
        private System.Windows.Forms.ToolStripButton button_RtJustify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton button_OrderedList;
        private System.Windows.Forms.ToolStripButton button_UnorderedList;
        private System.Windows.Forms.ToolStripButton button_Outdent;
        private System.Windows.Forms.ToolStripButton button_Indent;
        private System.Windows.Forms.ToolStripButton button_FullJustify;
        private System.Windows.Forms.ToolStripMenuItem button_Delete;
        private System.Windows.Forms.ToolStripMenuItem button_InsertLine;
        private System.Windows.Forms.ToolStripMenuItem button_InsertHyperlink;
        private System.Windows.Forms.ToolStripMenuItem button_InsertParagraph;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem button_SelectAll;
        private System.Windows.Forms.CheckBox chk_SendNote;
        private System.Windows.Forms.LinkLabel linkLabel_Advice;
        private System.Windows.Forms.CheckBox checkBox_Advice;
        private System.Windows.Forms.Label label_Advices;
       
        private DateTime _dtLastSplash = DateTime.Now;

        /// <summary>
        /// Raised at the end of every timer tick that finds the document complete, after the
        /// toolbar state has been refreshed.
        /// </summary>
        internal event TickDelegate TickEvent;
        internal delegate void TickDelegate();
        /// <summary>
        /// Raised by Body_KeyDown for Enter without Shift. A subscriber can set Cancel to keep the
        /// browser from inserting the line break.
        /// </summary>
        internal event EventHandler<EnterKeyEventArgs> EnterKeyEvent;
        /// <summary>
        /// Carries the subscriber's decision back to Body_KeyDown. A fresh instance is created per
        /// key press, so Cancel starts false each time.
        /// </summary>
        internal class EnterKeyEventArgs : EventArgs
        {
            #region Fields (1)

            /// <summary>
            /// Backing field for Cancel. False means the Enter key is processed normally.
            /// </summary>
            private bool _cancel;

            #endregion Fields

            #region Properties (1)

            /// <summary>
            /// When set to true by an EnterKeyEvent handler, Body_KeyDown sets ReturnValue to false
            /// and the browser ignores that Enter.
            /// </summary>
            internal bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }

            #endregion Properties
        }

        /// <summary>
        /// These nine events and IsLinkChanged are forwarded from the toolbar items' CheckedChanged
        /// in InitWebBrowserCtrl. Because the timer sets Checked on every tick, they fire only when
        /// the caret's formatting state actually flips.
        /// </summary>
        internal event MethodInvoker BoldChanged;
        internal event MethodInvoker ItalicChanged;
        internal event MethodInvoker UnderlineChanged;
        internal event MethodInvoker OrderedListChanged;
        internal event MethodInvoker UnorderedListChanged;
        internal event MethodInvoker JustifyLeftChanged;
        internal event MethodInvoker JustifyCenterChanged;
        internal event MethodInvoker JustifyRightChanged;
        internal event MethodInvoker JustifyFullChanged;
        internal event MethodInvoker IsLinkChanged;
        /// <summary>
        /// Raised by UpdateFontFamily and UpdateFontSize only when the timer finds the document
        /// font differs from the combo text and rewrites it.
        /// </summary>
        internal event MethodInvoker HtmlFontChanged;
        internal event MethodInvoker HtmlFontSizeChanged;
        /// <summary>
        /// Ids of the chosen advice tags. They are handed to Form_RecordTags and replaced by its
        /// lists on OK; unchecking the advice box or checking Private clears this list.
        /// </summary>
        private List<string> _SelectedAdviceIds = new List<string>();
        private List<string> _SelectedAdvices = new List<string>();
        /// <summary>
        /// Free text handed to and taken back from the record tags dialog together with the two
        /// advice lists.
        /// </summary>
        private string _RecordTagNote = string.Empty;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// InitializeComponent must run first because InitWebBrowserCtrl wires events on, and loads
        /// a document into, the controls it creates.
        /// </summary>
        internal SmarpadViewer()
        {
            InitializeComponent();
            InitWebBrowserCtrl();
            // The quoted slashes are literal, so the text is always month/day/year with '/'
            // whatever the current culture's separator is; OnValidateDate splits on '/' and
            // depends on that order.
            textBox_MemoDate.Text = _memoDate.ToString("MM'/'dd'/'yyyy");
        }

        #endregion Constructors

        #region Properties (50)

        internal string FullName
        {
            set
            {
                _FullName = value;
            }
        }

        /// <summary>
        /// The getter returns the body's inner HTML. The setter replaces the body content when a
        /// body exists; otherwise it reloads the browser with a whole document wrapped around the
        /// value.
        /// </summary>
        internal string Note
        {
            get
            {
                return webBrowser_SmartViewer.Document.Body.InnerHtml;
            }
            set
            {
                if (webBrowser_SmartViewer.Document.Body != null)
                {
                    webBrowser_SmartViewer.Document.Body.InnerHtml = value;
                }
                else
                {
                    webBrowser_SmartViewer.DocumentText = "<html><body>" + value + "</body></html>";
                }
            }
        }

        /// <summary>
        /// Returns the combo's text, which can be typed free text rather than one of the items
        /// filled by FillKeywords.
        /// </summary>
        internal string Keyword
        {
            get
            {
                return comboBox_Keywords.Text;
            }
            set
            {
                comboBox_Keywords.Text = value;
            }
        }
        /// <summary>
        /// Used only as the alert subject when sending an activity note from OnSave.
        /// </summary>
        internal string ActivitySubject { get; set; }

        /// <summary>
        /// The picker holds both halves: OnValidateDate puts the typed date into it while keeping
        /// its time, so this getter returns the combined date and time.
        /// </summary>
        internal DateTime MemoDate
        {
            get
            {
                return dtMenoTime.Value;
            }
            set
            {
                // The picker rejects values outside its allowed range. The exception is logged and
                // both the picker and the date text stay unchanged.
                try
                {
                    dtMenoTime.Value = value;
                    textBox_MemoDate.Text = value.ToString("MM'/'dd'/'yyyy");
                }
                catch (Exception ex)
                {
                    SIManager.Instance.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Checking Private clears and disables the advice controls through
        /// chk_MakePrivate_CheckedChanged, so setting this to true before Load also affects the
        /// advice UI.
        /// </summary>
        internal bool MakePrivate
        {
            get
            {
                return chk_MakePrivate.Checked;
            }
            set
            {
                chk_MakePrivate.Checked = value;
            }
        }


        /// <summary>
        /// Write-only; shown in the "By" label and not read back.
        /// </summary>
        internal string CreatedBy
        {
            set
            {
                label_CreatedBy.Text = value;
            }
        }

        /// <summary>
        /// Exposes the live list object. Replacing it here replaces what the record tags dialog
        /// receives next.
        /// </summary>
        internal List<string> SelectedAdviceIds
        {
            get
            {
                return _SelectedAdviceIds;
            }
            set
            {
                _SelectedAdviceIds = value;
            }
        }

        /// <summary>
        /// Display names of the chosen advice tags, joined with ", " into label_Advices in Load and
        /// after the record tags dialog.
        /// </summary>
        internal List<string> SelectedAdvices
        {
            get
            {
                return _SelectedAdvices;
            }
            set
            {
                _SelectedAdvices = value;
            }
        }

        internal string RecordTagNote
        {
            get
            {
                return _RecordTagNote;
            }
            set
            {
                _RecordTagNote = value;
            }
        }

        internal string ContactId
        {
            get
            {
                return _contactId;
            }
            set
            {
                _contactId = value;
            }
        }

        /// <summary>
        /// The Is* queries ask MSHTML whether the command's state is on at the current selection.
        /// The timer copies them into the toolbar's Checked flags every tick.
        /// </summary>
        internal bool IsJustifyLeft()
        {
            return _Document.queryCommandState("JustifyLeft");
        }

        internal bool IsJustifyRight()
        {
            return _Document.queryCommandState("JustifyRight");
        }

        internal bool IsJustifyCenter()
        {
            return _Document.queryCommandState("JustifyCenter");
        }

        internal bool IsJustifyFull()
        {
            return _Document.queryCommandState("JustifyFull");
        }

        internal bool IsBold()
        {
            return _Document.queryCommandState("Bold");
        }

        internal bool IsItalic()
        {
            return _Document.queryCommandState("Italic");
        }

        internal bool IsUnderline()
        {
            return _Document.queryCommandState("Underline");
        }

        /// <summary>
        /// Reports true when the caret is inside an ordered list, which is why the command name is
        /// the insert command.
        /// </summary>
        internal bool IsOrderedList()
        {
            return _Document.queryCommandState("InsertOrderedList");
        }

        internal bool IsUnorderedList()
        {
            return _Document.queryCommandState("InsertUnorderedList");
        }

        /// <summary>
        /// Write-only flag read in Load and DocumentCompleted. Set it before ShowDialog.
        /// </summary>
        internal bool IsNewNote
        {
            set
            {
                _isNewNote = value;
            }
        }

        internal bool IsNewActivityNote
        {
            set
            {
                _isNewActivityNote = value;
            }
        }
        /// <summary>
        /// True switches Load to the activity-note layout: another heading, a hidden Private box
        /// and hidden link labels, and controls moved up 36 px.
        /// </summary>
        private bool _isActivityNoteview;
        internal bool IsActivityNoteView
        {
            set
            {
                _isActivityNoteview = value;
            }
        }


        /// <summary>
        /// Getter is null-safe and yields an empty string when there is no document or body. Unlike
        /// Note, the setter does nothing when the body is missing.
        /// </summary>
        internal string BodyHtml
        {
            get
            {
                string _BodyHtml = string.Empty;
                if (webBrowser_SmartViewer.Document != null
                    && webBrowser_SmartViewer.Document.Body != null)
                    _BodyHtml = webBrowser_SmartViewer.Document.Body.InnerHtml;
                return _BodyHtml;
            }

            set
            {
                // Assigning inner HTML replaces all formatting in the body at once.
                if (webBrowser_SmartViewer.Document.Body != null)
                    webBrowser_SmartViewer.Document.Body.InnerHtml
                        = value;
            }
        }

        /// <summary>
        /// Plain-text view of the body. Setting it replaces any markup with the given text, which
        /// the browser escapes.
        /// </summary>
        internal string BodyText
        {
            get
            {
                string bodytext = string.Empty;
                if (webBrowser_SmartViewer.Document != null
                    && webBrowser_SmartViewer.Document.Body != null)
                    bodytext = webBrowser_SmartViewer.Document.Body.InnerText;
                return bodytext;
            }

            // Silently ignored when the document has no body yet.
            set
            {
                if (webBrowser_SmartViewer.Document.Body != null)
                    webBrowser_SmartViewer.Document.Body.InnerText
                        = value;
            }
        }

        internal string ParentLinkID
        {
            get
            {
                return _ParentLinkID;
            }
            set
            {
                _ParentLinkID = value;
            }
        }

        internal string ParentLinkTableID
        {
            get
            {
                return _ParentLinkTableID;
            }
            set
            {
                _ParentLinkTableID = value;
            }
        }

        /// <summary>
        /// Maps MSHTML's readyState string without regard to case; any unknown string counts as
        /// Uninitialized. The font and colour getters return defaults unless this is Complete.
        /// </summary>
        internal ReadyState ReadyState
        {
            get
            {
                switch (_Document.readyState.ToLower())
                {
                    case "uninitialized":
                        return ReadyState.Uninitialized;
                    case "loading":
                        return ReadyState.Loading;
                    case "loaded":
                        return ReadyState.Loaded;
                    case "interactive":
                        return ReadyState.Interactive;
                    case "complete":
                        return ReadyState.Complete;
                    default:
                        return ReadyState.Uninitialized;
                }
            }
        }

        /// <summary>
        /// Maps the selection type string; an empty caret and unknown types both count as None,
        /// which makes LinksInSelection return false.
        /// </summary>
        internal SelectionType SelectionType
        {
            get
            {
                switch (_Document.selection.type.ToLower())
                {
                    case "text":
                        return SelectionType.Text;
                    case "control":
                        return SelectionType.Control;
                    case "none":
                        return SelectionType.None;
                    default:
                        return SelectionType.None;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal FontSize FontSize
        {
            get
            {
                // Before the document is complete the size is reported as NA, and UpdateFontSize
                // turns that into "0".
                if (this.ReadyState != ReadyState.Complete) return FontSize.NA;

                // MSHTML reports HTML font sizes 1 to 7 as a value whose string form is the digit;
                // anything else becomes NA.
                switch (_Document.queryCommandValue("FontSize").ToString())
                {
                    case "1": return FontSize.One;
                    case "2": return FontSize.Two;
                    case "3": return FontSize.Three;
                    case "4": return FontSize.Four;
                    case "5": return FontSize.Five;
                    case "6": return FontSize.Six;
                    case "7": return FontSize.Seven;
                    default: return FontSize.NA;
                }
            }
            // Converts the enum back to the 1-7 HTML size; NA or any other value falls back to 7,
            // the largest size.
            set
            {
                int nSize;

                switch (value)
                {
                    case FontSize.One: nSize = 1; break;
                    case FontSize.Two: nSize = 2; break;
                    case FontSize.Three: nSize = 3; break;
                    case FontSize.Four: nSize = 4; break;
                    case FontSize.Five: nSize = 5; break;
                    case FontSize.Six: nSize = 6; break;
                    case FontSize.Seven: nSize = 7; break;
                    default: nSize = 7; break;
                }

                // Applies to the current selection or the insertion point, not to the whole body.
                webBrowser_SmartViewer.Document.ExecCommand("FontSize", false, nSize.ToString());
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal FontFamily FontName
        {
            // Returns null before the document is complete or when the query value is not a
            // string, so callers must null-check.
            get
            {
                if (this.ReadyState != ReadyState.Complete) return null;
                // Using "as" yields null, rather than throwing, when MSHTML returns a non-string
                // value.
                string FaceName = (_Document.queryCommandValue("FontName")) as string;
                if (FaceName == null) return null;
                // The FontFamily constructor throws ArgumentException when no installed family has
                // this name; UpdateFontFamily's catch logs it.
                return new FontFamily(FaceName);
            }
            set
            {
                if (value != null)
                {
                    webBrowser_SmartViewer.Document.ExecCommand("FontName", false, value.Name);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal Color EditorForeColor
        {
            get
            {
                // Defaults to black while loading, so the colour dialog opened by SelectForeColor
                // starts from black.
                if (this.ReadyState != ReadyState.Complete) return Color.Black;

                // The query value is handed to ConvertToColor as text and parsed as either
                // "#RRGGBB" or a decimal integer.
                return ConvertToColor(_Document.queryCommandValue("ForeColor").ToString());
            }
            set
            {
                // Formats as "#RRGGBB" with two hex digits per channel; for example R=255, G=128,
                // B=0 gives "#FF8000". Alpha is dropped.
                string clr = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                webBrowser_SmartViewer.Document.ExecCommand("ForeColor", false, clr);
            }
        }

        [System.ComponentModel.Browsable(false)]
        internal Color EditorBackColor
        {
            get
            {
                // Defaults to white while loading.
                if (this.ReadyState != ReadyState.Complete) return Color.White;

                return ConvertToColor(_Document.queryCommandValue("BackColor").ToString());
            }
            set
            {
                string clr = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                webBrowser_SmartViewer.Document.ExecCommand("BackColor", false, clr);
            }
        }

        /// <summary>
        /// Reads the body's inline style, not the selection, and returns white when no inline
        /// background is set.
        /// </summary>
        private Color BodyBackgroundColor
        {
            get
            {

                // All three checks are needed because body and style are null until a document is
                // loaded, and backgroundColor is null when unset.
                if (_Document.body != null && _Document.body.style != null && _Document.body.style.backgroundColor != null)
                {
                    return ConvertToColor(_Document.body.style.backgroundColor.ToString());
                }
                else
                {
                    return Color.White;
                }

            }
            set
            {
                // Ignored until the document is complete, because before that there is no body
                // whose style could be set.
                if (this.ReadyState != ReadyState.Complete) return;

                if (_Document.body != null && _Document.body.style != null)
                {
                    string clrs = string.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                    _Document.body.style.backgroundColor = clrs;
                }
            }
        }

        #endregion Properties

        #region Methods (41)

        /// <summary>
        /// Runs once, when the form is first shown. By then the caller has set the properties, so
        /// it localises texts, fills lookups, chooses the layout and edit rights, and starts the
        /// timer. Any exception is logged and its message replaces the editor content.
        /// </summary>
        private void SmarpadViewer_Load(object sender, EventArgs e)
        {
            try
            {
                label1.Text = ResourceHelper.TXT_NOTE;
                label2.Text = ResourceHelper.LBL_SPVIEW_LABEL2;
                label3.Text = ResourceHelper.LBL_SPVIEW_LABEL3;
                label5.Text = ResourceHelper.LBL_SPVIEW_LABEL5;
                label4.Text = ResourceHelper.LBL_SPVIEW_LABEL4;
                chk_SendNote.Text = ResourceHelper.CHK_SENDNOTE;
                // The heading is built in steps: the note caption plus _FullName, then the "new"
                // prefix. The activity view block below overwrites it entirely.
                this.Text = ResourceHelper.TXT_FORMREGION_HEADING;
                label_Heading.Text = ResourceHelper.TXT_NOTE;
                // Empty by default, so without FullName the heading is just the note caption.
                label_Heading.Text += _FullName;

                // For a new note the heading becomes TXT_NEW, a space, then caption plus name.
                if (_isNewNote)
                {
                    label_Heading.Text = ResourceHelper.TXT_NEW + " " + label_Heading.Text;
                }
                checkBox_Advice.Text = ResourceHelper.LBL_ADVICE;
                linkLabel_Advice.Text = ResourceHelper.LBL_RECORDTAGS;
                chk_MakePrivate.Text = ResourceHelper.CHK_SPVIEW_MAKEPRIVATE;
                button_Cancel.Text = ResourceHelper.BTN_CANCEL;
                button_Ok.Text = ResourceHelper.BTN_OK;
                label_Copyright.Text = "\x00A9 2000-" + DateTime.Now.Year +
                                    " Tortaza, Inc. " + ResourceHelper.TXT_COPYRIGHT;


                // Both read fields that the caller sets before ShowDialog: the lookup settings
                // document and the parent link ids.
                FillKeywords();
                PopulateLinkwith();

                // Setting SelectedIndex raises SelectedIndexChanged, whose handler applies this
                // font and size to the document. IndexOf returns -1 when the font is not in the
                // filtered list, which leaves no selection.
                comboBox_Font.SelectedIndex = comboBox_Font.Items.IndexOf("Times New Roman");
                comboBox_FontSize.SelectedIndex = comboBox_FontSize.Items.IndexOf("2");

                // The activity layout hides two rows' worth of content, so it moves the send-note
                // box up 36 px and shrinks the panel by the same amount to leave no gap.
                if (_isActivityNoteview)
                {
                    if (_isNewActivityNote)
                    {
                        label_Heading.Text = ResourceHelper.TXT_NEWACTIVITYNOTE;
                    }
                    else
                    {
                        label_Heading.Text = ResourceHelper.TXT_ACTIVITYNOTES;
                        
                    }
                    // Private does not apply to activity notes, so the checkbox is hidden;
                    // chk_SendNote then takes its row.
                    chk_MakePrivate.Visible = false;
                    label2.Text = ResourceHelper.TXT_CREATEDON + "/" + ResourceHelper.COL_ACTHISTORY_TIME;
                    label4.Visible = false;
                    label6.Visible = false;
                    // The 36 px shift matches the panel shrink on the next line; the advice
                    // controls get the same shift further down.
                    chk_SendNote.Location = new Point(chk_SendNote.Location.X, chk_SendNote.Location.Y - 36);
                    pnl_Details.Height = pnl_Details.Height - 36;
                }

                // Started here rather than in the constructor, so polling begins only once the
                // form is loading; the tick handler still waits for ReadyState Complete.
                timer1.Start();

                webBrowser_SmartViewer.Select();
                webBrowser_SmartViewer.Focus();
                // Editing is allowed when the user has modify rights for the notes module or the
                // note is new. The browser's design mode is chosen by the same condition in
                // DocumentCompleted.
                if (SIManager.Instance.ShowModifyButton(Constants.eSOModuleID.eSONOTESMODULE) || _isNewNote || _isNewActivityNote)
                {
                    toolStrip1.Enabled = true;
                    pnl_Details.Enabled = true;
                    textBox_MemoDate.Enabled = true;
                    dtMenoTime.Enabled = true;
                    comboBox_Keywords.Enabled = true;
                    chk_MakePrivate.Enabled = true;
                    chk_SendNote.Enabled = true;
                }
                else
                {
                    toolStrip1.Enabled = false;
                    pnl_Details.Enabled = false;
                    textBox_MemoDate.Enabled = false;
                    dtMenoTime.Enabled = false;
                    comboBox_Keywords.Enabled = false;
                    chk_MakePrivate.Enabled = false;
                    chk_SendNote.Enabled = false;
                }
                // The time picker is sized from the width of a sample time in the theme font, plus
                // a fixed 37 px.
                Size size = TextRenderer.MeasureText("12: 59 AM", ColorTheme.Instance.Font);
                size.Width += 37;
                dtMenoTime.Size = size;

                // Advice controls appear only when the column is exposed and the licence is
                // present; otherwise all three are hidden and disabled in the else branch.
                if (SIManager.Instance.IsColumnExposed("SmartPad", "SmartPadIsDolAdvice") && SIManager.Instance.HasDolLicense)
                {
                    Point linkLabelLocation = linkLabel_Advice.Location;
                    // When the checkbox is hidden, the link label moves into its spot (3 px to the
                    // left) and is enabled straight away, and the advice text takes the link's old
                    // spot, widened by the checkbox width.
                    checkBox_Advice.Visible = !SIManager.Instance.HideAdvicechkbox; 
                    if (!checkBox_Advice.Visible)
                    {
                        // Nudged 3 px left of the hidden checkbox's position.
                        linkLabel_Advice.Location = new Point(checkBox_Advice.Location.X-3, checkBox_Advice.Location.Y);
                    }
                    else if (checkBox_Advice.Visible && _isActivityNoteview)
                    {
                        checkBox_Advice.Location = new Point(checkBox_Advice.Location.X, checkBox_Advice.Location.Y-36);
                    }
                    // With a visible checkbox the link stays disabled until the box is checked
                    // (see checkBox_Advice_CheckedChanged).
                    linkLabel_Advice.Enabled = !checkBox_Advice.Visible;
                    if (!checkBox_Advice.Visible)
                    {
                        // The width gained from the hidden checkbox is added, because the label
                        // now starts where the link label used to be.
                        label_Advices.Width = label_Advices.Width + checkBox_Advice.Width;
                        label_Advices.Location = linkLabelLocation;
                    }
                    if (_isActivityNoteview)
                    {
                        linkLabel_Advice.Location = new Point(linkLabel_Advice.Location.X, linkLabel_Advice.Location.Y-36);
                        label_Advices.Location = new Point(label_Advices.Location.X, label_Advices.Location.Y-36);
                    }
                    // Preselected advices are shown joined, for example ["A", "B"] gives "A, B".
                    // Checking the box raises CheckedChanged, which enables the link and disables
                    // Private.
                    if (_SelectedAdvices.Count > 0)
                    {
                        label_Advices.Text = string.Join(", ", _SelectedAdvices.ToArray());
                        if (checkBox_Advice.Visible)
                        {
                            checkBox_Advice.Checked = true;
                        }
                    }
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

                // Long localised link text would overlap the advice label, so the label is moved
                // 25 px right and narrowed by 25 px, keeping its right edge in place.
                if (linkLabel_Advice.Text.Length > 12)
                {
                    int labelWidth = label_Advices.Width - 25;
                    label_Advices.Size = new Size(labelWidth, label_Advices.Height);
                    label_Advices.Location = new Point(label_Advices.Location.X + 25, label_Advices.Location.Y);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
                webBrowser_SmartViewer.Document.Body.InnerHtml = ex.Message;
            }
        }

        /// <summary>
        /// Wired to the Cancel button click; setting DialogResult before Close makes ShowDialog
        /// return Cancel.
        /// </summary>
        private void OnClose(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Wired to OK. When the body is empty it returns without a result and the dialog stays
        /// open. The optional alert dialog is shown before the date check, so it can appear even
        /// when the date then fails.
        /// </summary>
        private void OnSave(object sender, EventArgs e)
        {
            try
            {
                // An empty body makes OK do nothing, with no message.
                if (string.IsNullOrEmpty(webBrowser_SmartViewer.Document.Body.InnerHtml))
                    return;

                // FormUsers receives the contact, the current HTML and a subject; its outcome does
                // not affect whether the note is saved.
                if (chk_SendNote.Checked)
                {
                    FormUsers f = new FormUsers();
                    f.ContactId = _contactId;
                    f.Note = Note;
                    // Activity notes use the caller's subject; other notes use "Regarding - "
                    // followed by the full name.
                    if (_isActivityNoteview)
                        f.Subject = ActivitySubject;
                    else
                        f.Subject = "Regarding - "+_FullName;
                    f.ShowDialog();
                }

                // The parsed value is discarded. This only checks that the text is a valid date
                // under the invariant culture, which reads it month first.
                DateTime dt;
                if (!DateTime.TryParse(textBox_MemoDate.Text, CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out dt))
                {
                    MessageBox.Show(ResourceHelper.MSG_INVALIDDATE,
                            ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                    return;
                }               

                // Setting DialogResult on a modal form closes it, and ShowDialog returns OK to the
                // caller.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Runs on the text box's Validated event. Once the text parses, it splits it on '/' as
        /// month/day/year and rebuilds the picker value with the new date while keeping the
        /// picker's time of day.
        /// </summary>
        private void OnValidateDate(object sender, EventArgs e)
        {
            try
            {
                // Empty text is accepted and leaves the picker's date unchanged.
                if (!string.IsNullOrEmpty(textBox_MemoDate.Text))
                {


                    DateTime dt;
                    if (!DateTime.TryParse(textBox_MemoDate.Text, CultureInfo.InvariantCulture,
                            DateTimeStyles.None, out dt))
                    {
                        MessageBox.Show(ResourceHelper.MSG_INVALIDDATE,
                            ResourceHelper.TXT_FORMREGION_HEADING, MessageBoxButtons.OK);
                        return;
                    }

                    // For text such as m/d/yyyy the parts are [m, d, yyyy]; index 2 is the year, 0
                    // the month and 1 the day.
                    string[] dttime = textBox_MemoDate.Text.Split('/');
                    int year = Convert.ToInt32(dttime[2]);
                    int month = Convert.ToInt32(dttime[0]);
                    int day = Convert.ToInt32(dttime[1]);
                    // Setting Value raises dtMenoTime_ValueChanged, which rewrites the text box in
                    // the normalised two-digit form.
                    this.dtMenoTime.Value = new DateTime (year, month, day, dtMenoTime.Value.Hour, dtMenoTime.Value.Minute, dtMenoTime.Value.Second, dtMenoTime.Value.Millisecond);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Blocks typed characters other than digits, '/' and control keys such as Backspace.
        /// MaxLength 10 from the designer caps the length.
        /// </summary>
        private void txt_date_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Setting Handled stops the character from reaching the text box.
                if (!(Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || e.KeyChar == '/'))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Runs before the custom context menu opens, so Cut, Copy and Paste are enabled only when
        /// MSHTML reports that the command is available for the current selection.
        /// </summary>
        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            try
            {
                button_Cut.Enabled = _Document.queryCommandEnabled("Cut");
                button_Copy.Enabled = _Document.queryCommandEnabled("Copy");
                button_Paste.Enabled = _Document.queryCommandEnabled("Paste");
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Keeps the text box in step whenever the picker changes, including the change made by
        /// OnValidateDate and by the MemoDate setter.
        /// </summary>
        private void dtMenoTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                textBox_MemoDate.Text = dtMenoTime.Value.ToString("MM'/'dd'/'yyyy");
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Polls the editor five times a second. The first tick hooks FormClosed. Each later tick
        /// waits for a complete document, attaches the key listener once, copies toggle states into
        /// the toolbar, refreshes the font combos, then raises TickEvent.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // FormClosed is hooked here rather than in the constructor; the flag keeps it from
                // being added on every tick.
                if (!_bInitTimer)
                {
                    FormClosed += new FormClosedEventHandler(SmartpadViewer_FormClosed);
                    _bInitTimer = true;
                    _dtLastSplash = DateTime.Now;
                }

                // Until the document finishes loading, the queries below would read an empty
                // document, so the tick does nothing else.
                if (this.ReadyState != ReadyState.Complete) return;
                // The body exists only once the document is complete, which is why the key
                // listener is attached from here.
                SetupKeyListener();
                button_Bold.Checked = IsBold();
                button_Italic.Checked = IsItalic();
                button_Underln.Checked = IsUnderline();
                button_OrderedList.Checked = IsOrderedList();
                button_UnorderedList.Checked = IsUnorderedList();
                button_LtJustify.Checked = IsJustifyLeft();
                button_CntrJustify.Checked = IsJustifyCenter();
                button_RtJustify.Checked = IsJustifyRight();
                button_FullJustify.Checked = IsJustifyFull();
                button_InsertHyperlink.Enabled = EnableInsertLink();
                UpdateFontFamily();
                UpdateFontSize();
                // Subscribers run on the UI thread after the toolbar reflects the current caret
                // state.
                if (TickEvent != null) TickEvent();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }

        }

        /// <summary>
        /// Stops the polling so that ticks no longer reach a closed form's document, and detaches
        /// itself.
        /// </summary>
        private void SmartpadViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                timer1.Stop();
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                FormClosed -= new FormClosedEventHandler(SmartpadViewer_FormClosed);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Advice and Private are mutually exclusive. Checking advice enables the tag link and
        /// forces Private off; unchecking clears the chosen ids, shows "none" and re-enables
        /// Private.
        /// </summary>
        private void checkBox_Advice_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBox_Advice.Checked)
                {
                    linkLabel_Advice.Enabled = true;                   
                    chk_MakePrivate.Checked = false;
                    chk_MakePrivate.Enabled = false;
                }
                else
                {
                    linkLabel_Advice.Enabled = false;
                    // Only the id list is cleared here; label_Advices is reset to the none text on
                    // the next line.
                    _SelectedAdviceIds.Clear();
                    label_Advices.Text = ResourceHelper.TXT_NONE;
                    chk_MakePrivate.Enabled = true;                    
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the tag picker with the current selections. On OK the three fields are replaced
        /// with the dialog's values, and the Private box and summary label are then updated from
        /// the id count whatever the dialog result.
        /// </summary>
        private void linkLabel_Advice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A new dialog per click; the current lists and note are handed in on the next
                // lines.
                Form_RecordTags recordTagsWindow = new Form_RecordTags();
                recordTagsWindow.SelectedAdviceIds=_SelectedAdviceIds;
                recordTagsWindow.SelectedAdvices = _SelectedAdvices;
                recordTagsWindow.RecordTagNote = _RecordTagNote;

                // On Cancel the fields keep their earlier values, but the label and Private state
                // below are still refreshed from them.
                if (recordTagsWindow.ShowDialog() == DialogResult.OK)
                {
                    _SelectedAdviceIds = recordTagsWindow.SelectedAdviceIds;
                    _SelectedAdvices=recordTagsWindow.SelectedAdvices;
                    _RecordTagNote=recordTagsWindow.RecordTagNote;
                }

                // Any chosen tag forces Private off and disabled; with none, Private is available
                // again and the label shows the none text.
                if (_SelectedAdviceIds.Count > 0)
                {
                    chk_MakePrivate.Checked = false;
                    chk_MakePrivate.Enabled = false;                    
                    label_Advices.Text = string.Join(", ", _SelectedAdvices.ToArray());
                }
                else
                {
                    chk_MakePrivate.Enabled = true;                    
                    label_Advices.Text = ResourceHelper.TXT_NONE;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Mirror of checkBox_Advice_CheckedChanged. Checking Private unchecks and disables advice,
        /// clears the ids and disables the link; unchecking re-enables advice only with the
        /// licence.
        /// </summary>
        private void chk_MakePrivate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chk_MakePrivate.Checked == true)
                {
                    checkBox_Advice.Checked = false;
                    checkBox_Advice.Enabled = false;
                    _SelectedAdviceIds.Clear();
                    label_Advices.Text = ResourceHelper.TXT_NONE;
                    linkLabel_Advice.Enabled = false;
                }
                else
                {
                    // only allow settings if the user has the DOL license
                    if (SIManager.Instance.HasDolLicense)
                    {
                        checkBox_Advice.Enabled = true;
                        linkLabel_Advice.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Fills the keyword combo from the cached lookup XML. Each value node under the lookup
        /// with id 353 becomes a ComboboxItem of its text and its "index" attribute.
        /// </summary>
        private void FillKeywords()
        {
            try
            {
                comboBox_Keywords.Items.Clear();
                // A value node without an "index" attribute throws. The catch then ends the loop,
                // leaving only the items added before it.
                foreach (XmlNode node in Properties.Settings.Default.LookUpDocument.SelectNodes(
                                                "response/get/lookup [@id='" + 353 + "']/value"))
                {
                    // InnerText - Full KeyWord
                    comboBox_Keywords.Items.Add(new ComboboxItem(node.InnerText, node.Attributes["index"].Value));
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Chooses the "linked with" text. A parent link id wins over the table-17 case, and any
        /// table id in the switch then overrides both; unknown ids leave the earlier text.
        /// </summary>
        private void PopulateLinkwith()
        {
            try
            {
                // Util.GetSubStrByIndex takes the link id, the "." separator and index 0.
                if (!string.IsNullOrEmpty(_ParentLinkID))
                {
                    label6.Text = Util.GetSubStrByIndex(_ParentLinkID, ".", 0);
                }
                else if (string.IsNullOrEmpty(_ParentLinkID) && !string.IsNullOrEmpty(_ParentLinkTableID) && string.Equals(_ParentLinkTableID,"17"))
                {
                    label6.Text =Util.GetSubStrByIndex(ResourceHelper.TXT_TAB_SPNOTES," ",0);
                }
                // Runs even when _ParentLinkID was set, so a listed table id replaces the text
                // derived from the link id.
                if (!string.IsNullOrEmpty(_ParentLinkTableID))
                {
                    switch (_ParentLinkTableID)
                    {
                        case "355":
                            label6.Text = ResourceHelper.TXT_LINK_POSTEDDOCUMENT;
                            break;
                        case "267":
                            label6.Text = ResourceHelper.TXT_LINK_SMARTMAIL;
                            break;
                        case "40":
                            label6.Text = ResourceHelper.TXT_LINK_INVACCNT;
                            break;
                        case "23":
                        case "205":
                            label6.Text = ResourceHelper.TXT_LINK_HOLDING;
                            break;
                        case "70":
                            label6.Text = ResourceHelper.TXT_LINK_PENDINGCASE;
                            break;
                        case "943":
                            label6.Text = ResourceHelper.TXT_LINK_INVITEE;
                            break;
                        case "304":
                            label6.Text = ResourceHelper.TXT_LINK_LEAD;
                            break;
                        case "936":
                            label6.Text = ResourceHelper.TXT_LINK_COMMRECONCILE;
                            break;                        
                        // Unlisted table ids keep whatever text was already set, which may be the
                        // designer default.
                        default:
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The menu and toolbar click handlers below each forward to one editing wrapper; their
        /// try/catch keeps a failing command from escaping into the WinForms message loop.
        /// </summary>
        private void button_Cut_Click(object sender, EventArgs e)
        {
            try
            {
                Cut();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Paste_Click(object sender, EventArgs e)
        {
            try
            {
                Paste();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Copy_Click(object sender, EventArgs e)
        {
            try
            {
                Copy();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Bold_Click(object sender, EventArgs e)
        {
            try
            {
                Bold();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Italic_Click(object sender, EventArgs e)
        {
            try
            {
                Italic();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Underline_Click(object sender, EventArgs e)
        {
            try
            {
                Underline();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Outdent_Click(object sender, EventArgs e)
        {
            try
            {
                Outdent();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Indent_Click(object sender, EventArgs e)
        {
            try
            {
                Indent();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                Delete();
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
                OrderedList();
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
                UnorderedList();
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
                JustifyLeft();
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
                JustifyCenter();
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
                JustifyRight();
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
                JustifyFull();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_FontBkColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                SelectBackColor();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_FontColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                SelectForeColor();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_InsertLine_Click(object sender, EventArgs e)
        {
            try
            {
                InsertLine();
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
                SelectAll();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void button_InsertLink_Click(object sender, EventArgs e)
        {
            try
            {
                SelectLink();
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
                InsertParagraph();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Applies the chosen font to the selection. It skips while the timer is syncing the combo,
        /// and when the name cannot be built into a FontFamily it puts back the document's current
        /// font name under the same guard.
        /// </summary>
        private void comboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            // True while UpdateFontFamily or the fallback below is writing the combo; applying
            // then would push the document's own font back into it.
            if (_bUpdFontName) return;

            FontFamily ffFamily;
            try
            {
                ffFamily = new FontFamily(comboBox_Font.Text);
            }
            catch (Exception)
            {
                // The guard wraps the text assignment because that assignment raises
                // SelectedIndexChanged again.
                _bUpdFontName = true;
                comboBox_Font.Text = FontName.GetName(0);
                _bUpdFontName = false;
                return;
            }

            // Goes through the FontName setter, which runs ExecCommand FontName with the family
            // name.
            FontName = ffFamily;
        }

        /// <summary>
        /// Maps the combo text "1" to "7" onto the enum and applies it through the FontSize setter;
        /// any other text applies size 7.
        /// </summary>
        private void comboBox_FontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_bUpdFontSize) return;

                switch (comboBox_FontSize.Text.Trim())
                {
                    case "1":
                        FontSize = FontSize.One;
                        break;
                    case "2":
                        FontSize = FontSize.Two;
                        break;
                    case "3":
                        FontSize = FontSize.Three;
                        break;
                    case "4":
                        FontSize = FontSize.Four;
                        break;
                    case "5":
                        FontSize = FontSize.Five;
                        break;
                    case "6":
                        FontSize = FontSize.Six;
                        break;
                    case "7":
                        FontSize = FontSize.Seven;
                        break;
                    // Reached by the "0" text that UpdateFontSize writes for NA, so that case also
                    // applies size 7.
                    default:
                        FontSize = FontSize.Seven;
                        break;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Key code 13 is Enter. Shift+Enter always passes through; plain Enter is suppressed only
        /// when an EnterKeyEvent subscriber sets Cancel.
        /// </summary>
        private void Body_KeyDown(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // With no subscriber, cancel stays false and ReturnValue stays true, so Enter
                // behaves normally.
                if (e.KeyPressedCode == 13 && !e.ShiftKeyPressed)
                {
                    bool cancel = false;
                    if (EnterKeyEvent != null)
                    {
                        EnterKeyEventArgs a = new EnterKeyEventArgs();
                        EnterKeyEvent(this, a);
                        cancel = a.Cancel;
                    }
                    // Setting ReturnValue to false tells the browser to discard the key.
                    e.ReturnValue = (!cancel);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Called from the constructor after InitializeComponent. It hooks browser events, sets the
        /// timer interval, loads the blank editable document, fills the font lists, then bridges
        /// toolbar CheckedChanged events to the public change events.
        /// </summary>
        private void InitWebBrowserCtrl()
        {
            try
            {
                // Must come before SetupBrowser, so that DocumentCompleted is already hooked when
                // the blank document loads.
                SetupEvents();
                SetupTimer();
                SetupBrowser();
                PopulateFontFamily();
                PopulateFontSize();
                // Anonymous delegates check for subscribers when they fire, so outside code can
                // subscribe to the public events after construction.
                button_Bold.CheckedChanged += delegate { if (BoldChanged != null) BoldChanged(); };
                button_Italic.CheckedChanged += delegate { if (ItalicChanged != null) ItalicChanged(); };
                button_Underln.CheckedChanged += delegate { if (UnderlineChanged != null) UnderlineChanged(); };
                button_OrderedList.CheckedChanged += delegate { if (OrderedListChanged != null) OrderedListChanged(); };
                button_UnorderedList.CheckedChanged += delegate { if (UnorderedListChanged != null) UnorderedListChanged(); };
                button_LtJustify.CheckedChanged += delegate { if (JustifyLeftChanged != null) JustifyLeftChanged(); };
                button_CntrJustify.CheckedChanged += delegate { if (JustifyCenterChanged != null) JustifyCenterChanged(); };
                button_RtJustify.CheckedChanged += delegate { if (JustifyRightChanged != null) JustifyRightChanged(); };
                button_FullJustify.CheckedChanged += delegate { if (JustifyFullChanged != null) JustifyFullChanged(); };
                button_InsertHyperlink.CheckedChanged += delegate { if (IsLinkChanged != null) IsLinkChanged(); };
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Focus on the control is redirected into the body. DocumentCompleted is hooked only when
        /// the browser's major version is 9 or higher.
        /// </summary>
        private void SetupEvents()
        {
            try
            {
                webBrowser_SmartViewer.GotFocus += new EventHandler(webBrowser_SmartViewer_GotFocus);
                // With an older engine the permission-based design mode in DocumentCompleted never
                // runs, and the "On" from SetupBrowser stays.
                if (webBrowser_SmartViewer.Version.Major >= 9)
                {
                    webBrowser_SmartViewer.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_SmartViewer_DocumentCompleted);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        private void webBrowser_SmartViewer_GotFocus(object sender, EventArgs e)
        {
            try
            {
                WebBrowserFocus();
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// After each load the current DocumentText is written back into the document. Design mode
        /// is then chosen by edit permission, and the body is marked contentEditable.
        /// </summary>
        private void webBrowser_SmartViewer_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Writes the loaded markup through Document.Write before the editing flags below
                // are applied.
                webBrowser_SmartViewer.Document.Write(webBrowser_SmartViewer.DocumentText);
                // The same permission test as in Load, so a read-only note is also read-only
                // inside the browser.
                if (SIManager.Instance.ShowModifyButton(Constants.eSOModuleID.eSONOTESMODULE) || _isNewNote || _isNewActivityNote)
                {
                    _Document.designMode = "On";
                }
                else
                {
                    _Document.designMode = "Off";
                }
                if (webBrowser_SmartViewer.Document.Body != null)
                {
                    // Applied to every body that exists, whatever design mode was chosen above.
                    webBrowser_SmartViewer.Document.Body.SetAttribute("contentEditable", "true");
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Interval only; the timer is started in the Load handler.
        /// </summary>
        private void SetupTimer()
        {
            try
            {
                // 200 ms gives five toolbar refreshes per second.
                timer1.Interval = 200;
                timer1.Tick += new EventHandler(timer1_Tick);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Loads an empty document, keeps its MSHTML interface in _Document, switches on design
        /// mode and hooks the context-menu event used to enable Cut, Copy and Paste.
        /// </summary>
        private void SetupBrowser()
        {
            try
            {
                // Assigning DocumentText starts navigation. Content set later through Note goes
                // into this document's body once it exists.
                webBrowser_SmartViewer.DocumentText = "<html><body></body></html>";
                // "as" leaves _Document null when the DOM does not expose IHTMLDocument2; later
                // calls through it would then throw and be logged.
                _Document = webBrowser_SmartViewer.Document.DomDocument as IHTMLDocument2;
                _Document.designMode = "On";
                // Hooked on this document instance, so it applies to what is loaded here.
                webBrowser_SmartViewer.Document.ContextMenuShowing += new HtmlElementEventHandler(Document_ContextMenuShowing);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Creates and lays out every control, and wires the Load, Validated, KeyPress, click and
        /// CheckedChanged handlers. Controls inside pnl_Details and the ToolStrip are positioned in
        /// fixed pixels, which the Load handler's 36 px and 25 px shifts depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmarpadViewer));
            this.label_Heading = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_MemoDate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label_CreatedBy = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_Copyright = new System.Windows.Forms.Label();
            this.dtMenoTime = new System.Windows.Forms.DateTimePicker();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.chk_MakePrivate = new System.Windows.Forms.CheckBox();
            this.pnl_Details = new System.Windows.Forms.Panel();
            this.label_Advices = new System.Windows.Forms.Label();
            this.linkLabel_Advice = new System.Windows.Forms.LinkLabel();
            this.checkBox_Advice = new System.Windows.Forms.CheckBox();
            this.chk_SendNote = new System.Windows.Forms.CheckBox();
            this.comboBox_Keywords = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.webBrowser_SmartViewer = new System.Windows.Forms.WebBrowser();
            this.ContextMenuSmartOffice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.button_InsertLine = new System.Windows.Forms.ToolStripMenuItem();
            this.button_InsertHyperlink = new System.Windows.Forms.ToolStripMenuItem();
            this.button_InsertParagraph = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.button_Cut = new System.Windows.Forms.ToolStripMenuItem();
            this.button_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.button_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.button_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.button_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_ToolStrip = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.comboBox_Font = new System.Windows.Forms.ToolStripComboBox();
            this.comboBox_FontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.button_Bold = new System.Windows.Forms.ToolStripButton();
            this.button_Underln = new System.Windows.Forms.ToolStripButton();
            this.button_Italic = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.button_FontColor = new System.Windows.Forms.ToolStripButton();
            this.button_BkColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.button_LtJustify = new System.Windows.Forms.ToolStripButton();
            this.button_CntrJustify = new System.Windows.Forms.ToolStripButton();
            this.button_RtJustify = new System.Windows.Forms.ToolStripButton();
            this.button_FullJustify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.button_OrderedList = new System.Windows.Forms.ToolStripButton();
            this.button_UnorderedList = new System.Windows.Forms.ToolStripButton();
            this.button_Outdent = new System.Windows.Forms.ToolStripButton();
            this.button_Indent = new System.Windows.Forms.ToolStripButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnl_Details.SuspendLayout();
            this.panel3.SuspendLayout();
            this.ContextMenuSmartOffice.SuspendLayout();
            this.panel_ToolStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Heading
            // 
            this.label_Heading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Heading.AutoEllipsis = true;
            this.label_Heading.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Heading.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Heading.Location = new System.Drawing.Point(12, 9);
            this.label_Heading.Name = "label_Heading";
            this.label_Heading.Size = new System.Drawing.Size(614, 23);
            this.label_Heading.TabIndex = 0;
            this.label_Heading.Text = "Note - ";
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(194)))), ((int)(((byte)(215)))));
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Notes";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 7F);
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Memo Date/Time";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox_MemoDate
            // 
            this.textBox_MemoDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_MemoDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_MemoDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_MemoDate.Location = new System.Drawing.Point(97, 5);
            this.textBox_MemoDate.MaxLength = 10;
            this.textBox_MemoDate.Name = "textBox_MemoDate";
            this.textBox_MemoDate.Size = new System.Drawing.Size(63, 20);
            this.textBox_MemoDate.TabIndex = 0;
            this.textBox_MemoDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_date_KeyPress);
            this.textBox_MemoDate.Validated += new System.EventHandler(this.OnValidateDate);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 7F);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(262, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(19, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "By";
            // 
            // label_CreatedBy
            // 
            this.label_CreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label_CreatedBy.AutoEllipsis = true;
            this.label_CreatedBy.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_CreatedBy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_CreatedBy.Location = new System.Drawing.Point(281, 8);
            this.label_CreatedBy.Name = "label_CreatedBy";
            this.label_CreatedBy.Size = new System.Drawing.Size(326, 13);
            this.label_CreatedBy.TabIndex = 3;
            this.label_CreatedBy.Text = "created by";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 7F);
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(3, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Keywords";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_Copyright
            // 
            this.label_Copyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_Copyright.AutoEllipsis = true;
            this.label_Copyright.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Copyright.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Copyright.Location = new System.Drawing.Point(13, 416);
            this.label_Copyright.Name = "label_Copyright";
            this.label_Copyright.Size = new System.Drawing.Size(457, 13);
            this.label_Copyright.TabIndex = 10;
            this.label_Copyright.Text = "© 2000-2012 Tortaza, Inc. All rights reserved. ";
            // 
            // dtMenoTime
            // 
            this.dtMenoTime.CustomFormat = "hh\':\'mm tt";
            this.dtMenoTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtMenoTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtMenoTime.Location = new System.Drawing.Point(165, 5);
            this.dtMenoTime.Name = "dtMenoTime";
            this.dtMenoTime.Size = new System.Drawing.Size(91, 20);
            this.dtMenoTime.TabIndex = 2;
            this.dtMenoTime.ValueChanged += new System.EventHandler(this.dtMenoTime_ValueChanged);
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Ok.AutoEllipsis = true;
            this.button_Ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(194)))), ((int)(((byte)(215)))));
            this.button_Ok.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Ok.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Ok.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Ok.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.Location = new System.Drawing.Point(244, 389);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(72, 22);
            this.button_Ok.TabIndex = 3;
            this.button_Ok.Text = "&OK";
            this.button_Ok.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.OnSave);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.button_Cancel.AutoEllipsis = true;
            this.button_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(194)))), ((int)(((byte)(215)))));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.Location = new System.Drawing.Point(322, 389);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(72, 22);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "&Cancel";
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.OnClose);
            // 
            // chk_MakePrivate
            // 
            this.chk_MakePrivate.AutoSize = true;
            this.chk_MakePrivate.Font = new System.Drawing.Font("Arial", 7.25F);
            this.chk_MakePrivate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chk_MakePrivate.Location = new System.Drawing.Point(77, 74);
            this.chk_MakePrivate.Name = "chk_MakePrivate";
            this.chk_MakePrivate.Size = new System.Drawing.Size(250, 17);
            this.chk_MakePrivate.TabIndex = 3;
            this.chk_MakePrivate.Text = "Private - Select multiple users for limited access";
            this.chk_MakePrivate.UseVisualStyleBackColor = true;
            this.chk_MakePrivate.CheckedChanged += new System.EventHandler(this.chk_MakePrivate_CheckedChanged);
            // 
            // pnl_Details
            // 
            this.pnl_Details.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_Details.BackColor = System.Drawing.Color.Transparent;
            this.pnl_Details.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Details.Controls.Add(this.label_Advices);
            this.pnl_Details.Controls.Add(this.linkLabel_Advice);
            this.pnl_Details.Controls.Add(this.checkBox_Advice);
            this.pnl_Details.Controls.Add(this.chk_SendNote);
            this.pnl_Details.Controls.Add(this.comboBox_Keywords);
            this.pnl_Details.Controls.Add(this.label4);
            this.pnl_Details.Controls.Add(this.label6);
            this.pnl_Details.Controls.Add(this.chk_MakePrivate);
            this.pnl_Details.Controls.Add(this.label2);
            this.pnl_Details.Controls.Add(this.textBox_MemoDate);
            this.pnl_Details.Controls.Add(this.label3);
            this.pnl_Details.Controls.Add(this.label_CreatedBy);
            this.pnl_Details.Controls.Add(this.label5);
            this.pnl_Details.Controls.Add(this.dtMenoTime);
            this.pnl_Details.Location = new System.Drawing.Point(12, 252);
            this.pnl_Details.Name = "pnl_Details";
            this.pnl_Details.Size = new System.Drawing.Size(614, 131);
            this.pnl_Details.TabIndex = 2;
            // 
            // label_Advices
            // 
            this.label_Advices.AutoEllipsis = true;
            this.label_Advices.Font = new System.Drawing.Font("Arial", 7.25F);
            this.label_Advices.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Advices.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_Advices.Location = new System.Drawing.Point(205, 109);
            this.label_Advices.Name = "label_Advices";
            this.label_Advices.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.label_Advices.Size = new System.Drawing.Size(332, 13);
            this.label_Advices.TabIndex = 19;
            this.label_Advices.Text = "None";
            // 
            // linkLabel_Advice
            // 
            this.linkLabel_Advice.AutoSize = true;
            this.linkLabel_Advice.Enabled = false;
            this.linkLabel_Advice.Font = new System.Drawing.Font("Arial", 7.25F);
            this.linkLabel_Advice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkLabel_Advice.Location = new System.Drawing.Point(136, 109);
            this.linkLabel_Advice.Name = "linkLabel_Advice";
            this.linkLabel_Advice.Size = new System.Drawing.Size(65, 13);
            this.linkLabel_Advice.TabIndex = 18;
            this.linkLabel_Advice.TabStop = true;
            this.linkLabel_Advice.Text = "Record Tags";
            this.linkLabel_Advice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Advice_LinkClicked);
            // 
            // checkBox_Advice
            // 
            this.checkBox_Advice.AutoSize = true;
            this.checkBox_Advice.Font = new System.Drawing.Font("Arial", 7.25F);
            this.checkBox_Advice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBox_Advice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox_Advice.Location = new System.Drawing.Point(77, 108);
            this.checkBox_Advice.Name = "checkBox_Advice";
            this.checkBox_Advice.Size = new System.Drawing.Size(58, 17);
            this.checkBox_Advice.TabIndex = 17;
            this.checkBox_Advice.Text = "Advice";
            this.checkBox_Advice.UseVisualStyleBackColor = true;
            this.checkBox_Advice.CheckedChanged += new System.EventHandler(this.checkBox_Advice_CheckedChanged);
            // 
            // chk_SendNote
            // 
            this.chk_SendNote.AutoSize = true;
            this.chk_SendNote.Font = new System.Drawing.Font("Arial", 7.25F);
            this.chk_SendNote.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chk_SendNote.Location = new System.Drawing.Point(77, 91);
            this.chk_SendNote.Name = "chk_SendNote";
            this.chk_SendNote.Size = new System.Drawing.Size(217, 17);
            this.chk_SendNote.TabIndex = 12;
            this.chk_SendNote.Text = "Send this note as an alert to other user(s)";
            this.chk_SendNote.UseVisualStyleBackColor = true;
            // 
            // comboBox_Keywords
            // 
            this.comboBox_Keywords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Keywords.FormattingEnabled = true;
            this.comboBox_Keywords.Location = new System.Drawing.Point(97, 31);
            this.comboBox_Keywords.Name = "comboBox_Keywords";
            this.comboBox_Keywords.Size = new System.Drawing.Size(510, 21);
            this.comboBox_Keywords.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 7F);
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(2, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Linked With";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoEllipsis = true;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(94, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(510, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Contact";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.webBrowser_SmartViewer);
            this.panel3.Location = new System.Drawing.Point(12, 65);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(614, 183);
            this.panel3.TabIndex = 23;
            // 
            // webBrowser_SmartViewer
            // 
            this.webBrowser_SmartViewer.AllowWebBrowserDrop = false;
            this.webBrowser_SmartViewer.ContextMenuStrip = this.ContextMenuSmartOffice;
            this.webBrowser_SmartViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_SmartViewer.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser_SmartViewer.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_SmartViewer.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser_SmartViewer.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_SmartViewer.Name = "webBrowser_SmartViewer";
            this.webBrowser_SmartViewer.Size = new System.Drawing.Size(612, 181);
            this.webBrowser_SmartViewer.TabIndex = 0;
            // 
            // ContextMenuSmartOffice
            // 
            this.ContextMenuSmartOffice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.button_InsertLine,
            this.button_InsertHyperlink,
            this.button_InsertParagraph,
            this.toolStripMenuItem1,
            this.button_Cut,
            this.button_Copy,
            this.button_Paste,
            this.toolStripSeparator5,
            this.button_Delete,
            this.toolStripSeparator6,
            this.button_SelectAll});
            this.ContextMenuSmartOffice.Name = "ContextMenuSmartOffice";
            this.ContextMenuSmartOffice.Size = new System.Drawing.Size(161, 198);
            // 
            // button_InsertLine
            // 
            this.button_InsertLine.Name = "button_InsertLine";
            this.button_InsertLine.Size = new System.Drawing.Size(160, 22);
            this.button_InsertLine.Text = "Insert &Line";
            this.button_InsertLine.ToolTipText = "Insert Line";
            this.button_InsertLine.Click += new System.EventHandler(this.button_InsertLine_Click);
            // 
            // button_InsertHyperlink
            // 
            this.button_InsertHyperlink.Name = "button_InsertHyperlink";
            this.button_InsertHyperlink.Size = new System.Drawing.Size(160, 22);
            this.button_InsertHyperlink.Text = "Insert Hyperl&ink";
            this.button_InsertHyperlink.ToolTipText = "Insert Hyperlink";
            this.button_InsertHyperlink.Click += new System.EventHandler(this.button_InsertLink_Click);
            // 
            // button_InsertParagraph
            // 
            this.button_InsertParagraph.Name = "button_InsertParagraph";
            this.button_InsertParagraph.Size = new System.Drawing.Size(160, 22);
            this.button_InsertParagraph.Text = "Insert &Paragraph";
            this.button_InsertParagraph.ToolTipText = "Insert Paragraph";
            this.button_InsertParagraph.Click += new System.EventHandler(this.button_InsertParagraph_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(157, 6);
            // 
            // button_Cut
            // 
            this.button_Cut.Name = "button_Cut";
            this.button_Cut.Size = new System.Drawing.Size(160, 22);
            this.button_Cut.Text = "&Cut";
            this.button_Cut.ToolTipText = "Cut";
            this.button_Cut.Click += new System.EventHandler(this.button_Cut_Click);
            // 
            // button_Copy
            // 
            this.button_Copy.Name = "button_Copy";
            this.button_Copy.Size = new System.Drawing.Size(160, 22);
            this.button_Copy.Text = "C&opy";
            this.button_Copy.ToolTipText = "Copy";
            this.button_Copy.Click += new System.EventHandler(this.button_Copy_Click);
            // 
            // button_Paste
            // 
            this.button_Paste.Name = "button_Paste";
            this.button_Paste.Size = new System.Drawing.Size(160, 22);
            this.button_Paste.Text = "&Paste";
            this.button_Paste.ToolTipText = "Paste";
            this.button_Paste.Click += new System.EventHandler(this.button_Paste_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // button_Delete
            // 
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(160, 22);
            this.button_Delete.Text = "&Delete";
            this.button_Delete.ToolTipText = "Delete";
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(157, 6);
            // 
            // button_SelectAll
            // 
            this.button_SelectAll.Name = "button_SelectAll";
            this.button_SelectAll.Size = new System.Drawing.Size(160, 22);
            this.button_SelectAll.Text = "&Select All";
            this.button_SelectAll.ToolTipText = "Select All";
            this.button_SelectAll.Click += new System.EventHandler(this.button_SelectAll_Click);
            // 
            // panel_ToolStrip
            // 
            this.panel_ToolStrip.Controls.Add(this.toolStrip1);
            this.panel_ToolStrip.Location = new System.Drawing.Point(134, 40);
            this.panel_ToolStrip.Margin = new System.Windows.Forms.Padding(0);
            this.panel_ToolStrip.Name = "panel_ToolStrip";
            this.panel_ToolStrip.Size = new System.Drawing.Size(492, 22);
            this.panel_ToolStrip.TabIndex = 25;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboBox_Font,
            this.comboBox_FontSize,
            this.toolStripSeparator1,
            this.button_Bold,
            this.button_Underln,
            this.button_Italic,
            this.toolStripSeparator3,
            this.button_FontColor,
            this.button_BkColor,
            this.toolStripSeparator2,
            this.button_LtJustify,
            this.button_CntrJustify,
            this.button_RtJustify,
            this.button_FullJustify,
            this.toolStripSeparator4,
            this.button_OrderedList,
            this.button_UnorderedList,
            this.button_Outdent,
            this.button_Indent});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(492, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // comboBox_Font
            // 
            this.comboBox_Font.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Font.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_Font.Name = "comboBox_Font";
            this.comboBox_Font.Size = new System.Drawing.Size(115, 25);
            this.comboBox_Font.SelectedIndexChanged += new System.EventHandler(this.comboBox_Font_SelectedIndexChanged);
            // 
            // comboBox_FontSize
            // 
            this.comboBox_FontSize.AutoSize = false;
            this.comboBox_FontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_FontSize.DropDownWidth = 40;
            this.comboBox_FontSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_FontSize.Name = "comboBox_FontSize";
            this.comboBox_FontSize.Size = new System.Drawing.Size(40, 23);
            this.comboBox_FontSize.SelectedIndexChanged += new System.EventHandler(this.comboBox_FontSize_SelectedIndexChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // button_Bold
            // 
            this.button_Bold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Bold.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Bold.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.bold;
            this.button_Bold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Bold.Name = "button_Bold";
            this.button_Bold.Size = new System.Drawing.Size(23, 22);
            this.button_Bold.Text = "B";
            this.button_Bold.ToolTipText = "Bold";
            this.button_Bold.Click += new System.EventHandler(this.button_Bold_Click);
            // 
            // button_Underln
            // 
            this.button_Underln.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Underln.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Underln.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.underscore;
            this.button_Underln.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Underln.Name = "button_Underln";
            this.button_Underln.Size = new System.Drawing.Size(23, 22);
            this.button_Underln.Text = "U";
            this.button_Underln.ToolTipText = "Underline";
            this.button_Underln.Click += new System.EventHandler(this.button_Underline_Click);
            // 
            // button_Italic
            // 
            this.button_Italic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Italic.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Italic.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.italic;
            this.button_Italic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Italic.Name = "button_Italic";
            this.button_Italic.Size = new System.Drawing.Size(23, 22);
            this.button_Italic.Text = "I";
            this.button_Italic.ToolTipText = "Italic";
            this.button_Italic.Click += new System.EventHandler(this.button_Italic_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // button_FontColor
            // 
            this.button_FontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_FontColor.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_FontColor.Image = ((System.Drawing.Image)(resources.GetObject("button_FontColor.Image")));
            this.button_FontColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_FontColor.Name = "button_FontColor";
            this.button_FontColor.Size = new System.Drawing.Size(23, 22);
            this.button_FontColor.Text = "I";
            this.button_FontColor.ToolTipText = "Font";
            this.button_FontColor.Click += new System.EventHandler(this.button_FontColor_Click);
            // 
            // button_BkColor
            // 
            this.button_BkColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_BkColor.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_BkColor.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.backcolor;
            this.button_BkColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_BkColor.Name = "button_BkColor";
            this.button_BkColor.Size = new System.Drawing.Size(23, 22);
            this.button_BkColor.Text = "I";
            this.button_BkColor.ToolTipText = "Backcolor";
            this.button_BkColor.Click += new System.EventHandler(this.button_FontBkColor_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // button_LtJustify
            // 
            this.button_LtJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_LtJustify.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_LtJustify.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.lj;
            this.button_LtJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_LtJustify.Name = "button_LtJustify";
            this.button_LtJustify.Size = new System.Drawing.Size(23, 22);
            this.button_LtJustify.Text = "I";
            this.button_LtJustify.ToolTipText = "Justify left";
            this.button_LtJustify.Click += new System.EventHandler(this.button_JustifyLeft_Click);
            // 
            // button_CntrJustify
            // 
            this.button_CntrJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_CntrJustify.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_CntrJustify.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.cj;
            this.button_CntrJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_CntrJustify.Name = "button_CntrJustify";
            this.button_CntrJustify.Size = new System.Drawing.Size(23, 22);
            this.button_CntrJustify.Text = "I";
            this.button_CntrJustify.ToolTipText = "Justify center";
            this.button_CntrJustify.Click += new System.EventHandler(this.button_JustifyCenter_Click);
            // 
            // button_RtJustify
            // 
            this.button_RtJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_RtJustify.Font = new System.Drawing.Font("Segoe UI", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_RtJustify.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.rj;
            this.button_RtJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_RtJustify.Name = "button_RtJustify";
            this.button_RtJustify.Size = new System.Drawing.Size(23, 22);
            this.button_RtJustify.Text = "I";
            this.button_RtJustify.ToolTipText = "Justify right";
            this.button_RtJustify.Click += new System.EventHandler(this.button_JustifyRight_Click);
            // 
            // button_FullJustify
            // 
            this.button_FullJustify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_FullJustify.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.fj;
            this.button_FullJustify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_FullJustify.Name = "button_FullJustify";
            this.button_FullJustify.Size = new System.Drawing.Size(23, 22);
            this.button_FullJustify.Text = "Justify Full";
            this.button_FullJustify.Click += new System.EventHandler(this.button_JustifyFull_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // button_OrderedList
            // 
            this.button_OrderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_OrderedList.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.ol;
            this.button_OrderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_OrderedList.Name = "button_OrderedList";
            this.button_OrderedList.Size = new System.Drawing.Size(23, 22);
            this.button_OrderedList.Text = "Ordered List";
            this.button_OrderedList.Click += new System.EventHandler(this.button_OrderList_Click);
            // 
            // button_UnorderedList
            // 
            this.button_UnorderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_UnorderedList.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.uol;
            this.button_UnorderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_UnorderedList.Name = "button_UnorderedList";
            this.button_UnorderedList.Size = new System.Drawing.Size(23, 22);
            this.button_UnorderedList.Text = "Unordered List";
            this.button_UnorderedList.ToolTipText = "Unordered List";
            this.button_UnorderedList.Click += new System.EventHandler(this.button_UnorderedList_Click);
            // 
            // button_Outdent
            // 
            this.button_Outdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Outdent.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.outdent;
            this.button_Outdent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Outdent.Name = "button_Outdent";
            this.button_Outdent.Size = new System.Drawing.Size(23, 22);
            this.button_Outdent.Text = "Outdent";
            this.button_Outdent.ToolTipText = "Outdent";
            this.button_Outdent.Click += new System.EventHandler(this.button_Outdent_Click);
            // 
            // button_Indent
            // 
            this.button_Indent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.button_Indent.Image = global::Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.SmartClientResources.indent;
            this.button_Indent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.button_Indent.Name = "button_Indent";
            this.button_Indent.Size = new System.Drawing.Size(23, 22);
            this.button_Indent.Text = "Indent";
            this.button_Indent.ToolTipText = "Indent";
            this.button_Indent.Click += new System.EventHandler(this.button_Indent_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SmarpadViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(638, 435);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.panel_ToolStrip);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label_Heading);
            this.Controls.Add(this.label_Copyright);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pnl_Details);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SmarpadViewer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SmartOffice";
            this.Load += new System.EventHandler(this.SmarpadViewer_Load);
            this.pnl_Details.ResumeLayout(false);
            this.pnl_Details.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ContextMenuSmartOffice.ResumeLayout(false);
            this.panel_ToolStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes designer-owned components, including the timer and the context menu, before the
        /// base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves focus into the body so that typing goes to the editable area. It does nothing
        /// while the document or body is missing.
        /// </summary>
        private void WebBrowserFocus()
        {
            try
            {
                if (webBrowser_SmartViewer.Document != null && webBrowser_SmartViewer.Document.Body != null)
                {
                    webBrowser_SmartViewer.Document.Body.Focus();
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The hyperlink menu item is enabled unless the selection holds more than one anchor.
        /// </summary>
        private bool EnableInsertLink()
        {
            return (!LinksInSelection());
        }

        /// <summary>
        /// Returns true only for a text selection whose HTML holds two or more anchor matches;
        /// errors are logged and count as false.
        /// </summary>
        private bool LinksInSelection()
        {
            if (SelectionType != SelectionType.Text)
            {
                return false;
            }
            bool links = false;
            try
            {
                // More than one anchor in the selection disables insert hyperlink,
                // because the dialog only shows the first link of the selection.
                IHTMLTxtRange selection = (IHTMLTxtRange)_Document.selection.createRange();
                if (selection != null && !string.IsNullOrEmpty(selection.htmlText))
                {
                    // Matches only anchors whose sole attribute is a double-quoted href and whose
                    // content has no nested tags, so links with extra attributes or inner markup
                    // are not counted.
                    Regex anchors = new Regex("<a href=\"[^\"]+\">[^<]+</a>",
                        RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
                    // For example, a selection spanning two plain links gives 2 matches, so the
                    // result is true and the timer disables Insert Hyperlink.
                    links = (anchors.Matches(selection.htmlText).Count > 1);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            return links;
        }

        /// <summary>
        /// Parses either "#RRGGBB" hex or a decimal integer whose low byte is red; parse errors
        /// propagate to the caller.
        /// </summary>
        private Color ConvertStringToColor(string clrs)
        {
            int b, g, r;

            // "#FF8000" becomes 0xFF8000, giving red 255, green 128 and blue 0.
            if (clrs.StartsWith("#"))
            {
                int convert = Convert.ToInt32(clrs.Substring(1), 16);
                r = (convert >> 16) & 0xFF;
                g = (convert >> 8) & 0xFF;
                b = convert & 0xFF;
            }
            else
            {
                // Decimal form is little-endian BGR: 255 gives red 255, and 65280 (0x00FF00) gives
                // green 255.
                int convert = Convert.ToInt32(clrs);
                r = convert & 0xFF;
                g = (convert >> 8) & 0xFF;
                b = (convert >> 16) & 0xFF;
            }

            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Same "#RRGGBB" formatting as the colour setters; alpha is ignored.
        /// </summary>
        private string ConvertColorToString(Color color)
        {
            string clrs = string.Empty;
            try
            {

                clrs = string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            return clrs;
        }

        /// <summary>
        /// Shows a basic-palette colour dialog seeded with the given colour. It returns true and
        /// replaces color only on OK; on cancel or error color is unchanged and false is returned.
        /// </summary>
        private bool ShowColorDialog(ref Color color)
        {
            bool bResult = false;
            try
            {
                using (ColorDialog dlgColor = new ColorDialog())
                {
                    // These settings restrict the dialog to solid colours from the basic palette,
                    // with no custom colour editor.
                    dlgColor.SolidColorOnly = true;
                    dlgColor.AllowFullOpen = false;
                    dlgColor.AnyColor = false;
                    dlgColor.FullOpen = false;
                    dlgColor.CustomColors = null;
                    dlgColor.Color = color;
                    // Owned by this form, so the dialog stays above it while open.
                    if (dlgColor.ShowDialog(this) == DialogResult.OK)
                    {
                        bResult = true;
                        color = dlgColor.Color;
                    }
                    else
                    {
                        bResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Lists in comboBox_Font only the installed families whose names appear in
        /// DesignInfo.FontFamilyList, in the order FontFamily.Families returns them.
        /// </summary>
        private void PopulateFontFamily()
        {
            try
            {
                AutoCompleteStringCollection sCollection = new AutoCompleteStringCollection();
                // Lists the font families installed on the machine.
                FontFamily[] ffFamilies = FontFamily.Families;

                DesignInfo designInfo = new DesignInfo();
                foreach (FontFamily familieName in ffFamilies)
                {
                    // A font in DesignInfo.FontFamilyList that is not installed never appears in
                    // the combo.
                    if (designInfo.FontFamilyList.Contains(familieName.Name))
                    {
                        comboBox_Font.Items.Add(familieName.Name);
                        sCollection.Add(familieName.Name);
                    }
                }
                // The combo is a drop-down list, so no autocomplete is used.
                comboBox_Font.AutoCompleteMode = AutoCompleteMode.None;
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Adds "1" to "7", the HTML font sizes. UpdateFontSize and the size handler compare
        /// against these exact strings.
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

        /// <summary>
        /// Attaches Body_KeyDown to the body once. Called from each complete tick; while Body is
        /// null the exception is logged and _bSetup stays false, so the next tick retries.
        /// </summary>
        private void SetupKeyListener()
        {
            try
            {
                if (!_bSetup)
                {
                    // Replacing the whole document would create a new body without this handler;
                    // _bSetup would still be true, so it would not be reattached.
                    webBrowser_SmartViewer.Document.Body.KeyDown += new HtmlElementEventHandler(Body_KeyDown);
                    _bSetup = true;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Shows the caret's font in the combo. It skips while the combo has focus, so an open
        /// choice is not overwritten, and does nothing when the document reports no font name.
        /// </summary>
        private void UpdateFontFamily()
        {
            try
            {
                // Without this check the 200 ms timer would reset the combo while the user is
                // choosing.
                if (!comboBox_Font.Focused)
                {
                    FontFamily ffFamily = FontName;
                    if (ffFamily != null)
                    {
                        string sFamily = ffFamily.Name;
                        if (sFamily != comboBox_Font.Text)
                        {
                            // Guard set so the SelectedIndexChanged raised by this assignment does
                            // not apply the font to the document again.
                            _bUpdFontName = true;
                            comboBox_Font.Text = sFamily;
                            if (HtmlFontChanged != null) HtmlFontChanged();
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
        /// Shows the caret's HTML size in the size combo. It skips while the combo has focus, maps
        /// NA to "0", and raises HtmlFontSizeChanged only when the text actually changes.
        /// </summary>
        private void UpdateFontSize()
        {
            try
            {
                if (!comboBox_FontSize.Focused)
                {
                    int nIndex;
                    switch (FontSize)
                    {
                        case FontSize.One: nIndex = 1; break;
                        case FontSize.Two: nIndex = 2; break;
                        case FontSize.Three: nIndex = 3; break;
                        case FontSize.Four: nIndex = 4; break;
                        case FontSize.Five: nIndex = 5; break;
                        case FontSize.Six: nIndex = 6; break;
                        case FontSize.Seven: nIndex = 7; break;
                        // NA occurs while loading or when the size is outside 1-7; "0" is not one
                        // of the items.
                        case FontSize.NA: nIndex = 0; break;
                        default: nIndex = 7; break;
                    }

                    string sizeitem = Convert.ToString(nIndex);
                    // Comparing text first avoids rewriting the combo and raising the event on
                    // every tick.
                    if (sizeitem != comboBox_FontSize.Text)
                    {
                        _bUpdFontSize = true;
                        comboBox_FontSize.Text = sizeitem;
                        if (HtmlFontSizeChanged != null) HtmlFontSizeChanged();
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
        /// This wrapper and those below each run one MSHTML editing command on the current
        /// selection with no UI and no value; failures are logged and not rethrown.
        /// </summary>
        private void Cut()
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("Cut", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Paste", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Copy", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("InsertOrderedList", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("InsertUnorderedList", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("InsertParagraph", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("InsertHorizontalRule", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Turns the current selection into a link to the given URL.
        /// </summary>
        private void InsertLink(string url)
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("CreateLink", false, url);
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
                webBrowser_SmartViewer.Document.ExecCommand("JustifyLeft", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("JustifyRight", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("JustifyCenter", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("JustifyFull", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Bold", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Italic", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Underline", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Internal so that owners can delete the selection directly; it deletes the selection or
        /// the character at the caret.
        /// </summary>
        internal void Delete()
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("Delete", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The showUI argument is true, so the browser asks for the image source itself.
        /// </summary>
        private void InsertImage()
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("InsertImage", true, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Indent and Outdent change the block or list level at the caret.
        /// </summary>
        private void Indent()
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("Indent", false, null);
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
                webBrowser_SmartViewer.Document.ExecCommand("Outdent", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Selects the whole body content, the same as Ctrl+A in the editor.
        /// </summary>
        private void SelectAll()
        {
            try
            {
                webBrowser_SmartViewer.Document.ExecCommand("SelectAll", false, null);
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Starts the dialog from the caret's current text colour; EditorForeColor's setter is
        /// called only if the user confirms.
        /// </summary>
        private void SelectForeColor()
        {
            try
            {
                Color color = EditorForeColor;
                if (ShowColorDialog(ref color))
                {
                    EditorForeColor = color;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Same as SelectForeColor but for the highlight colour behind the selected text, not the
        /// body background.
        /// </summary>
        private void SelectBackColor()
        {
            try
            {
                Color color = EditorBackColor;
                if (ShowColorDialog(ref color))
                {
                    EditorBackColor = color;
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Opens the link dialog pre-filled from the selection, then applies the URL the user
        /// accepts. A text selection must be exactly one anchor, whitespace aside; a control
        /// selection must be an image whose parent is an anchor.
        /// </summary>
        private void SelectLink()
        {
            try
            {
                string url = string.Empty;
                // Read once because each read of the property queries the document again.
                SelectionType selectionType = SelectionType;
                if (selectionType == SelectionType.Text)
                {
                    IHTMLTxtRange textRange = (IHTMLTxtRange)_Document.selection.createRange();
                    if (textRange != null && !string.IsNullOrEmpty(textRange.htmlText))
                    {
                        // Anchored at both ends, so text that contains anything besides a single
                        // plain link leaves url empty.
                        Regex anchor = new Regex("^\\s*<a href=\"([^\"]+)\">[^<]+</a>\\s*$",
                            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                        Match match = anchor.Match(textRange.htmlText);
                        if (match.Success)
                        {
                            url = match.Groups[1].Value;
                        }
                    }
                }
                else if (selectionType == SelectionType.Control)
                {
                    // For control selections (such as a clicked image) the range is a control
                    // range and its first item is inspected.
                    IHTMLControlRange controlRange = _Document.selection.createRange() as IHTMLControlRange;
                    if (controlRange != null && controlRange.length > 0)
                    {
                        IHTMLElement element = controlRange.item(0);
                        // Only a linked image yields a URL; other controls and unlinked images
                        // leave url empty.
                        if (element != null && string.Compare(element.tagName, "img", true) == 0)
                        {
                            element = element.parentElement;
                            if (element != null && string.Compare(element.tagName, "a", true) == 0)
                            {
                                url = element.getAttribute("href", 0) as string;
                            }
                        }
                    }
                }

                using (Form_InsertLink linkWindow = new Form_InsertLink())
                {
                    Uri uri;
                    // An empty or relative url fails TryCreate, and the dialog opens blank;
                    // otherwise it is split into host plus path and query (trailing '/' trimmed)
                    // and the scheme followed by "://".
                    if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                    {
                        linkWindow.URL = string.Format("{0}{1}", uri.Host,
                            uri.PathAndQuery == null ? null : uri.PathAndQuery.TrimEnd('/'));
                        linkWindow.Scheme = string.Format("{0}://", uri.Scheme);
                    }
                    // ParentForm is null for a top-level form, in which case ShowDialog uses the
                    // active window as owner.
                    linkWindow.ShowDialog(this.ParentForm);
                    if (!linkWindow.Accepted)
                        return;

                    // Recombines the scheme and address the user edited; string.Format never
                    // returns null, so the check below only catches both parts being empty.
                    string link = string.Format("{0}{1}", linkWindow.Scheme, linkWindow.URL);
                    // This message is hard-coded rather than taken from ResourceHelper.
                    if (string.IsNullOrEmpty(link))
                    {
                        MessageBox.Show(this.ParentForm, "Invalid URL");
                        return;
                    }
                    InsertLink(link);
                }
            }
            catch (Exception ex)
            {
                SIManager.Instance.LogException(ex);
            }
        }

        #endregion Methods

        #region Misc (36)

        /// <summary>
        /// Static colour parser used by the editor colour getters. It reads "#RRGGBB" as hex and
        /// anything else as a decimal integer with red in the low byte; on a parse error it logs
        /// and returns black, because r, g and b start at 0.
        /// </summary>
        static Color ConvertToColor(string clrs)
        {
            int b = 0, g = 0, r = 0;

            try
            {
                if (clrs.StartsWith("#"))
                {
                    int convert = Convert.ToInt32(clrs.Substring(1), 16);
                    r = (convert >> 16) & 0xFF;
                    g = (convert >> 8) & 0xFF;
                    b = convert & 0xFF;
                }
                else
                {
                    // For a decimal value such as 16711680 (0xFF0000) the low byte is 0, so the
                    // result is blue 255, not red.
                    int convert = Convert.ToInt32(clrs);
                    r = convert & 0xFF;
                    g = (convert >> 8) & 0xFF;
                    b = (convert >> 16) & 0xFF;
                }
            }
            catch (Exception ex)
            {
                // Channels set before the failure keep their values.
                SIManager.Instance.LogException(ex);
            }

            return Color.FromArgb(r, g, b);
        }

        #endregion Misc
    }
}
