/*
 * Describes how a product is assembled from components. It holds the product link through
 * IDProduct, a CanChooseFromAllParts flag, and two component collections. The Product property
 * loads the product from IDProduct, and its internal setter keeps that key in step. The
 * collections are exposed read-only.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    public class ProductAssembly : BaseBusinessObject
    {
        #region private variables

        private Product _Product = null;
        private ComponentOfProductCollection _ComponentOfProducts;
        private ComponentGroupForProductCollection _ComponentGroupForProducts;

        private Quaretix.InShop.MicroCore.Catalogue.Products.ProductAssemblyAttributes _Attributes =
            new Quaretix.InShop.MicroCore.Catalogue.Products.ProductAssemblyAttributes();

        #endregion

        public ProductAssembly()
        {
        }

        #region class properties

        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        public Boolean CanChooseFromAllParts
        {
            get
            {
                CheckAttributes("CanChooseFromAllParts");
                return _Attributes.CanChooseFromAllParts;
            }
            set { _Attributes.CanChooseFromAllParts = SetAttrribute(_Attributes.CanChooseFromAllParts, value); }
        }

        /// <summary>
        /// Read-only; it changes through the internal Product setter, which writes the ID by ref
        /// and stores Int32.MinValue for null.
        /// </summary>
        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
        }

        public Product Product
        {
            get
            {
                // Passes the cached object and IDProduct to GetPropertyValue and keeps the result
                // as the new cache.
                _Product = (Product) GetPropertyValue("Product", _Product, IDProduct);
                return _Product;
            }
            internal set
            {
                _Product = (Product) SetProperty(_Product, value, ref _Attributes.IDProduct,
                                                 (value == null ? Int32.MinValue : value.IDProduct));
            }
        }

        /// <summary>
        /// Neither collection field is assigned in this class, so these getters return whatever the
        /// fields hold, null by default.
        /// </summary>
        public ComponentOfProductCollection ComponentOfProducts
        {
            get { return _ComponentOfProducts; }
        }

        public ComponentGroupForProductCollection ComponentGroupForProducts
        {
            get { return _ComponentGroupForProducts; }
        }

        #endregion
    }
}
