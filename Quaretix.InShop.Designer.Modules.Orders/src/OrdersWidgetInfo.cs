/*
 * Supplies the orders dashboard widget, creating a single OrdersWidgetControl on first access and
 * reusing it afterwards.
 */
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Orders
{
	public class OrdersWidgetInfo : IDashBoardWidget
	{
    OrdersWidgetControl control = null;

    #region IDashBoardWidget Members

    public System.Windows.Forms.Control WidgetInstance
    {
      get 
      {
        if (control == null)
          {
            control = new OrdersWidgetControl();
          }
        return control;
      }
    }

    /// <summary>
    /// Reads WidgetInstance rather than the field, so the control exists before its data loads.
    /// </summary>
    public void LoadData()
    {
      (WidgetInstance as OrdersWidgetControl).LoadData();
    }

    public void Refresh()
    {
    }

    public string Name
    {
      get { return "Objednávky"; }
    }

    #endregion
  }
}
