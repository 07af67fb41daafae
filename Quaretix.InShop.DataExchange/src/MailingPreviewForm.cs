/*
 * Previews a mailing by loading a shop page into the embedded browser and lets the user continue
 * or cancel. The caller sets ShopUrl after construction, and navigation runs only on the Shown
 * event, so ShopUrl must be set before the form is displayed.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.DataExchange {
    public partial class MailingPreviewForm : Form {
        public string ShopUrl {
            get {
                return _ShopUrl;
            }
            set {
                _ShopUrl = value;
            }
        }

        private string _ShopUrl = string.Empty;

        public MailingPreviewForm()
        {
            InitializeComponent();
            UpdateGUI();
        }

        /// <summary>
        /// Runs after InitializeComponent, so these texts and the theme replace the designer's
        /// values.
        /// </summary>
        private void UpdateGUI()
        {
            this.Text = "Náhled informační zprávy";
            tpHeader.Text = "Náhled informační zprávy";
            bContinue.Text = "Pokračovat v odesílání";
            bCancel.Text = "Zrušit";
            tpDesc.Text = "";
            ThemeColorManager.ThemeForm(this);
        }

        private void ViewDocument()
        {
            // ShopUrl is joined as given, so a trailing slash yields a double slash before the
            // path.
            string strURL = _ShopUrl+"/inshop/scripts/shop.aspx?action=ShowMailingPreview";
            webBrowser1.Navigate(strURL);
        }

        private void MailingPreviewForm_Shown(object sender, EventArgs e)
        {
            ViewDocument();
        }

        private void bContinue_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so a ShowDialog caller gets OK here and Cancel from
            // bCancel.
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
