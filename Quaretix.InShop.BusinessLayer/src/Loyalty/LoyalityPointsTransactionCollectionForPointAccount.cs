using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// Points transactions belonging to one points account, with a shortcut to the transactions in
    /// the prepared state.
    /// </summary>
    public class LoyalityPointsTransactionCollectionForPointAccount : LoyalityPointsTransactionCollection
    {
        public LoyalityPointsTransactionCollectionForPointAccount(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public LoyalityPointsTransactionCollectionForPointAccount(BusinessCore inpBussinessCore, string inpName, LoyalityPointsAccount Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public LoyalityPointsTransactionCollectionForPointAccount GetPreparedTransaction()
        {
            // The AND group is added to this collection's own filter, so each call adds another
            // group that stays in place on the collection.
            FilterBindOperator statusBindOp = ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.AND);
            // The constraint is looked up as "status", and its value is assigned before the
            // comparison operator.
            WhereFilterValue statusWhere = statusBindOp.AddFilterValue(_BusinessCore.Config.GetConstraint("status"));

            statusWhere.Value = (int)EnumPointsTransactionState.PREPARED;
            statusWhere.CompareOperator = EnumCompareOperator.ISEQUAL;

            // The as cast returns null if GetView produces a collection of a different type.
            return GetView() as LoyalityPointsTransactionCollectionForPointAccount;
        }
    }
}
