using System.Windows.Forms;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    public partial class ExtraPaySetting : Form
    {
    }
}
