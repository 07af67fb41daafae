/*
 * Declares a storeroom type on ISObjectBase. It adds two integer identifiers with read-only
 * properties and three private references to related objects behind private accessors. Its only
 * constructor takes no arguments, and nothing in the class loads, assigns or saves these fields.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Orders;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Storeroom
    /// </summary>
    public class Storeroom : ISObjectBase
    {
        private int _IDStoreroom;
        private int _IDISObject;

        private ISObjectBase _related_ISObject;
        private OrderedProductBaseCollection _related_OrderedProductBases;
        private ProductCollection _related_Products;
        
        #region Attributes


        public int IDStoreroom
        {
            get { return _IDStoreroom; }
        }

        public int IDISObject
        {
            get { return _IDISObject; }
        }

        #endregion

        #region Collections_Related

        private ISObjectBase related_ISObject
        {
            get { return _related_ISObject; }
            set { _related_ISObject = value; }
        }

        private OrderedProductBaseCollection related_OrderedProductBases
        {
            get { return _related_OrderedProductBases; }
            set { _related_OrderedProductBases = value; }
        }

        private ProductCollection related_Products
        {
            get { return _related_Products; }
            set { _related_Products = value; }
        }

        #endregion

        #region GENERATED CODE



        /// <summary>
        /// Unlike Country, which passes a business core and an object type to ISObjectBase, this
        /// constructor passes nothing.
        /// </summary>
        public Storeroom()
        { }

      
        #endregion

    }
}
