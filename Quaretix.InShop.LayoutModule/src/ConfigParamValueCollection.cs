/*
 * Collection of config parameter values, with only a parameterless constructor over
 * BasicCollection.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.LayoutModule
{
    public class ConfigParamValueCollection : BasicCollection
    {
        public ConfigParamValueCollection() {}

    }
}
