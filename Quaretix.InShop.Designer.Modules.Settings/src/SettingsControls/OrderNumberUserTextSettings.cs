/*
 * Edits the fixed text placed in an order number and reports each edit through DoDataChanged.
 */
using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Nastavení pevného textu v čísle objednávky (OrderNumberUserText.Text).
    /// </summary>
    public class OrderNumberUserTextSettings : OrderNumberBaseSettings
    {
        private readonly Label lblUserText = new Label();
        private readonly TextBox tbUserText = new TextBox();

        public OrderNumberUserTextSettings()
        {
            // The caption is fixed text and is not localized.
            lblUserText.Text = "Text";
            lblUserText.AutoSize = true;
            lblUserText.Location = new System.Drawing.Point(8, 8);
            tbUserText.Name = "tbUserText";
            tbUserText.Location = new System.Drawing.Point(8, 26);
            tbUserText.Width = 200;
            // Raised on every edit, and also when the UserText setter changes the text.
            tbUserText.TextChanged += delegate { DoDataChanged(); };
            Controls.Add(lblUserText);
            Controls.Add(tbUserText);
        }

        public string UserText
        {
            // Returned exactly as typed; an empty box gives an empty string.
            get { return tbUserText.Text; }
            set { tbUserText.Text = value; }
        }
    }
}
