#region Using
using System;
#endregion


namespace Quaretix.InShop.BusinessLayer.DataExchangeConfig {
  /// <summary>
  /// Vstup do exportu je v nesprávném formátu
  /// </summary>
  public class EXmlReadExchangeConfig: Exception {
    /// <summary>
    /// The message is always empty. The actual cause is carried in InnerException.
    /// </summary>
    public EXmlReadExchangeConfig(Exception e): base(string.Empty, e) { }
  }
}
