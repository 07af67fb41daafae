using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.BusinessLayer
{ 
    /// <summary>
    /// Only a parameterless constructor is present, so no core or name is passed to the base.
    /// </summary>
    public class ProductBaseCollection : BasicCollection
    {
        /// <summary>
        /// Constructs a default instance of the <see cref="ProductBaseCollection"/> class.
        /// </summary>
        public ProductBaseCollection()
        {
        }
    }
}
