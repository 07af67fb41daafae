/*
 * Loads orders through the Orders module and adds two features on top of the base collection: a
 * Year filter, and price totals that are computed lazily and cached. Setting Year writes or
 * removes a matching pair of DateCreated bounds in both the view filter and the dynamic SQL
 * filter. The first read of sumOfOrderPrices builds a SumOfOrders procedure from the current
 * dynamic SQL filters. It takes the result from the shared cache when present, and otherwise
 * queries the database and caches the twelve totals. MergedOrderCollection only reuses the
 * constructors, while AccountOrderCollection sorts orders newest first.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce take object Order
    /// </summary>
    public class OrderCollection : BasicCollection
    {
      

        /// <summary>
        /// Backs Year. It records only the last value given to the setter and is not read back from
        /// the filters, so DateCreated bounds added by other code are not reflected here.
        /// </summary>
        private short? _year;

        /// <summary>
        /// Once LoadSumOfPrices sets this to true, nothing in the class clears it. The totals
        /// therefore reflect the filters in place at the first read of sumOfOrderPrices; a later
        /// Year change does not recompute them.
        /// </summary>
        private bool SumOfOrderPricesLoaded = false;
        /// <summary>
        /// Starts as a fresh instance and is replaced only by a non-null cached object, so
        /// sumOfOrderPrices never returns null. Fields the query leaves empty keep their default
        /// values.
        /// </summary>
        private SumOfOrderPrices _SumOfOrderPrices = new SumOfOrderPrices();


        /// <summary>
        /// Protected, so only derived collections can create an order collection tied to an owner
        /// object.
        /// </summary>
        protected OrderCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public OrderCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public OrderCollection(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }

        /// <summary>
        /// Selects one - if set - or more orders, created in selected year
        /// </summary>
        public short? Year
        {
            get {return _year;}
            set
            {
                //zde si ulozit aktualni rozsah datumu z filtru (i v paramsFilter)

                WhereFilterValue filterValue;
                // For a year Y, both trees end up with DateCreated LESS Y-12-31 23:59:59 and
                // DateCreated HIGHER Y-01-01 00:00:00. IsAppliedConstr finds an existing bound
                // with the same operator and reuses it, so setting Year repeatedly updates the
                // bounds instead of stacking new ones.
                if (value != null)
                {
                    //Do

                    if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("DateCreated",EnumCompareOperator.LESS)) == null)
                        filterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DateCreated"));
                    
                    filterValue.CompareOperator = EnumCompareOperator.LESS;
                    // A year below 1 or above 9999 makes the DateTime constructor throw
                    // ArgumentOutOfRangeException, and _year then keeps its previous value.
                    filterValue.Value = new DateTime((int)value, 12, 31, 23, 59, 59);

                    //Od
                    if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("DateCreated",EnumCompareOperator.HIGHER)) == null)
                        filterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DateCreated"));

                    filterValue.CompareOperator = EnumCompareOperator.HIGHER;
                    filterValue.Value = new DateTime((int)value, 1, 1);


                    //------- POUZE PRO EXPORT - jinak nemame nejake filtry v paramsFilter ----------

                    //Do

                    if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("DateCreated",EnumCompareOperator.LESS)) == null)
                        filterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DateCreated"));

                    filterValue.CompareOperator = EnumCompareOperator.LESS;
                    filterValue.Value = new DateTime((int)value, 12, 31, 23, 59, 59);

                    //Od
                    if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("DateCreated", EnumCompareOperator.HIGHER)) == null)
                        filterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("DateCreated"));

                    filterValue.CompareOperator = EnumCompareOperator.HIGHER;
                    filterValue.Value = new DateTime((int)value, 1, 1);
                }
                else
                {
                    // Clearing Year removes only DateCreated bounds with the LESS or HIGHER
                    // operator, in both trees. If no such bound is present, nothing is removed.
                    if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("DateCreated", EnumCompareOperator.LESS)) != null)
                       ViewFilter.FilterRoot.RemoveFilterValue(filterValue);

                    if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("DateCreated", EnumCompareOperator.HIGHER)) != null)
                          ViewFilter.FilterRoot.RemoveFilterValue(filterValue);

                    //------- POUZE PRO EXPORT - jinak nemame nejake filtry v paramsFilter ----------

                    if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("DateCreated", EnumCompareOperator.LESS)) != null)
                        DynamicSql.FilterRoot.RemoveFilterValue(filterValue);

                    if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("DateCreated", EnumCompareOperator.HIGHER)) != null)
                        DynamicSql.FilterRoot.RemoveFilterValue(filterValue);
                }
                _year = value;
            }
        }

        /// <summary>
        /// Runs this collection's queries, including the totals query in LoadSumOfPrices.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders;
        }

        /// <summary>
        /// Hides the base indexer to return Order. The explicit cast throws InvalidCastException if
        /// the stored object is not an Order.
        /// </summary>
        public new Order this[int index]
        {
            get { return (Order)GetObject(index); }
        }
        private void LoadSumOfPrices()
        {
           
            // Combines the SumOfOrders query from the business configuration with Copy() results
            // of the dynamic SQL filter, params filter and ordering, plus the session's account
            // ID. The totals therefore follow the same conditions as the collection's data query.
            SqlReadQueryConfig configQuery =
                _BusinessCore.Config.GetSqlQuery("SumOfOrders");
            SqlProcedure qProc =
                new SqlProcedure((DynamicSql.FilterRoot).Copy(), DynamicSql.ParamsFilterRoot.Copy(), 
                DynamicSql.Ordering.Copy(), configQuery, new MappedTableList(), _BusinessCore.UserSession.IDAccount);
            qProc.SelectedFields = new SelectedFields();//bez selectů!! EXEC sql_name
            // OwnerID is set only for collections that have a parent object, and it is assigned
            // before ToHash is called below.
            if (ParentObject != null) qProc.OwnerID = ParentObject.PrimaryKey;
            DataList dl = new DataList();

            // Cache entries are keyed by the name SumOfOrders plus qProc.ToHash(). A hit is used
            // only if it is a SumOfOrderPrices.
            object computedValue = _BusinessCore.Cache.Get("SumOfOrders", qProc.ToHash(),
                0, 0, 0, 0, 0);

            //Pokud v cache najdeme hodnotu pro tento select
            if (computedValue != null && computedValue is SumOfOrderPrices)
            {
                _SumOfOrderPrices = computedValue as SumOfOrderPrices;
            }
            else
            {

                //Spoustime data z DB
                Get_Module().ExecuteQuery(qProc, ref dl);
                // An empty result keeps the default totals and caches nothing. The loaded flag is
                // still set below, so this instance does not retry the query.
                if (dl.Count > 0)
                {
                    //Tento select vraci 12 hodnot v pevne dany poradi. viz sql_order_collection_50
                    if ((dl[0] as BaseData).Data[0] != null && (dl[0] as BaseData).Data[0] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.AllPiecesPrice = Convert.ToDouble((dl[0] as BaseData).Data[0]);
                    }
                    if ((dl[0] as BaseData).Data[1] != null && (dl[0] as BaseData).Data[1] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.AllPiecesPriceWithVat = Convert.ToDouble((dl[0] as BaseData).Data[1]);
                    }
                    if ((dl[0] as BaseData).Data[2] != null && (dl[0] as BaseData).Data[2] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.PriceAndShipping = Convert.ToDouble((dl[0] as BaseData).Data[2]);
                    }
                    if ((dl[0] as BaseData).Data[3] != null && (dl[0] as BaseData).Data[3] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.PriceAndShippingWithVat = Convert.ToDouble((dl[0] as BaseData).Data[3]);
                    }
                    if ((dl[0] as BaseData).Data[4] != null && (dl[0] as BaseData).Data[4] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.TotalPrice = Convert.ToDouble((dl[0] as BaseData).Data[4]);
                    }
                    if ((dl[0] as BaseData).Data[5] != null && (dl[0] as BaseData).Data[5] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.TotalPriceWithVat = Convert.ToDouble((dl[0] as BaseData).Data[5]);
                    }
                    if ((dl[0] as BaseData).Data[6] != null && (dl[0] as BaseData).Data[6] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.AllPiecesPriceInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[6]);
                    }
                    if ((dl[0] as BaseData).Data[7] != null && (dl[0] as BaseData).Data[7] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.AllPiecesPriceWithVatInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[7]);
                    }
                    if ((dl[0] as BaseData).Data[8] != null && (dl[0] as BaseData).Data[8] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.PriceAndShippingInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[8]);
                    }
                    if ((dl[0] as BaseData).Data[9] != null && (dl[0] as BaseData).Data[9] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.PriceAndShippingWithVatInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[9]);
                    }
                    if ((dl[0] as BaseData).Data[10] != null && (dl[0] as BaseData).Data[10] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.TotalPriceInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[10]);
                    }
                    if ((dl[0] as BaseData).Data[11] != null && (dl[0] as BaseData).Data[11] != System.DBNull.Value)
                    {
                        _SumOfOrderPrices.TotalPriceWithVatInOrderCurrency = Convert.ToDouble((dl[0] as BaseData).Data[11]);
                    }

                    // Only a freshly queried result is cached. It goes under the same key used for
                    // the lookup and expires 20 minutes after the current local time.
                    _BusinessCore.Cache.Add(
                        "SumOfOrders", qProc.ToHash(),
                        _SumOfOrderPrices,
                        0, 0, 0, 0, 0,
                        3, DateTime.Now.AddMinutes(20));
                }
            }

            // Set on both the cache path and the database path, so later reads skip the query.
            SumOfOrderPricesLoaded = true;
        }

        /// <summary>
        /// The first get runs LoadSumOfPrices; later gets return the stored totals without
        /// querying.
        /// </summary>
        public SumOfOrderPrices sumOfOrderPrices {
            get {
                if (!SumOfOrderPricesLoaded) LoadSumOfPrices();
                return _SumOfOrderPrices;
            }
        }

    }


    /// <summary>
    /// Kolekce take object Order, ktere jsou soucasti objednavky s vice fakturami
    /// </summary>
    public class MergedOrderCollection : OrderCollection
    {

        /// <summary>
        /// Forwards to the protected owner constructor and adds no filters or ordering of its own.
        /// </summary>
        public MergedOrderCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public MergedOrderCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }


    public class AccountOrderCollection : OrderCollection
    {

        public AccountOrderCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public AccountOrderCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Overrides without calling base.AddBasicConditions and adds only a descending DateCreated
        /// sort to the dynamic SQL ordering, so the newest orders come first.
        /// </summary>
        protected override void AddBasicConditions()
        {
            Ordering ord = new Ordering(_BusinessCore.Config.GetConstraint("DateCreated"));
            ord.IsDesc = true;
            DynamicSql.Ordering.Add(ord);
        }

    }

}
