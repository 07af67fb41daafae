using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Formulář se stínem pod oknem (styl třídy okna CS_DROPSHADOW). Podklad dialogů HTMLDialog.
    /// </summary>
    public class DropShadowForm : Form
    {
        private const int CS_DROPSHADOW = 0x00020000;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }
    }
}
