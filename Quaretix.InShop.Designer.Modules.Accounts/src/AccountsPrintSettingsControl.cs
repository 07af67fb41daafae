/*
 * Lets the user edit label-sheet print settings (margins, label count across and down, label size,
 * font), stores them in the designer's SQL-backed config, and hands them to the print code as
 * strings. The constructor localizes the captions, then LoadSettings overwrites the designer
 * defaults with any stored values, and ShowFontInfo updates the font captions. FillSettingsTable
 * exports the current values into a Hashtable and then calls SaveSettings, so every export also
 * persists the settings. The font lives only in lblFontTest.Font, which the font button, load,
 * save and export all read or replace.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Zakladni vlastnosti tisku hodnot/nastaveni mist pro tisk pro viceillevy pro vydejky a uctenky 
    /// </summary>
    public partial class AccountsPrintSettingsControl : UserControl, IPrintSettings
    {
        #region Fields

        /// <summary>
        /// Supplies both the localized strings (LanguageManager) and the persistent store
        /// (SQLConfig), so it must be set before LoadSettings or ShowFontInfo run.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Inicializuje novou instanci tridy
        /// </summary>
        /// <param name="infrastructure">Odkaz na otevrenny designer</param>
        public AccountsPrintSettingsControl(DesignerInfrastructure infrastructure)
        {
            // Must run first, because the localization lines below write into the controls it
            // creates.
            InitializeComponent();

            this.infrastructure = infrastructure;

            // popisky
            lblLabelIndent.Text = infrastructure.LanguageManager.GetString(1786);
            lblLabelFont.Text =  infrastructure.LanguageManager.GetString(1787);
            lblLabelCount.Text = infrastructure.LanguageManager.GetString(1788);
            lblLabelSize.Text = infrastructure.LanguageManager.GetString(1789);

            ceHorizontalIndent.LabelText = infrastructure.LanguageManager.GetString(1790);
            ceVerticalIndent.LabelText =infrastructure.LanguageManager.GetString(1791);
            ceHorizontalLabelCount.LabelText = infrastructure.LanguageManager.GetString(1792);
            ceVerticalLabelCount.LabelText = infrastructure.LanguageManager.GetString(1793);
            ceLabelWidth.LabelText = infrastructure.LanguageManager.GetString(1794);
            ceLabelHeight.LabelText = infrastructure.LanguageManager.GetString(1795);
            
            // Loading comes before ShowFontInfo so the font caption describes the stored font, not
            // the designer default.
            LoadSettings();
            ShowFontInfo();
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Hashtable.Add throws on a key that is already present, so the caller must pass a table
        /// without these keys. Numbers use en-US formatting so the decimal separator is always a
        /// dot, whatever the UI culture: a width of 70.5 is written as "70.5", not "70,5".
        /// </summary>
        public void FillSettingsTable(Hashtable settingsTable)
        {
            settingsTable.Add("horizontal-indent", ceHorizontalIndent.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("vertical-indent", ceVerticalIndent.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("label-width", ceLabelWidth.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("label-height", ceLabelHeight.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("horizontal-count", ceHorizontalLabelCount.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("vertical-count", ceVerticalLabelCount.Value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));
            settingsTable.Add("font", lblFontTest.Font.Name );
            settingsTable.Add("font-size", lblFontTest.Font.Size.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")));

            // Bold and italic are tested separately, so a bold italic font gives "bold" and
            // "italic". Underline and strikeout are not exported.
            if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                settingsTable.Add("font-weight", "bold");
            else
                settingsTable.Add("font-weight", "normal");

            if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                settingsTable.Add("font-style", "italic");
            else
                settingsTable.Add("font-style", "normal");


            // Persists exactly the values just exported, so the next time the control opens it
            // shows the settings that were last printed.
            SaveSettings();
        }

        private void btnSelectFont_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog whether or not the user confirms.
            using (FontDialog dialog = new FontDialog())
            {
                // Hides the effects options (underline, strikeout, colour), since only name, size,
                // bold and italic are exported and saved.
                dialog.ShowEffects = false;
                dialog.Font = lblFontTest.Font;

                // On Cancel the previous font stays unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    lblFontTest.Font = dialog.Font;
                    ShowFontInfo();
                }
            }
        }

        private void ShowFontInfo()
        {
            // The localized format gets the font name as {0} and the size in points as {1}.
            lblFont.Text = String.Format(infrastructure.LanguageManager.GetString(1785), lblFontTest.Font.Name, lblFontTest.Font.Size);
            lblFontTest.Text = lblFontTest.Font.Name;
        }
        #endregion // Methods

        #region Save/Load
        /// <summary>
        /// All keys sit under the section named by this.Name, so renaming the control changes where
        /// the settings are read and saved. Width is stored as "HorizontalSize" and height as
        /// "VerticalSize"; LoadSettings must use the same keys.
        /// </summary>
        private void SaveSettings()
        {
            infrastructure.SQLConfig.WriteValue(this.Name, "HorizontalIndent", ceHorizontalIndent.Value);
            infrastructure.SQLConfig.WriteValue(this.Name, "VerticalIndent", ceVerticalIndent.Value);
            infrastructure.SQLConfig.WriteValue(this.Name, "HorizontalCount", ceHorizontalLabelCount.Value);
            infrastructure.SQLConfig.WriteValue(this.Name, "VerticalCount", ceVerticalLabelCount.Value);
            infrastructure.SQLConfig.WriteValue(this.Name, "HorizontalSize", ceLabelWidth.Value);
            infrastructure.SQLConfig.WriteValue(this.Name, "VerticalSize", ceLabelHeight.Value);            
            infrastructure.SQLConfig.WriteValue(this.Name, "Font", lblFontTest.Font.Name);
            infrastructure.SQLConfig.WriteValue(this.Name, "FontSize", lblFontTest.Font.Size);

            // Encodes the style as letters: bold italic becomes "BI", bold alone becomes "B",
            // italic alone becomes "I". Other style flags are dropped.
            string fontStyle = string.Empty;
            if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                fontStyle += "B";
            if ((lblFontTest.Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                fontStyle += "I";
            infrastructure.SQLConfig.WriteValue(this.Name, "FontStyle", fontStyle );
        }

        /// <summary>
        /// Each value is applied only if its key exists. A missing key leaves the designer default
        /// in place, for example margins of 10 mm, 3 by 7 labels, and a 70 by 42 mm label size.
        /// </summary>
        private void LoadSettings()
        {
            if (infrastructure.SQLConfig.ValueExists(this.Name, "HorizontalIndent"))
                ceHorizontalIndent.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "HorizontalIndent");
            if (infrastructure.SQLConfig.ValueExists(this.Name, "VerticalIndent"))
                ceVerticalIndent.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "VerticalIndent");
            
            if (infrastructure.SQLConfig.ValueExists(this.Name, "HorizontalCount"))
                ceHorizontalLabelCount.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "HorizontalCount");
            if (infrastructure.SQLConfig.ValueExists(this.Name, "VerticalCount"))
                ceVerticalLabelCount.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "VerticalCount");

            if (infrastructure.SQLConfig.ValueExists(this.Name, "HorizontalSize"))
                ceLabelWidth.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "HorizontalSize");
            if (infrastructure.SQLConfig.ValueExists(this.Name, "VerticalSize"))
                ceLabelHeight.Value = infrastructure.SQLConfig.ReadFloat(this.Name, "VerticalSize"); 
            
            // The font is restored only when the name, size and style keys all exist. A partial
            // set leaves the current font alone.
            if (infrastructure.SQLConfig.ValueExists(this.Name, "Font") &&
                    infrastructure.SQLConfig.ValueExists(this.Name, "FontSize") &&
                    infrastructure.SQLConfig.ValueExists(this.Name, "FontStyle"))
            {
                string fontFamily = infrastructure.SQLConfig.ReadString(this.Name, "Font");
                float fontSize = infrastructure.SQLConfig.ReadFloat(this.Name, "FontSize");
                string fontStyle = infrastructure.SQLConfig.ReadString(this.Name, "FontStyle");

                System.Drawing.FontStyle style = FontStyle.Regular;
                // Checks for each letter's presence, not the exact string, so "BI" and "IB" both
                // give Bold | Italic, and a string with neither letter gives Regular.
                if (fontStyle.IndexOf('B') > -1)
                    style |= FontStyle.Bold;
                if (fontStyle.IndexOf('I') > -1)
                    style |= FontStyle.Italic;

                lblFontTest.Font = new System.Drawing.Font(fontFamily, fontSize, style);
            }
        }
        #endregion // Save/Load

    }
}
