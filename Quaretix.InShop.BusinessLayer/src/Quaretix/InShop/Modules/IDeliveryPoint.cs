using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Data o místu doručení z doručovací služby
    /// </summary>
    public interface IDeliveryPoint : IInShopItem, IComparable
    {
        /// <summary>
        /// Název místa doručení
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Jednoznačný identifikátor objektu mezi krajinu
        /// </summary>
        String UniqueID { get; }

        /// <summary>
        /// The country code pairs with UniqueID, which is unique only within a country.
        /// </summary>
        String CountryCode { get; set; }

        /// <summary>
        /// Kód kraje
        /// </summary>
        String Kraj { get; set; }

        /// <summary>
        /// Kód okresu
        /// </summary>
        String Okres { get; set; }

        /// <summary>
        /// Returns a named detail of the delivery point.
        /// </summary>
        String getDetail(String name);
    }
}
