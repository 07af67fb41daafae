/*
 * Collections of auctions built on BasicCollection, with a per-provider variant that returns
 * filtered views. GetNewAuctions and GetPublishedAuctions each add a temporary group of status
 * conditions to the shared ViewFilter and ask GetView for a filtered collection while that group
 * is present. They then remove the group, so the filter is as it was before the call. The status
 * constraint is looked up in the business configuration under "status" each time a condition is
 * added.
 */
using System;

using System.Data.SqlClient;

using Quaretix.InShop.MicroCore;

using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Aukro
{
	public class AuctionCollection : Quaretix.InShop.BusinessLayer.BasicCollection
	{
		public AuctionCollection(Quaretix.InShop.BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection) { }
		public AuctionCollection(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName) : base(inpBussinessCore, inpName) { }
        public AuctionCollection(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }	
	}


	public class AuctionCollectionForProvider : AuctionCollection
	{
		public AuctionCollectionForProvider(Quaretix.InShop.BusinessLayer.BasicCollection ParentCollection) : base(ParentCollection) { }
        /// <summary>
        /// Only an AuctionProvider can be the owner of this collection.
        /// </summary>
        public AuctionCollectionForProvider(Quaretix.InShop.BusinessLayer.BusinessCore inpBussinessCore, String inpName, AuctionProvider Owner) : base(inpBussinessCore, inpName, Owner) { }


        /// <summary>
        /// Adds an And group testing the "status" constraint for New and returns the filtered view;
        /// the group is taken off ViewFilter again, so the next view starts from the same filter.
        /// </summary>
        public AuctionCollectionForProvider GetNewAuctions()
        {
            Quaretix.InShop.BusinessLayer.DynSql.FilterBindOperator ConditionRoot = ViewFilter.FilterRoot.AddFilterOperator(Quaretix.InShop.BusinessLayer.DynSql.EnumBindOperator.AND);
            // The condition tests the configured status constraint for equality with the numeric
            // value of EnumAuctionStatus.New.
            WhereFilterValue ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.New;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;

            // The as cast yields null if GetView returns some other collection type. The group is
            // removed only afterwards, so the view is built while the condition is in place.
            AuctionCollectionForProvider view = GetView() as AuctionCollectionForProvider;
            ViewFilter.FilterRoot.ChildItems.Remove(ConditionRoot);
            return view;
        }



        /// <summary>
        /// Two status conditions, Draft and Started, are placed in one Or group: an auction in
        /// either state is published.
        /// </summary>
        public AuctionCollectionForProvider GetPublishedAuctions()
        {

            Quaretix.InShop.BusinessLayer.DynSql.FilterBindOperator ConditionRoot = ViewFilter.FilterRoot.AddFilterOperator(Quaretix.InShop.BusinessLayer.DynSql.EnumBindOperator.OR);
            // Each AddFilterValue call adds a separate condition under the same Or node, so Draft
            // and Started are both tested against the same status constraint.
            WhereFilterValue ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.Draft;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;            
            ConditionValue = ConditionRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));
            ConditionValue.Value = (int)EnumAuctionStatus.Started;
            ConditionValue.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;

            AuctionCollectionForProvider view = GetView() as AuctionCollectionForProvider;
            // Removing ConditionRoot drops both conditions at once, because they are its children.
            ViewFilter.FilterRoot.ChildItems.Remove(ConditionRoot);
            return view;
        }

    }


}
