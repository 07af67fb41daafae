/*
 * Builds the transformator used for data exchange with the external application. Its only addition
 * to the base DataConnectorTransformator is one PohodaXslExtension, registered in XslExtensions
 * and built from the same configuration and relation database.
 */
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.PohodaConnectors
{
    /// <summary>
    /// Výchozí pro třídu transformátoru dat pro výměnu mezi InShopem a Pohodou.
    /// </summary>
    class PohodaDataTransformator : DataConnectorTransformator
    {
        public PohodaDataTransformator(Configuration configuration, IRelationDatabase relationDatabase) : base(configuration, relationDatabase)
        {          
            // Each transformator instance gets its own extension object, bound to the same
            // arguments that were passed to the base constructor.
            this.XslExtensions.Add(new XslExtensionItem(new PohodaXslExtension(configuration, relationDatabase)));
        }
    }
}
