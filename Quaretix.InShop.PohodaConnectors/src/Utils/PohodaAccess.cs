/*
 * Supplies fixed lookup lists of payment types and VAT rate codes for the configuration designer.
 * The lists are built in code, not read from the external application.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations.Designer;

namespace Quaretix.InShop.PohodaConnectors.Utils
{
    public class PohodaAccess : ExternalDataSourceAccess
    {
        private string path;

        #region Public
        public override List<DatabaseRow> GetPrices()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a new list on each call with ten rows. Each row passes the same text as both of
        /// its constructor arguments. "Dobírka" and "Dobírkou" are listed as two separate rows.
        /// </summary>
        public override List<DatabaseRow> GetPaymentTypes()
        {
            List<DatabaseRow> list = new List<DatabaseRow>();
            list.Add(new DatabaseRow("Příkazem", "Příkazem"));
            list.Add(new DatabaseRow("Hotově", "Hotově"));
            list.Add(new DatabaseRow("Složenkou", "Složenkou"));
            list.Add(new DatabaseRow("Dobírka", "Dobírka"));
            list.Add(new DatabaseRow("Dobírkou", "Dobírkou"));
            list.Add(new DatabaseRow("Platební kartou", "Platební kartou"));
            list.Add(new DatabaseRow("Zálohová faktura", "Zálohová faktura"));
            list.Add(new DatabaseRow("Inkasem", "Inkasem"));
            list.Add(new DatabaseRow("Šekem", "Šekem"));
            list.Add(new DatabaseRow("Zápočtem", "Zápočtem"));
            return list;
        }

        /// <summary>
        /// Returns four fixed rate codes, "low", "high", "none" and "third". As with the payment
        /// types, each code is used for both row arguments.
        /// </summary>
        public override List<DatabaseRow> GetVatRates()
        {
            List<DatabaseRow> list = new List<DatabaseRow>();
            list.Add(new DatabaseRow("low", "low"));
            list.Add(new DatabaseRow("high", "high"));
            list.Add(new DatabaseRow("none", "none"));
            list.Add(new DatabaseRow("third", "third"));
            return list;
        }

        public override List<DatabaseRow> GetCountries()
        {
            throw new NotImplementedException();
        }

        public override List<DatabaseRow> GetCurrencies()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
