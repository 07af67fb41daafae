/*
 * Orders SqlProcedure objects for non-generic sorting: procedures whose QueryConfig.ForExchange is
 * set come before those without it, and within each group they go by ascending Priority.
 */
using System;
using System.Collections;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
	public class ProceduresForExchangeComparer : IComparer
	{
        public int Compare(object x, object y)
        {

            SqlProcedure xSqlProc;
            // Any argument that is not a SqlProcedure, null included, throws ArgumentException.
            if (x is SqlProcedure)
                xSqlProc = x as SqlProcedure;
            else
                throw new System.ArgumentException("Object is not of type SqlProcedure.");

            SqlProcedure ySqlProc;
            if (y is SqlProcedure)
                ySqlProc = y as SqlProcedure;
            else
                throw new System.ArgumentException("Object is not of type SqlProcedure.");

            // Both flags are equal, so Priority alone decides; for example, priorities 3 and 5
            // return -1.
            if ((xSqlProc.QueryConfig.ForExchange && ySqlProc.QueryConfig.ForExchange) || (!xSqlProc.QueryConfig.ForExchange && !ySqlProc.QueryConfig.ForExchange))
            {
                if (xSqlProc.Priority < ySqlProc.Priority)
                    return -1;
                else if (xSqlProc.Priority > ySqlProc.Priority)
                    return 1;
                else return 0;
            }

            // The flags differ, so the flagged procedure sorts first whatever its Priority.
            return (xSqlProc.QueryConfig.ForExchange) ? -1 : 1;
        }
	}
}
