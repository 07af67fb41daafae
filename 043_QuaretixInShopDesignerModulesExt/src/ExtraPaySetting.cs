using System.Windows.Forms;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.Misc;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
    public partial class ExtraPaySetting : Form
    {
    }
}
