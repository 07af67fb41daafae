using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Combo box of the designer's editors (AVPropertyGrid and the module forms). It adds nothing to
    /// ComboBox; the editors set its colours on focus themselves.
    /// </summary>
    public class AVComboBox : ComboBox
    {
    }
}
