using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Prezentuje ovládací prvek pro editaci příplatků subjektu typu Product
    /// </summary>
    public partial class ProductExtraPay : UserControl
    {

    }//ProductExtraPay
}
