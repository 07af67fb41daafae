using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks.Payments
{
    /// <summary>
    /// Okno se strankou platby (napr. formular 3D Secure) ze slozky Payments Designeru.
    /// </summary>
    public class PaymentForm : Form
    {
        private const string PAYMENTS_FOLDER = "Payments";

        private WebBrowser webBrowser;

        public PaymentForm()
        {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            this.ClientSize = new Size(640, 480);
            this.Controls.Add(this.webBrowser);
            this.Name = "PaymentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Nacte stranku formulare 3D Secure; protokol a domena obchodu, z nichz se na platebni
        /// branu prichazi, se strance predaji v adrese. False, pokud stranka neexistuje.
        /// </summary>
        public bool InitPageFor3DSecure(string pageName, string referrerProtocol, string referrerDomain, DesignerInfrastructure infrastructure)
        {
            string fileName = Path.Combine(Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, PAYMENTS_FOLDER), pageName);
            if (!File.Exists(fileName))
            {
                ProtocolSender.Instance.LogEvent("Stranka platby " + fileName + " neexistuje.", infrastructure);
                return false;
            }

            UriBuilder uri = new UriBuilder(new Uri(Path.GetFullPath(fileName)));
            uri.Query = "referrerprotocol=" + Uri.EscapeDataString(referrerProtocol ?? string.Empty) + "&referrerdomain=" + Uri.EscapeDataString(referrerDomain ?? string.Empty);
            webBrowser.Navigate(uri.Uri);
            return true;
        }
    }
}
