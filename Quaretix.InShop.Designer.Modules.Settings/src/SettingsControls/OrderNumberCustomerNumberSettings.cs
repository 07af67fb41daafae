/*
 * Edits one format text for the customer number part of an order number and reports each edit
 * through DoDataChanged.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Nastavení čísla zákazníka v čísle objednávky: formát čísla (OrderNumberCustomerNumber.ValueFormat, např. d5).
    /// </summary>
    public class OrderNumberCustomerNumberSettings : OrderNumberBaseSettings
    {
        private readonly Label lblFormat = new Label();
        private readonly TextBox tbFormat = new TextBox();

        public OrderNumberCustomerNumberSettings()
        {
            lblFormat.Text = "Format";
            lblFormat.AutoSize = true;
            lblFormat.Location = new System.Drawing.Point(8, 8);
            tbFormat.Name = "tbFormat";
            tbFormat.Location = new System.Drawing.Point(8, 26);
            tbFormat.Width = 200;
            // Raised on every edit, and also when the Format setter changes the text.
            tbFormat.TextChanged += delegate { DoDataChanged(); };
            Controls.Add(lblFormat);
            Controls.Add(tbFormat);
        }

        public string Format
        {
            // Reads and writes the text box as it is, with no check of the format.
            get { return tbFormat.Text; }
            set { tbFormat.Text = value; }
        }
    }
}
