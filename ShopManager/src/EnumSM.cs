using System;

namespace Quaretix.InShop.ShopManager
{
  /// <summary>
  /// Nazvy konfiguracnich hodnot pro ShopManager.GetConfigValue(config, property):
  /// sekce je konfiguracni tag (Tag.strName), klic jeho vlastnost (TagProperties.strName).
  /// Hodnoty se pouzivaji jako text (ToString()).
  /// </summary>
  public static class EnumSM
  {
    /// <summary>
    /// Konfiguracni tagy
    /// </summary>
    public enum ConfigSections
    {
      Basic1
    }

    /// <summary>
    /// Vlastnosti tagu Basic1 (razeni vypisu produktu)
    /// </summary>
    public enum Basic1
    {
      ImplicitOrdering,
      IsDescOrdering,
      PreOrdering
    }
  }
}
