using System;

namespace Quaretix.InShop.ShopManager
{
  /// <summary>
  /// Stranka, na ktere se renderuje inShop: tagy si od ni berou ShopManager
  /// (HttpContext.Current.Handler as IInShopBasePage).ShopManager.
  /// </summary>
  public interface IInShopBasePage
  {
    /// <summary>
    /// ShopManager aktualniho pozadavku
    /// </summary>
    ShopManager ShopManager { get; }
  }
}
