/*
 * Loads every row of a price-list DAT file into memory once, in the constructor. It then answers
 * count, name and shortcut lookups by position. A file that does not exist fails early with
 * FileNotFoundException, before any table is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Quaretix.InShop.MoneyConnectors
{
    class MoneyDatPricesFileHelper
    {
        private List<MoneyDatPriceRow> _prices;

        public MoneyDatPricesFileHelper(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException(string.Format("Soubor {0} nebyl nalezen.", fileName));

            // The access object is disposed as soon as the rows are copied into _prices, so later
            // lookups never touch the file.
            using (MoneyDatFileAccessForPrices da = new MoneyDatFileAccessForPrices(fileName))
            {
                var priceList = da.getAllRows();
                // Cast succeeds because MoneyDatFileAccessForPrices.getAllRows fills its list only
                // with MoneyDatPriceRow instances.
                _prices = priceList.Cast<MoneyDatPriceRow>().ToList();
            }
        }

        public int Count
        {
            get { return _prices.Count; }
        }

        public string GetName(int index)
        {
            // An index outside 0..Count-1 yields an empty string instead of an exception, in both
            // GetName and GetShortName.
            if (index >= 0 && index < _prices.Count)
            {
                return _prices[index].Nazev;
            }

            return string.Empty;
        }

        public string GetShortName(int index)
        {
            if (index >= 0 && index < _prices.Count)
            {
                return _prices[index].Zkratka;
            }

            return string.Empty;
        }
    }
}
