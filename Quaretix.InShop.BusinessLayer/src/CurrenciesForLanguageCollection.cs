/*
 * Holds the currency-to-language rows for one language context, with typed access by index and
 * linear searches by currency. The searches read IDCurrency on each element through the indexer.
 */
using System;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer
{
    public class CurrenciesForLanguageCollection : BasicCollection
    {
        public CurrenciesForLanguageCollection(BusinessCore inpBussinessCore ,string inpName)
            : base(inpBussinessCore ,inpName)
        {
        }

        public CurrenciesForLanguageCollection(BusinessCore inpBussinessCore ,string inpName ,BaseBusinessObject Owner)
            : base(inpBussinessCore ,inpName ,Owner)
        {
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }

        public CurrenciesForLanguage this[int index]
        {
            get
            {
                return (CurrenciesForLanguage)GetObject(index);
            }
        }

        /// <summary>
        /// Returns the first element whose currency ID matches, or null when there is none.
        /// </summary>
        public CurrenciesForLanguage FindByCurrency(int idcurrency)
        {
            for (Int32 i = 0; i < Count; i++)
                if (idcurrency == this[i].IDCurrency)
                    return this[i];
            return null;
        }
        /// <summary>
        /// Returns the position of the first match, or -1 when there is none; a null currency
        /// throws before the loop starts.
        /// </summary>
        public int FindByCurrency(Currency currency)
        {
            for (Int32 i = 0; i < Count; i++)
                if (currency.IDCurrency == this[i].IDCurrency)
                    return i;
            return -1;
        }
        /// <summary>
        /// Goes through the element's Currency property, which loads the Currency object when it is
        /// first read.
        /// </summary>
        public Currency GetCurrency(Int32 index)
        {
            return this[index].Currency;
        }
    }
}
