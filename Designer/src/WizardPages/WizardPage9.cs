/*
 * Hosts the designer-built layout; the constructor only builds the controls.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage9 : UserControl
    {
        public WizardPage9()
        {
            InitializeComponent();
        }
    }
}
