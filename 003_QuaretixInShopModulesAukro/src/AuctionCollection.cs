using System;

using System.Data.SqlClient;

using Quaretix.InShop.MicroCore;

using MicroCore.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
	/// <summary>
	/// Collection of auctions; adds nothing to the base collection, so the shared constructors only
	/// pass through.
	/// </summary>
	public class AuctionCollection : Quaretix.InShop.BusinessLayer.BasicCollection
	{
		public AuctionCollection(Quaretix.InShop.BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection) { }
		public AuctionCollection(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
        public AuctionCollection(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }	
	}


	public class AuctionCollectionForProvider : AuctionCollection
	{
		public AuctionCollectionForProvider(Quaretix.InShop.BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection) { }
        public AuctionCollectionForProvider(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner) { }


        /// <summary>
        /// Adds an And group testing the "status" constraint for New and returns the filtered view;
        /// each call adds a further condition to ViewFilter.
        /// </summary>
        public AuctionCollectionForProvider GetNewAuctions()
        {
            Quaretix.InShop.BusinessLayer.DynSql.FilterBindOperator ConditionRoot = ViewFilter.FilterRoot.AddFilterOperator(Quaretix.InShop.BusinessLayer.DynSql.EnumBindOperator.And);
            WhereFilterValue ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.New;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;

            return GetView() as AuctionCollectionForProvider;
        }



        /// <summary>
        /// Two status conditions, Draft and Started, are placed in one And group, so how the rows
        /// are matched depends on that operator, not on the method name.
        /// </summary>
        public AuctionCollectionForProvider GetPublishedAuctions()
        {

            Quaretix.InShop.BusinessLayer.DynSql.FilterBindOperator ConditionRoot = ViewFilter.FilterRoot.AddFilterOperator(Quaretix.InShop.BusinessLayer.DynSql.EnumBindOperator.And);
            WhereFilterValue ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.Draft;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;            
            ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.Started;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;

            return GetView() as AuctionCollectionForProvider;
        }

    }


}
