using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Tab control of the module editors. It adds nothing to TabControl.
    /// </summary>
    public class MKTabControl : TabControl
    {
    }
}
