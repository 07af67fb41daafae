/*
 * An empty Windows form whose constructor only builds its designer layout.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class NewSkin : Form
    {
        public NewSkin()
        {
            InitializeComponent();
        }

        
    }
}
