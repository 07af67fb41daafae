/*
 * Contract shared by the nodes of a filter tree: a readable text form, a T-SQL condition built
 * against the list of available constraints (optionally allowing fulltext), and join text.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public interface IFilter
    {
        /// <summary>
        /// Текстовое представление запроса
        /// </summary>
        string ToText();

        /// <summary>
        /// Построение DynSql
        /// </summary>
        string ToDynSql(List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> Constrs);

        string ToDynSql(System.Collections.Generic.List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> Constrs, bool withFullText);
        string ToDynSqlJoin(List<Quaretix.InShop.BusinessLayer.BusinessConfig.AvailableWhereConstraint> Constrs);
    }
}
