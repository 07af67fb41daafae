/*
 * Declares a collection type that adds nothing to BasicCollection beyond a parameterless
 * constructor.
 */
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  public class ConfigParamCollection : BasicCollection
  {
    public ConfigParamCollection()
    {
    }
  }
}
