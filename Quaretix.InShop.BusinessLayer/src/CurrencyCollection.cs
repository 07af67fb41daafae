using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekceměn a jejich informací k konverzi mezi nimi.
    /// </summary>
    public class CurrencyCollection : BasicCollection
    {
        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        public CurrencyCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Kontruktor, kdy je kolekce navázaná na nějáký objekt - například nejen na produkty ale i na objednávky
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        public CurrencyCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Currencies are handled by the currency module under catalogue prices.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }

        /// <summary>
        /// Vrací konkrétní prvek v kolekci
        /// </summary>
        /// <param name="index">Index prvku</param>
        /// <returns>Objekt vybraný z kolekce</returns>
        public Currency this[int index]
        {
            get
            {
                return (Currency)this.GetObject(index);
            }
        }

        /// <summary>
        /// Vrací primární (nejvýznammější) měnu v inshopu
        /// </summary>
        /// <returns>Objekt primární měny</returns>
        public Currency GetDefaultCurrency()
        {
            // Returns the first currency marked IsRoot in collection order; null when the
            // collection is empty or none is marked.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].IsRoot) return this[i];
            }
            return null;
        }
    }

}
