/*
 * Extends the selected-product collection with the lowest and highest price across the current
 * search, worked out lazily the first time MinPrice or MaxPrice is read. LoadMinAndMaxPrice copies
 * this collection's filter, parameter filter and ordering into a separate configured query. It
 * looks the result up in the business cache under a hash of that query and runs the query only on
 * a miss. Both properties share one loaded flag, so a single load serves both, and later reads
 * return the stored values without querying again.
 */
using System;
using System.Collections;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// This is internal class required for search product - mainly, because of calculation display
    /// price range.
    /// </summary>
    public class SearchSelectedProductCollection : SelectedProductCollection
    {
        /// <summary>
        /// Set once LoadMinAndMaxPrice finishes, whether or not a row came back; nothing in this
        /// class clears it.
        /// </summary>
        private bool MinMaxLoaded = false;
        /// <summary>
        /// Class MinMaxPrice.
        /// </summary>
        private class MinMaxPrice { public double MinPrice; public double MaxPrice; }
        /// <summary>
        /// Holder for the two prices and also the object stored in and taken from the cache; both
        /// fields start at 0 until a value is read.
        /// </summary>
        private MinMaxPrice _MinMaxPrice = new MinMaxPrice();

        #region Constructors
        /// <summary>
        /// Constructor of class SelectedProductCollection
        /// Another version of constructor, parameters are different
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="Name"></param>
        /// <param name="Owner"></param>
        public SearchSelectedProductCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        /// <summary>
        /// Another version of constructor, parameters are different
        /// </summary>
        /// <param name="ParentCollection"></param>
        public SearchSelectedProductCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        /// <summary>
        /// Another version of constructor, parameters are different
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="objAttrsList"></param>
        public SearchSelectedProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Method MinPrice
        /// </summary>
        public double MinPrice
        {
            get 
            { 
                if (!this.MinMaxLoaded) {
                    this.LoadMinAndMaxPrice();
                }
                return _MinMaxPrice.MinPrice; 
            }            
        }

        /// <summary>
        /// Method MaxPrice
        /// </summary>
        public double MaxPrice
        {
            get 
            {
                if (!this.MinMaxLoaded) {
                    this.LoadMinAndMaxPrice();
                }
                return _MinMaxPrice.MaxPrice;                 
            }            
        }
        #endregion
        /// <summary>
        /// Method LoadMinAndMaxPrice
        /// </summary>
        private void LoadMinAndMaxPrice()
        {
            SqlReadQueryConfig sqlRead = this._BusinessCore.Config.GetSqlQuery("MaxMinPriceProductSearch");
            // Builds a separate procedure from Copy() of this collection's filter, parameter
            // filter and ordering, with the configured min/max query and the session's account ID.
            SqlProcedure internalSqlProcedure = new SqlProcedure(this.DynamicSql.FilterRoot.Copy(), this.DynamicSql.ParamsFilterRoot.Copy(),
                    this.DynamicSql.Ordering.Copy(), sqlRead, new MappedTableList(), this._BusinessCore.UserSession.IDAccount);
            internalSqlProcedure.CurrentLanguageID = this.DynamicSql.SqlProcedure.CurrentLanguageID;
            internalSqlProcedure.DefaultLanguageID = this.DynamicSql.SqlProcedure.DefaultLanguageID;
            internalSqlProcedure.SelectedFields = new SelectedFields();
            // With a parent object, its primary key is set as the procedure's owner ID before the
            // hash is taken for the cache key.
            if (this.ParentObject != null) internalSqlProcedure.OwnerID = this.ParentObject.PrimaryKey;
            DataList fillListMinPrice = new DataList();
            // The cache key is the procedure's hash, taken after all the settings above, so this
            // lookup has to stay after them.
            object result = _BusinessCore.Cache.Get("MinMaxPrice", internalSqlProcedure.ToHash(), 0, 0, 0, 0, 0);
            if ((result != null) && (result is MinMaxPrice))
            {
                _MinMaxPrice = result as MinMaxPrice;
            }
            else
            {
                this.Get_Module().ExecuteQuery(internalSqlProcedure, ref fillListMinPrice);
                // The first row's data holds the minimum at index 0 and the maximum at index 1,
                // and a null or DBNull leaves that price unchanged. With no rows nothing is
                // cached, and both prices keep their values, which are 0 on a first load.
                if (fillListMinPrice.Count > 0)
                {
                    if (((fillListMinPrice[0] as BaseData).Data as ArrayList)[0] != null && !(((fillListMinPrice[0] as BaseData).Data as ArrayList)[0] is System.DBNull))
                    {
                        _MinMaxPrice.MinPrice = Convert.ToDouble(((fillListMinPrice[0] as BaseData).Data as ArrayList)[0]);
                    }
                    if (((fillListMinPrice[0] as BaseData).Data as ArrayList)[1] != null && !(((fillListMinPrice[0] as BaseData).Data as ArrayList)[1] is System.DBNull))
                    {
                        _MinMaxPrice.MaxPrice = Convert.ToDouble(((fillListMinPrice[0] as BaseData).Data as ArrayList)[1]);
                    }

                    // Stores the holder with an expiry of now plus 20 minutes, so collections
                    // whose query has the same hash reuse it instead of querying.
                    this._BusinessCore.Cache.Add("MinMaxPrice", internalSqlProcedure.ToHash(), _MinMaxPrice, 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
                }
            }
            this.MinMaxLoaded = true;
        }

    }
}
