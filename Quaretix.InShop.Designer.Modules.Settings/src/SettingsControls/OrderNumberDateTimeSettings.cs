/*
 * Edits one date format text for the date part of an order number and reports each edit through
 * DoDataChanged.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Nastavení data v čísle objednávky: formát data (OrderNumberDateTime.DateFormat, např. yyyyMM).
    /// </summary>
    public class OrderNumberDateTimeSettings : OrderNumberBaseSettings
    {
        private readonly Label lblDateFormat = new Label();
        private readonly TextBox tbDateFormat = new TextBox();

        public OrderNumberDateTimeSettings()
        {
            lblDateFormat.Text = "Format";
            lblDateFormat.AutoSize = true;
            lblDateFormat.Location = new System.Drawing.Point(8, 8);
            tbDateFormat.Name = "tbDateFormat";
            tbDateFormat.Location = new System.Drawing.Point(8, 26);
            tbDateFormat.Width = 200;
            // Raised on every edit, and also when the DateFormat setter changes the text.
            tbDateFormat.TextChanged += delegate { DoDataChanged(); };
            Controls.Add(lblDateFormat);
            Controls.Add(tbDateFormat);
        }

        public string DateFormat
        {
            // Reads and writes the text box as it is, with no check of the format.
            get { return tbDateFormat.Text; }
            set { tbDateFormat.Text = value; }
        }
    }
}
