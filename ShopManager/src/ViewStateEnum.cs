using System;

namespace Quaretix.InShop.ShopManager
{
  /// <summary>
  /// Zpusob sledovani ViewState (appSettings "Quaretix.InShop.Modules.ViewState").
  /// </summary>
  public enum ViewStateEnum
  {
    /// <summary>
    /// ViewState se drzi v session (Default)
    /// </summary>
    SessionOnly,
    /// <summary>
    /// Kazda instance formulare ma svuj ViewState ve strance
    /// </summary>
    EachInstance,
    /// <summary>
    /// Jeden ViewState ve strance
    /// </summary>
    UpLevelSingle
  }
}
