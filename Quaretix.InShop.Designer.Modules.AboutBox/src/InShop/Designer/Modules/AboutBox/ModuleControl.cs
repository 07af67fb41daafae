/*
 * A user control with a bold title label docked at the top and a web browser filling the rest of
 * the space. Callers set the Title and Page fields and then call UpdateGui. http and https pages
 * go straight to the browser, and any other value is taken as a file under ApplicationRoot\pages.
 * An empty Page, or a file that does not exist, leaves the browser showing its previous content.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Informační stránka vybrané položky stromu (nastavení, marketing, statistiky, ...): nadpis a stránka
    /// (adresa http nebo soubor z adresáře pages aplikace).
    /// </summary>
    public class ModuleControl : UserControl
    {
        private Label lblTitle;
        private WebBrowser wbPage;

        public string Title = string.Empty;
        public string Page = string.Empty;

        public ModuleControl()
        {
            lblTitle = new Label();
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 32;
            lblTitle.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Name = "lblTitle";
            wbPage = new WebBrowser();
            wbPage.Dock = DockStyle.Fill;
            wbPage.Name = "wbPage";
            // The browser is added before the label because WinForms docks the last-added control
            // first, so the label takes the top and the browser fills what is left.
            Controls.Add(wbPage);
            Controls.Add(lblTitle);
            Name = "ModuleControl";
        }

        public void UpdateGui()
        {
            lblTitle.Text = Title;
            if (string.IsNullOrEmpty(Page))
                return;
            if (Page.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || Page.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                wbPage.Navigate(Page);
            else
            {
                string file = Path.Combine(Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, "pages"), Page);
                if (File.Exists(file))
                    wbPage.Navigate(new Uri(file));
            }
        }
    }
}
