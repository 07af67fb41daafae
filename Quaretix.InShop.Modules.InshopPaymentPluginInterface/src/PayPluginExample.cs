/*
 * Sample payment plugin that passes the input prices through unchanged unless a nonempty
 * orderparam_kupon action parameter is present, in which case it replaces them with a fixed net
 * price.
 */
namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface
{
    public class PayPluginExample : IInshopPaymentPluginInterface
    {
        #region IInshopPaymentPluginInterface Members

        PluginOutput IInshopPaymentPluginInterface.ReCalcPrices(int CalculationLevel, PluginInputParams InputParams)
        {
            PluginOutput returnValue = new PluginOutput();

            returnValue.Price = InputParams.Price;
            returnValue.PriceWithVat = InputParams.PriceWithVat;

            if (InputParams.InputActionParams.ContainsKey("orderparam_kupon"))
            {
                string Kupon = InputParams.InputActionParams["orderparam_kupon"] == null ? string.Empty : InputParams.InputActionParams["orderparam_kupon"].ToString();

                if (Kupon != string.Empty)
                {
                    returnValue.Price = 5000;
                    // VatRate is read as a percentage: with VatRate 20, 5000 * (1 + 0.2) gives
                    // 6000.
                    returnValue.PriceWithVat = returnValue.Price * (1 + 0.01 * InputParams.VatRate);
                }
            }

            return returnValue;
        }

        #endregion
    }
}
