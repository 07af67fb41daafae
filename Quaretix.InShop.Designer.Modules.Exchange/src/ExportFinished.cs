/*
 * A finish page that shows a result text in its label and, on request, a protocol document in an
 * embedded browser. SetProtocol only stores the path, so it must be called before ShowProtocol
 * navigates and reveals the browser.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class ExportFinished : UserControl
    {
        public ExportFinished()
        {
            InitializeComponent();
        }

        public string Result
        {
            get { return lbResult.Text; }
            set { lbResult.Text = value; }
        }

        private WebBrowser WebBrowser
        {
            get { return browser; }
        }

        private string _protocol;
        public void SetProtocol(string protocolPath)
        {
            _protocol = protocolPath;
        }

        public void ShowProtocol()
        {
            browser.Navigate(_protocol);
            browser.Visible = true;
        }

    }
}
