/*
 * Bundles a query's ordering, filter root, selected fields, subqueries and resulting DataList; as
 * a struct with reference fields, its default leaves them all null.
 */
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public struct TreeData
    {
        public InShop.BusinessLayer.DynSql.OrderingSet Ordering;

        public InShop.BusinessLayer.DynSql.FilterRoot FilterRoot;

        public InShop.BusinessLayer.DynSql.SelectedFields SelectedFields;

        public InShop.BusinessLayer.SubQueryCollection[] SubQueries;

        public DataList Data;
    }
}
