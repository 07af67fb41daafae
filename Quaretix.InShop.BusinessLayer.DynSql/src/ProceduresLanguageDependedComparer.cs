/*
 * Orders SqlProcedure objects for non-generic sorting: procedures whose
 * QueryConfig.IsLanguageDepend is set come before the rest, and each group is ordered by ascending
 * Priority.
 */
using System;
using System.Collections;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
	public class ProceduresLanguageDependedComparer : IComparer
	{
		public int Compare(object x, object y)
		{

            SqlProcedure xSqlProc;
            // Null or any other type fails the type test and throws ArgumentException.
            if (x is SqlProcedure)
                xSqlProc = x as SqlProcedure;
            else
                throw new System.ArgumentException("Object is not of type SqlProcedure.");
            
            SqlProcedure ySqlProc;
            if (y is SqlProcedure)
                ySqlProc = y as SqlProcedure;
            else
                throw new System.ArgumentException("Object is not of type SqlProcedure.");

            // Both flags are equal, so Priority decides; for example, priorities 7 and 2 return 1.
            if ((xSqlProc.QueryConfig.IsLanguageDepend && ySqlProc.QueryConfig.IsLanguageDepend) || (!xSqlProc.QueryConfig.IsLanguageDepend && !ySqlProc.QueryConfig.IsLanguageDepend))
            {
                if (xSqlProc.Priority < ySqlProc.Priority)
                    return -1;
                else if (xSqlProc.Priority > ySqlProc.Priority)
                    return 1;
                else return 0;
            }

            // The flags differ, so the language-dependent procedure sorts first even when its
            // Priority is higher.
            return (xSqlProc.QueryConfig.IsLanguageDepend) ? -1 : 1;
		}
	}
}
