/*
 * Contract for payment plugins: recalculate a price from PluginInputParams into PluginOutput.
 */
namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface
{
    public interface IInshopPaymentPluginInterface
    {
        PluginOutput ReCalcPrices(int CalculationLevel, PluginInputParams InputParams);
    }
}
