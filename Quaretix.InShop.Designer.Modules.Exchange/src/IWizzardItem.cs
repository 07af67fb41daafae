/*
 * Contract for a wizard step: validate the form, load from exchange data, fill data, cancel.
 */
namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Interface pro ozudnotwizzardu
    /// </summary>
    public interface IWizzardItem
    {
        bool ValidateForm();

        void LoadConfig(IExchangeData ExchangeData);

        void FillData();

        bool CancelAction();
    }
}
