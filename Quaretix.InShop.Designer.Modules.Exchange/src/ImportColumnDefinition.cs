/*
 * User control whose constructor only runs InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public partial class ImportColumnDefinition : UserControl
  {
    public ImportColumnDefinition()
    {
      InitializeComponent();
    }
  }
}
