/*
 * Collection type that adds nothing to BasicCollection beyond a parameterless constructor.
 */
using System.Web;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Session manager
  /// </summary>
  public class SessionCollection : BasicCollection
  {
    public SessionCollection()
    { }
  }
}
