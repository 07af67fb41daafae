/*
 * Reads a price-list DAT table into MoneyDatPriceRow objects. The constructor first checks that
 * the table's first two columns are "Zkrat" and "Nazev". getAllRows then walks the table from Top
 * until EOF and copies those two columns from each record.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.MoneyConnectors
{
    class MoneyDatFileAccessForPrices : MoneyDatFileAccess
    {
        public MoneyDatFileAccessForPrices(string fileName)
            : base(fileName)
        {
            // Columns are checked by position, so a table with both names in other columns is
            // still rejected with a FormatException.
            if (DatTable.ColCount < 2 || DatTable.get_ColName(0) != "Zkrat" || DatTable.get_ColName(1) != "Nazev")
                throw new FormatException(string.Format("Soubor {0} nemá správný 'DATPrices' formát.", fileName));
        }

        public override List<MoneyDatRow> getAllRows()
        {
            List<MoneyDatRow> rows = new List<MoneyDatRow>();

            // Top resets the shared cursor, so repeated calls return every row again rather than
            // continuing from EOF.
            DatTable.Top();
            while (!DatTable.EOF)
            {
                MoneyDatPriceRow row = new MoneyDatPriceRow()
                {
                    Zkratka = DatTable["Zkrat"],
                    Nazev  = DatTable["Nazev"]
                };

                rows.Add(row);

                DatTable.Next();
            }

            return rows;
        }

        public override bool WriteValue(string section, string key, string value)
        {
            throw new NotImplementedException();
        }
    }
}
