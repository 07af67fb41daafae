using System;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Jednoduchý InShop Item vracející jednotlivé hodnoty.
    /// </summary>
    public interface IInShopItem
    {
        /// <summary>
        /// Metoda vracející detail produktu.
        /// </summary>
        /// <param name="name">Název detailu.</param>
        /// <returns>Hodnota detailní informace.</returns>
        object GetValue(String name);
    }
}
