/*
 * Sets up the base exchange-task editor with new tasks named "MoneyS5Exchange" and the only-store
 * import option available.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public partial class MoneyS5TaskEdit : BaseESTaskEdit
    {
        public MoneyS5TaskEdit()
        {
            InitializeComponent();
            DefTaskIdent = "MoneyS5Exchange";
            EnableViewImportStore = true;
        }
    }
}
