using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class WizardForm : Form
    {
        /// <summary>
        /// Plain holder handed between pages; the form itself never reads it, so each page must
        /// cast it to the type it expects.
        /// </summary>
        private object _WizzardData = null;
        private Control _UserControl = null;
        /// <summary>
        /// Kept separately so the getter reports the last value set even if the button state is
        /// changed elsewhere.
        /// </summary>
        private bool _IsPreviousEnabled = false;
        private bool _IsNextEnabled = false;

        public WizardForm()
        {
            this.InitializeComponent();
            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Data shared between wizzard pages
        /// </summary>
        public object WizzardData
        {
            get
            {
                return _WizzardData;
            }
            set
            {
                _WizzardData = value;
            }
        }


        /// <summary>
        /// Set/ get whether the previous button is enabled
        /// </summary>
        public bool PreviousEnabled
        {
            set
            {
                _IsPreviousEnabled = value;
                btnPrevious.Enabled = value;
            }

            get
            {
                return _IsPreviousEnabled;
            }
        }

        /// <summary>
        /// Set/ get storno button text
        /// </summary>
        public string ButtonCancelText
        {
            set
            {
                btnStorno.Text = value;
            }

            get
            {
                return btnStorno.Text;
            }
        }

        /// <summary>
        /// Set/ get whether the next button is enabled
        /// </summary>
        public bool NextEnabled
        {
            set
            {
                btnNext.Enabled = value;
                _IsNextEnabled = value;
            }

            get
            {
                return _IsNextEnabled;
            }
        }

        /// <summary>
        /// Set/ get to usercontrol
        /// </summary>
        public Control UserControl
        {
            set
            {
                _UserControl = value;
                // The page goes into the content panel under the header and description, which
                // holds only the page, so clearing it shows one page at a time.
                panel1.Controls.Clear();
                panel1.Controls.Add(value);
            }

            get
            {
                return _UserControl;
            }
        }

        /// <summary>
        /// Called when the storno button is clicked
        /// </summary>
        protected virtual void Click_Click()
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The Storno button is wired here; derived forms override Click_Click to react, and
            // the dialog still closes with Cancel through the button's DialogResult.
            Click_Click();
        }

        /// <summary>
        /// Get cancel button
        /// </summary>
        public Button CancelButton
        {
            get
            {
                return btnStorno;
            }
        }

    }
}
