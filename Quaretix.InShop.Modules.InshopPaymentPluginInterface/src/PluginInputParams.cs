/*
 * Carries the data the shop hands a payment plugin for one price recalculation: the item's
 * catalogue number, net and gross prices, VAT rate, currency, application path and a table of
 * order action parameters. All members are plain get/set properties with no validation, so any
 * value, including null, passes through unchanged.
 */
using System.Collections;

namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface
{
    public class PluginInputParams
    {
        #region properties

        private string _CatalogueNumber;

        public string CatalogueNumber
        {
            get { return _CatalogueNumber; }
            set { _CatalogueNumber = value; }
        }

        private double _FullPrice;

        public double FullPrice
        {
            get { return _FullPrice; }
            set { _FullPrice = value; }
        }

        private double _FullPriceWithVat;

        public double FullPriceWithVat
        {
            get { return _FullPriceWithVat; }
            set { _FullPriceWithVat = value; }
        }

        private string _AppPath;

        public string AppPath
        {
            get { return _AppPath; }
            set { _AppPath = value; }
        }

        /// <summary>
        /// PayPluginExample treats this as a percentage, multiplying by 1 + 0.01 * VatRate.
        /// </summary>
        private double _VatRate;

        public double VatRate
        {
            get { return _VatRate; }
            set { _VatRate = value; }
        }

        private double _Price;

        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private double _PriceWithVat;

        public double PriceWithVat
        {
            get { return _PriceWithVat; }
            set { _PriceWithVat = value; }
        }

        private string _CurrencyCode;

        public string CurrencyCode
        {
            get { return _CurrencyCode; }
            set { _CurrencyCode = value; }
        }

        /// <summary>
        /// Keyed by parameter names such as orderparam_kupon; PayPluginExample treats a missing
        /// key, a null value and an empty string alike.
        /// </summary>
        private Hashtable _InputActionParams;

        public Hashtable InputActionParams
        {
            get { return _InputActionParams; }
            set { _InputActionParams = value; }
        }
        #endregion
    }
}
