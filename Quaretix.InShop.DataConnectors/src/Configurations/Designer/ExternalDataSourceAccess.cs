using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    /// <summary>
    /// Implements methods for access external sources for designer.
    /// </summary>
    public abstract class ExternalDataSourceAccess
    {
        /// <summary>
        /// Gets the prices.
        /// </summary>
        public abstract List<DatabaseRow> GetPrices();

        /// <summary>
        /// Gets the countries.
        /// </summary>
        /// <returns></returns>
        public abstract List<DatabaseRow> GetCountries();

        /// <summary>
        /// Gets the currencies.
        /// </summary>
        /// <returns></returns>
        public abstract List<DatabaseRow> GetCurrencies();

        /// <summary>
        /// Gets the payment types.
        /// </summary>
        /// <returns></returns>
        public abstract List<DatabaseRow> GetPaymentTypes();

        /// <summary>
        /// Gets the vat rates.
        /// </summary>
        /// <returns></returns>
        public abstract List<DatabaseRow> GetVatRates();
    }
}
