/*
 * Holds one shared set of UI colours and a font that follow the Office colour theme of the
 * installed Outlook. The private constructor reads the Outlook version once and calls Init. Init
 * first applies Windows system defaults, then for version 12 and above reads the Theme value from
 * the Office Common registry key and picks the Silver, Black or default palette. Reset reruns Init
 * on the shared instance so that later reads pick up a changed registry theme.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
namespace Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin
{
    internal class ColorTheme
    {
        /// <summary>
        /// The constructor parses this from Util.GetOutlookVersion, and it also builds the registry
        /// path. For example, 16 becomes Software\Microsoft\Office\16.0\Common through the {0:0.0}
        /// format.
        /// </summary>
        internal double _outlookVersion;
        private const int ThemeClassic = 0;
        private const int ThemeBlue = 1;
        private const int ThemeSilver = 2;
        private const int ThemeBlack = 3;

        internal int Theme { get; set; }
        internal Color BackColor { get; set; }


        internal Color ForeColor { get; set; }
        internal Color ForeColorLight { get; set; }
        internal Color ForeColorDark { get; set; }

        internal Color TextColor { get; set; }

        internal Color RowHighlightBackColor { get; set; }
        internal Color RowHighlightForeColor { get; set; }

        internal Font Font { get; set; }

        private static ColorTheme _instance = new ColorTheme();

        /// <summary>
        /// Returns the instance created when the class is first used, so every caller shares it and
        /// a Reset affects all readers.
        /// </summary>
        internal static ColorTheme Instance
        {
            get
            {
                if (_instance == null)
                {
                    return new ColorTheme();
                }
                else
                {
                    return _instance;
                }
            }
        }

        private ColorTheme()
        {
            string version = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetOutlookVersion();
            this._outlookVersion = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Converter.ToDouble(version);
            this.Init();
        }

        private void Init()
        {
            this.Theme = ThemeClassic;
            // These system defaults are the final values for versions below 12, which skip the
            // registry. In that case the two row-highlight colours are never assigned and stay
            // Color.Empty.
            this.BackColor = Control.DefaultBackColor;
            this.ForeColor = SystemColors.Control;
            this.ForeColorLight = SystemColors.ControlLight;
            this.ForeColorDark = SystemColors.ControlDark;
            this.TextColor = SystemColors.ControlText;
            this.Font = Control.DefaultFont;
        

            // Outlook 2007 and above
            if (this._outlookVersion >= 12)
            {
                // The key is opened read-only. If it does not exist, OpenSubKey returns null, the
                // cast below throws, and the catch falls back to ThemeBlue.
                using (RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(string.Format("Software\\Microsoft\\Office\\{0:0.0}\\Common", this._outlookVersion), false))
                        { 
                    try
                    {

                        // The cast also throws when the value is missing or not stored as an
                        // integer, and that case takes the same fallback.
                        this.Theme = (int)Key.GetValue("Theme");
                    }
                    catch (Exception)
                    {
                        this.Theme = ThemeClassic;
                        if (this._outlookVersion >= 12)
                        {
                            this.Theme = ThemeBlue;
                        }
                    }
                    // Silver and Black have their own palettes, while Blue, Classic and any other
                    // stored number take the default branch. All three branches set the same
                    // row-highlight colours and an 8-point Segoe UI font.
                    switch (this.Theme)
                    {
                        case ThemeSilver:
                            this.BackColor = Color.FromArgb(255, 232, 236, 243);
                            this.ForeColor = Color.Black;
                            this.ForeColorLight = Color.FromArgb(255, 200, 206, 205);
                            this.ForeColorDark = Color.FromArgb(255, 128, 133, 131);
                            this.RowHighlightBackColor = Color.FromArgb(241, 233, 172);
                            this.RowHighlightForeColor = Color.Black;
                            this.TextColor = Color.FromArgb(255, 116, 118, 123);
                            this.Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                            break;

                        case ThemeBlack:
                            this.BackColor = Color.FromArgb(255, 83, 83, 83);
                            this.ForeColor = Color.White;
                            this.ForeColorLight = Color.FromArgb(255, 188, 190, 190);
                            this.ForeColorDark = Color.FromArgb(255, 148, 150, 150);
                            this.RowHighlightBackColor = Color.FromArgb(241, 233, 172);
                            this.RowHighlightForeColor = Color.Black;
                            this.TextColor = Color.FromArgb(255, 224, 226, 226);
                            this.Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                            break;

                        default:
                            this.BackColor = Color.FromArgb(255, 213, 228, 242);
                            this.ForeColor = Color.Black;
                            this.ForeColorLight = Color.FromArgb(255, 185, 210, 234);
                            this.ForeColorDark = Color.FromArgb(255, 87, 149, 204);
                            this.RowHighlightBackColor = Color.FromArgb(241, 233, 172);
                            this.RowHighlightForeColor = Color.Black;
                            this.TextColor = Color.FromArgb(255, 50, 108, 160);
                            this.Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                            break;
                    }
                }
                }
            }

        /// <summary>
        /// Reruns Init on this object and re-reads the theme from the registry. For version 12 and
        /// above, each run creates a new Font object.
        /// </summary>
        internal void Reset()
        {
            if (_instance != null)
            {
                this.Init();
            }
        }
    }
}
